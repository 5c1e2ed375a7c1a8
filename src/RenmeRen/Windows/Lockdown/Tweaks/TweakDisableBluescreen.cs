using System.Linq;
using Microsoft.Win32;
using RenmeRen.Common;
using RenmeRen.Data;
using RenmeRen.Windows.Interop;
using RenmeRen.Windows.Common.Helpers;
using Registry = RenmeRen.Windows.Common.Helpers.Registry;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
    /// <summary>
    /// Defines options for to show a Windows Blue screen in case of an error.
    /// NOTE: The RenmeRen tweaks have precedence over the RenmeRen user settings.
    /// TIP: Set "Scope" to "TweakScope.LocalMAchine" to enforce that changes apply to all users.
    /// </summary>
    [NameAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableBluescreen_Name", true)]
    [DescriptionAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableBluescreen_Description")]
    [Scope(TweakScope.LocalMachine)]
    [IndexAttribute(180)]
    [GroupAttribute("Continous Operation")]
    public class TweakDisableBluescreen : Tweak
    {
        #region Constructor

        /// <summary>
        /// Class constructor.
        /// </summary>
        public TweakDisableBluescreen()
        {
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Loads the currently applied tweak value and sets it to internal variables (workaround).
        /// </summary>
        public override void LoadCurrentValue()
        {
            int? autoReboot = (int?)Registry.GetValue(Registry.LocalMachine, @"SYSTEM\CurrentControlSet\Control\CrashControl", "AutoReboot");
            // Disable true maps to AutoReboot 1. A missing value or 0 loads as false.
            if (autoReboot == 1)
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
            // Turning off writes 0 explicitly instead of deleting the value.
            if (Settings.UserSettings["Disable"].GetValue(false))
                Registry.SetValue(Registry.LocalMachine, @"SYSTEM\CurrentControlSet\Control\CrashControl", "AutoReboot", 1, RegistryValueKind.DWord);
            else
                Registry.SetValue(Registry.LocalMachine, @"SYSTEM\CurrentControlSet\Control\CrashControl", "AutoReboot", 0, RegistryValueKind.DWord);
        }

        #endregion
    }
}
