/*
 * Ties one on/off setting to the monitor timeout while on AC power. LoadCurrentValue reads the
 * current power policies through PowerManager and treats a zero AC video timeout as on. Apply does
 * not touch the policy structures. Instead it launches an external program with one of two
 * argument strings, so the change only shows up in a later load once that program has finished.
 */
using System;
using System.Linq;
using System.Text;

using RenmeRen.Windows.Common;

using RenmeRen.Windows.Interop;

using Microsoft.Win32;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableMonitorStandby_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableMonitorStandby_Description")]
	[Data.Index(120)]
	[Data.Group("Continous Operation")]
	[Scope(TweakScope.LocalMachine)]
	public class TweakDisableMonitorStandby : Tweak
	{
		public TweakDisableMonitorStandby() : base() { }

		public override void LoadCurrentValue()
		{
			PowerManager.GLOBAL_POWER_POLICY global_POWER_POLICY;
			PowerManager.POWER_POLICY pOWER_POLICY;

			// Only the per-user part of the second policy is inspected, and within it only the AC
			// video timeout.
			PowerManager.GetCurrentPowerPolicies(out global_POWER_POLICY, out pOWER_POLICY);

			// A timeout of 0 is treated as "never turn off the display". Any positive timeout,
			// such as 600, loads as off.
			if (pOWER_POLICY.user.VideoTimeoutAc == 0)
			{
				this.Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
				this.Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
			}
			else
			{
				this.Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
				this.Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
			}
		}

		public override void Apply()
		{
			if (this.Settings.UserSettings[StringLookup.GetString(-1748922000)].GetValue<bool>(false))
			{
				// Both branches run the same program with different arguments. UseShellExecute set
				// to false together with CreateNoWindow keeps a console window from appearing.
				System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(StringLookup.GetString(-1748921263), StringLookup.GetString(-1748920414))
				{
					UseShellExecute = false,
					CreateNoWindow = true
				});
			}
			else
			{
				// The returned Process is not kept, so Apply does not wait for the program to exit
				// and does not check its exit code.
				System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(StringLookup.GetString(-1748921263), StringLookup.GetString(-1748920445))
				{
					UseShellExecute = false,
					CreateNoWindow = true
				});
			}
		}
	}
}
