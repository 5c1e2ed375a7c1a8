using RenmeRen.Data;
using RenmeRen.Windows.Interop;
using RenmeRen.Windows.Common.Helpers;
using System;
using Microsoft.Win32;
using Registry = RenmeRen.Windows.Common.Helpers.Registry;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
    /// <summary>
    /// Defines options for disabling Cortana.
    /// NOTE: The RenmeRen tweaks have precedence over the RenmeRen user settings.
    /// TIP: Set "Scope" to "TweakScope.LocalMAchine" to enforce that changes apply to all users.
    /// </summary>
    [Scope(TweakScope.LocalMachine)]
    [MaxWindowsVersion(Interop.Windows.WindowsVersion.Windows10)]
    [MinWindowsVersion(Interop.Windows.WindowsVersion.WindowsXP64)]
    [GroupAttribute("Continous Operation")]
    [NameAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableCortana_Name", true)]
    [DescriptionAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableCortana_Description")]
    [IndexAttribute(260)]
    public class TweakDisableCortana : Tweak
    {
        #region Constructor

        public TweakDisableCortana()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Loads the currently applied tweak value and sets it to internal variables (workaround).
        /// </summary>
        public override void LoadCurrentValue()
        {
            // Windows reads the policy from this key on 32-bit and 64-bit systems alike. Apply uses
            // the same path, so both methods always touch the same key.
            string rootKey = @"SOFTWARE\Policies\Microsoft\Windows\Windows Search";

            int? allowCortana = (int?)Registry.GetValue(Registry.LocalMachine, rootKey, "AllowCortana");
            // Disable true corresponds to AllowCortana 0. A missing value, or any other value,
            // loads as not disabled.
            if (allowCortana == 0)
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
            // This must stay in step with the path in LoadCurrentValue, or the applied value will
            // not be read back.
            string rootKey = @"SOFTWARE\Policies\Microsoft\Windows\Windows Search";

            // Turning off writes AllowCortana 1 instead of deleting the value.
            if (Settings.UserSettings["Disable"].GetValue(false))
                Registry.SetValue(Registry.LocalMachine, rootKey, "AllowCortana", 0, RegistryValueKind.DWord);
            else
                Registry.SetValue(Registry.LocalMachine, rootKey, "AllowCortana", 1, RegistryValueKind.DWord);
        }

        #endregion
    }
}
