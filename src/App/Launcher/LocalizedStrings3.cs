using System.CodeDom.Compiler;
using System.Diagnostics;

namespace App.Launcher
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [DebuggerNonUserCode()]
    public sealed class LocalizedStrings3
    {
        
        private static global::System.Resources.ResourceManager resourceManager;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal LocalizedStrings3()
        {
        }
        
        public static global::System.Resources.ResourceManager GetResourceManager()
        {
            if ((resourceManager == null))
            {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(StringLookup.GetString(-1748912424), typeof(LocalizedStrings3).Assembly);
                resourceManager = temp;
            }
            return resourceManager;
        }
        
        public static global::System.Globalization.CultureInfo GetCulture()
        {
            return resourceCulture;
        }
        
        public static void SetCulture(global::System.Globalization.CultureInfo culture)
        {
            resourceCulture = culture;
        }

        public static string ResourceString01 => GetResourceManager().GetString(StringLookup.GetString(-1748912427), resourceCulture);

        public static string ResourceString02 => GetResourceManager().GetString(StringLookup.GetString(-1748912582), resourceCulture);

        public static string ResourceString03 => GetResourceManager().GetString(StringLookup.GetString(-1748912631), resourceCulture);
        
        public static string GetResourceString01()
        {
            return GetResourceManager().GetString(StringLookup.GetString(-1748913122), resourceCulture);
        }

        public static string ResourceString04 => GetResourceManager().GetString(StringLookup.GetString(-1748912616), resourceCulture);

        public static string ResourceString05 => GetResourceManager().GetString(StringLookup.GetString(-1748912537), resourceCulture);

        public static string ResourceString06 => GetResourceManager().GetString(StringLookup.GetString(-1748912524), resourceCulture);

        public static string GetResourceString02()
        {
            return GetResourceManager().GetString(StringLookup.GetString(-1748912550), resourceCulture);
        }

        public static string GetResourceString03()
        {
            return GetResourceManager().GetString(StringLookup.GetString(-1748923988), resourceCulture);
        }

        public static string ResourceString07 => GetResourceManager().GetString(StringLookup.GetString(-1748923982), resourceCulture);

        public static string ResourceString08 => GetResourceManager().GetString(StringLookup.GetString(-1748924028), resourceCulture);

        public static string ResourceString09 => GetResourceManager().GetString(StringLookup.GetString(-1748923924), resourceCulture);

        public static string ResourceString10 => GetResourceManager().GetString(StringLookup.GetString(-1748923913), resourceCulture);

        public static string GetResourceString04()
        {
            return GetResourceManager().GetString(StringLookup.GetString(-1748923963), resourceCulture);
        }

        public static string ResourceString11 => GetResourceManager().GetString(StringLookup.GetString(-1748924116), resourceCulture);

        public static string ResourceString12 => GetResourceManager().GetString(StringLookup.GetString(-1748924106), resourceCulture);

        public static string GetResourceString05()
        {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924135), resourceCulture);
        }

        public static string GetResourceString06()
        {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924051), resourceCulture);
        }

        public static string ResourceString13 => GetResourceManager().GetString(StringLookup.GetString(-1748924035), resourceCulture);

        public static string ResourceString14 => GetResourceManager().GetString(StringLookup.GetString(-1748924071), resourceCulture);

        public static string ResourceString15 => GetResourceManager().GetString(StringLookup.GetString(-1748924255), resourceCulture);

        public static string ResourceString16 => GetResourceManager().GetString(StringLookup.GetString(-1748924286), resourceCulture);

        public static string GetResourceString07()
        {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924267), resourceCulture);
        }

        public static string ResourceString17 => GetResourceManager().GetString(StringLookup.GetString(-1748924162), resourceCulture);

        public static string GetResourceString08()
        {
            return GetResourceManager().GetString(StringLookup.GetString(-1748912302), resourceCulture);
        }

        public static string GetResourceString09()
        {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924197), resourceCulture);
        }

        public static string GetResourceString10()
        {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924370), resourceCulture);
        }

        public static string GetResourceString11()
        {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924367), resourceCulture);
        }

        public static string GetResourceString12()
        {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924391), resourceCulture);
        }

        public static string ResourceString18 => GetResourceManager().GetString(StringLookup.GetString(-1748913340), resourceCulture);
    }
}
