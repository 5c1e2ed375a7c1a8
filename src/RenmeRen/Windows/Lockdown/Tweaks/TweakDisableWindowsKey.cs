/*
 * Treats a binary LocalMachine registry value as on only when it equals the keyMap bytes exactly.
 * Apply writes the whole array when on and deletes the value when off, so any other bytes stored
 * there are replaced or removed.
 */
using RenmeRen.Windows.Common.Helpers;
using System;

namespace RenmeRen.Windows.Lockdown.Tweaks {
	[Data.Index(100)]
	[Data.Group("Security")]
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableWindowsKey_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableWindowsKey_Description")]
	[Scope(TweakScope.LocalMachine)]
	[AdditionalInformation("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableWindowsKey_AdditionalInformation")]
	public class TweakDisableWindowsKey : Tweak {
		/// <summary>
		/// The exact bytes that are both written and compared. Changing any byte makes values
		/// written earlier load as off.
		/// </summary>
		private byte[] keyMap = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0, 6, 0, 0, 0, 0, 0, 56, 0, 0, 0, 91, 224, 0, 0, 92, 224, 0, 0, 29, 0, 0, 0, 29, 224, 0, 0, 0, 0 };
		public TweakDisableWindowsKey() : base() {
		}

		/// <summary>
		/// Two nulls are equal and one null is unequal. Otherwise the structural comparer checks
		/// length and every element, so arrays of 36 and 35 bytes never match.
		/// </summary>
		private static bool ByteArrayCompare(byte[] a1, byte[] a2) {
			if ((a1 == null) && (a2 == null)) {
				return true;
			}
			if ((a1 == null) || (a2 == null)) {
				return false;
			}
			return ((System.Collections.IStructuralEquatable)a1).Equals(a2, System.Collections.StructuralComparisons.StructuralEqualityComparer);
		}

		public override void LoadCurrentValue() {
			// The as cast turns a missing or non-binary value into null, which never equals the
			// non-null keyMap, so the setting loads as off.
			bool isDisabled = TweakDisableWindowsKey.ByteArrayCompare(Registry.GetValue(Registry.LocalMachine, StringLookup.GetString(-1748899458), StringLookup.GetString(-1748899673)) as byte[], keyMap);
			Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(isDisabled);
			Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(isDisabled);
		}

		public override void Apply() {
			if (Settings.UserSettings[StringLookup.GetString(-1748922000)].GetValue<bool>(false)) {
				Registry.SetValue(Registry.LocalMachine, StringLookup.GetString(-1748899458), StringLookup.GetString(-1748899673), keyMap, Microsoft.Win32.RegistryValueKind.Binary);
			}
			else {
				// Off removes the value entirely instead of storing an empty array.
				Registry.DeleteValue(Registry.LocalMachine, StringLookup.GetString(-1748899458), StringLookup.GetString(-1748899673));
			}
		}
	}

}
