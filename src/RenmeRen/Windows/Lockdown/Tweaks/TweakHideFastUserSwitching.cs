/*
 * Maps one LocalMachine DWORD registry value, under the same key as the last-logon-user tweak, to
 * a boolean setting. Any nonzero value loads as on, and Apply writes 1 or 0.
 */
using RenmeRen.Windows.Common.Helpers;
using System;

namespace RenmeRen.Windows.Lockdown.Tweaks {
	[Data.Index(110)]
	[Data.Group("Security")]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strHideFastUserSwitching_Description")]
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strHideFastUserSwitching_Name", true)]
	[Scope(TweakScope.LocalMachine)]
	public class TweakHideFastUserSwitching : Tweak {
		public TweakHideFastUserSwitching() : base() {
		}

		public override void LoadCurrentValue() {
			int? value = (int?)Registry.GetValue(Registry.LocalMachine, StringLookup.GetString(-1748898887), StringLookup.GetString(-1748898430));
			// A missing value reads as 0 and loads as off. A nonzero value such as 3 loads as on
			// and becomes 1 after the next Apply.
			if (value.GetValueOrDefault() != 0) {
				Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
				Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
				return;
			}
			Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
			Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
		}

		public override void Apply() {
			if (Settings.UserSettings[StringLookup.GetString(-1748922000)].GetValue<bool>(false)) {
				Registry.SetValue(Registry.LocalMachine, StringLookup.GetString(-1748898887), StringLookup.GetString(-1748898430), 1, Microsoft.Win32.RegistryValueKind.DWord);
			}
			else {
				// Writing 0 keeps the value present instead of deleting it.
				Registry.SetValue(Registry.LocalMachine, StringLookup.GetString(-1748898887), StringLookup.GetString(-1748898430), 0, Microsoft.Win32.RegistryValueKind.DWord);
			}
		}
	}

}
