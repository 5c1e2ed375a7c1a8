/*
 * The main window hosts the tweak pages for one selected account. The constructor builds three
 * tweak list pages, each filtered by tweak group, and inserts them into PrimaryList. It then
 * subscribes to the Loaded, Closing and Closed events. On the first load, it parses the command
 * line and picks an account, either by name or through a dialog. It then loads that account's
 * registry hive, reads every tweak's current value and refreshes the pages, and it can also import
 * a settings file. When the window closes, it warns about unsaved tweak changes and unloads the
 * hive only if loading it reported that it should. The two list selection handlers keep at most
 * one of PrimaryList and SecondaryList selected.
 */
using App.ConsoleHost;
using RenmeRen.Common;
using RenmeRen.SharedResources;
using RenmeRen.Windows.Common.Helpers;
using RenmeRen.Windows.Lockdown.Tweaks;
using RenmeRen.Windows.UI.Controls.Dialogs;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shell;
using Strings = RenmeRen.SharedResources.Strings;

namespace App.Launcher
{
	public sealed partial class MainWindow : RenmeRen.Windows.UI.Controls.Dialogs.Window
	{
		/// <summary>
		/// Set on the first Loaded event so that the setup in OnLoaded runs once, even if Loaded is
		/// raised again.
		/// </summary>
		private bool isLoaded;

		/// <summary>
		/// Stays null until OnLoaded picks an account. If it is still null at that point, the
		/// window closes.
		/// </summary>
		public UserAccount SelectedAccount;

		/// <summary>
		/// Holds the result of Registry.LoadUserHive. OnClosed unloads the hive only when this is
		/// true.
		/// </summary>
		private bool unloadRegistryHive;

		public TweakListWindow PrimaryTweaks;

		public TweakListWindow SecondaryTweaks;

		public TweakListWindow TertiaryTweaks;

		/// <summary>
		/// The tweak list page that is shown after a preset is loaded.
		/// </summary>
		public TweakListWindow TweaksPage => PrimaryTweaks;

		/// <summary>
		/// The account whose settings are changed: Name, ID (the SID) and IsAdmin.
		/// </summary>
		public UserAccount AppIdentity => SelectedAccount;

		/// <summary>
		/// Filled from the /user argument by ParseParameters. When it is empty, OnLoaded asks for
		/// the account through a dialog.
		/// </summary>
		public string StartupAccountName;

		/// <summary>
		/// Set by ParseParameters to the resolved file argument. It stays empty when there is no
		/// file argument or when the file is system.ini.
		/// </summary>
		public string ImportFilePath;

		public bool applyOnStart;

		public MainWindow()
		{
			InitializeComponent();
			base.ShowFeedbackButton = false;
			SetTaskbarProgress(TaskbarItemProgressState.Normal);
			MainDialogController.Initialize(this);
			// Each page receives only the tweaks from Tweak.AvailableTweaks whose Group matches
			// its group. The three pages are inserted at indexes 1, 2 and 3, so PrimaryList must
			// already hold at least one item, or ItemCollection.Insert throws.
			PrimaryTweaks = new TweakListWindow(LocalizedStrings2.GetUserSettingsText(), string.Empty, StringLookup.GetString(-1748914192), Tweak.AvailableTweaks.Where((Tweak t) => t.Group == Tweak.TWEAK_GROUP_SECURITY));
			PrimaryList.Items.Insert(1, PrimaryTweaks);
			SecondaryTweaks = new TweakListWindow(LocalizedStrings2.GetComputerSettingsText(), string.Empty, StringLookup.GetString(-1748914405), Tweak.AvailableTweaks.Where((Tweak t) => t.Group == Tweak.TWEAK_GROUP_CONTINOUSOPERATION));
			PrimaryList.Items.Insert(2, SecondaryTweaks);
			TertiaryTweaks = new TweakListWindow(LocalizedStrings2.GetAutoLoginSettingsText(), string.Empty, StringLookup.GetString(-1748914352), Tweak.AvailableTweaks.Where((Tweak t) => t.Group == Tweak.TWEAK_GROUP_STARTUPSHUTDOWN));
			PrimaryList.Items.Insert(3, TertiaryTweaks);
			base.Loaded += OnLoaded;
			base.Closing += OnClosing;
			base.Closed += OnClosed;
		}

