/*
 * Mirrors the per-user Explorer policy value NoDriveTypeAutoRun into the boolean "Disable" setting
 * and writes it back. LoadCurrentValue reads the value for Registry.SelectedUser and sets
 * UserSettings and InitialUserSettings to the same result. Apply writes one of two fixed values,
 * chosen by UserSettings alone.
 */
using Microsoft.Win32;
using RenmeRen.Common;
using RenmeRen.Data;
using RenmeRen.Windows.Interop;
using RenmeRen.Windows.Common.Helpers;
using Registry = RenmeRen.Windows.Common.Helpers.Registry;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
    /// <summary>
    /// Defines options for disabling AutoRun of drives.
    /// NOTE: The RenmeRen tweaks have precedence over the RenmeRen user settings.
    /// TIP: Set "Scope" to "TweakScope.LocalMAchine" to enforce that changes apply to all users.
    /// </summary>
    [IndexAttribute(180)]
    [DescriptionAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableAutoRun_Description")]
    [NameAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableAutoRun_Name", true)]
    [GroupAttribute("Security")]
    [Scope(TweakScope.User)]
    public class TweakDisableAutoRun : Tweak
    {
        public TweakDisableAutoRun()
        {
        }


        public override void LoadCurrentValue()
        {
            int? noDriveTypeAutoRun = (int?)Registry.GetValue(Registry.SelectedUser, @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoDriveTypeAutoRun");
            // Only an exact 255 counts as disabled; a missing value (null), 145 or any other
            // number loads as false.
            if (noDriveTypeAutoRun == 255)
            {
                // Both settings get the same value, so a freshly loaded tweak starts with its user
                // and initial settings equal.
                Settings.UserSettings["Disable"].SetValue(true);
                Settings.InitialUserSettings["Disable"].SetValue(true);
            }
            else
            {
                Settings.UserSettings["Disable"].SetValue(false);
                Settings.InitialUserSettings["Disable"].SetValue(false);
            }
        }

        public override void Apply()
        {
            // A missing setting defaults to false, so 145 is written; Apply never deletes the
            // value.
            if (Settings.UserSettings["Disable"].GetValue(false))
                Registry.SetValue(Registry.SelectedUser, @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoDriveTypeAutoRun", 255, RegistryValueKind.DWord);
            else
                Registry.SetValue(Registry.SelectedUser, @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoDriveTypeAutoRun", 145, RegistryValueKind.DWord);
        }
    }
}
