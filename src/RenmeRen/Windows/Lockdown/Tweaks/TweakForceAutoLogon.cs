/*
 * Maps one LocalMachine DWORD registry value, stored under the same key the ignore-shift tweak
 * uses, to a boolean setting. Any nonzero value loads as on, and Apply writes 1 or 0.
 */
using RenmeRen.Windows.Common.Helpers;

namespace RenmeRen.Windows.Lockdown.Tweaks {
	[Data.Group("Startup Shutdown")]
	[Data.Index(120)]
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strForceAutoLogon_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strForceAutoLogon_Description")]
	[Scope(TweakScope.LocalMachine)]
	public class TweakForceAutoLogon : Tweak {
		public TweakForceAutoLogon() : base() {
		}

		public override void LoadCurrentValue() {
			int? value = (int?)Registry.GetValue(Registry.LocalMachine, StringLookup.GetString(-1748922194), StringLookup.GetString(-1748899275));
			// A missing value becomes 0 through GetValueOrDefault and loads as off. A value of 5
			// loads as on and is normalised to 1 by the next Apply.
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
				Registry.SetValue(Registry.LocalMachine, StringLookup.GetString(-1748922194), StringLookup.GetString(-1748899275), 1, Microsoft.Win32.RegistryValueKind.DWord);
			}
			else {
				// Off leaves the value present with 0 instead of deleting it.
				Registry.SetValue(Registry.LocalMachine, StringLookup.GetString(-1748922194), StringLookup.GetString(-1748899275), 0, Microsoft.Win32.RegistryValueKind.DWord);
			}
		}
	}

}
