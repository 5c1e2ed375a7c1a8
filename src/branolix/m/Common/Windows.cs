namespace branolix.m.Common
{
    /// <summary>
    /// The older version's Windows versions, numbered as RenmeRen.Windows.Interop.Windows.WindowsVersion.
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
        Windows11 = 11
    }

    public static class Windows
    {
        /// <summary>
        /// The first version of the Vista and Windows 7 generation.
        /// </summary>
        public const WindowsVersion VistaOrWindows7 = WindowsVersion.WindowsVista;

        public static WindowsVersion Version => (WindowsVersion)global::RenmeRen.Windows.Interop.Windows.Version;
    }
}
