/*
 * Ties a boolean setting to the NoDriveTypeAutoRun DWORD under Policies\Explorer in the user hive
 * that key names below RegistryRoots.UsersKey. LoadValue treats a stored 255 as true and anything
 * else, including a missing value, as false. ValidateValue writes 0xff for true or 0x91 for false,
 * and ApplyValue always writes 0x91. ConvertedValue and ResetValue keep the same string and
 * IsDefault rules as the other boolean tweaks, and the hive key is closed in finally blocks.
 */
using System;
using System.ComponentModel;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Permissions;
using App.ConsoleHost;


namespace branolix.RenmeRen.Lockdown.Tweaks
{ 
    public class TweakDisableAutoRun : Tweak
    {
        public TweakDisableAutoRun()
        {
            this.DefaultValue = "FALSE";
            this.Type = TweakType.Bool;
            this.Menu = TweakMenu.ContinousOperation;
            this.CurrentValue = false;
        }
        /// <summary>
        /// The getter returns CurrentValue when Value is null or empty, and otherwise uses
        /// bool.Parse, whose format errors are reported and rethrown. The setter stores "True" or
        /// "False", sets IsDefault for "FALSE" in any casing, and sets IsModified when the new
        /// value differs from CurrentValue.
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
        /// The hive is opened with write rights, and CreateSubKey opens the Explorer policy key or
        /// creates it if it is missing, so the write does not depend on the key already existing.
        /// </summary>
        public override void ValidateValue(string key)
        {
            RegistryKey root = null;
            RegistryKey system = null;
            
            try
            {
                root = RegistryRoots.UsersKey.OpenSubKey(key, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.WriteKey);

                try
                {
                    
                    system = root.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Policies\\Explorer", RegistryKeyPermissionCheck.ReadWriteSubTree);
                    if ((bool)this.ConvertedValue)
                    {
                        // 0xff is 255, the exact number LoadValue maps back to true; 0x91 is 145,
                        // which reads back as false.
                        system.SetValue("NoDriveTypeAutoRun", 0xff, RegistryValueKind.DWord);
                    }
                    else
                    {
                        system.SetValue("NoDriveTypeAutoRun", 0x91, RegistryValueKind.DWord);
                    }
                    system.Close();

                }
                finally
                {
                    // The user hive key is closed in finally, so it is released even when creating
                    // the subkey or writing the value throws.
                    root.Close();
                }
                
            }
            catch (Exception e){
                ErrorReporter.ExceptionHandling(e, this, key, root, system);
                throw;
            }

        }
    
        public override void ResetValue()
        {
            try
            {
                
                // Only IsDefault changes here, derived from CurrentValue; a non-bool CurrentValue
                // makes the cast throw.
                IsDefault = ((bool)CurrentValue == false);
                
            }
            catch (Exception e)
            {
                ErrorReporter.ExceptionHandling(e, this);
                throw;
            }
        }

        public override void LoadValue(string key)
        {

            RegistryKey root = null;
            RegistryKey system = null;
            // A nullable int keeps an absent value distinct. The cast from GetValue's object
            // succeeds for a DWORD (a boxed int) or null, while a value of another registry type,
            // such as a string, throws InvalidCastException into the inner catch.
            int? value = null;

            try
            {
                
                root = RegistryRoots.UsersKey.OpenSubKey(key);

                try
                {
                    // The policy key is opened read-only. If it is absent, OpenSubKey returns null
                    // and the GetValue call throws, so the inner catch records false and default.
                    system = root.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Policies\\Explorer", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);
                    value = (int?)system.GetValue("NoDriveTypeAutoRun");
                    system.Close();

                    // A lifted comparison with null is false, so a missing value gives false; a
                    // stored 0x91 (145) also gives false, and only 255 gives true.
                    if (value == 255)
                    {
                        CurrentValue = true;
                        
                    }
                    else
                    {
                        CurrentValue = false;
                    }
                ResetValue();
                }
                catch
                {
                    // Any read failure is treated as autorun not being disabled, and that state
                    // counts as the default.
                    CurrentValue = false;
                    IsDefault = true;
                }
                finally
                {
                    // The null-conditional close covers a hive that OpenSubKey(key) could not
                    // find; in that case the earlier root.OpenSubKey call already threw into the
                    // inner catch.
                    root?.Close();
                }
            }
            catch (Exception e)
            {
                ErrorReporter.ExceptionHandling(e, this, key, root, system, value);
                throw;
            }

        }
        /// <summary>
        /// ConvertedValue is not read; 0x91 is written no matter what the pending setting is.
        /// </summary>
        public override void ApplyValue(string key)
        {
            RegistryKey root = null;
            RegistryKey system = null;
            
            try
            {
                root = RegistryRoots.UsersKey.OpenSubKey(key, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.WriteKey);

                try
                {
                    
                    system = root.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Policies\\Explorer", RegistryKeyPermissionCheck.ReadWriteSubTree);
                    system.SetValue("NoDriveTypeAutoRun", 0x91, RegistryValueKind.DWord);
                    system.Close();

                }
                finally
                {
                    root.Close();
                }
                
            }
            catch (Exception e)
            {
                ErrorReporter.ExceptionHandling(e, this, key, root, system);
                throw;
            }
        }
    }

}
