/*
 * Exposes one on/off setting backed by a single machine-wide DWORD. LoadCurrentValue treats any
 * non-zero value as on and seeds the live and initial copies of the settings entry. Apply writes 1
 * or 0 from the live copy under the same key and value name.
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
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableNotifications_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableNotifications_Description")]
	[Data.Index(230)]
	[Data.Group("Continous Operation")]
	[Scope(TweakScope.LocalMachine)]
	public class TweakDisableNotifications : Tweak
	{
		public TweakDisableNotifications() : base() { }

		public override void LoadCurrentValue()
		{
			int? DisableNotificationCenter = (int?)Registry.GetValue(
				Registry.LocalMachine, StringLookup.GetString(-1748920349), StringLookup.GetString(-1748920368));

			// A missing value or 0 loads as off. Any other number loads as on, not just the 1 that
			// Apply writes.
			if (DisableNotificationCenter == null || DisableNotificationCenter == 0)
			{
				this.Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
				this.Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
			}
			else
			{
				this.Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
				this.Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
			}
		}

		public override void Apply()
		{
			if (this.Settings.UserSettings[StringLookup.GetString(-1748922000)].GetValue<bool>(false))
			{
				Registry.SetValue(Registry.LocalMachine,
					StringLookup.GetString(-1748920349), StringLookup.GetString(-1748920368), 1, RegistryValueKind.DWord);
			}
			else
			{
				// Off is written as an explicit 0, so the value exists after either branch of
				// Apply.
				Registry.SetValue(Registry.LocalMachine,
					StringLookup.GetString(-1748920349), StringLookup.GetString(-1748920368), 0, RegistryValueKind.DWord);
			}
		}
	}
}
