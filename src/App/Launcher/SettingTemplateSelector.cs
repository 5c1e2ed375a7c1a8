/*
 * Picks the WPF data template that displays each setting, returning one of the templates assigned
 * to this selector beforehand. Five templates are stored in private fields reached through get/set
 * methods, and the others are auto-properties. SelectTemplate returns null for any template never
 * assigned. The choice first compares the setting's type name against four fixed strings, then
 * tests its resolved runtime type, and otherwise falls back to the string template.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using RenmeRen.Settings;

namespace App.Launcher
{
    public sealed class SettingTemplateSelector : System.Windows.Controls.DataTemplateSelector
    {
        private DataTemplate comboBoxTemplate;

        private DataTemplate multiSelectTemplate;

        private DataTemplate defaultTemplate;

        private DataTemplate enumOptionListTemplate;

        private DataTemplate customTemplate;

        public DataTemplate EnumTemplate { get; set; }

        public DataTemplate BooleanTemplate { get; set; }

        public DataTemplate StringTemplate { get; set; }

        public DataTemplate GetComboBoxTemplate()
        {
            return comboBoxTemplate;
        }

        public void SetComboBoxTemplate(DataTemplate template)
        {
            comboBoxTemplate = template;
        }

        public DataTemplate GetMultiSelectTemplate()
        {
            return multiSelectTemplate;
        }

        public void SetMultiSelectTemplate(DataTemplate template)
        {
            multiSelectTemplate = template;
        }

        public DataTemplate GetDefaultTemplate()
        {
            return defaultTemplate;
        }

        public void SetDefaultTemplate(DataTemplate template)
        {
            defaultTemplate = template;
        }

        public DataTemplate DateTemplate { get; set; }

        public DataTemplate TimeTemplate { get; set; }

        public DataTemplate TimeSpanTemplate { get; set; }

        public DataTemplate DateTimeTemplate { get; set; }

        public DataTemplate MultiLineTemplate { get; set; }

        public DataTemplate GetEnumOptionListTemplate()
        {
            return enumOptionListTemplate;
        }

        public void SetEnumOptionListTemplate(DataTemplate template)
        {
            enumOptionListTemplate = template;
        }

        public DataTemplate GetCustomTemplate()
        {
            return customTemplate;
        }

        public void SetCustomTemplate(DataTemplate template)
        {
            customTemplate = template;
        }

        public DataTemplate OptionListTemplate { get; set; }

        public DataTemplate PasswordTemplate { get; set; }

        /// <summary>
        /// Items that are not a Setting get the default template. A Setting whose resolved type is
        /// null gets the string template before any other test runs.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if(item is Setting)
            {
                var setting = item as Setting;

                var settingType = setting.GetSettingsType();
                if(settingType == null)
                {
                    return StringTemplate;
                }

                // The name checks run before the type checks, so a name match wins even when the
                // resolved type would map to another template. Only the setting's name is
                // lowercased, so a looked-up string can match only if it is itself lowercase.
                if(setting.Type.ToLower() == StringLookup.GetString(-1748914000))
                {
                    return TimeTemplate;
                }
                else if(setting.Type.ToLower() == StringLookup.GetString(-1748914042))
                {
                    return DateTimeTemplate;
                }
                else if(setting.Type.ToLower() == StringLookup.GetString(-1748913944))
                {
                    return DateTemplate;
                }
                else if(setting.Type.ToLower() == StringLookup.GetString(-1748913922))
                {
                    return MultiLineTemplate;
                }

                // Types are compared for exact equality, so a subclass of any of these types skips
                // its branch and ends at the string template.
                if(settingType == typeof(bool))
                {
                    return BooleanTemplate;
                }
                else if(settingType == typeof(EnumValue))
                {
                    return EnumTemplate;
                }
                else if(settingType == typeof(TimeSpan))
                {
                    return TimeSpanTemplate;
                }
                else if(settingType == typeof(System.Collections.Generic.List<string>) && settingType != typeof(OptionList))
                {
                    return GetMultiSelectTemplate();
                }
                else if(settingType == typeof(OptionList))
                {
                    return OptionListTemplate;
                }
                else if (settingType == typeof(RenmeRen.Data.EncryptedString))
                {
                    return PasswordTemplate;
                }

                // Any other resolved type, for example int or string, is shown with the string
                // template.
                return StringTemplate;
            }
            
            return GetDefaultTemplate();
        }
    }
}
