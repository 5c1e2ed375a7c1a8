using RenmeRen.Data;
using RenmeRen.Windows.Common.Helpers;
using RenmeRen.Windows.Interop;
using Microsoft.Win32;
using Registry = RenmeRen.Windows.Common.Helpers.Registry;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
    /// <summary>
    /// Defines delay for feature updates.
    /// NOTE: Use RenmeRen tweaks to 'override' the RenmeRen user settings.
    /// TIP: Set "Scope" to "TweakScope.LocalMachine" to enforce that changes apply to all users.
    /// </summary>
    [GroupAttribute("Continous Operation")]
    [NameAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDeferFeatureUpdates_Name", true)]
    [DescriptionAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDeferFeatureUpdates_Description")]
    [Scope(TweakScope.LocalMachine)]
    [IndexAttribute(210)]
    public class TweakDeferFeatureUpdates : Tweak
    {
        #region Constructor

        /// <summary>
        /// Class constructor.
        /// </summary>
        public TweakDeferFeatureUpdates()
        {
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Loads the currently applied tweak value (workaround).
        /// </summary>
        public override void LoadCurrentValue()
        {
            // Only DeferFeatureUpdates is read back. The period and BranchName values do not
            // affect the loaded state.
            var defer = (int?)Registry.GetValue(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate", "DeferFeatureUpdates");

            // A missing value, or any value other than 1, loads as off.
            if (defer == 1)
            {
                Settings.UserSettings["Disable"].SetValue(true);
                Settings.InitialUserSettings["Disable"].SetValue(true);
            }
            else
            {
                Settings.UserSettings["Disable"].SetValue(false);
                Settings.InitialUserSettings["Disable"].SetValue(false);
            }

        }

        /// <summary>
        /// Applies the Tweak.
        /// </summary>
        /// <remarks>The tweak is completly independent from other tweaks.
        /// Values of other tweaks are not taken into account.</remarks>
        public override void Apply()
        {

            if (Settings.UserSettings["Disable"].GetValue(false))
            {
                // All three values are written together; LoadCurrentValue checks only the first.
                Registry.SetValue(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate", "DeferFeatureUpdates", 1, RegistryValueKind.DWord);
                Registry.SetValue(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate", "DeferFeatureUpdatesPeriodInDays", 30, RegistryValueKind.DWord);
                Registry.SetValue(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate", "BranchName", 32, RegistryValueKind.DWord);
            }
            else
            {
                // Turning off writes explicit values instead of deleting them, so the policy
                // values stay present with 0, 16 and 0.
                Registry.SetValue(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate", "DeferFeatureUpdates", 0, RegistryValueKind.DWord);
                Registry.SetValue(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate", "DeferFeatureUpdatesPeriodInDays", 16, RegistryValueKind.DWord);
                Registry.SetValue(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate", "BranchName", 0, RegistryValueKind.DWord);
            }
        }

        #endregion
    }
}
