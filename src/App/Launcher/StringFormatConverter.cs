/*
 * WPF value converter that puts a string value into a format string from LocalizedStrings2.se().
 * Non-string values, null included, pass through unchanged.
 */
using System;

namespace App.Launcher
{
    public sealed class StringFormatConverter : 
        System.Windows.Data.IValueConverter {
        public StringFormatConverter() {
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            var text = value as string;
            if (text != null) return 
                    string.Format(LocalizedStrings2.se(), text);

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Throws, so this converter works only in one-way bindings.
            throw new NotImplementedException();
        }
    }
}
