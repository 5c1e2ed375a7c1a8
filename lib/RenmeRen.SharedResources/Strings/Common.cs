using System.Resources;

namespace RenmeRen.SharedResources.Strings
{
    /// <summary>
    /// Texts shared by the maker's programs (Common.resx).
    /// </summary>
    public static class Common
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("RenmeRen.SharedResources.Strings.Common", typeof(Common).Assembly);

        public static string strWarning => ResourceManager.GetString(nameof(strWarning));

        public static string strError => ResourceManager.GetString(nameof(strError));

        public static string strInformation => ResourceManager.GetString(nameof(strInformation));

        public static string strEdit => ResourceManager.GetString(nameof(strEdit));

        public static string strAdd => ResourceManager.GetString(nameof(strAdd));

        public static string strPleaseWait => ResourceManager.GetString(nameof(strPleaseWait));

        public static string strNo => ResourceManager.GetString(nameof(strNo));

        public static string strUnknown => ResourceManager.GetString(nameof(strUnknown));
    }
}
