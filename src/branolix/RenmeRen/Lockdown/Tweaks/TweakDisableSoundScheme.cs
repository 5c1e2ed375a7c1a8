/*
 * Implements a boolean tweak whose state lives in the registry under a per-user main key.
 * LoadValue reads the default value of the subkey named by string 6088 and sets CurrentValue to
 * true only when that value equals string 6123. ConvertedValue turns the stored text Value into a
 * bool, falling back to CurrentValue while Value is empty, and its setter keeps IsDefault and
 * IsModified in step. ValidateValue writes registry data according to that bool, and ApplyValue
 * always writes the data of the false case.
 */
using System;
using Microsoft.Win32;
using App.ConsoleHost;

namespace branolix.RenmeRen.Lockdown.Tweaks
{
    #region TweakDisableSoundScheme
    /// <summary>
    /// Boolean tweak that reads and writes registry data under the key passed to each method,
    /// opened from RegistryRoots.UsersKey.
    /// </summary>
    public class TweakDisableSoundScheme : Tweak
    {
        /// <summary>
        /// Starts with CurrentValue false, so the property getter returns false until a Value is
        /// set or LoadValue runs.
        /// </summary>
        public TweakDisableSoundScheme()
            : base()
        {
            this.DefaultValue = StringTable.ReadString(5415);
            this.Type = TweakType.Bool;
            this.Menu = TweakMenu.ContinousOperation;
            this.CurrentValue = false;
        }

