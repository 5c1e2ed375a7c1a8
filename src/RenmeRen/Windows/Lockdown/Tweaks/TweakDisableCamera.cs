using RenmeRen.Data;
using RenmeRen.Windows.Interop;
using RenmeRen.Windows.Common.Helpers;
using Microsoft.Win32;
using Registry = RenmeRen.Windows.Common.Helpers.Registry;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
    /// <summary>
    /// Defines options for enabling or disabling camera.
    /// NOTE: The RenmeRen tweaks have precedence over the RenmeRen user settings.
    /// TIP: Set "Scope" to "TweakScope.LocalMAchine" to enforce that changes apply to all users.
    /// </summary>
    [Scope(TweakScope.LocalMachine)]
    [GroupAttribute("Continous Operation")]
    [NameAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableCamera_Name", true)]
    [DescriptionAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableCamera_Description")]
    [IndexAttribute(280)]
    public class TweakDisableCamera : Tweak
    {
        #region Constructor

        /// <summary>
        /// Class constructor.
        /// </summary>
        public TweakDisableCamera()
        {
           
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Loads the currently applied tweak value (workaround).
        /// </summary>
        public override void LoadCurrentValue()
        {
            // camera disable workaround with Windows Hello for Business login
            int? accessEnableSetting = (int?)Registry.GetValue(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Privacy", "AccessEnabled");

            // A missing value, or any nonzero value, loads as not disabled.
            if (accessEnableSetting != null && accessEnableSetting == 0)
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
            
            // camera disable workaround with Windows Hello for Business login
            if (Settings.UserSettings["Disable"].GetValue(false))
                Registry.SetValue(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Privacy", "AccessEnabled", 0, RegistryValueKind.DWord);
            else
                Registry.SetValue(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Privacy", "AccessEnabled", 1, RegistryValueKind.DWord);
        }

        #endregion
    }
}
