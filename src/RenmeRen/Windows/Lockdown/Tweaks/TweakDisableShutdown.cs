/*
 * Exposes one on/off setting backed by a single DWORD in the selected user's hive.
 * LoadCurrentValue reads any non-zero value as on and seeds the live and initial copies of the
 * settings entry. Apply writes 1 or 0 from the live copy.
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
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableShutdown_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableShutdown_Description")]
	[Data.Index(150)]
	[Data.Group("Security")]
	[Scope(TweakScope.User)]
	public class TweakDisableShutdown : Tweak
	{
		public TweakDisableShutdown() : base() { }

		public override void LoadCurrentValue()
		{
			int? NoClose = (int?)Registry.GetValue(
				Registry.SelectedUser, StringLookup.GetString(-1748921709), StringLookup.GetString(-1748920631));

			// Missing or 0 loads as off. Any other number, such as 2, loads as on.
			if (NoClose == null || NoClose == 0) 
			{
				this.Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
				this.Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
			}
			else
			{
				this.Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
				this.Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
			}
		}

		public override void Apply()
		{
			if (this.Settings.UserSettings[StringLookup.GetString(-1748922000)].GetValue<bool>(false))
			{
				Registry.SetValue(Registry.SelectedUser,
					StringLookup.GetString(-1748921709), StringLookup.GetString(-1748920631), 1, RegistryValueKind.DWord);
			}
			else
			{
				// Off is written as an explicit 0 instead of deleting, so after Apply the value
				// exists in both cases.
				Registry.SetValue(Registry.SelectedUser,
					StringLookup.GetString(-1748921709), StringLookup.GetString(-1748920631), 0, RegistryValueKind.DWord);
			}
		}
	}
}
