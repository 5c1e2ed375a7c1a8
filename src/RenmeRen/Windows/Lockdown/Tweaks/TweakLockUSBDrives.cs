/*
 * Maps one LocalMachine DWORD registry value to a boolean setting. Exactly 4 means on. Apply
 * writes one of two StringLookup texts, passing DWord as the kind.
 */
using RenmeRen.Windows.Common.Helpers;

namespace RenmeRen.Windows.Lockdown.Tweaks {
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strLockUSBDrives_Description")]
	[Data.Group("Security")]
	[Data.Index(190)]
	[Scope(TweakScope.LocalMachine)]
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strLockUSBDrives_Name", true)]
	public class TweakLockUSBDrives : Tweak {
		public TweakLockUSBDrives() : base() {
		}

		public override void LoadCurrentValue() {
			int? value = (int?)Registry.GetValue(Registry.LocalMachine, StringLookup.GetString(-1748898316), StringLookup.GetString(-1748898524));
			// Only 4 counts as on. A missing value (null) or any other number, such as 3, loads as
			// off.
			if (value == 4) {
				Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
				Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
			}
			else {
				Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
				Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
			}
		}

		public override void Apply() {
			if (Settings.UserSettings[StringLookup.GetString(-1748922000)].GetValue<bool>(false)) {
				// The on text must be what the registry layer stores as 4, or the next load
				// reports off.
				Registry.SetValue(Registry.LocalMachine, StringLookup.GetString(-1748898316), StringLookup.GetString(-1748898524), StringLookup.GetString(-1748898512), Microsoft.Win32.RegistryValueKind.DWord);
			}
			else {
				// Off also writes a value instead of deleting it, so the value is always present
				// after Apply.
				Registry.SetValue(Registry.LocalMachine, StringLookup.GetString(-1748898316), StringLookup.GetString(-1748898524), StringLookup.GetString(-1748898552), Microsoft.Win32.RegistryValueKind.DWord);
			}
		}
	}

}