		/// <summary>
		/// Closing is allowed only when no tweak is modified or the user answers Yes. Answering No,
		/// cancelling or dismissing the box sets e.Cancel and keeps the window open.
		/// </summary>
		private void OnClosing(object sender, CancelEventArgs e)
		{
			if (Tweak.AvailableTweaks.Any((Tweak t) => t.IsModified) && RenmeRen.Windows.UI.Controls.Dialogs.MessageBox.Show(this, Strings.Common.strWarning, InfoFormatter.GetTitle(), MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation, DialogTitleBackgroundBrushes.Red) != MessageBoxResult.Yes)
			{
				e.Cancel = true;
			}
		}

		private void OnClosed(object sender, EventArgs e)
		{
			if (unloadRegistryHive)
			{
				Registry.UnloadUserHive(SelectedAccount.Key);
			}
		}

		/// <summary>
		/// The steps run in this order: parse the arguments, resolve the account, register its key
		/// and load its hive, load every tweak, report errors, refresh the pages, then run the
		/// optional import. Without an account, the window closes instead.
		/// </summary>
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			if (!isLoaded)
			{
				isLoaded = true;
				MainDialogController.ShowPage(MainDialogController.UserAccountsPage);
				CommandLineArguments parameters = new CommandLineArguments(Environment.GetCommandLineArgs());
				ParseParameters(parameters);
				if (string.IsNullOrEmpty(StartupAccountName))
				{
					UserSelectionDialog selectUserDialog = new UserSelectionDialog();
					selectUserDialog.ShowCancelButton = false;
					selectUserDialog.CenterButtons = true;
					// If the dialog does not return OK, SelectedAccount stays null, and the window
					// closes further down.
					if (selectUserDialog.ShowDialog() == DialogResult.OK)
					{
						SelectedAccount = selectUserDialog.UserListBox.SelectedItem as UserAccount;
					}
				}
				else
				{
					// Takes the first account whose Name equals the argument exactly, using a
					// case-sensitive ==. If no account matches, the result is null, and the window
					// closes.
					SelectedAccount = UserAccount.LoadAccounts().Where((UserAccount u) => u.Name == StartupAccountName).FirstOrDefault();
				}
				if (SelectedAccount != null)
				{
					WindowTitleText = SelectedAccount.Name;
					// The account key is set and the hive is loaded before the tweak loop, so
					// every LoadCurrentValue call below runs after both steps.
					Registry.SetSelectedUserID(SelectedAccount.Key);
					unloadRegistryHive = Registry.LoadUserHive(SelectedAccount.Key, SelectedAccount.RegistryFilePath);
					List<string> errorList = new List<string>();
					// A tweak that throws is disabled and keeps the exception message in
					// ErrorText, and the loop moves on to the next tweak. For example, if two
					// tweaks fail, the list dialog shows two entries and the other tweaks stay
					// usable.
					foreach (Tweak availableTweak in Tweak.AvailableTweaks)
					{
						try
						{
							availableTweak.LoadCurrentValue();
							availableTweak.SetEvents();
						}
						catch (Exception ex)
						{
							availableTweak.IsEnabled = false;
							availableTweak.ErrorText = ex.Message;
							errorList.Add(availableTweak.Name + " cannot be loaded." + Environment.NewLine + ex.Message);
						}
					}
					if (ListHelper.IsSet(errorList))
					{
						ListDialog.Show(this, Strings.Common.strError, LocalizedStrings2.GetErrorListText(), errorList, MessageBoxButton.OK, MessageBoxImage.Hand, DialogTitleBackgroundBrushes.Orange);
					}
					// The pages are refreshed only after every tweak has tried to load, so each
					// page reflects the loaded values and the disabled states.
					MainDialogController.RefreshPages();
					PrimaryTweaks.OnRefresh();
					SecondaryTweaks.OnRefresh();
					TertiaryTweaks.OnRefresh();
					if (!string.IsNullOrEmpty(ImportFilePath))
					{
						try
						{
							// NotSupportedException is shown with the flag false, and every other
							// exception with true. In both cases, the system tools page is shown
							// afterwards with its reset tab chosen according to applyOnStart.
							Tweak.ImportTweakSettings(ImportFilePath);
						}
						catch (NotSupportedException ex)
						{
							RenmeRen.Windows.UI.Controls.Dialogs.MessageBox.Error(this, ex.Message, false);
						}
						catch (Exception ex)
						{
							RenmeRen.Windows.UI.Controls.Dialogs.MessageBox.Error(this, ex.Message, true);
						}
						MainDialogController.ShowPage(MainDialogController.SystemToolsPage);
						MainDialogController.SystemToolsPage.SelectResetTab(applyOnStart);
					}
				}
				else
				{
					Close();
				}
			}
		}

