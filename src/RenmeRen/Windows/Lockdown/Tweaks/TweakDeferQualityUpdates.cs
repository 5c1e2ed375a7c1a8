using RenmeRen.Data;
using RenmeRen.Windows.Common.Helpers;
using RenmeRen.Windows.Interop;
using Microsoft.Win32;
using Registry = RenmeRen.Windows.Common.Helpers.Registry;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
    /// <summary>
    /// Defines delay for quality updates.
    /// NOTE: Use RenmeRen tweaks to 'override' the RenmeRen user settings.
    /// TIP: Set "Scope" to "TweakScope.LocalMachine" to enforce that changes apply to all users.
    /// </summary>
    [NameAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDeferQualityUpdates_Name", true)]
    [DescriptionAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDeferQualityUpdates_Description")]      
    [IndexAttribute(220)]
    [Scope(TweakScope.LocalMachine)]
    [GroupAttribute("Continous Operation")]
    public class TweakDeferQualityUpdates : Tweak
    {
        #region Constructor

        /// <summary>
        /// Class constructor.
        /// </summary>
        public TweakDeferQualityUpdates()
        {
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Loads the currently applied tweak value (workaround).
        /// </summary>
        public override void LoadCurrentValue()
        {
            // Only DeferQualityUpdates is read back; the period does not affect the loaded state.
            var defer = (int?)Registry.GetValue(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate", "DeferQualityUpdates");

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
                // On defers by 30 days. LoadCurrentValue checks only the first value.
                Registry.SetValue(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate", "DeferQualityUpdates", 1, RegistryValueKind.DWord);
                Registry.SetValue(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate", "DeferQualityUpdatesPeriodInDays", 30, RegistryValueKind.DWord);
            }
            else
            {
                // Turning off writes zeros instead of deleting the values, so the policy values
                // stay present.
                Registry.SetValue(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate", "DeferQualityUpdates", 0, RegistryValueKind.DWord);
                Registry.SetValue(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate", "DeferQualityUpdatesPeriodInDays", 0, RegistryValueKind.DWord);
            }

        }

        #endregion
    }
}
