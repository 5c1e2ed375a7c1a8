using System.IO;
using System.Reflection;

namespace App.Launcher
{
    /// <summary>
    /// Texts of the main window (Texts.resx).
    /// </summary>
    public static class InfoFormatter
    {
        public static string GroupDescription => Texts.Get(nameof(GroupDescription));

        public static string GetTitle() => Texts.Get(nameof(GetTitle));

        public static string GetUsage() => Texts.Get(nameof(GetUsage));

        public static string GetFileErrorFormat() => Texts.Get(nameof(GetFileErrorFormat));

        public static string GetSettingsFilter() => Texts.Get(nameof(GetSettingsFilter));
    }

    public static class EnvironmentPaths
    {
        public static string GetExecutingFolder()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        public static RenmeRen.Windows.Interop.Windows.WindowsVersion CurrentWindowsVersion => RenmeRen.Windows.Interop.Windows.Version;

        /// <summary>
        /// The Windows version the tweaks are made for.
        /// </summary>
        public static RenmeRen.Windows.Interop.Windows.WindowsVersion ReferenceWindowsVersion => RenmeRen.Windows.Interop.Windows.WindowsVersion.Windows10;
    }

    /// <summary>
    /// The label shown for the current-user marker of the auto-login account.
    /// </summary>
    public static class CurrentUserLabel
    {
        public static string GetDisplayName() => Texts.Get("CurrentUserDisplayName");

        public static string yt() => HiddenMembers.yt();

        public static string yk() => HiddenMembers.yk();
    }
}
