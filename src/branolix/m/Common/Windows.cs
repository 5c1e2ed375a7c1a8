namespace branolix.m.Common
{
    /// <summary>
    /// The older version's Windows versions: the same numbers as
    /// RenmeRen.Windows.Interop.Windows.WindowsVersion, of which only these are named here.
    /// </summary>
    public enum WindowsVersion
    {
        WindowsVista = 3,
        Windows8 = 8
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
