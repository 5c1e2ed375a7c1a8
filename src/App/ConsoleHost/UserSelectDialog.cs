/*
 * Shows a WPF dialog where the operator picks a Windows user profile from a combo box, filled from
 * the machine's registry profile list by UserAccount.LoadAccounts. The constructor loads and
 * preselects the accounts before setting a mode-specific prompt. The static LastSelectedUser
 * carries the chosen SID from one dialog instance to the next, so a later dialog preselects it.
 * Choosing a user other than the one ShellLauncher reports shows a notice once, tracked by a flag
 * shared on ShellLauncher. Two hyperlinks open either a recovery tutorial in the help window or an
 * external page through the shell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using branolix.m.Gui.Controls.Dialogs;
using Microsoft.Win32;
using System.Security.Principal;
using System.Security.AccessControl;
using branolix.m.Common;
using System.IO;
using System.Resources;
using LockdownResources = branolix.RenmeRen.Lockdown.Properties.Resources;
using System.Diagnostics;

namespace App.ConsoleHost
{
	/// <summary>
	/// Interaction logic for UserSelectDialog.xaml
	/// </summary>
	public partial class UserSelectDialog : AdvDialog
	{
		/// <summary>
		/// Holds the SID (Key) of the user last confirmed with OK; being static, it outlives the
		/// dialog and steers preselection in LoadUsers.
		/// </summary>
		public static string LastSelectedUser;

		public UserSelectDialog(Mode dialogType)
		{
			this.InitializeComponent();
			this.LoadUsers();

			ResourceManager rm = new ResourceManager(LockdownResources.strLanguageKeyResources, base.GetType().Assembly);

			// Only the two named modes replace the prompt; any other mode leaves textLineText as
			// it was.
			if (dialogType == Mode.Alternate)
			{
				this.textLineText.Text = rm.GetString(LockdownResources.strChooseUserWindowDecryptUserSelection);
			}
			else if (dialogType == Mode.Extended)
			{
				this.textLineText.Text = rm.GetString(LockdownResources.strChooseUserWindowPasswordResetUserSelection);
			}
		}

		/// <summary>
		/// Gets the selected user.
		/// </summary>
		public UserAccount SelectedUser
		{
			get
			{
				if (this.cmbUsers.SelectedItem == null)
				{
					return null;
				}

				// The as cast also yields null when the item is not a UserAccount, so callers must
				// handle null in both cases.
				return this.cmbUsers.SelectedItem as UserAccount;
			}
		}

		/// <summary>
		/// Loads the users.
		/// </summary>
		private void LoadUsers()
		{
			List<UserAccount> users = UserAccount.LoadAccounts();
			this.cmbUsers.ItemsSource = users;

			// Preselection uses the SID remembered from the last OK, or, if there is none, the
			// account whose Name equals the logged-on user name exactly (case-sensitive); e.g.
			// with no prior choice and Environment.UserName "user1", the entry named "user1" is
			// chosen.
			if (string.IsNullOrEmpty(LastSelectedUser))
			{
				this.cmbUsers.SelectedItem = users.Where(e => e.Name == Environment.UserName).FirstOrDefault();
			}
			else
			{
				this.cmbUsers.SelectedItem = users.Where(e => e.Key == LastSelectedUser).FirstOrDefault();
			}

			// Falls back to the first account, or leaves the selection null when the list is
			// empty.
			if (this.cmbUsers.SelectedItem == null)
			{
				this.cmbUsers.SelectedItem = users.FirstOrDefault();
			}
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			// With nothing selected the dialog stays open; otherwise the SID is remembered for the
			// next dialog before it closes with true.
			if (this.cmbUsers.SelectedIndex == -1)
			{
				return;
			}

			LastSelectedUser = this.SelectedUser.Key;
			
			this.DialogResult = true;
		}

		private void comboBoxUsers_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// The flag lives on ShellLauncher, so the notice appears at most once across all
			// dialogs, and only for a user whose Key differs from a non-empty current user key.
			if (!ShellLauncher.userChangeWarningAlreadyShown)
			{
				UserAccount selectedUser = this.cmbUsers.SelectedItem as UserAccount;

				if (selectedUser != null)
				{
					string currentUser = ShellLauncher.GetCurrentUserkey();
					if (!String.IsNullOrEmpty(currentUser))
					{
						if (selectedUser.Key != currentUser)
						{
							ResourceManager rm = new ResourceManager(LockdownResources.strLanguageKeyResources, base.GetType().Assembly);
							AdvMessageBox.Show(Window.GetWindow(this),
							rm.GetString(LockdownResources.strWrongUserForHibernationDecryptionMessage),
							rm.GetString(LockdownResources.strWrongUserForHibernationDecryptionCaption),
							MessageBoxButton.OK, MessageBoxImage.Information, AdvDialogTitleBackgroundBrushes.Blue);

							ShellLauncher.userChangeWarningAlreadyShown = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Hyperlink CreateBootDiskButton
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void hyperlinkCreateBootDisk_Click(object sender, RoutedEventArgs e)
		{
			// Windows 8 and later get their own tutorial page; older versions get the Windows 7
			// page.
			if (Windows.Version >= WindowsVersion.Windows8)
			{
				ShellLauncher.OpenHelpWindow(this, "/src/RecoveryTutorial/Windows8.xaml", "", true);
			}
			else
			{
				ShellLauncher.OpenHelpWindow(this, "/src/RecoveryTutorial/Windows7.xaml", "", true);
			}
		}

		/// <summary>
		/// RecoveryTutorial click event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void hyperlinkRecoveryTutorial_Click(object sender, RoutedEventArgs e)
		{
			// The shell opens the address with its default handler; a failure to start is shown in
			// an error box instead of propagating.
			Process myProcess = new Process();

			myProcess.StartInfo.FileName = "http://www.vendor.example/en/what-if-ive-forgotten-the-password";
			myProcess.StartInfo.UseShellExecute = true;


			try
			{
				myProcess.Start();
			}
			catch (Exception ex)
			{
				AdvMessageBox.Show(LockdownResources.strError,
				string.Format(LockdownResources.strErrorOccurred, ex.Message, LockdownResources.strPleaseRestart),
				MessageBoxButton.OK, MessageBoxImage.Error, AdvDialogTitleBackgroundBrushes.Red);
			}
		}
	}

	/// <summary>
	/// UserAccount object
	/// </summary>
	public class UserAccount
	{
		/// <summary>
		/// Each instance is one LoadAccounts entry: the name without its domain prefix, the SID as
		/// key, and the path to the profile's Ntuser.dat hive.
		/// </summary>
		private string name;
		private string key;
		private string registryFilePath;
		private bool isAdmin;

		#region Accessors

		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		public string Key
		{
			get { return this.key; }
			set { this.key = value; }
		}

		public string RegistryFilePath
		{
			get { return this.registryFilePath; }
			set { this.registryFilePath = value; }
		}

		public bool IsAdmin
		{
			get { return this.isAdmin; }
			set { this.isAdmin = value; }
		}

		#endregion Accessors

		/// <summary>
		/// The SID, under the name the tweaks read.
		/// </summary>
		public string ID
		{
			// Returns the same value as Key.
			get { return this.key; }
		}

		/// <summary>
		/// The group the account is listed under: local or domain accounts.
		/// </summary>
		public string Type { get; set; }

		public bool IsDomain { get; set; }

		/// <summary>
		/// The local profiles of people (not services or machine accounts) whose folder exists.
		/// </summary>
		public static List<UserAccount> LoadAccounts()
		{
			List<UserAccount> users = new List<UserAccount>();

			// Opened for reading; each subkey name under ProfileList is a SID.
			RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\ProfileList", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);

			// Keeps only SIDs with the S-1-5-21 prefix, which leaves out built-in service accounts
			// such as S-1-5-18.
			IEnumerable<string> sidList = key.GetSubKeyNames().Where(x => x.StartsWith("S-1-5-21"));

			if (sidList != null)
			{
				foreach (string sid in sidList)
				{
					try
					{
						RegistryKey subKey = key.OpenSubKey(sid);
						string path = subKey.GetValue("ProfileImagePath") as string;

						string accountName;
						try
						{
							// A SID that cannot be translated to an account name is skipped.
							SecurityIdentifier si = new SecurityIdentifier(sid);
							accountName = si.Translate(typeof(NTAccount)).Value;
						}
						catch
						{
							continue;
						}

						// Names ending in $ are machine accounts and are skipped, as are profiles
						// whose folder does not exist.
						if (accountName.EndsWith("$"))
						{
							continue;
						}

						if (!Directory.Exists(path))
						{
							continue;
						}

						var parts = accountName.Split('\\');
						bool isDomain = parts.Length > 1 && !string.Equals(parts[0], Environment.MachineName, StringComparison.OrdinalIgnoreCase);
						if (parts.Length > 1)
						{
							accountName = parts[parts.Length - 1];
						}

						// IsAdmin is always false here; an exception for one SID drops only that
						// entry, and the loop goes on.
						users.Add(new UserAccount()
							{
								Name = accountName,
								Key = sid,
								RegistryFilePath = Path.Combine(path, "Ntuser.dat"),
								IsAdmin = false,
								IsDomain = isDomain,
								Type = isDomain ? "Domain accounts" : "Local accounts"
							});
					}
					catch
					{
					}
				}
			}
			key.Close();
			// The list follows registry enumeration order and may be empty.
			return users;
		}

	}
}
