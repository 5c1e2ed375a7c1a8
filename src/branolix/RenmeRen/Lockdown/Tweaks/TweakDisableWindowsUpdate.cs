/*
 * Enables or disables the Windows Update service by writing the Start value of the wuauserv
 * service key under the local machine root. LoadValue reads that value into CurrentValue and
 * derives IsDefault through ResetValue. ValidateValue writes 4 or 2 according to ConvertedValue,
 * and ApplyValue writes 2. ConvertedValue parses Value as a bool, or yields the loaded state when
 * Value is empty.
 */
using System;
using branolix.RenmeRen.Lockdown;
using Microsoft.Win32;
using System.Security;
using System.Security.AccessControl;
using branolix.m;
using App.ConsoleHost;

namespace branolix.RenmeRen.Lockdown.Tweaks
{
public class TweakDisableWindowsUpdate : Tweak
{
	public TweakDisableWindowsUpdate()
		: base()
	{
		DefaultValue = "true";
		Type = TweakType.Bool;
		Menu = TweakMenu.ContinousOperation;
		CurrentValue = (object)false;
		IsUserSpecific = false;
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
		RegistryKey reg = null;
		try
		{
			// CreateSubKey creates the service key if it is absent and opens it for writing, so
			// the write does not need the key to exist already.
			reg = RegistryRoots.LocalMachineKey.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\wuauserv", RegistryKeyPermissionCheck.ReadWriteSubTree);
			if ((Boolean)ConvertedValue == true)
			{
				// true writes 4, disabled. LoadValue reads true only for exactly 4, so the two stay
				// in step.
				reg.SetValue("Start", 0x00000004, RegistryValueKind.DWord);
			}
			else
			{
				// 2 starts the service automatically.
				reg.SetValue("Start", 0x00000002, RegistryValueKind.DWord);
			}
			reg.Close();
		}
		catch (Exception ex)
		{
			ErrorReporter.Exception(ex, this, reguserkey, reg);
			throw;
		}
	}
	#endregion

	#region defaultize
	override public void ResetValue()
	{
		try
		{
			// Here IsDefault means the service is not at 4, since CurrentValue is true only for
			// that value.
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
		RegistryKey reg = null;
		int? objTemp = null;
		try
		{
			try
			{
				reg = RegistryRoots.LocalMachineKey.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\wuauserv", RegistryKeyPermissionCheck.Default, RegistryRights.ExecuteKey);
				// GetValue returns null for a missing Start, and the nullable cast keeps that
				// null. A Start stored as anything but a DWORD fails the cast and is handled by
				// the catch below.
				objTemp = (int?)reg.GetValue("Start");
				reg.Close();
				// A missing Start value reads as false, the same as 2 or any other number.
				if (objTemp != null && objTemp == 0x00000004)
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
				// A missing service key leaves reg null, so GetValue throws and control lands
				// here, with the tweak read as off and default.
				CurrentValue = false;
				IsDefault = true;
			}
		}
		catch (Exception ex)
		{
			ErrorReporter.Exception(ex, this, reguserkey, reg, (object)objTemp);
			throw;
		}
	}
	#endregion

	#region rundefaultize
	/// <summary>
	/// Restore always writes 2, the same as choosing false.
	/// </summary>
	override public void ApplyValue(string reguserkey)
	{
		RegistryKey reg = null;
		try
		{
			reg = RegistryRoots.LocalMachineKey.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\wuauserv", RegistryKeyPermissionCheck.ReadWriteSubTree);
			reg.SetValue("Start", 0x00000002, RegistryValueKind.DWord);
			reg.Close();
		}
		catch (Exception ex)
		{
			ErrorReporter.Exception(ex, this, reguserkey, reg);
			throw;
		}
	}
	#endregion
}
}
