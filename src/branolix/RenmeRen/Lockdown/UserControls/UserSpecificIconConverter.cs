/*
 * Converts a bool into a bitmap image whose URI is read from the host string table, with one image
 * for false and another for every other value; conversion is one-way.
 */
using System;
using System.Globalization;

namespace branolix.RenmeRen.Lockdown.UserControls
{
    public class UserSpecificIconConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only an actual false picks the first image; true, null and non-bool values fall
            // through.
            if (value is bool)
                if (!(bool)value)
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(App.ConsoleHost.StringTable.ReadString(14204)));
            return new System.Windows.Media.Imaging.BitmapImage(new Uri(App.ConsoleHost.StringTable.ReadString(14301)));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
