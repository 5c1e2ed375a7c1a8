using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Resources;
using System.Globalization;

namespace branolix.RenmeRen.Lockdown.UserControls
{
    /// <summary>
    /// Konvertiert den vom Benutzer eingegebenen Wert des jeweiligen Feldes in einen
    /// booleschen Wert bzw. einen Text uns umgekehrt.
    /// </summary>
    public class TweakTaskSchedulerConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Konvertiert den Inhalt einer RadioButtons oder TextBox in einen
        /// booleschen Wert bzw. einen Text.
        /// </summary>
        /// <param name="value">Der entsprechende Wert des Radio-Buttons vor dem Konvertieren.</param>
        /// <param name="targetType">Der Typ des Datenbindungsziels, konvertiert in System.Boolean.</param>
        /// <param name="parameter">Der Konvertierungsparameter. In diesem Fall entweder
        /// IsWhat oder Interval.</param>
        /// <param name="culture">Die zugewiesenen Kulturinformationen. In diesem Fall im XAML-Element leer.</param>
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // IsWhat gives a bool for the on/off control, and Interval gives the text for the
            // interval field. Any other parameter yields null.
            string conv = parameter as string;
            string me = value as string;

            // A non-empty interval string means the task is active.
            if (conv == "IsWhat")
            {
                if (string.IsNullOrEmpty(me) == true)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (conv == "Interval")
            {
                if (string.IsNullOrEmpty(me) == true)
                {
                    // This is TimeSpan syntax for ten seconds. It fills the field when no interval
                    // is set.
                    return "0:0:10"; // default
                }
                else
                {
                    return me;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Konvertiert einen booleschen Wert zurück in den Text eines RadioButtons.
        /// </summary>
        /// <param name="value">Der entsprechende Radio-Button, in System.Boolean zu konvertieren.</param>
        /// <param name="targetType">Der Typ, in dem der Text zurueckgegeben wird, also String.</param>
        /// <param name="parameter">Der Konvertierungsparameter. In diesem Fall nicht benoetigt.</param>
        /// <param name="culture">Die zugewiesenen Kulturinformationen. In diesem Fall im XAML-Element leer.</param>
        /// <returns>Gibt den richtigen, in Abhaengigkeit vom Wert ausgewaehlten String
        /// fuer die jeweilige Datenbindung zurueck.</returns>
        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Checking the control sets the ten-second default, and unchecking clears the
            // interval. This keeps the empty string meaning inactive, as Convert reads it.
            if (value is bool)
            {
                bool running = (bool)value;
                if (running == true)
                {
                    return "0:0:10";
                }
                else
                {
                    return String.Empty;
                }
            }
            else if (value is DateTime)
            {
                // Only the time of day is kept. For example, a value of 2000-01-01 14:30:00
                // becomes "14:30:00".
                DateTime date = (DateTime)value;
                TimeSpan time = date.TimeOfDay;
                return time.ToString();
            }
            else
            {
                return value;
            }
        }

    }
}
