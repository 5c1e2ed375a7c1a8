using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management;
using System.Windows;
using RenmeRen.Common;
using RenmeRen.Common.Helpers;
using RenmeRen.Data;
using RenmeRen.Settings;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.IO;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
    /// <summary>
    /// Scope identifies in which cases the Tweak can be applied, this attribute restricts enabling some tweaks in Kiosk mode
    /// </summary>
    public class ScopeAttribute : System.Attribute
    {
        public ScopeAttribute(TweakScope scope)
        {
            this.Scope = scope;
        }

        public TweakScope Scope { get; set; }
    }

    public class Tweak : System.ComponentModel.INotifyPropertyChanged
    {
        public const string TWEAK_GROUP_SECURITY = "Security";
        public const string TWEAK_GROUP_CONTINOUSOPERATION = "Continous Operation";
        public const string TWEAK_GROUP_STARTUPSHUTDOWN = "Startup Shutdown";

        /// <summary>
        /// Gets a value indicating whether the tweak is enabled.
        /// If the tweak isn't enabled it's not applied and not displayed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsEnabled { get; set; } = true;

        public static System.Collections.Generic.List<Tweak> AvailableTweaks = new System.Collections.Generic.List<Tweak>();

        /// <summary>
        /// Name of the Tweak
        /// </summary>
        public string Name
        {
            get => MetaAttribute.Name(GetType());
        }

        /// <summary>
        /// Icon of the Tweak
        /// </summary>
        public Uri Icon
        {
            get => MetaAttribute.Icon(GetType());
        }

        /// <summary>
        /// Simple description for the Tweak
        /// </summary>
        public string Description
        {
            get => MetaAttribute.Description(GetType());
        }

        /// <summary>
        /// Where the tweak applies, from its [Scope] attribute.
        /// </summary>
        public TweakScope Scope
        {
            get => GetType().GetCustomAttribute<ScopeAttribute>()?.Scope ?? TweakScope.Unknown;
        }

        /// <summary>
        /// Further text on the tweak, from its [AdditionalInformation] attribute, or null.
        /// </summary>
        public string AdditionalInformation
        {
            get => GetType().GetCustomAttribute<AdditionalInformationAttribute>()?.AdditionalInformation;
        }

        /// <summary>
        /// The text of the tweak's link, from its [HyperlinkText] attribute, or null.
        /// </summary>
        public string HyperlinkText
        {
            get => GetType().GetCustomAttribute<HyperlinkTextAttribute>()?.Text;
        }

        /// <summary>
        /// if the error text is no null, it means we have an error
        /// </summary>
        public string ErrorText { get; set; }

        /// <summary>
        /// Group to which this Tweak belongs
        /// </summary>
        public string Group
        {
            get => MetaAttribute.Group(GetType());
        }

        private RenmeRen.Settings.Settings settings;
        public RenmeRen.Settings.Settings Settings
        {
            get
            {
                return this.settings;
            }
            set
            {
                if (value != this.settings)
                {
                    this.settings = value;
                    this.OnPropertyChanged(nameof(this.Settings));
                    // IsDefault is computed from Settings, so swapping the object must notify it
                    // as well.
                    this.OnPropertyChanged(nameof(this.IsDefault));
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is set from the defaults.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is default; otherwise, <c>false</c>.
        /// </value>
        public bool IsDefault
        {
            get
            {
                return Settings.IsSettingsAreEqualDefaults;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is modified.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance was modified; otherwise, <c>false</c>.
        /// </value>
        public bool IsModified
        {
            get
            {
                // Reading IsModified also raises IsDefault, so bindings on IsDefault refresh
                // whenever modification state is queried.
                this.OnPropertyChanged(nameof(this.IsDefault));
                foreach (Setting setting in this.Settings.UserSettings)
                {
                    // Every user setting key is expected to exist in InitialUserSettings.
                    if (this.Settings.InitialUserSettings[setting.Key].Value != setting.Value)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public static void Initialize()
        {
            // Every concrete Tweak subclass in this assembly is created through its parameterless
            // constructor, in MetaAttribute.Index order. Nothing clears the list, so each call
            // appends another full set.
            foreach (Type type in System.Reflection.Assembly.GetExecutingAssembly().GetTypes().Where(t => t.IsClass && !t.IsAbstract && t.IsSubclassOf(typeof(Tweak))).OrderBy(t => MetaAttribute.Index(t)).ToList())
            {
                AvailableTweaks.Add(Activator.CreateInstance(type) as Tweak);
            }
        }


        public Tweak()
        {
            // Defaults are looked up by the concrete class's short name. If the resource has no
            // entry for it, the tweak keeps an empty Settings object.
            var xml = GetDefaultTweakSettings(GetType().Name);
            this.Settings = new RenmeRen.Settings.Settings();
            if (!String.IsNullOrEmpty(xml))
            {
                RenmeRen.Settings.Settings.LoadSettingsFromXml(this.Settings, xml, true, false, false, false);
            }
        }

        private void Settings_SettingChanged(object sender, SettingChangedEventArgs e)
        {
            // The static event fires for settings of every tweak, so only changes to this tweak's
            // own user settings are forwarded.
            if (this.Settings.UserSettings.Contains(e.Setting))
            {
                this.OnPropertyChanged(nameof(this.IsModified));
            }
        }

        #region NotificationHandlers
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string property = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        #endregion

        /// <summary>
        /// Gets the default Tweak settings.
        /// </summary>
        /// <param name="tweak">The tweak name or empty for settings.</param>
        /// <returns></returns>
        public static string GetDefaultTweakSettings(string tweak)
        {
            var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("RenmeRen.Windows.Lockdown.DefaultTweakSettings.xml");
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            stream.Dispose();

            // The root must be a Tweaks element, otherwise the indexer gives null and this throws.
            // If several children share the same tweak attribute, only the first is used.
            var node = doc.SelectNodes("/Tweaks")[0].ChildNodes.OfType<XmlElement>().Where(n => n.Attributes["tweak"]?.Value == tweak).FirstOrDefault();
            if (node != null)
            {
                return node.OuterXml;

            }
            return String.Empty;
        }

        public void SetEvents()
        {
            // The event is static, so each call adds one more subscription and the tweak stays
            // referenced. IsModified notifications only start after this call.
            RenmeRen.Settings.Settings.SettingChanged += Settings_SettingChanged;
        }

        /// <summary>
        /// set the UI elements from the Tweak
        /// </summary>
        public virtual void LoadCurrentValue()
        {

        }


        /// <summary>
        /// this is the place to apply the tweak
        /// </summary>
        public virtual void Apply()
        {
        }

        /// <summary>
        /// Resets to default values.
        /// </summary>
        public virtual void ResetToDefault()
        {
            foreach (Setting setting in Settings.DefaultSettings)
            {
                // Every default key must also exist in UserSettings.
                Settings.UserSettings[setting.Key].SetValue(setting.Value);
            }
        }

        /// <summary>
        /// Undoes the changes since the last init
        /// </summary>
        public virtual void UndoChanges()
        {
            foreach (Setting setting in Settings.InitialUserSettings)
            {
                Settings.UserSettings[setting.Key].SetValue(setting.Value);
            }
        }

        /// <summary>
        /// runs the hyperlink in the description
        /// </summary>
        public virtual void RunHyperlink()
        {
        }
        /// <summary>
        /// this is the place to put validation logic
        /// </summary>
        /// <param name="tweaks"></param>
        /// <returns></returns>
        public virtual string Validate(System.Collections.Generic.IEnumerable<Tweak> tweaks)
        {
            return null;
        }
        public static void ExportTweakSettings(string fileName)
        {
            XDocument settingsfile = new XDocument();
            XElement file = new XElement("Sdk", new XAttribute("Version", "2.0"));
            file.Add(new XElement("Description", "This document contains the settings from the Lockdown product (https://www.vendor.example/lockdown)"));

            XElement tweaks = new XElement("Tweaks");
            // Disabled tweaks are left out, so importing the file leaves their settings untouched.
            foreach (var tweak in AvailableTweaks.Where(t => t.IsEnabled == true))
            {
                // The class's short name is the only key linking a file entry to a tweak. After a
                // rename, older files still load but that entry is silently skipped.
                var xmlTweak = new XElement("Tweak", new XAttribute("tweak", tweak.GetType().Name));
                var tweakSettings = RenmeRen.Settings.Settings.SaveAsXMLElement(tweak.Settings, true, false, true);
                // The root element returned by SaveAsXMLElement is dropped and only its children
                // are kept. Import wraps them again with the current settings version.
                xmlTweak.Add(new XElement("Settings", tweakSettings.Elements()));
                tweaks.Add(xmlTweak);
            }
            file.Add(tweaks);
            settingsfile.Add(file);
            // An existing file at this path is overwritten.
            settingsfile.Save(fileName);
        }

        public static void ImportTweakSettings(string fileName)
        {
            // FileMode.Open requires the file to exist. The stream is closed after the import,
            // even when it fails.
            using (FileStream stream = new FileStream(fileName, FileMode.Open))
            {
                ImportTweakSettings(stream);
            }
        }

        public static void ImportTweakSettings(Stream stream)
        {
            var settingsfile = XDocument.Load(stream);
            // The root name and the version string must match exactly. A namespaced root or a
            // version such as "2" is rejected with NotSupportedException.
            if (settingsfile.Root?.Name == "Sdk" && settingsfile.Root?.Attribute("Version")?.Value == "2.0")
            {
                // A missing Tweaks element, or a Tweak element without a tweak attribute, throws
                // NullReferenceException.
                foreach (XElement xmlTweak in settingsfile.Root.Element("Tweaks").Elements("Tweak"))
                {
                    Tweak tweak = AvailableTweaks.Where(t => t.GetType().Name == xmlTweak.Attribute("tweak").Value).FirstOrDefault();
                    if (tweak != null)
                    {
                        // The version is always the running code's value, never one read from the
                        // file.
                        string xmlText = $"<Settings SettingsVersion=\"{RenmeRen.Settings.Settings.Version}\">" + RenmeRen.Common.Helpers.Xml.InnerXml(xmlTweak.Element("Settings")) + "</Settings>";
                        RenmeRen.Settings.Settings.LoadSettingsFromXml(tweak.Settings, xmlText, false, true, false, true);
                    }
                }

            }
            else
                throw new NotSupportedException(App.Launcher.LocalizedStrings2.so());
        }

    }


}
