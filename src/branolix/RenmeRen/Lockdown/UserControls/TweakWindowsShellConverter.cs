/*
 * Two-way converter between a shell command string and a group of radio buttons plus a text box,
 * with the binding's ConverterParameter naming the target property. Convert classifies the command
 * as standard (empty or explorer.exe), the helper path, the agent path, or external. It returns
 * true only for the matching radio, and the command text only for an external one. ConvertBack
 * turns a checked radio back into its command string.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Windows.Data;

namespace branolix.RenmeRen.Lockdown.UserControls
{
    public class TweakWindowsShellConverter : IValueConverter
    {
        public TweakWindowsShellConverter()
        {
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string actualValue = null, parameterValue = null;

            #region String value and parameter
            if ((value is string) && (parameter is string))
            {
                actualValue = (string)value;
                parameterValue = (string)parameter;

                // The placeholder is expanded to the 32-bit Program Files folder before comparing,
                // so a stored "%PROGRAMFILES%\…" value can equal a fully expanded helper or agent
                // path.
                actualValue = actualValue.Replace("%PROGRAMFILES%", System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86));
                // Only this comparison ignores case; the helper and agent paths must match
                // exactly, or the value falls through to external.
                if (actualValue == string.Empty || actualValue.ToLower() == "explorer.exe")
                {
                    if (parameterValue == "IsStandardChecked")
                        return true;
                    else if (parameterValue == "TextBoxIsVisible")
                        return string.Empty;
                    else
                        return false;
                }
                else if (actualValue == branolix.RenmeRen.Lockdown.Tweaks.TweakWindowsShell.ShellHelperPath)
                {
                    if (parameterValue == "IsReleaseChecked")
                        return true;
                    else if (parameterValue == "TextBoxIsVisible")
                        return string.Empty;
                    else
                        return false;
                }
                else if (actualValue == branolix.RenmeRen.Lockdown.Tweaks.TweakWindowsShell.ShellAgentPath)
                {
                    if (parameterValue == "IsDebugChecked")
                        return true;
                    else if (parameterValue == "TextBoxIsVisible")
                        return string.Empty;
                    else
                        return false;
                }

                else if (parameterValue == "IsExternalChecked")
                    return true;
                else if (parameterValue == "TextBoxIsVisible")
                    return actualValue;
                else
                    return false;
            }
            #endregion


            #region Parameter only
            // A null or non-string value is treated like an empty command, so the standard radio
            // starts checked and the text box is empty.
            if (((parameter as string) == "IsStandardChecked"))
            {
                return true;
            }
            else if ((parameter as string) == "TextBoxIsVisible")
            {
                return string.Empty;
            }
            else
            {
                return false;
            }
            #endregion
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool? boolValue = null;
            string parameterValue = null;
            ResourceManager res = null;

            if ((value is bool))
            {
                boolValue = (bool)value;
                parameterValue = parameter as string;

                // Only a checked radio yields its command. False leaves the source as it is, and a
                // checked external option returns the ListBoxText resource string.
                if (boolValue == false)
                    return Binding.DoNothing;
                else if (boolValue == true && parameterValue == "IsStandardChecked")
                    return "explorer.exe";
                else if (boolValue == true && parameterValue == "IsReleaseChecked")
                    return branolix.RenmeRen.Lockdown.Tweaks.TweakWindowsShell.ShellHelperPath;
                else if (boolValue == true && parameterValue == "IsDebugChecked")
                    return branolix.RenmeRen.Lockdown.Tweaks.TweakWindowsShell.ShellAgentPath;
                else
                {
                    // Reached for a checked radio whose parameter names none of the three known
                    // commands, in practice the external option.
                    res = new ResourceManager("Lockdown.Resources.Dialogs.Dialogs", GetType().Assembly);
                    return res.GetString("ListBoxText");
                }
            }

            // Non-bool values pass back unchanged to the source.
            return value;
        }

        #endregion
    }
}
