/*
 * Converts a bool into a localized tooltip string, using a ResourceManager whose base name and
 * keys come from the host string table; conversion is one-way.
 */
using System;
using System.Globalization;
using System.Text;

namespace branolix.RenmeRen.Lockdown.UserControls
{
    public class UserSpecificToolTipConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            System.Resources.ResourceManager rm = null;
            // A new manager is built on every call and reads resources from this converter's own
            // assembly.
            rm = new System.Resources.ResourceManager(App.ConsoleHost.StringTable.ReadString(4087), this.GetType().Assembly);
            if (value is bool)
                if (!(bool)value)
                    return rm.GetString(App.ConsoleHost.StringTable.ReadString(14384));
            // True, null and non-bool values all end up here.
            return rm.GetString(App.ConsoleHost.StringTable.ReadString(14435));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