        public override object ConvertedValue
        {
            get
            {
                try
                {
                    // An unset or empty Value means no edit is pending, so the loaded state is
                    // reported instead of parsing.
                    if (string.IsNullOrEmpty(this.Value))
                    {
                        return this.CurrentValue;
                    }

                    // bool.Parse accepts only "True" or "False" (case-insensitive, surrounding
                    // whitespace allowed), so any other text throws a FormatException, which is
                    // logged and rethrown.
                    return bool.Parse(this.Value);
                }
                catch (Exception ex)
                {
                    ErrorReporter.LogException(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    // Calling ToString on a null value throws, so the setter expects a boxed bool;
                    // true becomes "True".
                    this.Value = value.ToString();
                    // IsDefault depends only on the text matching string 5311, not on the bool
                    // that was passed in.
                    this.IsDefault = (this.Value == StringTable.ReadString(5311));
                    // object.Equals compares the boxed bools by value, so setting the value that
                    // was loaded leaves IsModified false. The comparison is only meaningful after
                    // LoadValue has filled CurrentValue.
                    this.IsModified = !object.Equals(value, this.CurrentValue);
                }
                catch (Exception ex)
                {
                    ErrorReporter.LogExceptionWithValue(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes the registry data for the current ConvertedValue, then closes the keys in reverse
        /// order of opening. Any failure is logged together with every local and then rethrown.
        /// </summary>
        public override void ValidateValue(string sMainKey)
        {
            RegistryKey kRKL = null;
            RegistryKey kDS = null;
            RegistryKey kLSS = null;
            string[] sNames = null;
            string sSubName = null;
            RegistryKey kSS = null;
            string[] sSSs = null;
            string sAN = null;
            RegistryKey kAN = null;
            RegistryKey kE = null;
            RegistryKey kDF = null;
            string[] sDFNames = null;
            string sDFName = null;
            RegistryKey kDFS = null;
            string[] sDFSs = null;
            string sDFAN = null;
            RegistryKey kDFAN = null;
            RegistryKey kDP = null;
            RegistryKey kDFE = null;
            string sV = null;
            try
            {
                kRKL = RegistryRoots.UsersKey.OpenSubKey(sMainKey,
                    RegistryKeyPermissionCheck.ReadWriteSubTree,
                    System.Security.AccessControl.RegistryRights.WriteKey);

                try
                {
                    // CreateSubKey opens the key if it exists and creates it otherwise, so the
                    // default-value write below always has a target.
                    kDS = kRKL.CreateSubKey(StringTable.ReadString(6088),
                        RegistryKeyPermissionCheck.ReadWriteSubTree);

                    // The cast relies on the getter, which yields a bool either from parsing Value
                    // or from CurrentValue.
                    if ((bool)this.ConvertedValue)
                    {
                        // Storing string 6123 here is what LoadValue later compares against to
                        // report true.
                        kDS.SetValue("", StringTable.ReadString(6123), Microsoft.Win32.RegistryValueKind.String);

                        // Iterate All SubKeys
                        kLSS = kDS.OpenSubKey(StringTable.ReadString(6134),
                            RegistryKeyPermissionCheck.ReadWriteSubTree,
                            System.Security.AccessControl.RegistryRights.ExecuteKey);

                        // Walks two levels under subkey 6134. A first-level key opened here is
                        // enumerated for its own child keys in turn.
                        sNames = kLSS.GetSubKeyNames();
                        foreach (string sN in sNames)
                        {
                            sSubName = sN;

                            kSS = kLSS.OpenSubKey(sSubName, RegistryKeyPermissionCheck.ReadWriteSubTree,
                                System.Security.AccessControl.RegistryRights.ExecuteKey);
                            sSSs = kSS.GetSubKeyNames();

                            foreach (string sSS in sSSs)
                            {
                                sAN = sSS;

                                kAN = kSS.OpenSubKey(sAN, RegistryKeyPermissionCheck.ReadWriteSubTree,
                                    System.Security.AccessControl.RegistryRights.ExecuteKey);

                                // OpenSubKey returns null when the key no longer exists, so a key
                                // removed after enumeration is skipped rather than failing the
                                // walk.
                                if (kAN != null)
                                {
                                    kE = kAN.OpenSubKey(StringTable.ReadString(6143), RegistryKeyPermissionCheck.ReadWriteSubTree,
                                        System.Security.AccessControl.RegistryRights.WriteKey);

                                    if (kE != null)
                                    {
                                        // Clears the default value of each 6143 child to an empty
                                        // string. The 6160 sibling is left untouched, so the false
                                        // branch can restore the value from it later.
                                        kE.SetValue("", string.Empty, Microsoft.Win32.RegistryValueKind.String);
                                        kE.Close();
                                    }
                                    kAN.Close();
                                }
                            }

                            kSS.Close();
                        }

                        kLSS.Close();
                    }
                    else
                    {
                        // Any value other than string 6123 makes LoadValue report false; this
                        // branch writes string 6160.
                        kDS.SetValue("", StringTable.ReadString(6160), Microsoft.Win32.RegistryValueKind.String);

                        // Iterate All SubKeys
                        kDF = kDS.OpenSubKey(StringTable.ReadString(6134),
                            RegistryKeyPermissionCheck.ReadWriteSubTree,
                            System.Security.AccessControl.RegistryRights.ExecuteKey);

                        sDFNames = kDF.GetSubKeyNames();
                        foreach (string sDN in sDFNames)
                        {
                            sDFName = sDN;

                            kDFS = kDF.OpenSubKey(sDFName, RegistryKeyPermissionCheck.ReadWriteSubTree,
                                System.Security.AccessControl.RegistryRights.ExecuteKey);
                            sDFSs = kDFS.GetSubKeyNames();

                            foreach (string sDSS in sDFSs)
                            {
                                sDFAN = sDSS;

                                kDFAN = kDFS.OpenSubKey(sDFAN, RegistryKeyPermissionCheck.ReadWriteSubTree,
                                    System.Security.AccessControl.RegistryRights.ExecuteKey);

                                // Only second-level keys that have both a 6160 child and a 6143
                                // child are changed; keys missing either one are skipped.
                                if (kDFAN != null)
                                {
                                    kDP = kDFAN.OpenSubKey(StringTable.ReadString(6160), RegistryKeyPermissionCheck.ReadWriteSubTree,
                                        System.Security.AccessControl.RegistryRights.ExecuteKey);

                                    if (kDP != null)
                                    {
                                        kDFE = kDFAN.OpenSubKey(StringTable.ReadString(6143), RegistryKeyPermissionCheck.ReadWriteSubTree,
                                            System.Security.AccessControl.RegistryRights.WriteKey);

                                        if (kDFE != null)
                                        {
                                            // A default value that is missing or not a string
                                            // gives null through the as cast, and then the 6143
                                            // entry is left as it was.
                                            sV = kDP.GetValue("") as string;
                                            if (sV != null)
                                            {
                                                kDFE.SetValue("", sV, Microsoft.Win32.RegistryValueKind.String);
                                            }

                                            kDFE.Close();
                                        }

                                        kDP.Close();
                                    }

                                    kDFAN.Close();
                                }
                            }

                            kDFS.Close();
                        }

                        kDF.Close();
                    }

                    kDS.Close();
                }
                finally
                {
                    // Runs even when the inner work throws, so the main key is closed before the
                    // exception reaches the outer catch.
                    kRKL.Close();
                }
            }
            catch (Exception ex)
            {
                ErrorReporter.LogExceptionWithState(ex, new object[] { this, sMainKey,
                    kRKL, kDS, kLSS, sNames, sSubName, kSS, sSSs, sAN,
                    kAN, kE, kDF, sDFNames, sDFName, kDFS, sDFSs, sDFAN,
                    kDFAN, kDP, kDFE, sV } );
                throw;
            }
        }

        /// <summary>
        /// Derives IsDefault from the loaded state: CurrentValue false gives IsDefault true, and
        /// true gives false. A CurrentValue that is not a bool makes the cast throw.
        /// </summary>
        public override void ResetValue()
        {
            try
            {
                this.IsDefault = !(bool)this.CurrentValue;
            }
            catch (Exception ex)
            {
                ErrorReporter.LogException(ex, this);
                throw;
            }
        }

        /// <summary>
        /// Reads back the marker that ValidateValue writes. A missing or unreadable key is treated
        /// as the false state rather than as an error.
        /// </summary>
        public override void LoadValue(string sMainKey)
        {
            RegistryKey kRKL = null;
            RegistryKey kDS = null;
            string sDS = null;
            try
            {
                // With no access flags the key opens read-only. If the key is absent, this returns
                // null, and the next call then throws inside the inner try, so the defaults below
                // are used.
                kRKL = RegistryRoots.UsersKey.OpenSubKey(sMainKey);
                try
                {
                    kDS = kRKL.OpenSubKey(StringTable.ReadString(6088),
                        RegistryKeyPermissionCheck.ReadSubTree,
                        System.Security.AccessControl.RegistryRights.ExecuteKey);

                    // The default value is read as a string. A missing value or one of another
                    // registry type gives null, which never matches 6123.
                    sDS = kDS.GetValue("") as string;
                    kDS.Close();

                    if (sDS == StringTable.ReadString(6123))
                    {
                        this.CurrentValue = true;
                    }
                    else
                    {
                        this.CurrentValue = false;
                    }

                    // Recomputes IsDefault from the CurrentValue just loaded.
                    ResetValue();
                }
                catch
                {
                    // The bare catch swallows any inner failure, such as a missing 6088 key, and
                    // leaves the false, default state.
                    this.CurrentValue = false;
                    this.IsDefault = true;
                }
                finally
                {
                    // The null-conditional call is needed because kRKL is null when the main key
                    // does not exist.
                    kRKL?.Close();
                }
            }
            catch (Exception ex)
            {
                // Only failures raised by opening the main key itself reach this point, since the
                // inner catch absorbs everything after that.
                ErrorReporter.LogExceptionWithLocals(ex, this, sMainKey, kRKL, kDS, sDS);
                throw;
            }
        }

        /// <summary>
        /// Performs the same registry writes as the false branch of ValidateValue, whatever
        /// ConvertedValue currently holds.
        /// </summary>
        public override void ApplyValue(string sMainKey)
        {
            RegistryKey kRKL = null;

            RegistryKey kDS = null;
            string[] sNames = null;
            string sSubName = null;
            RegistryKey kSS = null;
            string[] sSSs = null;
            string sAN = null;
            RegistryKey kAN = null;
            RegistryKey kE = null;
            RegistryKey kDF = null;
            RegistryKey kDP = null;
            string sV = null;
            try
            {
                kRKL = RegistryRoots.UsersKey.OpenSubKey(sMainKey,
                    RegistryKeyPermissionCheck.ReadWriteSubTree,
                    System.Security.AccessControl.RegistryRights.WriteKey);

                try
                {
                    kDS = kRKL.CreateSubKey(StringTable.ReadString(6088),
                        RegistryKeyPermissionCheck.ReadWriteSubTree);

                    // Writes marker 6160, so a later LoadValue reports false.
                    kDS.SetValue("", StringTable.ReadString(6160), Microsoft.Win32.RegistryValueKind.String);

                    kDF = kDS.OpenSubKey(StringTable.ReadString(6134),
                        RegistryKeyPermissionCheck.ReadWriteSubTree,
                        System.Security.AccessControl.RegistryRights.ExecuteKey);

                    // Here sSSs holds the first-level names and sNames the second-level names.
                    // This is the reverse of their roles in ValidateValue, but the two-level walk
                    // is the same.
                    sSSs = kDF.GetSubKeyNames();
                    foreach (string sSS in sSSs)
                    {
                        sAN = sSS;

                        kSS = kDF.OpenSubKey(sAN, RegistryKeyPermissionCheck.ReadWriteSubTree,
                            System.Security.AccessControl.RegistryRights.ExecuteKey);
                        sNames = kSS.GetSubKeyNames();

                        foreach (string sN in sNames)
                        {
                            sSubName = sN;

                            kAN = kSS.OpenSubKey(sSubName, RegistryKeyPermissionCheck.ReadWriteSubTree,
                                System.Security.AccessControl.RegistryRights.ExecuteKey);

                            if (kAN != null)
                            {
                                kDP = kAN.OpenSubKey(StringTable.ReadString(6160), RegistryKeyPermissionCheck.ReadWriteSubTree,
                                    System.Security.AccessControl.RegistryRights.ExecuteKey);

                                if (kDP != null)
                                {
                                    kE = kAN.OpenSubKey(StringTable.ReadString(6143), RegistryKeyPermissionCheck.ReadWriteSubTree,
                                        System.Security.AccessControl.RegistryRights.WriteKey);

                                    if (kE != null)
                                    {
                                        // Copies the 6160 child's default string into its 6143
                                        // sibling. For example, a key whose 6160 default is "x"
                                        // ends with a 6143 default of "x", undoing the blanking
                                        // done when the value is true.
                                        sV = kDP.GetValue("") as string;
                                        if (sV != null)
                                        {
                                            kE.SetValue("", sV, Microsoft.Win32.RegistryValueKind.String);
                                        }

                                        kE.Close();
                                    }

                                    kDP.Close();
                                }

                                kAN.Close();
                            }
                        }

                        kSS.Close();
                    }

                    kDF.Close();
                    kDS.Close();
                }
                finally
                {
                    kRKL.Close();
                }
            }
            catch (Exception ex)
            {
                ErrorReporter.LogExceptionWithState(ex, new object[] { this,
                    sMainKey, kRKL, kDS, kDF, sSSs, sAN, kSS, sNames, sSubName,
                    kAN, kDP, kE, sV } );
                throw;
            }
        }
    }
    #endregion
}
