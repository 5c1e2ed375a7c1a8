/*
 * A boolean startup tweak mapped to the per-user exeActivityMode DWORD under the LogonUI
 * authentication key. LoadValue reads that DWORD into CurrentValue, where only a stored 0 means
 * true. ConvertedValue parses the edited string Value and tracks IsDefault and IsModified.
 * ValidateValue writes 0 or 1 back for the chosen setting. The registry methods open the user's
 * hive by name under RegistryRoots.UsersKey, and the writing ones do nothing unless the Windows
 * version is at least VistaOrWindows7.
 */
using System;
using Microsoft.Win32;
using App.ConsoleHost;

namespace branolix.RenmeRen.Lockdown.Tweaks
{
	public class TweakBootToDesktop : Tweak
	{
		public TweakBootToDesktop()
		{
			DefaultValue = "False";
			Type = TweakType.Bool;
			Menu = TweakMenu.StartupShutdown;
			CurrentValue = false;
		}

		/// <summary>
		/// An empty or null Value falls back to the loaded CurrentValue. Otherwise the text must be
		/// "true" or "false" in any letter case, or bool.Parse throws.
		/// </summary>
		public override object ConvertedValue
		{
			get
			{
				try
				{
					if (string.IsNullOrEmpty(Value))
						return CurrentValue;
					else
						return bool.Parse(Value);
				}
				catch (Exception ex)
				{
					ErrorReporter.Exception(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					// Setting true gives Value "True" and IsDefault false, and it gives IsModified
					// true when the loaded value was false.
					Value = value.ToString();
					IsDefault = (Value == "False");
					IsModified = !Equals(value, CurrentValue);
				}
				catch (Exception ex)
				{
					ErrorReporter.Exception(ex, this, value);
					throw;
				}
			}
		}

		/// <summary>
		/// IsDefault becomes true when the loaded value is false, which matches DefaultValue
		/// "False". The cast throws if CurrentValue is not a bool.
		/// </summary>
		public override void ResetValue()
		{
			try
			{
				this.IsDefault = !(bool)CurrentValue;
			}
			catch (Exception ex)
			{
				ErrorReporter.Exception(ex, this);
				throw;
			}
		}

		public override void LoadValue(string userName)
		{
			RegistryKey rk = null, writeKey = null;
			int? exeActivityMode = null;

			try
			{
				// If the hive, key or value is missing, or the value is not an int, the inner
				// catch treats the setting as false and default rather than failing.
				rk = RegistryRoots.UsersKey.OpenSubKey(userName);
				try
				{
					writeKey = rk.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Authentication\LogonUI", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);
					exeActivityMode = (int?)writeKey.GetValue(@"exeActivityMode", null);

					if (exeActivityMode != null && exeActivityMode == 0)
					{
						// No splascreen -> hide activity indicator = boot to desktop
						CurrentValue = true;
					}
					else
					{
						// splashscreen enabled -> boot to shell
						CurrentValue = false;
					}
					// Called after CurrentValue is set so that IsDefault reflects the value just
					// read.
					this.ResetValue();
				}
				catch
				{
					CurrentValue = false;
					this.IsDefault = true;
				}
				finally
				{
					writeKey?.Close();
					rk?.Close();
				}
			}
			catch (Exception ex)
			{
				ErrorReporter.Exception(ex, this, userName, rk, writeKey, exeActivityMode);
				throw;
			}
		}

		public override void ValidateValue(string userName)
		{
			RegistryKey rk = null, writeKey = null;

			try
			{
                if (branolix.m.Common.Windows.Version >= branolix.m.Common.Windows.VistaOrWindows7)
                {
                    rk = RegistryRoots.UsersKey.OpenSubKey(userName, RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.WriteKey);
                    try
                    {
                        writeKey = rk.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Authentication\LogonUI", RegistryKeyPermissionCheck.ReadWriteSubTree);

                        // True writes 0, which LoadValue reads back as true, and false writes 1.
                        if ((bool)ConvertedValue)
                        {
                            writeKey.SetValue(@"exeActivityMode", 0, RegistryValueKind.DWord);
                        }
                        else
                        {
                            writeKey.SetValue(@"exeActivityMode", 1, RegistryValueKind.DWord);
                        }
                        
                        writeKey.Close();
                    }
                    finally
                    {
                        rk.Close();
                    }
                }
			}
			catch (Exception ex)
			{
				ErrorReporter.Exception(ex, this, userName, rk, writeKey);
				throw;
			}
		}

		public override void ApplyValue(string userName)
		{
			RegistryKey rk = null, writeKey = null;

			try
            {
                if (branolix.m.Common.Windows.Version >= branolix.m.Common.Windows.VistaOrWindows7)
                {
                    rk = RegistryRoots.UsersKey.OpenSubKey(userName, RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.WriteKey);
                    try
                    {
                        writeKey = rk.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Authentication\LogonUI", RegistryKeyPermissionCheck.ReadWriteSubTree);
                        // The string "1" is converted to the DWORD 1, which LoadValue reads as
                        // false.
                        writeKey.SetValue(@"exeActivityMode", "1", RegistryValueKind.DWord);
                        writeKey.Close();
                    }
                    finally
                    {
                        rk.Close();
                    }
                }
			}
			catch (Exception ex)
			{
				ErrorReporter.Exception(ex, this, userName, rk, writeKey);
				throw;
			}
		}
	}
}