		protected override void OnFeedbackButtonClicked()
		{
			RenmeRen.Windows.UI.Feedback.SendFeedbackDialog("FFLockdown", 2);
		}

		/// <summary>
		/// The help switch hides the window, shows the usage text and requests application
		/// shutdown, and none of the other arguments are read. Otherwise, the parameter at index 1
		/// is taken as a file name, and the /user argument and the apply switch are read.
		/// </summary>
		private void ParseParameters(CommandLineArguments parameters)
		{
			string fileName = string.Empty;
			if (parameters[StringLookup.GetString(-1748914544)] != null)
			{
				base.Visibility = Visibility.Hidden;
				System.Windows.MessageBox.Show(InfoFormatter.GetUsage(), "FFLockdown");
				Application.Current.Shutdown();
			}
			else
			{
				if (parameters.Count >= 2)
				{
					fileName = parameters.GetParameterFromIndex(1).Key;
					// Returning here skips the /user argument and the apply switch, and it leaves
					// ImportFilePath empty.
					if (fileName == "system.ini")
					{
						return;
					}
					// A relative name is joined to the executing folder. For example, settings.xml
					// becomes that file inside the folder of the running executable.
					if (!Path.IsPathRooted(fileName))
					{
						fileName = Path.Combine(EnvironmentPaths.GetExecutingFolder(), fileName);
					}
					// A missing file is only reported with a message, and the resolved path is
					// still stored in ImportFilePath below.
					if (!File.Exists(fileName))
					{
						System.Windows.MessageBox.Show(string.Format("File \"{0}\" does not exist.", string.Format(InfoFormatter.GetFileErrorFormat(), fileName), StringLookup.GetString(-1748914456)), "FFLockdown", MessageBoxButton.OK, MessageBoxImage.Hand);
					}
				}
				if (parameters["/user"] != null)
				{
					StartupAccountName = parameters["/user"];
				}
				if (parameters[StringLookup.GetString(-1748914444)] != null)
				{
					applyOnStart = true;
				}
				ImportFilePath = fileName;
			}
		}

		/// <summary>
		/// Nothing is set in a terminal server session. Any exception is logged rather than
		/// rethrown, so the constructor that calls this method keeps going.
		/// </summary>
		public void SetTaskbarProgress(TaskbarItemProgressState state)
		{
			try
			{
				if (!System.Windows.Forms.SystemInformation.TerminalServerSession)
				{
					TaskbarItemInfo = new TaskbarItemInfo
					{
						ProgressState = state
					};
				}
			}
			catch (Exception ex)
			{
				RenmeRen.Logging.Logger.Log(StringLookup.GetString(-1748914492), "Failed to set progress state on Taskbar.", ex, RenmeRen.Logging.LogType.Error);
			}
		}

