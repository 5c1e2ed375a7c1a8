/*
 * Controls whether a user's desktop names a screensaver by deleting or writing the SCRNSAVE.EXE
 * value under Control Panel\Desktop. That key sits in the hive reached through
 * RegistryRoots.UsersKey and reguserkey. The tweak reads as true when the value is absent.
 * LoadValue reads the value into CurrentValue and IsDefault, ValidateValue deletes or writes it to
 * match ConvertedValue, and ApplyValue writes the scrnsave.scr path back whatever the value. Each
 * method opens and closes its own keys.
 */
using System;
using System.Linq;
using System.IO;
using branolix.RenmeRen.Lockdown;
using Microsoft.Win32;
using System.Security;
using System.Security.AccessControl;
using branolix.m;
using App.ConsoleHost;

namespace branolix.RenmeRen.Lockdown.Tweaks
{
public class TweakDisableScreensaver : Tweak
{
	public TweakDisableScreensaver()
		: base()
	{
		DefaultValue = "true";
		Type = TweakType.Bool;
		Menu = TweakMenu.ContinousOperation;
		// Starts as true, the same reading that LoadValue gives for a missing value or an error.
		CurrentValue = (object)true;
	}

	#region value and convertedvalue
	override public object ConvertedValue
	{
		get
		{
			try
			{
				if (String.IsNullOrEmpty(Value))
				{ return CurrentValue; }
				else
					return Boolean.Parse(Value);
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
				Value = value.ToString();
				IsDefault = String.Equals(Value, "false", StringComparison.OrdinalIgnoreCase);
				IsModified = !Equals(value, CurrentValue);
			}
			catch (Exception ex)
			{
				ErrorReporter.Exception(ex, this, value);
				throw;
			}
		}
	}
	#endregion

	#region apply
	override public void ValidateValue(string reguserkey)
	{
		RegistryKey reguser = null;
		RegistryKey reg = null;
		try
		{
			reguser = RegistryRoots.UsersKey.OpenSubKey(reguserkey);
			try
			{
				reg = reguser.OpenSubKey(@"Control Panel\Desktop", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl);
				if ((Boolean)ConvertedValue == true)
				{
					// DeleteValue with one argument throws when the name is absent, so this check
					// keeps an already-cleared setting from failing.
					if (reg.GetValueNames().Contains("SCRNSAVE.EXE"))
					{
						reg.DeleteValue("SCRNSAVE.EXE");
					}
				}
				else
				{
					// The System special folder is joined with scrnsave.scr, for example
					// C:\Windows\System32\scrnsave.scr.
					reg.SetValue("SCRNSAVE.EXE", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "scrnsave.scr"), RegistryValueKind.String);
				}
			}
			finally
			{
				// reg is still null if opening the subkey threw, hence the null-conditional close.
				reg?.Close();
				reguser.Close();
			}
		}
		catch (Exception ex)
		{
			ErrorReporter.Exception(ex, this, reguserkey, reguser, reg);
			throw;
		}
	}
	#endregion

	#region defaultize
	override public void ResetValue()
	{
		try
		{
			IsDefault = (Boolean)CurrentValue == false;
		}
		catch (Exception ex)
		{
			ErrorReporter.Exception(ex, this);
			throw;
		}
	}
	#endregion

	#region initialize
	override public void LoadValue(string reguserkey)
	{
		RegistryKey reguser = null;
		RegistryKey reg = null;
		Object objTemp = null;
		try
		{
			reguser = RegistryRoots.UsersKey.OpenSubKey(reguserkey);
			try
			{
				reg = reguser.OpenSubKey(@"Control Panel\Desktop", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);
				objTemp = reg.GetValue("SCRNSAVE.EXE");
				reg.Close();
				// Any data at all, even an empty string, counts as a screensaver being set and
				// reads as false.
				if (objTemp == null)
				{
					CurrentValue = true;
				}
				else
					CurrentValue = false;
				ResetValue();
				// we do this so we get the default value if we are in an error
			}
			catch
			{
				// A missing user hive or Desktop key gives a null key and a NullReferenceException
				// inside this try, which ends here as true and default.
				CurrentValue = true;
				IsDefault = true;
			}
			finally
			{
				if (reguser != null)
					reguser.Close();
			}
		}
		catch (Exception ex)
		{
			ErrorReporter.Exception(ex, this, reguserkey, reguser, reg, objTemp);
			throw;
		}
	}
	#endregion

	#region rundefaultize
	override public void ApplyValue(string reguserkey)
	{
		RegistryKey reg = null;
		RegistryKey reguser = null;
		try
		{
			reguser = RegistryRoots.UsersKey.OpenSubKey(reguserkey);
			try
			{
				reg = reguser.OpenSubKey(@"Control Panel\Desktop", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.SetValue);
				reg.SetValue("SCRNSAVE.EXE", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "scrnsave.scr"), RegistryValueKind.String);
			}
			finally
			{
				reg?.Close();
				reguser.Close();
			}
		}
		catch (Exception ex)
		{
			ErrorReporter.Exception(ex, this, reguserkey, reguser, reg);
			throw;
		}
	}
	#endregion
}
}
