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
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableSoundScheme_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableSoundScheme_Description")]
	[Data.Index(300)]
	[Data.Group("Continous Operation")]
	[Scope(TweakScope.User)]
	public class TweakDisableSoundScheme : Tweak
	{
		public TweakDisableSoundScheme() : base() { }

		/// <summary>
		/// Passing string.Empty as the value name selects the key's default (unnamed) value. A
		/// non-string value becomes null through `as` and reads as off, as does any string other
		/// than the fixed one.
		/// </summary>
		public override void LoadCurrentValue()
		{
			if ((Registry.GetValue(
				Registry.SelectedUser, StringLookup.GetString(-1748920613), string.Empty) as string) == StringLookup.GetString(-1748920797))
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
			// On sets the scheme string first, then walks every subkey two levels down. Each
			// entry's target child is the entry name plus a fixed suffix.
			if (this.Settings.UserSettings[StringLookup.GetString(-1748922000)].GetValue<bool>(false))
			{
				Registry.SetValue(Registry.SelectedUser,
					StringLookup.GetString(-1748920613), string.Empty, StringLookup.GetString(-1748920797), RegistryValueKind.String);
				// The key is opened writable. If it is missing, only the scheme string is changed.
				RegistryKey registryKey = Registry.OpenSubKey(
					Registry.SelectedUser, StringLookup.GetString(-1748920769), true);
				if (registryKey != null)
				{
					foreach (string name in Registry.GetSubKeyNames(registryKey))
					{
						RegistryKey registryKey2 = Registry.OpenSubKey(registryKey, name, true);
						if (registryKey2 != null)
						{
							foreach (string name2 in Registry.GetSubKeyNames(registryKey2))
							{
								// The suffix makes a path relative to registryKey2. Entries that
								// lack this child are skipped.
								RegistryKey registryKey3 = Registry.OpenSubKey(
									registryKey2, name2 + StringLookup.GetString(-1748920806), true);
								if (registryKey3 != null)
								{
									// The default value is set to an empty string rather than
									// deleted, so it still exists but names no file.
									Registry.SetValue(registryKey3, string.Empty, string.Empty, RegistryValueKind.String);
									registryKey3.Close();
								}
							}
							registryKey2.Close();
						}
					}
					registryKey.Close();
					return;
				}
			}
			else
			{
				// Off writes a different scheme string, then copies each entry's default value
				// from a second child, named by another suffix, into the child cleared above.
				Registry.SetValue(Registry.SelectedUser,
					StringLookup.GetString(-1748920613), string.Empty, StringLookup.GetString(-1748920726), RegistryValueKind.String);
				RegistryKey registryKey4 = Registry.OpenSubKey(
					Registry.SelectedUser, StringLookup.GetString(-1748920769), true);
				if (registryKey4 != null)
				{
					foreach (string name3 in Registry.GetSubKeyNames(registryKey4))
					{
						RegistryKey registryKey5 = Registry.OpenSubKey(registryKey4, name3, true);
						if (registryKey5 != null)
						{
							foreach (string name4 in Registry.GetSubKeyNames(registryKey5))
							{
								RegistryKey registryKey6 = Registry.OpenSubKey(
									registryKey5, name4 + StringLookup.GetString(-1748920709), true);
								if (registryKey6 != null)
								{
									// The source key is closed before the target is opened, so
									// only one child key is open at a time.
									string text = Registry.GetValue(registryKey6, string.Empty) as string;
									registryKey6.Close();
									// Entries with no string default in the source are left as
									// they are. A target cleared earlier stays empty in that case.
									if (text != null)
									{
										RegistryKey registryKey7 = Registry.OpenSubKey(
											registryKey5, name4 + StringLookup.GetString(-1748920806), true);
										if (registryKey7 != null)
										{
											Registry.SetValue(registryKey7, string.Empty, text, RegistryValueKind.String);
											registryKey7.Close();
										}
									}
								}
							}
							registryKey5.Close();
						}
					}
					registryKey4.Close();
				}
			}
		}
	}
}
