using System.Collections.Generic;
using Microsoft.Win32;

namespace RenmeRen.Windows.Common.Helpers
{
    /// <summary>
    /// The registry roots the tweaks write to: the machine, and the hive of the Windows account
    /// chosen in the main window (HKEY_USERS\&lt;SID&gt;).
    /// </summary>
    public static partial class Registry
    {
        public const string PolicyKey_WindowsNtCurrentVersionWinlogon = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Winlogon";

        private static string selectedUserId;

        private static RegistryKey selectedUserKey;

        public static RegistryKey LocalMachine
        {
            get { return Microsoft.Win32.Registry.LocalMachine; }
        }

        /// <summary>
        /// Opened on first use, since the user's hive is loaded after the user is chosen, and kept
        /// open until another user is chosen or the hive is unloaded.
        /// </summary>
        public static RegistryKey SelectedUser
        {
            get
            {
                if (selectedUserKey == null && selectedUserId != null)
                {
                    selectedUserKey = Microsoft.Win32.Registry.Users.OpenSubKey(selectedUserId, true);
                }
                return selectedUserKey;
            }
        }

        public static void SetSelectedUserID(string sid)
        {
            CloseSelectedUser();
            selectedUserId = sid;
        }

        private static void CloseSelectedUser()
        {
            selectedUserKey?.Close();
            selectedUserKey = null;
        }

        /// <summary>
        /// The raw value (int for DWORD, string, byte[]), or null for a missing key or value.
        /// </summary>
        public static object GetValue(RegistryKey root, string subKey, string name)
        {
            using (RegistryKey key = root.OpenSubKey(subKey))
            {
                return key?.GetValue(name);
            }
        }

        public static object GetValue(RegistryKey key, string name)
        {
            return key.GetValue(name);
        }

        /// <summary>
        /// Writes the value, creating missing keys.
        /// </summary>
        public static void SetValue(RegistryKey root, string subKey, string name, object value, RegistryValueKind kind)
        {
            using (RegistryKey key = root.CreateSubKey(subKey))
            {
                SetValue(key, name, value, kind);
            }
        }

        public static void SetValue(RegistryKey key, string name, object value, RegistryValueKind kind)
        {
            key.SetValue(name, kind == RegistryValueKind.String ? value.ToString() : value, kind);
        }

        /// <summary>
        /// Does nothing when the key or the value is gone.
        /// </summary>
        public static void DeleteValue(RegistryKey root, string subKey, string name)
        {
            using (RegistryKey key = root.OpenSubKey(subKey, true))
            {
                key?.DeleteValue(name, false);
            }
        }

        /// <summary>
        /// Null for a missing key.
        /// </summary>
        public static RegistryKey OpenSubKey(RegistryKey root, string name, bool writable)
        {
            return root.OpenSubKey(name, writable);
        }

        public static IEnumerable<string> GetSubKeyNames(RegistryKey key)
        {
            return key.GetSubKeyNames();
        }
    }
}
