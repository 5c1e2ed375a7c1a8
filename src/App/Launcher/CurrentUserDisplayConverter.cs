/*
 * A two-way WPF converter that shows the TweakAutoLogin.CURRENTUSER marker as the text from
 * CurrentUserLabel.GetDisplayName and maps that text back to the marker; other values pass through
 * unchanged.
 */
using System;
using System.Windows.Data;
using RenmeRen.Windows.Lockdown.Tweaks;
using System.Globalization;

namespace App.Launcher
{
    public sealed class CurrentUserDisplayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is String && (String)value == TweakAutoLogin.CURRENTUSER)
            {
                return CurrentUserLabel.GetDisplayName();
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The round trip works only while GetDisplayName returns the same text here as it did
            // in Convert.
            if (value is String && (String)value == CurrentUserLabel.GetDisplayName())
            {
                return TweakAutoLogin.CURRENTUSER;
            }
            return value;
        }
    }
}
