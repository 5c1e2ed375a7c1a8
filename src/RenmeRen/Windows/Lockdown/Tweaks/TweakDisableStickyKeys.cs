/*
 * Stores one on/off setting as a string value in the selected user's hive. LoadCurrentValue treats
 * the setting as on only when the value equals one specific string, and Apply writes that string
 * or a different one. The early returns stand in for else branches: each path sets the live and
 * initial copies of the settings entry, or writes, exactly once.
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
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableStickyKeys_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableStickyKeys_Description")]
	[Data.Index(160)]
	[Data.Group("Security")]
	[Scope(TweakScope.User)]
	public class TweakDisableStickyKeys : Tweak
	{
		public TweakDisableStickyKeys() : base() { }

		public override void LoadCurrentValue()
		{
			string value = Registry.GetValue(Registry.SelectedUser, StringLookup.GetString(-1748920757), StringLookup.GetString(-1748899418)) as string;
			// An exact, case-sensitive string comparison decides the result. The "off" string that
			// Apply writes, a missing value, a non-string value or any other text all load as off.
			if (value != null && value == StringLookup.GetString(-1748899406))
			{
				this.Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
				this.Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
				return;
			}
			this.Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
			this.Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
		}

		public override void Apply()
		{
			if (this.Settings.UserSettings[StringLookup.GetString(-1748922000)].GetValue<bool>(false))
			{
				Registry.SetValue(
					Registry.SelectedUser, StringLookup.GetString(-1748920757), StringLookup.GetString(-1748899418), StringLookup.GetString(-1748899406), RegistryValueKind.String);
				return;
			}
			// Off is stored as a second fixed string instead of deleting the value, so after Apply
			// the value is always one of the two strings.
			Registry.SetValue(
				Registry.SelectedUser, StringLookup.GetString(-1748920757), StringLookup.GetString(-1748899418), StringLookup.GetString(-1748899448), RegistryValueKind.String);
		}
	}
}
