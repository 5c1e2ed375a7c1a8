/*
 * Controls one on/off setting through whether a single string value exists in the selected user's
 * hive: "on" means the value is absent. LoadCurrentValue tests only for presence, not content.
 * Apply deletes the value to turn the setting on, and to turn it off writes a path built from the
 * system folder and a fixed file name.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Threading;

using RenmeRen.Windows.Common.Helpers;
using System.IO;

using Registry = RenmeRen.Windows.Common.Helpers.Registry;

using Microsoft.Win32;
using System.Runtime.Versioning;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableScreensaver_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableScreensaver_Description")]
	[Data.Index(100)]
	[Data.Group("Continous Operation")]
	[Scope(TweakScope.User)]
	public class TweakDisableScreensaver : Tweak
	{
		public TweakDisableScreensaver() : base() { }

		public override void LoadCurrentValue()
		{
			// Any stored value, even an empty string, counts as present and loads as off. Only a
			// missing value loads as on.
			if (Registry.GetValue(
				Registry.SelectedUser, StringLookup.GetString(-1748920693), StringLookup.GetString(-1748920681)) != null)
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
				// Enabling deletes the value. This is the only state the load check reads as on.
				Registry.DeleteValue(Registry.SelectedUser,
					StringLookup.GetString(-1748920693), StringLookup.GetString(-1748920681));
			}
			else
			{
				// Path.Combine joins the system directory reported by Environment with the file
				// name. The value is stored as a plain string, not an expandable one.
				Registry.SetValue(Registry.SelectedUser,
					StringLookup.GetString(-1748920693), StringLookup.GetString(-1748920681), System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), StringLookup.GetString(-1748920604)), RegistryValueKind.String);
			}
		}
	}
}
