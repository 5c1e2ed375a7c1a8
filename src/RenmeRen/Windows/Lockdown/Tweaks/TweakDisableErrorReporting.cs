/*
 * Maps one on/off setting onto two DWORD values under the same key in the selected user's hive.
 * The setting reads as on only when both values hold 1, and Apply always writes both together so
 * they stay in step. LoadCurrentValue fills the live and initial copies of the settings entry;
 * Apply reads only the live copy.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using RenmeRen.Windows.Common.Helpers;

using Registry = RenmeRen.Windows.Common.Helpers.Registry;

using Microsoft.Win32;
using System.Runtime.Versioning;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableErrorReporting_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableErrorReporting_Description")]
	[Data.Index(190)]
	[Data.Group("Continous Operation")]
	[Scope(TweakScope.User)]
	public class TweakDisableErrorReporting : Tweak
	{
		public TweakDisableErrorReporting() : base() { }

		public override void LoadCurrentValue()
		{
			// The two values share a key path and differ only in value name. The (int?) cast
			// expects each stored value to be absent or a DWORD.
			int? DweDoNotReportErrors = (int?)Registry.GetValue(
				Registry.SelectedUser, StringLookup.GetString(-1748921216), StringLookup.GetString(-1748921137));
			int? Disabled = (int?)Registry.GetValue(
				Registry.SelectedUser, StringLookup.GetString(-1748921216), StringLookup.GetString(-1748921128));

			// Both values must be exactly 1. For example, 1 and 0, or 1 and missing, load as off,
			// so a half-applied state shows as off.
			if (DweDoNotReportErrors != null && DweDoNotReportErrors == 1 &&
				Disabled != null && Disabled == 1)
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
				Registry.SetValue(Registry.SelectedUser,
					StringLookup.GetString(-1748921216), StringLookup.GetString(-1748921137), 1, RegistryValueKind.DWord);
				Registry.SetValue(Registry.SelectedUser,
					StringLookup.GetString(-1748921216), StringLookup.GetString(-1748921128), 1, RegistryValueKind.DWord);
			}
			else
			{
				// Turning off writes explicit zeros rather than deleting, leaving both values
				// present.
				Registry.SetValue(Registry.SelectedUser,
					StringLookup.GetString(-1748921216), StringLookup.GetString(-1748921137), 0, RegistryValueKind.DWord);
				Registry.SetValue(Registry.SelectedUser,
					StringLookup.GetString(-1748921216), StringLookup.GetString(-1748921128), 0, RegistryValueKind.DWord);
			}
		}
	}
}
