/*
 * Ties a boolean setting to the system master mute through VolumeControl, where true means muted.
 * LoadValue reads the current mute state into CurrentValue. ConvertedValue turns the pending
 * string Value into a bool and falls back to CurrentValue when nothing is pending. ValidateValue
 * writes that bool to Mute, and ApplyValue always clears mute. Each member reports exceptions
 * through ErrorReporter and rethrows them, except for failures inside LoadValue's inner block,
 * which fall back to unmuted and default.
 */
using System;
using System.ComponentModel;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Permissions;
using branolix.m.Native.SoundAPI;
using App.ConsoleHost;

namespace branolix.RenmeRen.Lockdown.Tweaks
{
    public class TweakDisableAudio : Tweak
    {
        public TweakDisableAudio()
        {
            // DefaultValue is kept in string form, and the ConvertedValue setter compares the
            // stored string against the same "FALSE" literal to compute IsDefault.
            this.DefaultValue = "FALSE";
            this.Type = TweakType.Bool;
            this.Menu = TweakMenu.ContinousOperation;
            this.CurrentValue = false;
            this.IsUserSpecific = false;
        }
        /// <summary>
        /// If Value is null or empty, the getter returns the loaded CurrentValue. Otherwise
        /// bool.Parse reads "True" or "false" in any casing; any other text, such as "yes", throws
        /// a FormatException, which is reported and then rethrown.
        /// </summary>
        public override object ConvertedValue
        {
            get 
            {
                try
                {
                    
                    if (string.IsNullOrEmpty(Value))
                    {
                        return this.CurrentValue;
                        
                    }

                    return  bool.Parse(Value);
                    
                }
                catch (Exception e)
                {
                    ErrorReporter.ExceptionHandling(e, this);
                    throw;
                }
                
            }
            set 
            {
                try
                {
                    
                    // bool.ToString() gives "True" or "False", so the IsDefault test ignores case;
                    // setting false gives "False" and IsDefault becomes true. IsModified compares
                    // the boxed value with CurrentValue using object.Equals, so assigning true
                    // after false was loaded marks the tweak modified.
                    Value = value.ToString();
                    IsDefault = string.Equals(Value, "FALSE", StringComparison.OrdinalIgnoreCase);
                    IsModified = !Equals(value, this.CurrentValue);
                }
                catch (Exception e)
                {
                    ErrorReporter.ExceptionHandling(e, this, value);
                    throw;
                }
            }
        }
        /// <summary>
        /// The key argument does not select anything for the audio call; it is passed only to the
        /// error report.
        /// </summary>
        public override void ValidateValue(string key)
        {
            VolumeControl audioInfo = null;
            try
            {
                audioInfo = new VolumeControl();

                // The cast needs ConvertedValue to be a bool; if CurrentValue holds another type
                // while Value is empty, an InvalidCastException is reported and rethrown.
                if ((bool)this.ConvertedValue)
                {
                    audioInfo.Mute = true;
                }
                else
                {
                    audioInfo.Mute = false;
                }

            }
            catch (Exception e){
                ErrorReporter.ExceptionHandling(e, this, key, audioInfo);
                throw;
            }

        }
    
        /// <summary>
        /// Only IsDefault is recomputed from CurrentValue; Value and IsModified stay as they are.
        /// </summary>
        public override void ResetValue()
        {
            try
            {
                IsDefault = ((bool)CurrentValue == false);
                
            }
            catch (Exception e)
            {
                ErrorReporter.ExceptionHandling(e, this);
                throw;
            }
        }

        /// <summary>
        /// Any exception in the inner block is swallowed and the tweak is treated as unmuted and
        /// default. The outer handler is reached only if that fallback itself throws.
        /// </summary>
        public override void LoadValue(string key)
        {
            VolumeControl audioInfo = null;
            try
            {
                try
                {
                    audioInfo = new VolumeControl();

                    if (audioInfo.Mute == true)
                    {
                        CurrentValue = true;
                        
                    }
                    else
                    {
                        CurrentValue = false;
                    }

                    // This runs after CurrentValue is assigned, because ResetValue derives
                    // IsDefault from it.
                    ResetValue();
                }
                catch
                {
                    CurrentValue = false;
                    IsDefault = true;
                }
            }
            catch (Exception e)
            {
                ErrorReporter.ExceptionHandling(e, this, key, audioInfo);
                throw;
            }

        }
        /// <summary>
        /// Mute is cleared unconditionally; ConvertedValue is not consulted here.
        /// </summary>
        public override void ApplyValue(string key)
        {
            VolumeControl audioInfo = null;
            try
            {
                audioInfo = new VolumeControl();
                audioInfo.Mute = false;
            }
            catch (Exception e)
            {
                ErrorReporter.ExceptionHandling(e, this, key, audioInfo);
                throw;
            }
        }
    }
    
}
