/*
 * Switches the AC monitor timeout between zero and 30 by running powercfg, and reads the state
 * back through the native power policy query. LoadValue sets CurrentValue from the machine, and
 * ResetValue then sets IsDefault from it. ConvertedValue yields the parsed Value, or the loaded
 * state when no Value is set. ValidateValue writes whichever timeout ConvertedValue picks, while
 * ApplyValue writes 30 whatever the value.
 */
using System;
using branolix.m;
using System.Diagnostics;
using Microsoft.Win32;
using System.Security;
using System.Security.AccessControl;
using App.ConsoleHost;

namespace branolix.RenmeRen.Lockdown.Tweaks
{
public class TweakDisableMonitorStandby : Tweak
{
	public TweakDisableMonitorStandby()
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
				// An empty Value returns the loaded state. Otherwise Boolean.Parse accepts only
				// true or false in any case, so "yes" throws FormatException, which is reported
				// and rethrown.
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
				// Setting false stores "False", which matches here, so IsDefault becomes true.
				// IsModified compares the boxed value with CurrentValue, so setting false after
				// LoadValue read false leaves it unmodified.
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
		ProcessStartInfo psi = null;
		ProcessStartInfo psOff = null;
		try
		{
			if ((bool)ConvertedValue)
			{
				psi = new ProcessStartInfo("powercfg.exe", "-change -monitor-timeout-ac 0");
				psi.UseShellExecute = false;
				psi.CreateNoWindow = true;
				// Only the process handle is released; the method returns without waiting for
				// powercfg to exit.
				Process.Start(psi).Dispose();
			}
			else
			{
				psOff = new ProcessStartInfo("powercfg.exe", "-change -monitor-timeout-ac 30");
				psOff.UseShellExecute = false;
				psOff.CreateNoWindow = true;
				Process.Start(psOff).Dispose();
			}
		}
		catch (Exception ex)
		{
			ErrorReporter.Exception(ex, this, reguserkey, psi, psOff);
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
		branolix.m.Native.PowerManager.GLOBAL_POWER_POLICY gp = new branolix.m.Native.PowerManager.GLOBAL_POWER_POLICY();
		branolix.m.Native.PowerManager.POWER_POLICY pp = new branolix.m.Native.PowerManager.POWER_POLICY();
		try
		{
			try
			{
				bool retval = branolix.m.Native.PowerManager.GetCurrentPowerPolicies(out gp, out pp);
				// Any non-zero timeout, for example 10 minutes, or an unread policy reads as false.
				if (retval && pp.user.VideoTimeoutAc == 0)
				{
					CurrentValue = true;
				}
				else
				{
					CurrentValue = false;
				}
				ResetValue();
				// we do this so we get the default value if we are in an error
			}
			catch
			{
				// Any exception from the native query lands here and leaves the tweak reading as
				// off and default instead of propagating.
				CurrentValue = false;
				IsDefault = true;
			}
		}
		catch (Exception ex)
		{
			ErrorReporter.Exception(ex, this, reguserkey, (object)gp, (object)pp);
			throw;
		}
	}
	#endregion

	#region rundefaultize
	override public void ApplyValue(string reguserkey)
	{
		ProcessStartInfo psi = null;
		try
		{
			// Writes a timeout of 30 regardless of ConvertedValue, the same as validating false.
			psi = new ProcessStartInfo("powercfg.exe", "-change -monitor-timeout-ac 30");
			psi.UseShellExecute = false;
			psi.CreateNoWindow = true;
			Process.Start(psi).Dispose();
		}
		catch (Exception ex)
		{
			ErrorReporter.Exception(ex, this, reguserkey, psi);
			throw;
		}
	}
	#endregion
}
}
