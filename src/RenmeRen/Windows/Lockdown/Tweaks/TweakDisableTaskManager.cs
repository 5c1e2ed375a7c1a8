/*
 * Exposes one on/off setting backed by one value in the selected user's hive. LoadCurrentValue
 * converts any stored value to a bool, and Apply writes the live choice as a DWORD of 1 or 0.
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
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableTaskManager_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableTaskManager_Description")]
	[Data.Index(120)]
	[Data.Group("Security")]
	[Scope(TweakScope.User)]
	public class TweakDisableTaskManager : Tweak
	{
		public TweakDisableTaskManager() : base() { }

		public override void LoadCurrentValue()
		{
			object value = Registry.GetValue(Registry.SelectedUser, StringLookup.GetString(-1748920909), StringLookup.GetString(-1748899450));
			// When the value is missing, neither settings copy is assigned, so both keep whatever
			// they held before.
			if (value != null)
			{
				// Convert.ToBoolean maps 0 to false and any other integer to true. A string value
				// must read "True" or "False", otherwise it throws.
				bool isDisabled = Convert.ToBoolean(value);
				this.Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(isDisabled);
				this.Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(isDisabled);
			}
		}

		public override void Apply()
		{
			// The bool becomes 1 or 0, so off is stored explicitly rather than by deleting the
			// value.
			Registry.SetValue(Registry.SelectedUser, StringLookup.GetString(-1748920909), StringLookup.GetString(-1748899450), this.Settings.UserSettings[StringLookup.GetString(-1748922000)].GetValue<bool>(false) ? 1 : 0, RegistryValueKind.DWord);
		}
	}
}
