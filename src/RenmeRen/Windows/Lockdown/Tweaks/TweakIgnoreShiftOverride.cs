/*
 * Maps one LocalMachine registry value, read as a string, to a boolean setting. The value sits
 * under the same key the auto-logon tweak uses. The setting loads as off only when the value is
 * missing or equals one StringLookup text, and Apply writes 1 or 0 with String as the kind.
 */
using RenmeRen.Windows.Common.Helpers;

namespace RenmeRen.Windows.Lockdown.Tweaks {
	[Data.Group("Startup Shutdown")]
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strIgnoreShiftOverride_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strIgnoreShiftOverride_Description")]
	[AdditionalInformation("RenmeRen.Windows.Lockdown.Resources.Tweaks.strIgnoreShiftOverride_AdditionalInformation")]
	[Data.Index(110)]
	[Scope(TweakScope.LocalMachine)]
	public class TweakIgnoreShiftOverride : Tweak {
		public TweakIgnoreShiftOverride() : base() {
		}

		public override void LoadCurrentValue() {
			// The as cast makes a value of any non-string type load as null, which counts as off.
			string value = Registry.GetValue(Registry.LocalMachine, StringLookup.GetString(-1748922194), StringLookup.GetString(-1748898322)) as string;
			// Any string other than the off text loads as on, so an unexpected text is treated as
			// enabled.
			if ((value == null) || (value == StringLookup.GetString(-1748914969))) {
				Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
				Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
			}
			else {
				Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
				Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
			}
		}

		public override void Apply() {
			if (Settings.UserSettings[StringLookup.GetString(-1748922000)].GetValue<bool>(false)) {
				Registry.SetValue(Registry.LocalMachine, StringLookup.GetString(-1748922194), StringLookup.GetString(-1748898322), 1, Microsoft.Win32.RegistryValueKind.String);
			}
			else {
				// Off is written as 0 with the String kind and is not deleted, so the value stays
				// present after Apply.
				Registry.SetValue(Registry.LocalMachine, StringLookup.GetString(-1748922194), StringLookup.GetString(-1748898322), 0, Microsoft.Win32.RegistryValueKind.String);
			}
		}
	}

}
