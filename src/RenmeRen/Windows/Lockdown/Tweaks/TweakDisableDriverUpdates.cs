/*
 * Exposes one on/off setting stored as a single machine-wide registry DWORD. LoadCurrentValue
 * reads that value and seeds the live and initial copies of the settings entry, and Apply writes
 * the live choice back under the same key and value name.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using RenmeRen.Windows.Common.Helpers;

using Registry = RenmeRen.Windows.Common.Helpers.Registry;

using Microsoft.Win32;
using System.Runtime.Versioning;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableDriverUpdates_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableDriverUpdates_Description")]
	[Data.Index(200)]
	[Data.Group("Continous Operation")]
	[Scope(TweakScope.LocalMachine)]
	public class TweakDisableDriverUpdates : Tweak
	{
		public TweakDisableDriverUpdates() : base() { }

		public override void LoadCurrentValue()
		{
			int? DweDoNotConnectToWindowsUpdate = (int?)Registry.GetValue(Registry.LocalMachine, StringLookup.GetString(-1748921394), StringLookup.GetString(-1748921170));

			// Only a stored 1 counts as enabled. A missing value, 0 or any other number such as 2
			// loads as false.
			if (DweDoNotConnectToWindowsUpdate != null && DweDoNotConnectToWindowsUpdate == 1)
			{
				this.Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
				// The live and initial copies get the same value, so right after loading they
				// agree.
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
				// Turning off writes an explicit 0 instead of removing the value, so a later
				// LoadCurrentValue reads back the same choice either way.
				Registry.SetValue(Registry.LocalMachine, StringLookup.GetString(-1748921394), StringLookup.GetString(-1748921170), 1, RegistryValueKind.DWord);
			}
			else
			{
				Registry.SetValue(Registry.LocalMachine, StringLookup.GetString(-1748921394), StringLookup.GetString(-1748921170), 0, RegistryValueKind.DWord);
			}
		}
	}
}
