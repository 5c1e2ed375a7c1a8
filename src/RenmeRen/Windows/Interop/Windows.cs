using System;
using System.ComponentModel;
using System.Diagnostics;

namespace RenmeRen.Windows.Interop
{
    public static class Windows
    {
        /// <summary>
        /// The numbers are cast to branolix.m.Common.WindowsVersion, so changing one changes what
        /// that enum reads. They have gaps: Windows 7 is 7, Windows 11 is 20.
        /// </summary>
        public enum WindowsVersion
        {
            Unknown = 0,
            WindowsXP = 1,
            WindowsXP64 = 2,
            WindowsVista = 3,
            Windows7 = 7,
            Windows8 = 8,
            Windows81 = 9,
            Windows10 = 10,
            Windows11 = 20
        }

        /// <summary>
        /// The running Windows version. Windows 10 and later are told by the registry, since the
        /// framework reports them as 6.2 to programs without a manifest for them.
        /// </summary>
        public static WindowsVersion Version
        {
            get
            {
                Version version = Environment.OSVersion.Version;
                // Anything but the NT family gives Unknown before the registry is read.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                {
                    return WindowsVersion.Unknown;
                }
                // The value is a DWORD, which arrives as a boxed int. When it is missing, null
                // fails the pattern and the OSVersion numbers below decide.
                if (Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "CurrentMajorVersionNumber", null) is int major && major >= 10)
                {
                    // A missing or non-numeric CurrentBuild leaves build at 0, which gives
                    // Windows10.
                    int.TryParse(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "CurrentBuild", null) as string, out int build);
                    // Windows 11 still reports major version 10, so only the build number tells it
                    // apart.
                    return build >= 22000 ? WindowsVersion.Windows11 : WindowsVersion.Windows10;
                }
                // Major and minor are packed into one number: 6.1 gives 61 and 5.2 gives 52.
                switch (version.Major * 10 + version.Minor)
                {
                    case 51: return WindowsVersion.WindowsXP;
                    case 52: return WindowsVersion.WindowsXP64;
                    case 60: return WindowsVersion.WindowsVista;
                    case 61: return WindowsVersion.Windows7;
                    case 62: return WindowsVersion.Windows8;
                    case 63: return WindowsVersion.Windows81;
                    // A major version of 10 or more without the registry value counts as Windows
                    // 10. Every other version is Unknown.
                    default: return version.Major >= 10 ? WindowsVersion.Windows10 : WindowsVersion.Unknown;
                }
            }
        }

        public static string GetWindowsVersionSpeakingName(WindowsVersion version)
        {
            switch (version)
            {
                case WindowsVersion.WindowsXP: return "Windows XP";
                case WindowsVersion.WindowsXP64: return "Windows XP x64";
                case WindowsVersion.WindowsVista: return "Windows Vista";
                case WindowsVersion.Windows7: return "Windows 7";
                case WindowsVersion.Windows8: return "Windows 8";
                case WindowsVersion.Windows81: return "Windows 8.1";
                case WindowsVersion.Windows10: return "Windows 10";
                case WindowsVersion.Windows11: return "Windows 11";
                // An enum value with no text here falls back to its member name, for example
                // "Unknown".
                default: return version.ToString();
            }
        }

        /// <summary>
        /// Restarts the machine now; force closes running programs. Throws when Windows refuses.
        /// </summary>
        public static void Reboot(bool force)
        {
            RunShutdown("/r /t 0" + (force ? " /f" : string.Empty));
        }

        /// <summary>
        /// Shuts the machine down now; force closes running programs. Throws when Windows refuses.
        /// </summary>
        public static void Shutdown(bool force)
        {
            RunShutdown("/s /t 0" + (force ? " /f" : string.Empty));
        }

        private static void RunShutdown(string arguments)
        {
            // The call waits for shutdown.exe itself to exit, not for the machine to go down.
            using (Process process = Process.Start(new ProcessStartInfo("shutdown.exe", arguments) { UseShellExecute = false, CreateNoWindow = true }))
            {
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    // A non-zero exit code is read as a Win32 error code, which gives the
                    // exception its message.
                    throw new Win32Exception(process.ExitCode);
                }
            }
        }
    }
}
