/*
 * Maps one on/off setting onto two machine-wide DWORD values under one key, where "on" means both
 * values are 0. LoadCurrentValue fills the live and initial copies of the settings entry from that
 * check. Apply writes both zeros or deletes both values, so the two are always changed together.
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
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisablePowerSwitch_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisablePowerSwitch_Description")]
	[Data.Index(150)]
	[Data.Group("Continous Operation")]
	[Scope(TweakScope.LocalMachine)]
	public class TweakDisablePowerSwitch : Tweak
	{
		public TweakDisablePowerSwitch() : base() { }

		public override void LoadCurrentValue()
		{
			// The two reads differ only in value name. Each cast expects the stored value to be
			// absent or a DWORD.
			int? DisablePowerSwitch = (int?)Registry.GetValue(
				Registry.LocalMachine, StringLookup.GetString(-1748920528), StringLookup.GetString(-1748920483));
			int? DisablePowerSwitch_Hibernate = (int?)Registry.GetValue(
				Registry.LocalMachine, StringLookup.GetString(-1748920528), StringLookup.GetString(-1748920672));

			// A missing value does not count as 0. If one value is 0 and the other is absent, or
			// is 1, the setting loads as off.
			if (DisablePowerSwitch != null && DisablePowerSwitch == 0 &&
				DisablePowerSwitch_Hibernate != null && DisablePowerSwitch_Hibernate == 0)
			{
				this.Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
				this.Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
			}
			else
			{
				this.Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
				this.Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
			}
		}

		public override void Apply()
		{
			if (this.Settings.UserSettings[StringLookup.GetString(-1748922000)].GetValue<bool>(false))
			{
				// Writing zeros to both values gives exactly the pair the load check accepts as
				// on.
				Registry.SetValue(Registry.LocalMachine,
					StringLookup.GetString(-1748920528), StringLookup.GetString(-1748920483), 0, RegistryValueKind.DWord);
				Registry.SetValue(Registry.LocalMachine,
					StringLookup.GetString(-1748920528), StringLookup.GetString(-1748920672), 0, RegistryValueKind.DWord);
			}
			else
			{
				// Turning off removes both values rather than storing non-zero numbers. With them
				// gone, the load check's null tests fail and the setting reads as off.
				Registry.DeleteValue(Registry.LocalMachine,
					StringLookup.GetString(-1748920528), StringLookup.GetString(-1748920483));
				Registry.DeleteValue(Registry.LocalMachine,
					StringLookup.GetString(-1748920528), StringLookup.GetString(-1748920672));
			}
		}
	}
}
