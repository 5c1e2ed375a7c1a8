/*
 * Exposes one on/off setting backed by a single machine-wide DWORD whose meaning is inverted. The
 * setting is on when the stored value is 0 or missing. LoadCurrentValue seeds the live and initial
 * copies of the settings entry from that test. Apply writes 0 for on and 1 for off.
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
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableTelemetry_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableTelemetry_Description")]
	[Data.Index(170)]
	[Data.Group("Security")]
	[Scope(TweakScope.LocalMachine)]
	public class TweakDisableTelemetry : Tweak
	{
		public TweakDisableTelemetry() : base() { }

		public override void LoadCurrentValue()
		{
			int? AllowTelemetry = (int?)Registry.GetValue(
				Registry.LocalMachine, StringLookup.GetString(-1748899351), StringLookup.GetString(-1748899376));

			// Missing loads as on, just like 0. Any other number, for example 1 or 3, loads as
			// off.
			if (AllowTelemetry == null || AllowTelemetry == 0)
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
				// On is stored as 0, the inverse of the other tweaks that store 1 for on.
				Registry.SetValue(Registry.LocalMachine,
					StringLookup.GetString(-1748899351), StringLookup.GetString(-1748899376), 0, RegistryValueKind.DWord);
			}
			else
			{
				// Off writes 1 rather than deleting the value, because a missing value would load
				// back as on.
				Registry.SetValue(Registry.LocalMachine,
					StringLookup.GetString(-1748899351), StringLookup.GetString(-1748899376), 1, RegistryValueKind.DWord);
			}
		}
	}
}
