/*
 * Switches the selected user's sound setup between two states. The state is recognised only by the
 * default value of one key, which LoadCurrentValue compares with a fixed string. Apply first
 * writes that default value and then walks a two-level tree under a second key: each group subkey
 * holds entry subkeys, and each entry has child keys reached by appending a fixed suffix to its
 * name. Turning on clears one child's default value for every entry. Turning off copies another
 * child's default value into it.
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
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableSoundScheme_Name", true)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableSoundScheme_Description")]
	[Data.Index(300)]
	[Data.Group("Continous Operation")]
	[Scope(TweakScope.User)]
	public class TweakDisableSoundScheme : Tweak
	{
		public TweakDisableSoundScheme() : base() { }

		public override void LoadCurrentValue()
		{
			// An empty value name addresses the key's default (unnamed) value. A non-string or
			// missing value yields null through the as cast and loads as off.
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
			if (this.Settings.UserSettings[StringLookup.GetString(-1748922000)].GetValue<bool>(false))
			{
				// The scheme marker is written before the tree walk, so if the second key cannot
				// be opened, only the marker changes.
				Registry.SetValue(Registry.SelectedUser,
					StringLookup.GetString(-1748920613), string.Empty, StringLookup.GetString(-1748920797), RegistryValueKind.String);
				// Opened writable because the walk writes into keys below it.
				RegistryKey rootKey = Registry.OpenSubKey(
					Registry.SelectedUser, StringLookup.GetString(-1748920769), true);
				if (rootKey != null)
				{
					// The walk goes group by group, then entry by entry. Each opened key is closed
					// before the loop moves on.
					foreach (string groupName in Registry.GetSubKeyNames(rootKey))
					{
						RegistryKey groupKey = Registry.OpenSubKey(rootKey, groupName, true);
						if (groupKey != null)
						{
							foreach (string entryName in Registry.GetSubKeyNames(groupKey))
							{
								// The suffix makes a path relative to groupKey. Entries that
								// lack this child are skipped.
								RegistryKey targetKey = Registry.OpenSubKey(
									groupKey, entryName + StringLookup.GetString(-1748920806), true);
								if (targetKey != null)
								{
									// Writes an empty string to the target child's default value.
									// Entries are cleared one by one with no other check.
									Registry.SetValue(targetKey, string.Empty, string.Empty, RegistryValueKind.String);
									targetKey.Close();
								}
							}
							groupKey.Close();
						}
					}
					rootKey.Close();
					return;
				}
			}
			else
			{
				// Turning off writes a different marker string, which the load check does not
				// match, so the setting reads as off.
				Registry.SetValue(Registry.SelectedUser,
					StringLookup.GetString(-1748920613), string.Empty, StringLookup.GetString(-1748920726), RegistryValueKind.String);
				RegistryKey rootKey = Registry.OpenSubKey(
					Registry.SelectedUser, StringLookup.GetString(-1748920769), true);
				if (rootKey != null)
				{
					foreach (string groupName in Registry.GetSubKeyNames(rootKey))
					{
						RegistryKey groupKey = Registry.OpenSubKey(rootKey, groupName, true);
						if (groupKey != null)
						{
							foreach (string entryName in Registry.GetSubKeyNames(groupKey))
							{
								// The source child is found with a different suffix than the
								// target. For example, group G and entry E read under G from E
								// plus the source suffix and write to E plus the target suffix.
								RegistryKey sourceKey = Registry.OpenSubKey(
									groupKey, entryName + StringLookup.GetString(-1748920709), true);
								if (sourceKey != null)
								{
									string sourceValue = Registry.GetValue(sourceKey, string.Empty) as string;
									// The source key is closed before the target is opened, so at
									// most one entry-level key is open at a time.
									sourceKey.Close();
									// The as cast skips entries whose source default value is
									// missing or not a string, and leaves their target unchanged.
									if (sourceValue != null)
									{
										RegistryKey targetKey = Registry.OpenSubKey(
											groupKey, entryName + StringLookup.GetString(-1748920806), true);
										if (targetKey != null)
										{
											Registry.SetValue(targetKey, string.Empty, sourceValue, RegistryValueKind.String);
											targetKey.Close();
										}
									}
								}
							}
							groupKey.Close();
						}
					}
					rootKey.Close();
				}
			}
		}
	}
}
