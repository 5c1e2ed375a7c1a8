/*
 * Exposes one on/off setting backed by a single DWORD in the selected user's hive.
 * LoadCurrentValue treats any non-zero value as on and fills the live and initial copies of the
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

namespace RenmeRen.Windows.Lockdown.Tweaks
{
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableLockWorkstation_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableLockWorkstation_Description")]
	[Data.Index(140)]
	[Data.Group("Security")]
	[Scope(TweakScope.User)]
	public class TweakDisableLockWorkstation : Tweak
	{
		public TweakDisableLockWorkstation() : base() { }

		public override void LoadCurrentValue()
		{
			int? DisableLockWorkstation = (int?)Registry.GetValue(
				Registry.SelectedUser, StringLookup.GetString(-1748920909), StringLookup.GetString(-1748921226));
			// Missing or 0 means off. Any other number, for example 2, loads as on, which is
			// broader than the 1 that Apply writes.
			if (DisableLockWorkstation == null || DisableLockWorkstation == 0)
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
					StringLookup.GetString(-1748920909), StringLookup.GetString(-1748921226), 1, RegistryValueKind.DWord);
			}
			else
			{
				// Off is stored as an explicit 0 instead of deleting the value. The load check
				// reads either form as off.
				Registry.SetValue(Registry.SelectedUser,
					StringLookup.GetString(-1748920909), StringLookup.GetString(-1748921226), 0, RegistryValueKind.DWord);
			}
		}
	}
}
