/*
 * Toggles the Winlogon AutoRestartShell DWORD in the LocalMachine hive through a single Enabled
 * user setting. LoadCurrentValue sets both the user setting and its initial copy from the
 * registry, and Apply writes 1 or 0 back.
 */
using RenmeRen.Data;
using RenmeRen.Windows.Common.Helpers;
using Microsoft.Win32;
using Registry = RenmeRen.Windows.Common.Helpers.Registry;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
    [Group("Startup Shutdown")]
    [Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strAutoRestartShell_Name", true)]
    [Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strAutoRestartShell_Description")]
    [Index(145)]
    [Scope(TweakScope.LocalMachine)]
    public class TweakAutoRestartShell : Tweak
    {
        private const string USER_SETTING_ENABLED = "Enabled";
        private const string ValueAutoRestartShell = "AutoRestartShell";

        #region Constructors
        public TweakAutoRestartShell() : base()
        {
        }
        #endregion

        #region Public Methods
        public override void LoadCurrentValue()
        {
            // Load the current value
            if (((int?)Registry.GetValue(Registry.LocalMachine, Registry.PolicyKey_WindowsNtCurrentVersionWinlogon, ValueAutoRestartShell) ?? 0) == 0)
            {
                // Both copies get the same value, so right after loading the setting equals its
                // initial copy.
                Settings.UserSettings[USER_SETTING_ENABLED].SetValue(false);
                Settings.InitialUserSettings[USER_SETTING_ENABLED].SetValue(false);
            }
            else
            {
                Settings.UserSettings[USER_SETTING_ENABLED].SetValue(true);
                Settings.InitialUserSettings[USER_SETTING_ENABLED].SetValue(true);
            }
        }

        public override void Apply()
        {
            // Set the value to 1 to restart the shell automatically, otherwise set it to 0
            if (Settings.UserSettings[USER_SETTING_ENABLED].GetValue<bool>(false)) // true equals 1 for reg values
            {
                Registry.SetValue(Registry.LocalMachine, Registry.PolicyKey_WindowsNtCurrentVersionWinlogon, ValueAutoRestartShell, 1, RegistryValueKind.DWord);
            }
            else
            {
                // Disabling writes an explicit 0 instead of deleting the value; LoadCurrentValue
                // reads that back the same as a missing value.
                Registry.SetValue(Registry.LocalMachine, Registry.PolicyKey_WindowsNtCurrentVersionWinlogon, ValueAutoRestartShell, 0, RegistryValueKind.DWord);
            }
        }
        #endregion
    }
}
