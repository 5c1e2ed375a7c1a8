/*
 * A WPF value converter that turns a Windows.WindowsVersion value into the text from
 * Windows.GetWindowsVersionSpeakingName; converting back is not supported.
 */
using System;
using System.Windows.Data;
using RenmeRen.Windows.Interop;
using System.Globalization;
using RenmeRen.SharedResources.Strings;

namespace App.Launcher
{
    public sealed class Converter_OS : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Windows.WindowsVersion)
            {
                return Windows.GetWindowsVersionSpeakingName((Windows.WindowsVersion)value);
            }
            // Any other input, including null or a boxed value of another type, gets the shared
            // unknown string instead of an exception.
            return Common.strUnknown;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
