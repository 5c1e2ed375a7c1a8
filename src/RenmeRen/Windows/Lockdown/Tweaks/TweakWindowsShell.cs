/*
 * Chooses the program Winlogon starts as the selected user's shell, stored as one string setting.
 * The two marker strings stand for explorer.exe and for the path from
 * ShellHelper.GetInstallDirectory. LoadCurrentValue maps the registry value to a marker and Apply
 * maps a marker back, while any other text passes through unchanged as a custom shell. Validate
 * returns a message for an empty setting, a clash with the auto start tweak or a missing install
 * directory, and null when none applies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Launcher;
using RenmeRen.Windows.Lockdown.Tweaks;
using RenmeRen.Globalization;
using RenmeRen.Data;
using RenmeRen.Windows.Common.Helpers;
using RenmeRen.Windows.Lockdown;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
    [Group("Startup Shutdown")]
    [Index(140)]
    [Scope(TweakScope.User)]
    [AdditionalInformation("RenmeRen.Windows.Lockdown.Resources.Tweaks.strWindowsShell_AdditionalInformation")]
    [Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strWindowsShell_Description")]
    [Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strWindowsShell_Name", true)]
    public class TweakWindowsShell : Tweak
    {
        #region Constants

        /// <summary>
        /// Marker values kept in the setting in place of real commands; they are compared as exact
        /// strings.
        /// </summary>
        public static readonly String DEFAULT = @"{D0ADLT-WNDSHELL-CMDL-DEFAULT}";
        public static readonly String RENMEREN = @"{D0ADLT-WNDSHELL-CMDL-DASHB}";

        #endregion

        #region Interface : Constructor

        public TweakWindowsShell() : base()
        {
        }
        
        #endregion

        #region Interface : Methods : Load current value

        public override void LoadCurrentValue()
        {
            // The value comes from the selected user's Winlogon key.
            Object value = Registry.GetValue(Registry.SelectedUser, @"Software\Microsoft\Windows NT\CurrentVersion\Winlogon", "Shell");
            String setting = value as String;

            // A missing or empty Shell value is shown as the default explorer shell.
            if (String.IsNullOrEmpty(setting) == true)
            {
                Settings.UserSettings["MBFFLT_WindowsShell_Value"].SetValue(DEFAULT);
                Settings.InitialUserSettings["MBFFLT_WindowsShell_Value"].SetValue(DEFAULT);
            }
            else
            {
                String shell = String.Empty;
                // Both comparisons ignore case, e.g. Explorer.EXE maps to DEFAULT, while a full
                // path to explorer.exe is kept as a custom shell.
                if (setting.ToLower() == @"explorer.exe")
                {
                    shell = DEFAULT;
                }
                else if (setting.ToLower() == ShellHelper.GetInstallDirectory().ToLower())
                {
                    shell = RENMEREN;
                }
                else
                {
                    // Any other command is stored as is, so Apply writes it back unchanged.
                    shell = setting;
                }

                Settings.UserSettings["MBFFLT_WindowsShell_Value"].SetValue(shell);
                Settings.InitialUserSettings["MBFFLT_WindowsShell_Value"].SetValue(shell);
            }
        }

        #endregion

        #region Interface : Methods : Apply

        public override void Apply()
        {
            String wShellSetting = Settings.UserSettings["MBFFLT_WindowsShell_Value"].GetValue<String>(null);
            if (String.IsNullOrEmpty(wShellSetting) == false)
            {
                String shell = String.Empty;
                // Marker comparisons here are case-sensitive, unlike the registry comparisons in
                // LoadCurrentValue.
                if (wShellSetting == DEFAULT)
                {
                    shell = @"explorer.exe";
                }
                else if (wShellSetting == RENMEREN)
                {
                    shell = ShellHelper.GetInstallDirectory();
                }
                else
                {
                    shell = wShellSetting;
                }

                Registry.SetValue(Registry.SelectedUser, @"Software\Microsoft\Windows NT\CurrentVersion\Winlogon", "Shell", shell, Microsoft.Win32.RegistryValueKind.String);
            }
            else
            {
                // An empty or missing setting resets the shell to explorer.exe.
                Registry.SetValue(Registry.SelectedUser, @"Software\Microsoft\Windows NT\CurrentVersion\Winlogon", "Shell", @"explorer.exe", Microsoft.Win32.RegistryValueKind.String);
            }
        }

        #endregion

        #region Interface : Methods : Validate

        public override String Validate(IEnumerable<Tweak> tweaks)
        {
            String wShellSetting = Settings.UserSettings["MBFFLT_WindowsShell_Value"].GetValue<String>(null);

            // Checks run in order and the first failing one returns its message; null means the
            // setting passed.
            if (String.IsNullOrEmpty(wShellSetting) == true)
            {
                return LocalizedStrings2.ShellNotSpecifiedMessage();
            }

            // Only the first TweakAutoStart in the list is checked. The RENMEREN shell is
            // rejected while that option's dashboard start-up is on.
            Tweak tweak = tweaks.Where(a => a.GetType() == typeof(TweakAutoStart)).FirstOrDefault();
            if ((tweak != null) && (tweak.Settings.UserSettings["AutostartAutoRun"].GetValue<Boolean>(false) == true))
            {
                if (wShellSetting == RENMEREN)
                {
                    return LocalizedStrings2.ShellConflictsWithAutoStartMessage();
                }
            }

            // This check runs for every shell choice, not only for RENMEREN.
            if (String.IsNullOrEmpty(ShellHelper.GetInstallDirectory()) == true)
            {
                return LocalizedStrings2.ShellNotFoundMessage();
            }
            return null;
        }

        #endregion
    }
}
