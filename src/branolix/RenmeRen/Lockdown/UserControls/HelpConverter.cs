using System;
using System.Text;
using System.Windows.Data;
using System.Resources;

namespace branolix.RenmeRen.Lockdown.UserControls
{
    /// <summary>
    /// Holt aus dem entsprechenden Ressourcenstring die Hilfe zum
    /// zugewiesenen Lockdown-Feature.
    /// </summary>
    public class HelpConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Holt aus dem entsprechenden Ressourcenstring die Hilfe zum
        /// zugewiesenen Lockdown-Feature.
        /// </summary>
        /// <param name="value">Der entsprechende Wert des Schalters, also der name im Datenbindungsquellenobjekt.</param>
        /// <param name="targetType">Der Typ des Datenbindungsziels, konvertiert in ein System.String.</param>
        /// <param name="parameter">Der Konvertierungsparameter. In diesem Fall nicht benoetigt.</param>
        /// <param name="culture">Die zugewiesenen Kulturinformationen. In diesem Fall im XAML-Element leer.</param>
        /// <returns>Der entsprechende Ressourcenstring, der vom Benutzer als Tooltip-Hilfe abgerufen werden kann.</returns>
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // The key is "E_" plus the bound name, so "X" looks up "E_X". A null or non-string
            // value gives the key "E_".
            ResourceManager resMgr = new ResourceManager(
                "branolix.RenmeRen.Lockdown.TweakHelp", GetType().Assembly);

            string strKey = string.Format("E_{0}", value as string);
            // GetString returns null when the key is absent, so that case takes the fallback
            // below.
            string strString = resMgr.GetString(strKey);

            if (!string.IsNullOrEmpty(strString))
            {
                return strString;
            }

            // Without a help text, the tooltip shows the raw bound value.
            return value;
        }


        /// <summary>
        /// Die Rueckkonvertierung wird nicht unterstuetzt.
        /// </summary>
        /// <param name="value">In den Text zurueck zu konvertieren.</param>
        /// <param name="targetType">Der Typ des Datenbindungsziels, konvertiert in ein System.String.</param>
        /// <param name="parameter">Der Konvertierungsparameter. In diesem Fall nicht benoetigt.</param>
        /// <param name="culture">Die zugewiesenen Kulturinformationen. In diesem Fall im XAML-Element leer.</param>
        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Help text is display-only, so bindings using this converter must be one-way.
            throw new NotSupportedException();
        }
    }
}
