using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace App.Launcher
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [DebuggerNonUserCode]
    public sealed class LocalizedStrings
    {
        private static ResourceManager resourceManager;

        private static CultureInfo resourceCulture;

        internal LocalizedStrings()
        {
        }

        public static ResourceManager GetResourceManager()
        {
            if (object.ReferenceEquals(resourceManager, null))
            {
                resourceManager = new ResourceManager(StringLookup.GetString(-1748913529), typeof(LocalizedStrings).Assembly);
            }
            return resourceManager;
        }

        public static CultureInfo GetCulture()
        {
            return resourceCulture;
        }

        public static void SetCulture(CultureInfo value)
        {
            resourceCulture = value;
        }

        public static string CaptionText
        {
            get
            {
                return GetResourceManager().GetString(StringLookup.GetString(-1748913508), resourceCulture);
            }
        }

        public static string GetCaption()
        {
            return GetResourceManager().GetString(StringLookup.GetString(-1748913436), resourceCulture);
        }

        public static string GetMessage()
        {
            return GetResourceManager().GetString(StringLookup.GetString(-1748913448), resourceCulture);
        }

        public static string GetHeading()
        {
            return GetResourceManager().GetString(StringLookup.GetString(-1748913631), resourceCulture);
        }

        public static string HeaderText
        {
            get
            {
                return GetResourceManager().GetString(StringLookup.GetString(-1748913655), resourceCulture);
            }
        }

        public static string DescriptionText
        {
            get
            {
                return GetResourceManager().GetString(StringLookup.GetString(-1748913543), resourceCulture);
            }
        }

        public static string TitleText
        {
            get
            {
                return GetResourceManager().GetString(StringLookup.GetString(-1748912726), resourceCulture);
            }
        }

        public static string FooterText
        {
            get
            {
                return GetResourceManager().GetString(StringLookup.GetString(-1748912743), resourceCulture);
            }
        }

        public static string SubtitleText
        {
            get
            {
                return GetResourceManager().GetString(StringLookup.GetString(-1748912655), resourceCulture);
            }
        }

        public static string HintText
        {
            get
            {
                return GetResourceManager().GetString(StringLookup.GetString(-1748912681), resourceCulture);
            }
        }

        public static string NoteText
        {
            get
            {
                return GetResourceManager().GetString(StringLookup.GetString(-1748912882), resourceCulture);
            }
        }

        public static string DetailText
        {
            get
            {
                return GetResourceManager().GetString(StringLookup.GetString(-1748912790), resourceCulture);
            }
        }
    }
}
