using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace RenmeRen.Settings
{
    /// <summary>
    /// The settings of one object: the defaults, the values as loaded (initial) and the values
    /// the user sets. Each is read from and written to XML of the form
    /// &lt;Settings SettingsVersion="..."&gt;&lt;Setting Key="..." Type="..." Value="..."/&gt;...&lt;/Settings&gt;;
    /// a setting without a Value attribute holds null.
    /// </summary>
    public class Settings
    {
        public static string Version = "1.0";

        /// <summary>
        /// Raised by Setting.SetValue for every setting of every object.
        /// </summary>
        public static event EventHandler<SettingChangedEventArgs> SettingChanged;

        public SettingCollection UserSettings { get; } = new SettingCollection();

        public SettingCollection InitialUserSettings { get; } = new SettingCollection();

        public SettingCollection DefaultSettings { get; } = new SettingCollection();

        public bool IsSettingsAreEqualDefaults
        {
            get { return DefaultSettings.All(d => UserSettings.ContainsKey(d.Key) && UserSettings[d.Key].Value == d.Value); }
        }

        internal static void OnSettingChanged(Setting setting)
        {
            SettingChanged?.Invoke(setting, new SettingChangedEventArgs(setting));
        }

        /// <summary>
        /// Loads the Setting elements of the XML. As defaults, each one is added to the default,
        /// user and initial settings. Otherwise its value goes into the user and/or initial
        /// settings, through SetValue; with existingOnly, keys these do not hold are skipped.
        /// </summary>
        public static void LoadSettingsFromXml(Settings settings, string xml, bool asDefaults, bool toUserSettings, bool toInitialUserSettings, bool existingOnly)
        {
            foreach (XElement element in XElement.Parse(xml).Elements("Setting"))
            {
                string key = (string)element.Attribute("Key");
                string type = (string)element.Attribute("Type");
                string value = (string)element.Attribute("Value");
                string[] options = ((string)element.Attribute("Options"))?.Split('|');
                if (asDefaults)
                {
                    settings.DefaultSettings.Set(new Setting(key, type, value) { Options = options });
                    settings.UserSettings.Set(new Setting(key, type, value) { Options = options });
                    settings.InitialUserSettings.Set(new Setting(key, type, value) { Options = options });
                    continue;
                }
                foreach (SettingCollection collection in new[] { toUserSettings ? settings.UserSettings : null, toInitialUserSettings ? settings.InitialUserSettings : null })
                {
                    if (collection == null)
                    {
                        continue;
                    }
                    if (collection.ContainsKey(key))
                    {
                        collection[key].SetValue(value);
                    }
                    else if (!existingOnly)
                    {
                        collection.Set(new Setting(key, type, value));
                    }
                }
            }
        }

        /// <summary>
        /// The user settings (or the defaults) as a Settings element, with or without their types.
        /// </summary>
        public static XElement SaveAsXMLElement(Settings settings, bool userSettings, bool defaultSettings, bool withTypes)
        {
            XElement root = new XElement("Settings", new XAttribute("SettingsVersion", Version));
            foreach (Setting setting in userSettings ? settings.UserSettings : defaultSettings ? settings.DefaultSettings : new SettingCollection())
            {
                root.Add(new XElement("Setting",
                    new XAttribute("Key", setting.Key),
                    withTypes && setting.Type != null ? new XAttribute("Type", setting.Type) : null,
                    setting.Value != null ? new XAttribute("Value", setting.Value) : null));
            }
            return root;
        }
    }

    public class SettingCollection : IEnumerable<Setting>
    {
        private readonly List<Setting> settings = new List<Setting>();

        public Setting this[string key]
        {
            get { return settings.First(s => s.Key == key); }
        }

        public bool ContainsKey(string key)
        {
            return settings.Any(s => s.Key == key);
        }

        public bool Contains(Setting setting)
        {
            return settings.Contains(setting);
        }

        internal void Set(Setting setting)
        {
            settings.RemoveAll(s => s.Key == setting.Key);
            settings.Add(setting);
        }

        public IEnumerator<Setting> GetEnumerator()
        {
            return settings.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class SettingChangedEventArgs : EventArgs
    {
        public SettingChangedEventArgs(Setting setting)
        {
            Setting = setting;
        }

        public Setting Setting { get; }
    }
}
