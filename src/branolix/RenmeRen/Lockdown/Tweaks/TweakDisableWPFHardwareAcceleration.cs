/*
 * Stores a per-user on/off setting as the DWORD DisableHWAcceleration under the Software subkey of
 * a user hive, which is opened by name from RegistryRoots.UsersKey. LoadValue reads the stored
 * DWORD into CurrentValue. ConvertedValue converts between the string Value and a boolean, and
 * falls back to CurrentValue when Value is empty. ValidateValue writes that boolean back as 1 or
 * 0. IsDefault means the setting is off, and IsModified compares a newly assigned value with the
 * loaded one, so LoadValue should run before values are assigned.
 */
using System;
using System.Security.AccessControl;
using Microsoft.Win32;
using App.ConsoleHost;

namespace branolix.RenmeRen.Lockdown.Tweaks
{
    public class TweakDisableWPFHardwareAcceleration : Tweak
    {
        #region Constructor

        public TweakDisableWPFHardwareAcceleration()
        {
            // The default is the text "false", which is the same text the setter compares against
            // when it sets IsDefault.
            DefaultValue = "false";
            Type         = TweakType.Bool;
            Menu         = TweakMenu.ContinousOperation;
            CurrentValue = false;
        }

        #endregion

        #region ConvertedValue

        public override object ConvertedValue
        {
            get
            {
                // A null or empty Value means nothing was requested, so the loaded state is
                // returned; otherwise Boolean.Parse accepts "true" or "false" in any letter case
                // and throws on any other text.
                if (String.IsNullOrEmpty(Value))
                {
                    return CurrentValue;
                }
                return Boolean.Parse(Value);
            }
            set
            {
                Value      = value.ToString();
                // For example, assigning true stores "True" and clears IsDefault, and IsModified
                // is true if the loaded CurrentValue was false.
                IsDefault  = String.Equals(Value, "false", StringComparison.OrdinalIgnoreCase);
                IsModified = !Object.Equals(value, CurrentValue);
            }
        }

        #endregion

        #region ValidateValue

        public override void ValidateValue(string userKeyName)
        {
            RegistryKey userKey     = null;
            RegistryKey softwareKey = null;

            userKey = RegistryRoots.UsersKey.OpenSubKey(userKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.WriteKey);

            try
            {
                softwareKey = userKey.CreateSubKey("Software");
                // The cast requires ConvertedValue to yield a bool; true writes 1 and false writes
                // 0.
                if ((bool)ConvertedValue)
                {
                    softwareKey.SetValue("DisableHWAcceleration", 1, RegistryValueKind.DWord);
                }
                else
                {
                    softwareKey.SetValue("DisableHWAcceleration", 0, RegistryValueKind.DWord);
                }
                softwareKey.Close();
            }
            finally { userKey.Close(); }
        }

        #endregion

        #region ResetValue

        public override void ResetValue()
        {
            // Off is the default, so a loaded true counts as non-default.
            IsDefault = !(bool)CurrentValue;
        }

        #endregion

        #region LoadValue

        public override void LoadValue(string userKeyName)
        {
            RegistryKey userKey     = null;
            RegistryKey softwareKey = null;
            int?        storedValue = null;

            userKey = RegistryRoots.UsersKey.OpenSubKey(userKeyName);

            try
            {
                softwareKey = userKey.OpenSubKey("Software", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);
                // GetValue returns null for a missing value, which ends up as false below; a value
                // that is not a DWORD makes the cast throw.
                storedValue = (int?)softwareKey.GetValue("DisableHWAcceleration");
                softwareKey.Close();

                if (storedValue == 1)
                {
                    CurrentValue = true;
                }
                else CurrentValue = false;

                // Any failure above, such as a missing hive or Software key, is caught and leaves
                // the setting as false and default.
                ResetValue();
            }
            catch { CurrentValue = false; IsDefault = true; }
            finally { userKey?.Close(); }
        }

        #endregion

        #region ApplyValue

        public override void ApplyValue(string userKeyName)
        {
            RegistryKey userKey     = null;
            RegistryKey softwareKey = null;

            userKey = RegistryRoots.UsersKey.OpenSubKey(userKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.WriteKey);

            try
            {
                softwareKey = userKey.CreateSubKey("Software", RegistryKeyPermissionCheck.ReadWriteSubTree);
                // Creates Software if it is absent and writes 0, whatever ConvertedValue holds.
                softwareKey.SetValue("DisableHWAcceleration", 0, RegistryValueKind.DWord);
                softwareKey.Close();
            }
            finally { userKey.Close(); }
        }

        #endregion
    }
}
