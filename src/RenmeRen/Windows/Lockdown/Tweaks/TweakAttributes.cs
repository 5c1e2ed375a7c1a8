namespace RenmeRen.Windows.Lockdown.Tweaks
{
    using RenmeRen.Data;
    using static RenmeRen.Windows.Interop.Windows;
    using System;

    /// <summary>
    /// Marks an additional information resource string.
    /// 
    /// The resource string will be resolved by calling RenmeRen.Data.MetaAttribute.GetResourceString
    /// </summary>
    public class AdditionalInformationAttribute : Attribute
    {
        /// <summary>
        /// Additional Information
        /// </summary>
        public string AdditionalInformation { get; set; }

        /// <summary>
        /// Constructs the attribute
        /// </summary>
        /// <param name="additionalInformation">Information resource string key</param>
        public AdditionalInformationAttribute(string additionalInformation)
        {
            // The key is resolved once, when the attribute is instantiated through reflection. The
            // property therefore holds the resolved text, not the key.
            AdditionalInformation = MetaAttribute.GetResourceString(additionalInformation);
        }
    }

    /// <summary>
    /// Marks a hyperlink text resource string.
    /// 
    /// The resource string will be resolved by calling RenmeRen.Data.MetaAttribute.GetResourceString
    /// </summary>
    public class HyperlinkTextAttribute : Attribute
    {
        /// <summary>
        /// Hyperlink Text
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Constructs the attribute
        /// </summary>
        /// <param name="text">Hyperlink text resource string key</param>
        public HyperlinkTextAttribute(string text)
        {
            // The same rule applies here: Text stores the resolved string, and the key passed in
            // is not kept.
            Text = MetaAttribute.GetResourceString(text);
        }
    }

    /// <summary>
    /// Marks the maximum version the tweak can be run on.
    /// </summary>
    public class MaxWindowsVersionAttribute : Attribute
    {
        /// <summary>
        /// Windows version
        /// </summary>
        public WindowsVersion Version { get; set; }

        /// <summary>
        /// Constructs a Windows version attribute
        /// </summary>
        /// <param name="version">Windows version</param>
        public MaxWindowsVersionAttribute(WindowsVersion version)
        {
            Version = version;
        }
    }

    /// <summary>
    /// Marks the minimum version the tweak can be run on.
    /// </summary>
    public class MinWindowsVersionAttribute : Attribute
    {
        /// <summary>
        /// Windows version
        /// </summary>
        public WindowsVersion Version { get; set; }

        /// <summary>
        /// Constructs a Windows version attribute
        /// </summary>
        /// <param name="version">Windows version</param>
        public MinWindowsVersionAttribute(WindowsVersion version)
        {
            Version = version;
        }
    }
}
