/*
 * Switches the active power plan between the plans that PowerManager exposes as MaximumPerformance
 * and Balanced, using one PowerManager instance held for the tweak's lifetime. LoadValue reads the
 * current plan and reads true only when its guid equals MaximumPerformance's. ValidateValue
 * activates one of the two plans according to ConvertedValue, and ApplyValue activates Balanced.
 */
using System;
using Microsoft.Win32;
using System.Security;
using System.Security.AccessControl;
using branolix.m;
using branolix.m.Native;
using App.ConsoleHost;

namespace branolix.RenmeRen.Lockdown.Tweaks
{
public class TweakSetHighPerformancePowerPlan : Tweak
{
	private PowerManager pm = new PowerManager();
	public TweakSetHighPerformancePowerPlan()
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
				// Value holds the bool's ToString text, "True" or "False", which the getter parses
				// back case-insensitively.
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
		try
		{
			if ((bool)ConvertedValue)
			{
				pm.SetActive(pm.MaximumPerformance);
			}
			else
			{
				pm.SetActive(pm.Balanced);
			}
		}
		catch (Exception ex)
		{
			ErrorReporter.Exception(ex, this, reguserkey);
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
		PowerPlan pp = default(PowerPlan);
		try
		{
			try
			{
				pp = pm.GetCurrentPlan();
				// Any other active plan, not only Balanced, reads as false, so a third plan is
				// replaced by Balanced if false is then validated.
				if (pp.guid == pm.MaximumPerformance.guid)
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
				// Any failure to read the current plan reads as off and default instead of being
				// rethrown.
				CurrentValue = false;
				IsDefault = true;
			}
		}
		catch (Exception ex)
		{
			ErrorReporter.Exception(ex, this, reguserkey, pp);
			throw;
		}
	}
	#endregion

	#region rundefaultize
	override public void ApplyValue(string reguserkey)
	{
		try
		{
			// Activates Balanced whatever ConvertedValue holds, the same plan that validating
			// false selects.
			pm.SetActive(pm.Balanced);
		}
		catch (Exception ex)
		{
			ErrorReporter.Exception(ex, this, reguserkey);
			throw;
		}
	}
	#endregion
}
}
