/*
 * Describes one launchable system tool with its icon, display name, group, command path and
 * arguments, and runs it through ShellHelper with the main window as owner.
 */
using System;

namespace RenmeRen.Windows.Lockdown.Modules
{
    public class SystemToolItem
    {
        #region Constructors
        public SystemToolItem(string icon, string name, string group, string path, string arguments = "", bool disableWow64FsRedirection = false, bool isEnabled = true)
        {
            // The icon string is parsed with new Uri, so a null, relative or malformed value
            // throws in the constructor rather than when the icon is shown.
            this.Icon = new Uri(icon);
            this.Name = name;
            this.Group = group;
            this.Path = path;
            this.Arguments = arguments;
            this.DisableWow64FsRedirection = disableWow64FsRedirection;
            this.IsEnabled = isEnabled;
        }
        #endregion

        #region Public Properties
        public string Name { get; set; }

        public string Path { get; set; }

        public string Arguments { get; set; }

        public Uri Icon { get; set; }

        public string Group { get; set; }

        public bool IsEnabled { get; set; }

        public bool DisableWow64FsRedirection;
        #endregion

        #region Public Methods
        /// <summary>
        /// Virtual so a derived item can replace the launch; the base version reads Path, Arguments
        /// and DisableWow64FsRedirection at call time, so changes made after construction take
        /// effect.
        /// </summary>
        public virtual void Execute()
        {
            ShellHelper.LaunchProcess(MainDialogController.MainWindow, Path, Arguments, DisableWow64FsRedirection);
        }
        #endregion
    }
}
