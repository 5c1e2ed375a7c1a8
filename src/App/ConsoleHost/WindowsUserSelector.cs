/*
 * Fills UserComboBox with "Current User" followed by account names resolved from SID-named
 * registry subkeys. Names that cannot be resolved, or that end in "HardwareUsers", are dropped.
 * Local accounts lose their machine prefix. The list is built once, in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace App.ConsoleHost
{
    /// <summary>
    /// Interaction logic for WindowsUserSelector.xaml
    /// </summary>
    public partial class WindowsUserSelector : UserControl
    {
        /// <summary>
        /// Always the first entry of the list, so callers can compare the selection against it to
        /// tell the current account apart from a named one.
        /// </summary>
        public static string CURRENTUSER = "Current User";

        public WindowsUserSelector()
        {
            InitializeComponent();
            LoadValues();
        }

        private void LoadValues()
        {
            List<string> userNames = new List<string>();
            RegistryKey keyUsers = null;
            IEnumerable<string> subKeys = null;
            string username = null;
            SecurityIdentifier objSecurityId = null;
            string[] usernameParts = null;


            try
            {
                userNames = new List<string>();
                // The key is opened read-only, since the subkey names are the only data needed.
                keyUsers = RegistryRoots.LocalMachineKey.OpenSubKey("", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);
                // Only subkeys whose names start with S-1-5-21 are kept, which is the prefix of
                // machine and domain account SIDs; well-known and service SIDs are filtered out
                // here.
                subKeys = keyUsers.GetSubKeyNames().Where(s => s.StartsWith("S-1-5-21"));

                userNames.Add(CURRENTUSER);
                foreach (var subKey in subKeys)
                {
                    try
                    {
                        objSecurityId = new SecurityIdentifier(subKey);
                        // Translate throws for a SID with no resolvable account, for example a
                        // deleted user. The catch skips that subkey, so username never keeps a
                        // stale value from an earlier loop pass.
                        username = objSecurityId.Translate(typeof(NTAccount)).Value;
                    }
                    catch
                    {
                        continue;
                    }

                    if(username.EndsWith("HardwareUsers"))
                    {
                        continue;
                    }

                    if (username.StartsWith(Environment.MachineName))
                    {
                        // For example, "PC01\alice" on machine PC01 splits into ["PC01", "alice"]
                        // and becomes "alice", while domain accounts keep their "DOMAIN\" prefix.
                        usernameParts = username.Split("\\".ToCharArray());
                        if (usernameParts.Length > 1)
                            username = usernameParts[usernameParts.Length - 1];
                    }
                    userNames.Add(username);
                }

                // Close is reached only when no exception escapes; a failure earlier leaves the
                // key to be released by finalization.
                keyUsers.Close();

                UserComboBox.ItemsSource = userNames;
            }
            catch (Exception ex)
            {
                throw;
            }
        }



        private void hlWindowsUserManagement_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ShellLauncher.Launch(this, "Windows Settings → Advanced → Manage accounts", "", false);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