		/// <summary>
		/// Selects the page in whichever list contains it and activates it. The page is shown in
		/// DetailHeader even when neither list contains it. Tweak list pages get the group
		/// description appended to their title.
		/// </summary>
		public void ShowItem(ToolControl page)
		{
			RenmeRen.Windows.UI.Controls.ListBox listBox = null;
			if (PrimaryList.Items.Contains(page))
			{
				listBox = PrimaryList;
			}
			else if (SecondaryList.Items.Contains(page))
			{
				listBox = SecondaryList;
			}
			// The assignment happens only when the selection differs, so a page that is already
			// selected is not assigned to the list again.
			if (listBox != null && listBox.SelectedItem != page)
			{
				listBox.SelectedItem = page;
			}
			page.Activate();
			if (page is TweakListWindow)
			{
				DetailHeader.HeaderContent = page.GetDisplayTitle() + " - " + InfoFormatter.GroupDescription;
			}
			else
			{
				DetailHeader.HeaderContent = page.GetDisplayTitle();
			}
			DetailHeader.Content = page;
		}

		/// <summary>
		/// A new selection here clears SecondaryList. That clearing raises the other handler with
		/// no added items, so it does not clear this list back, and the two handlers cannot loop.
		/// </summary>
		private void tbUserSettings_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count > 0)
			{
				SecondaryList.SelectedItem = null;
			}
			ToolControl selectedPage = PrimaryList.SelectedItem as ToolControl;
			if (selectedPage != null)
			{
				MainDialogController.ShowPage(selectedPage);
			}
		}

		/// <summary>
		/// Only the first selected file is imported. The error flag is false for
		/// NotSupportedException and true for any other failure.
		/// </summary>
		private void OnImportClicked(object sender, RoutedEventArgs e)
		{
			(CommonFileDialogResult, List<string>) tuple = RenmeRen.Windows.UI.Controls.Dialogs.OpenFileDialog.ShowDialog(null, StringLookup.GetString(-1748914688), InfoFormatter.GetSettingsFilter(), false, null, this, null);
			if (tuple.Item1 == CommonFileDialogResult.Ok)
			{
				try
				{
					Tweak.ImportTweakSettings(tuple.Item2.FirstOrDefault());
				}
				catch (NotSupportedException ex)
				{
					RenmeRen.Windows.UI.Controls.Dialogs.MessageBox.Error(this, ex.Message, false);
				}
				catch (Exception ex)
				{
					RenmeRen.Windows.UI.Controls.Dialogs.MessageBox.Error(this, ex.Message, true);
				}
			}
		}

		/// <summary>
		/// Every export failure is reported through the same error box with the flag set to true.
		/// </summary>
		private void OnExportClicked(object sender, RoutedEventArgs e)
		{
			(CommonFileDialogResult, string) tuple = RenmeRen.Windows.UI.Controls.Dialogs.SaveFileDialog.ShowDialog(null, StringLookup.GetString(-1748914688), InfoFormatter.GetSettingsFilter(), null, this, null);
			if (tuple.Item1 == CommonFileDialogResult.Ok)
			{
				try
				{
					Tweak.ExportTweakSettings(tuple.Item2);
				}
				catch (Exception ex)
				{
					RenmeRen.Windows.UI.Controls.Dialogs.MessageBox.Error(this, ex.Message, true);
				}
			}
		}

		/// <summary>
		/// This is the mirror of tbUserSettings_SelectionChanged. A new selection in SecondaryList
		/// clears PrimaryList, and an empty selection change leaves it alone.
		/// </summary>
		private void tbBackupSettings_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count > 0)
			{
				PrimaryList.SelectedItem = null;
			}
			ToolControl selectedPage = SecondaryList.SelectedItem as ToolControl;
			if (selectedPage != null)
			{
				MainDialogController.ShowPage(selectedPage);
			}
		}
	}
}
