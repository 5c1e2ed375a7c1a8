/*
 * Sets a DWORD named BrowsClsU under the machine-wide SOFTWARE\Microsoft\VisualStudio key from one
 * boolean setting: 2 when enabled, 4 when disabled.
 */
using System;
using RenmeRen.Windows.Lockdown.Tweaks;
using RenmeRen.Data;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
    [Scope(TweakScope.LocalMachine)]
    [Index(270)]
    [Group("Continous Operation")]
    [Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strUseWindowsKeyboard_Description")]
    [Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strUseWindowsKeyboard_Name", true)]
    public class TweakUseWindowsKeyboard : Tweak
    {
        #region Interface : Constructor

        public TweakUseWindowsKeyboard() : base()
        {
        }

        #endregion

        #region Interface : Methods : Load current value

        public override void LoadCurrentValue()
        {
            // The as cast yields null when the value is missing or is not an Int32.
            Int32? value = Common.Helpers.Registry.GetValue(Common.Helpers.Registry.LocalMachine, @"SOFTWARE\Microsoft\VisualStudio", "BrowsClsU") as Int32?;
            // Only a stored 4 reads as disabled; 2, any other number or a missing value reads as
            // enabled.
            if ((value == 4) && (value != null))
            {
                Settings.UserSettings[@"MBFFLT_UseWindowsKeyboard_Enabled"].SetValue(false);
                Settings.InitialUserSettings[@"MBFFLT_UseWindowsKeyboard_Enabled"].SetValue(false);
            }
            else
            {
                Settings.UserSettings[@"MBFFLT_UseWindowsKeyboard_Enabled"].SetValue(true);
                Settings.InitialUserSettings[@"MBFFLT_UseWindowsKeyboard_Enabled"].SetValue(true);
            }
        }

        #endregion

        #region Interface : Methods : Apply

        public override void Apply()
        {
            // With no stored setting the default is true, so Apply writes 2.
            if (Settings.UserSettings[@"MBFFLT_UseWindowsKeyboard_Enabled"].GetValue<Boolean>(true) == true)
            {
                Common.Helpers.Registry.SetValue(Common.Helpers.Registry.LocalMachine, @"SOFTWARE\Microsoft\VisualStudio", "BrowsClsU", 2, Microsoft.Win32.RegistryValueKind.DWord);
            }
            else
            {
                Common.Helpers.Registry.SetValue(Common.Helpers.Registry.LocalMachine, @"SOFTWARE\Microsoft\VisualStudio", "BrowsClsU", 4, Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

        #endregion
    }
}
