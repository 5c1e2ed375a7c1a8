/*
 * Mirrors one per-user DWORD registry value, read and written through Registry.SelectedUser, into
 * a single boolean setting. LoadCurrentValue writes the same result to both UserSettings and
 * InitialUserSettings. Apply reads only UserSettings and always writes a value back rather than
 * deleting it.
 */
using RenmeRen.Windows.Common.Helpers;

namespace RenmeRen.Windows.Lockdown.Tweaks {
	[Scope(TweakScope.User)]
	[Data.Group("Continous Operation")]
	[Data.Index(160)]
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableWPFHardwareAcceleration_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableWPFHardwareAcceleration_Description")]
	public class TweakDisableWPFHardwareAcceleration : Tweak {
		public TweakDisableWPFHardwareAcceleration() : base() {
		}

		public override void LoadCurrentValue() {
			// A missing value casts to null. A value stored as something other than an int would
			// make this cast throw instead.
			int? value = (int?)Registry.GetValue(Registry.SelectedUser, StringLookup.GetString(-1748899525), StringLookup.GetString(-1748899566));
			// Only exactly 1 counts as on. Null compares false and 2 also compares false, so both
			// load as off.
			if (value == 1) {
				Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
				Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
				return;
			}
			Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
			Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
		}

		public override void Apply() {
			if (Settings.UserSettings[StringLookup.GetString(-1748922000)].GetValue<bool>(false)) {
				Registry.SetValue(Registry.SelectedUser, StringLookup.GetString(-1748899525), StringLookup.GetString(-1748899566), 1, Microsoft.Win32.RegistryValueKind.DWord);
				return;
			}
			// Off is stored as an explicit 0, so the value exists after any Apply.
			Registry.SetValue(Registry.SelectedUser, StringLookup.GetString(-1748899525), StringLookup.GetString(-1748899566), 0, Microsoft.Win32.RegistryValueKind.DWord);
		}
	}

}
