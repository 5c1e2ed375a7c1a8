using System;
using System.ComponentModel;
using RenmeRen.Windows.Interop;
using RenmeRen.Windows.Interop.Structs;

namespace RenmeRen.Windows.Common.Helpers
{
    public static partial class Registry
    {
        /// <summary>
        /// Loads the user's hive file at HKEY_USERS\&lt;SID&gt; when the user is not logged on.
        /// True when it loaded the hive, which UnloadUserHive must then unload.
        /// </summary>
        public static bool LoadUserHive(string sid, string hivePath)
        {
            using (Microsoft.Win32.RegistryKey loaded = Microsoft.Win32.Registry.Users.OpenSubKey(sid))
            {
                if (loaded != null)
                {
                    return false;
                }
            }
            EnablePrivilege("SeBackupPrivilege");
            EnablePrivilege("SeRestorePrivilege");
            int error = Methods.RegLoadKey(Methods.HKEY_USERS, sid, hivePath);
            if (error != 0)
            {
                throw new Win32Exception(error);
            }
            return true;
        }

        public static void UnloadUserHive(string sid)
        {
            CloseSelectedUser();
            int error = Methods.RegUnLoadKey(Methods.HKEY_USERS, sid);
            if (error != 0)
            {
                throw new Win32Exception(error);
            }
        }

        private static void EnablePrivilege(string name)
        {
            LUID luid = new LUID();
            if (!Methods.OpenProcessToken(Methods.GetCurrentProcess(), 0x0020 | 0x0008, out IntPtr token) || !Methods.LookupPrivilegeValue(null, name, ref luid))
            {
                throw new Win32Exception();
            }
            TOKEN_PRIVILEGES privileges = new TOKEN_PRIVILEGES { PrivilegeCount = 1, Luid = luid, Attributes = 0x0002 };
            Methods.AdjustTokenPrivileges(token, false, ref privileges, 1024, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
