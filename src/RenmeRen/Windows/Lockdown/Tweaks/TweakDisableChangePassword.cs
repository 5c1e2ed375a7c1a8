/*
 * Mirrors the per-user System policy value DisableChangePassword into the boolean "Disable"
 * setting. LoadCurrentValue reads it for Registry.SelectedUser and fills UserSettings and
 * InitialUserSettings alike. Apply writes it back from UserSettings, always with DWord kind, so
 * the value is present after any Apply.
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
    /// Defines options for changing the password.
    /// NOTE: The RenmeRen tweaks have precedence over the RenmeRen user settings.
    /// TIP: Set "Scope" to "TweakScope.LocalMAchine" to enforce that changes apply to all users.
    /// </summary>
    [DescriptionAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableChangePassword_Description")]
    [IndexAttribute(130)]
    [NameAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableChangePassword_Name", true)]
    [GroupAttribute("Security")]
    [Scope(TweakScope.User)]
    public class TweakDisableChangePassword : Tweak
    {
        public TweakDisableChangePassword()
        {
        }

        public override void LoadCurrentValue()
        {
            int? disableChangePassword = (int?)Registry.GetValue(Registry.SelectedUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System", "DisableChangePassword");
            // Only a value of 1 loads as disabled; a missing value (null), 0 or any other number
            // loads as false.
            if (disableChangePassword == 1)
            {
                // Both settings are set together, so the loaded state starts out identical in user
                // and initial settings.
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
            // An unset "Disable" defaults to false, which writes "0" rather than removing the
            // value.
            if (Settings.UserSettings["Disable"].GetValue(false))
                Registry.SetValue(Registry.SelectedUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System", "DisableChangePassword", "1", RegistryValueKind.DWord);
            else
                Registry.SetValue(Registry.SelectedUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System", "DisableChangePassword", "0", RegistryValueKind.DWord);
        }
    }
}
