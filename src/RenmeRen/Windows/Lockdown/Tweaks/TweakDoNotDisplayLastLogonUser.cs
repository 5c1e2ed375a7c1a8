/*
 * Maps one LocalMachine DWORD registry value to a boolean setting. The setting loads as on for any
 * nonzero value, and Apply writes 1 or 0.
 */
using RenmeRen.Windows.Common.Helpers;

namespace RenmeRen.Windows.Lockdown.Tweaks {
	[Data.Index(130)]
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDoNotDisplayLastLogonUser_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDoNotDisplayLastLogonUser_Description")]
	[Data.Group("Startup Shutdown")]
	[Scope(TweakScope.LocalMachine)]
	public class TweakDoNotDisplayLastLogonUser : Tweak {
		public TweakDoNotDisplayLastLogonUser() : base() {
		}

		public override void LoadCurrentValue() {
			int? value = (int?)Registry.GetValue(Registry.LocalMachine, StringLookup.GetString(-1748898887), StringLookup.GetString(-1748898823));
			// GetValueOrDefault turns a missing value into 0, so a missing value loads as off. A
			// stored 2 loads as on, and the next Apply rewrites it as 1.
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
				Registry.SetValue(Registry.LocalMachine, StringLookup.GetString(-1748898887), StringLookup.GetString(-1748898823), 1, Microsoft.Win32.RegistryValueKind.DWord);
			}
			else {
				// Off is stored as 0 rather than by deleting the value.
				Registry.SetValue(Registry.LocalMachine, StringLookup.GetString(-1748898887), StringLookup.GetString(-1748898823), 0, Microsoft.Win32.RegistryValueKind.DWord);
			}
		}
	}

}
