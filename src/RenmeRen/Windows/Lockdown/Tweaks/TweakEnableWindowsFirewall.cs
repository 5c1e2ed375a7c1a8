/*
 * Keeps the same value name in three LocalMachine registry keys in step and exposes them as one
 * boolean setting. LoadCurrentValue reports on only when all three hold 1. Apply writes one shared
 * text from StringLookup into all three keys for each state, passing DWord as the kind.
 */
using RenmeRen.Windows.Common.Helpers;

namespace RenmeRen.Windows.Lockdown.Tweaks {
	[Scope(TweakScope.LocalMachine)]
	[Data.Index(100)]
	[Data.Group("Security")]
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strEnableWindowsFirewall_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strEnableWindowsFirewall_Description")]
	public class TweakEnableWindowsFirewall : Tweak {
		public TweakEnableWindowsFirewall() : base() {
		}

		public override void LoadCurrentValue() {
			// Each read casts to int?, so a missing value becomes null and can never equal 1.
			int? firstValue = (int?)Registry.GetValue(Registry.LocalMachine, StringLookup.GetString(-1748898853), StringLookup.GetString(-1748898970));
			int? secondValue = (int?)Registry.GetValue(Registry.LocalMachine, StringLookup.GetString(-1748898999), StringLookup.GetString(-1748898970));
			int? thirdValue = (int?)Registry.GetValue(Registry.LocalMachine, StringLookup.GetString(-1748899180), StringLookup.GetString(-1748898970));
			// All three must be 1. For example, 1, 1 and 0, or 1, 1 and a missing value, load as
			// off.
			if (firstValue == 1
				&& secondValue == 1
				&& thirdValue == 1) {
				Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
				Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
				return;
			}
			Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
			Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
		}

		public override void Apply() {
			if (Settings.UserSettings[StringLookup.GetString(-1748922000)].GetValue<bool>(false)) {
				// The three writes run one after another. If one throws, the keys written before
				// it keep their new value while later ones stay unchanged.
				Registry.SetValue(Registry.LocalMachine, StringLookup.GetString(-1748898853), StringLookup.GetString(-1748898970), StringLookup.GetString(-1748912031), Microsoft.Win32.RegistryValueKind.DWord);
				Registry.SetValue(Registry.LocalMachine, StringLookup.GetString(-1748898999), StringLookup.GetString(-1748898970), StringLookup.GetString(-1748912031), Microsoft.Win32.RegistryValueKind.DWord);
				Registry.SetValue(Registry.LocalMachine, StringLookup.GetString(-1748899180), StringLookup.GetString(-1748898970), StringLookup.GetString(-1748912031), Microsoft.Win32.RegistryValueKind.DWord);
			}
			else {
				// Off uses a different StringLookup text for the same three keys. The ignore-shift
				// tweak compares against that same text to detect off.
				Registry.SetValue(Registry.LocalMachine, StringLookup.GetString(-1748898853), StringLookup.GetString(-1748898970), StringLookup.GetString(-1748914969), Microsoft.Win32.RegistryValueKind.DWord);
				Registry.SetValue(Registry.LocalMachine, StringLookup.GetString(-1748898999), StringLookup.GetString(-1748898970), StringLookup.GetString(-1748914969), Microsoft.Win32.RegistryValueKind.DWord);
				Registry.SetValue(Registry.LocalMachine, StringLookup.GetString(-1748899180), StringLookup.GetString(-1748898970), StringLookup.GetString(-1748914969), Microsoft.Win32.RegistryValueKind.DWord);
			}
		}
	}

}
