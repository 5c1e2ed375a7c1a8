/*
 * Switches the machine between the maximum performance and the balanced power plan from one
 * boolean setting, using a PowerManager held by the tweak.
 */
using System;
using RenmeRen.Windows.Lockdown.Tweaks;
using RenmeRen.Data;
using RenmeRen.Windows.Interop;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
    [Scope(TweakScope.LocalMachine)]
    [Index(140)]
    [Group("Continous Operation")]
    [Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strSetHighPerformancePowerPlan_Description")]
    [Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strSetHighPerformancePowerPlan_Name", true)]
    public class TweakSetHighPerformancePowerPlan : Tweak
    {
        #region Members

        /// <summary>
        /// Shared by LoadCurrentValue and Apply for reading the active plan and setting a new one.
        /// </summary>
        private PowerManager powerManager = new PowerManager();

        #endregion

        #region Interface : Constructor

        public TweakSetHighPerformancePowerPlan() : base()
        {
        }

        #endregion

        #region Interface : Methods : Load current value

        public override void LoadCurrentValue()
        {
            // Only an exact guid match with the maximum performance plan counts as on; any other
            // active plan, including a custom one, reads as off.
            if (powerManager.GetCurrentPlan().guid == powerManager.MaximumPerformance.guid)
            {
                Settings.UserSettings[@"MBFFLT_SetHighPerformanceMode_Enabled"].SetValue(true);
                Settings.InitialUserSettings[@"MBFFLT_SetHighPerformanceMode_Enabled"].SetValue(true);
            }
            else
            {
                Settings.UserSettings[@"MBFFLT_SetHighPerformanceMode_Enabled"].SetValue(false);
                Settings.InitialUserSettings[@"MBFFLT_SetHighPerformanceMode_Enabled"].SetValue(false);
            }
        }

        #endregion

        #region Interface : Methods : Apply

        public override void Apply()
        {
            if (Settings.UserSettings["MBFFLT_SetHighPerformanceMode_Enabled"].GetValue<Boolean>(false) == true)
            {
                powerManager.SetActive(powerManager.MaximumPerformance);
            }
            else
            {
                // Turning the setting off always selects Balanced rather than the plan that was
                // active before.
                powerManager.SetActive(powerManager.Balanced);
            }
        }

        #endregion
    }
}
