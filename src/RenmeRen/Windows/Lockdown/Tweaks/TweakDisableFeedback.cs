/*
 * Maps one on/off setting onto two DWORD values under one key in the selected user's hive, where
 * "on" means both values are 0. LoadCurrentValue sets the live and initial copies of the settings
 * entry from that check. Apply either writes both zeros or removes both values, so turning the
 * setting off leaves no values behind rather than storing other numbers.
 */
using System;
using System.Linq;
using System.Text;

using RenmeRen.Windows.Common;
using RenmeRen.Windows.Common.Helpers;

using Microsoft.Win32;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Registry = RenmeRen.Windows.Common.Helpers.Registry;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableFeedback_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableFeedback_Description")]
	[Data.Index(240)]
	[Data.Group("Continous Operation")]
	[Scope(TweakScope.User)]
	public class TweakDisableFeedback : Tweak
	{
		public TweakDisableFeedback() : base() { }

		public override void LoadCurrentValue()
		{
			int? DweNumberOfSIUFInPeriod = (int?)Registry.GetValue(
				Registry.SelectedUser, StringLookup.GetString(-1748921297), StringLookup.GetString(-1748921341));
			int? DwePeriodInNanoSeconds = (int?)Registry.GetValue(
				 Registry.SelectedUser, StringLookup.GetString(-1748921297), StringLookup.GetString(-1748921239));

			// Both values must be present and 0. A missing value does not count as zero, so 0 and
			// missing, or no values at all, load as off.
			if (DweNumberOfSIUFInPeriod != null && DweNumberOfSIUFInPeriod == 0 &&
				DwePeriodInNanoSeconds != null && DwePeriodInNanoSeconds == 0)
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
				// Both values are written as 0 together, which is exactly the pair the load check
				// accepts.
				Registry.SetValue(Registry.SelectedUser,
					StringLookup.GetString(-1748921297), StringLookup.GetString(-1748921341), 0, RegistryValueKind.DWord);
				Registry.SetValue(Registry.SelectedUser,
					StringLookup.GetString(-1748921297), StringLookup.GetString(-1748921239), 0, RegistryValueKind.DWord);
			}
			else
			{
				// Turning off deletes the values instead of writing non-zero numbers. Without
				// them, the load check's requirement of two stored zeros fails, so the setting
				// reads back as off.
				Registry.DeleteValue(Registry.SelectedUser,
					StringLookup.GetString(-1748921297), StringLookup.GetString(-1748921341));
				Registry.DeleteValue(Registry.SelectedUser,
					StringLookup.GetString(-1748921297), StringLookup.GetString(-1748921239));
			}
		}
	}
}
