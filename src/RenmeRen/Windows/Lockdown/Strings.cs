using System.Configuration;

namespace RenmeRen.Windows.Lockdown.Strings
{
    public static class LockdownInfo
    {
        /// <summary>
        /// Where the file with the latest version number is; a setting of App.config.
        /// </summary>
        public static string URL_VERSION_NO_EXPORT => ConfigurationManager.AppSettings[nameof(URL_VERSION_NO_EXPORT)];
    }

    public static class Modules
    {
        public static string strErrorUpdateCheckAvailable => App.Launcher.Texts.Get(nameof(strErrorUpdateCheckAvailable));
    }
}
