using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Resources;
using Microsoft.Win32;

namespace App.ConsoleHost
{
    /// <summary>
    /// Interaction logic for AutoStartPanel.xaml
    /// </summary>
    public partial class AutoStartPanel : UserControl
    {
        /// <summary>
        /// Each built-in launcher is checked once, when the panel is built. A launcher installed or
        /// removed later shows up only after the panel is created again.
        /// </summary>
        public AutoStartPanel()
        {
            InitializeComponent();

            // Stored launcher paths may carry surrounding quotes. File.Exists needs the bare path,
            // so the quotes are trimmed first.
            if (File.Exists((branolix.RenmeRen.Lockdown.Tweaks.TweakAutoStart.StartupHelperPath.Trim('"'))) == false)
            {
                this.FirstStatusImage.Visibility = Visibility.Visible;
            }

            if (File.Exists(branolix.RenmeRen.Lockdown.Tweaks.TweakAutoStart.StartupAgentPath.Trim('"')) == false)
            {
                this.SecondStatusImage.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The filter and title come from the localized resources. Cancelling the dialog leaves the
        /// current path text unchanged.
        /// </summary>
        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            ResourceManager resMgr = new ResourceManager("branolix.RenmeRen.Lockdown.UserControls.TweakAutoStart", GetType().Assembly);

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = resMgr.GetString("S_txtOFDFilter");
            ofd.Title = resMgr.GetString("S_txtOFDTitle");
            // ShowDialog returns bool?, so comparing with true treats both null and false as
            // cancelled.
            if (ofd.ShowDialog() == true)
            {
                // The chosen file is stored in quotes, matching the quoted form that the
                // constructor's checks trim.
                this.PathTextBox.Text = "\"" + ofd.FileName + "\"";
            }
        }
    }
}

namespace branolix.RenmeRen.Lockdown.UserControls
{
    /// <summary>
    /// Konvertiert den Inhalt des TweakAutoStart-RadioButtons in einen booleschen Wert
    /// und zurueck.
    /// </summary>
    public class TweakAutoStartConverter : System.Windows.Data.IValueConverter
    {

        /// <summary>
        /// Konvertiert den Inhalt des RadioButtons in einen booleschen Wert.
        /// </summary>
        /// <param name="value">Der entsprechende Wert des Pfades vor dem Konvertieren.</param>
        /// <param name="targetType">Der Typ des Datenbindungsziels, konvertiert in System.Boolean.</param>
        /// <param name="parameter">Der Konvertierungsparameter. Gibt an, welcher RadioButton
        /// abgefragt wird oder ob der eigene Pfad geliefert werden soll.</param>
        /// <param name="culture">Die zugewiesenen Kulturinformationen. In diesem Fall im XAML-Element leer.</param>
        /// <returns>Gibt einen booleschen Wert in Abhaengigkeit vom Konvertierungsparameter, ob
        /// CIAN oder FCC.</returns>
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // The parameter names the bound control. HasCommon, Cian, Fcc and HasOwn each get a
            // bool for their radio button, and Path gets the text for the custom-path box.
            string mePath = string.Empty, con = string.Empty;
            if (value is string)
            {
                if (parameter is string)
                {
                    mePath = (string)value; // der Pfad
                    con = (string)parameter; // der ConverterParameter

                    // The placeholder is expanded before any comparison. On a typical 64-bit
                    // Windows, "%ProgramFilesX86%\x.exe" becomes "C:\Program Files (x86)\x.exe".
                    mePath = mePath.Replace(
                        "%ProgramFilesX86%",
                        Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86));

                    // An empty path means the common choice.
                    if (mePath == String.Empty)
                    {
                        if (con == "HasCommon")
                        {
                            return true; // der RadioButton enhaelt die entsprechende Angabe
                        }
                        else if (con == "Path")
                        {
                            return String.Empty;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (mePath == Tweaks.TweakAutoStart.StartupHelperPath)
                    {
                        if (con == "Cian")
                        {
                            return true; // der RadioButton enhaelt die entsprechende Angabe
                        }
                        else if (con == "Path")
                        {
                            return String.Empty;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (mePath == Tweaks.TweakAutoStart.StartupAgentPath)
                    {
                        if (con == "Fcc")
                        {
                            return true; // der RadioButton enhaelt die entsprechende Angabe
                        }
                        else if (con == "Path")
                        {
                            return String.Empty;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (con == "HasOwn")
                        {
                            return true; // der RadioButton enhaelt die entsprechende Angabe
                        }
                        else if (con == "Path")
                        {
                            return mePath;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            // If the value or the parameter is not a string, including a null value, the common
            // choice is selected.
            if (parameter as string == "HasCommon")
            {
                return true;
            }
            else if (parameter as string == "Path")
            {
                return String.Empty;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Konvertiert einen booleschen Wert zurück in den Text eines RadioButtons.
        /// </summary>
        /// <param name="value">Der entsprechende Radio-Button, in System.Boolean zu konvertieren.</param>
        /// <param name="targetType">Der Typ, in dem der Text zurueckgegeben wird, also String.</param>
        /// <param name="parameter">Der Konvertierungsparameter. Gibt an, welcher RadioButton
        /// ausgewaehlt wurde.</param>
        /// <param name="culture">Die zugewiesenen Kulturinformationen. In diesem Fall im XAML-Element leer.</param>
        /// <returns>Gibt den richtigen, in Abhaengigkeit vom Konvertierungsparameter ausgewaehlten String
        /// fuer die jeweilige Datenbindung zurueck.</returns>
        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a checked HasCommon, Cian or Fcc button produces its own path. An empty string
            // stands for the common choice.
            if (value is bool)
            {
                bool radio = (bool)value;
                string con = parameter as string;
                // An unchecked button leaves the path that the checked one has just set.
                if (radio == false)
                {
                    return System.Windows.Data.Binding.DoNothing;
                }
                if (radio == true)
                {
                    if (con == "HasCommon")
                    {
                        return String.Empty;
                    }
                }
                if (radio == true)
                {
                    if (con == "Cian")
                    {
                        return Tweaks.TweakAutoStart.StartupHelperPath;
                    }
                }
                if (radio == true)
                {
                    if (con == "Fcc")
                    {
                        return Tweaks.TweakAutoStart.StartupAgentPath;
                    }
                }

                // A checked HasOwn, or any other checked button, yields the localized S_txtOwnPath
                // text.
                ResourceManager resourceManager =
                    new ResourceManager("branolix.RenmeRen.Lockdown.UserControls.TweakAutoStart",
                    this.GetType().Assembly);

                return resourceManager.GetString("S_txtOwnPath");
            }

            // Values that are not bool, such as the path box text, pass through unchanged.
            return value;
        }
    }
}
