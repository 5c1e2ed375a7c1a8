using System;
using System.IO;
using System.Windows;
using Microsoft.Win32;
using RenmeRen.Windows.Common.Helpers;
using RenmeRen.Windows.Lockdown.Tweaks;

namespace App.ConsoleHost
{
    /// <summary>
    /// The older version's controller; it hands on to what the new version has.
    /// </summary>
    public class ShellLauncher
    {
        /// <summary>
        /// The wrong-user warning is shown once per run.
        /// </summary>
        public static bool userChangeWarningAlreadyShown;

        public static ShellLauncher Instance { get; } = new ShellLauncher();

        public void LoadLockdownProfileFromStream(Stream stream)
        {
            Tweak.ImportTweakSettings(stream);
        }

        public static void LaunchApp(DependencyObject owner, string path, string arguments, bool disableWow64FsRedirection)
        {
            ShellHelper.LaunchProcess(Window.GetWindow(owner), path, arguments, disableWow64FsRedirection);
        }

        public static void Launch(DependencyObject owner, string path, string arguments, bool disableWow64FsRedirection)
        {
            ShellHelper.LaunchProcess(Window.GetWindow(owner), path, arguments, disableWow64FsRedirection);
        }

        public static string GetCurrentUserkey()
        {
            return SecurityPrincipalHelper.GetCurrentUserId();
        }

        /// <summary>
        /// Shows the XAML page of this program at the path in a window of its own.
        /// </summary>
        public static void OpenHelpWindow(DependencyObject owner, string xamlPath, string title, bool modal)
        {
            Window window = new Window { Owner = Window.GetWindow(owner), Title = title, Content = Application.LoadComponent(new Uri(xamlPath, UriKind.Relative)) };
            if (modal)
            {
                window.ShowDialog();
            }
            else
            {
                window.Show();
            }
        }
    }

    /// <summary>
    /// The registry roots of the older version.
    /// </summary>
    public static class RegistryRoots
    {
        public static RegistryKey UsersKey => Microsoft.Win32.Registry.Users;

        public static RegistryKey LocalMachineKey => Microsoft.Win32.Registry.LocalMachine;
    }
}
