using System.Resources;

namespace RenmeRen.Globalization.Localizable.Strings
{
    /// <summary>
    /// Texts of the tweaks' options (Tweaks.resx).
    /// </summary>
    public static class Tweaks
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("RenmeRen.Globalization.Localizable.Strings.Tweaks", typeof(Tweaks).Assembly);

        public static string strConfigurationOptionAtAtStartup_Once
        {
            get { return ResourceManager.GetString(nameof(strConfigurationOptionAtAtStartup_Once)); }
        }

        public static string strConfigurationOptionAtAtStartup_Always
        {
            get { return ResourceManager.GetString(nameof(strConfigurationOptionAtAtStartup_Always)); }
        }
    }
}
