using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using RenmeRen.Data;

namespace RenmeRen.Settings
{
    /// <summary>
    /// One setting. Its value is kept in its text form, so two settings compare by value.
    /// Type names the kind of value: bool, string, TimeSpan, EnumValue, OptionList or
    /// EncryptedString.
    /// </summary>
    public class Setting : INotifyPropertyChanged
    {
        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            { "bool", typeof(bool) },
            { "string", typeof(string) },
            { "TimeSpan", typeof(TimeSpan) },
            { "EnumValue", typeof(EnumValue) },
            { "OptionList", typeof(OptionList) },
            { "EncryptedString", typeof(EncryptedString) },
        };

        public Setting(string key, string type, string value)
        {
            Key = key;
            Type = type;
            Value = value;
        }

        public string Key { get; }

        public string Type { get; }

        public string Value { get; private set; }

        /// <summary>
        /// The entries a setting of type EnumValue or OptionList chooses from.
        /// </summary>
        public IList<string> Options { get; set; }

        /// <summary>
        /// The value as the setting editors show it: a bool for a bool setting, else the text
        /// form. Setting it goes through SetValue.
        /// </summary>
        public object EditableValue
        {
            get { return GetSettingsType() == typeof(bool) ? GetValue(false) : (object)Value; }
            set { SetValue(value); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Type GetSettingsType()
        {
            return Type != null && Types.TryGetValue(Type, out Type type) ? type : null;
        }

        /// <summary>
        /// Takes a value of the setting's kind, or its text form, and raises Settings.SettingChanged.
        /// </summary>
        public void SetValue(object value)
        {
            switch (value)
            {
                case null:
                case string _:
                    Value = (string)value;
                    break;
                case bool flag:
                    Value = flag ? "true" : "false";
                    break;
                case TimeSpan time:
                    Value = time.ToString("c", CultureInfo.InvariantCulture);
                    break;
                case EnumValue option:
                    Value = option.Value;
                    break;
                case EncryptedString secret:
                    Value = secret.Encrypted;
                    break;
                case IEnumerable<string> list:
                    Value = string.Join("|", list);
                    break;
                default:
                    Value = Convert.ToString(value, CultureInfo.InvariantCulture);
                    break;
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EditableValue)));
            Settings.OnSettingChanged(this);
        }

        /// <summary>
        /// The value as T, or defaultValue when the setting holds null.
        /// </summary>
        public T GetValue<T>(T defaultValue)
        {
            if (Value == null)
            {
                return defaultValue;
            }
            object result;
            if (typeof(T) == typeof(bool))
            {
                result = bool.Parse(Value);
            }
            else if (typeof(T) == typeof(TimeSpan))
            {
                result = TimeSpan.Parse(Value, CultureInfo.InvariantCulture);
            }
            else if (typeof(T) == typeof(EnumValue))
            {
                result = new EnumValue { Value = Value };
            }
            else if (typeof(T) == typeof(EncryptedString))
            {
                result = new EncryptedString { Encrypted = Value };
            }
            else if (typeof(T) == typeof(OptionList))
            {
                OptionList list = new OptionList();
                list.AddRange(Value.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
                result = list;
            }
            else
            {
                result = Convert.ChangeType(Value, typeof(T), CultureInfo.InvariantCulture);
            }
            return (T)result;
        }
    }

    /// <summary>
    /// The chosen entry of a list of options.
    /// </summary>
    public class EnumValue
    {
        public string Value { get; set; }

        public static implicit operator EnumValue(string value)
        {
            return value == null ? null : new EnumValue { Value = value };
        }
    }

    /// <summary>
    /// The entries chosen from a list of options.
    /// </summary>
    public class OptionList : List<string>
    {
    }
}
