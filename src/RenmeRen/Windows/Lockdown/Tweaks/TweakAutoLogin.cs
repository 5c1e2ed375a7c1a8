/*
 * Turns automatic logon on or off by reading and writing the Winlogon AutoAdminLogon,
 * DefaultUserName and DefaultPassword values in the LocalMachine hive. These values are exposed as
 * the Enabled, UserName and Password user settings. LoadCurrentValue copies the registry state
 * into both the user settings and their initial copies, and Apply writes the user settings back.
 * Validate rejects an empty user name. A user name equal to the CURRENTUSER marker is replaced
 * with the application identity's name only when Apply writes it. The hyperlink opens the Windows
 * netplwiz tool.
 */
using RenmeRen.Data;
using RenmeRen.Windows.Common;
using RenmeRen.Windows.Common.Helpers;
using static RenmeRen.Windows.Interop.Windows;
using RenmeRen.Windows.UI.Controls.Dialogs;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using Registry = RenmeRen.Windows.Common.Helpers.Registry;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
    [Group("Startup Shutdown")]
    [Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strAutoLogin_Name", true)]
    [Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strAutoLogin_Description")]
    [HyperlinkText("RenmeRen.Windows.Lockdown.Resources.Tweaks.strAutoLogin_HyperlinkText")]
    [AdditionalInformation("RenmeRen.Windows.Lockdown.Resources.Tweaks.strAutoLogin_AdditionalInformation")]
    [Index(100)]
    [Scope(TweakScope.LocalMachine)]
    public class TweakAutoLogin : Tweak
    {
        #region Constructors
        public TweakAutoLogin() : base()
        {
        }
        #endregion

        #region Variables
        /// <summary>
        /// Marker user name that Apply replaces with
        /// MainDialogController.MainWindow.AppIdentity.Name; LoadCurrentValue stores the registry
        /// name as read, so it never returns the marker.
        /// </summary>
        public static string CURRENTUSER = "___CURRENTUSER___"; 

        private const string USER_SETTING_ENABLED = "Enabled";
        private const string USER_SETTING_USERNAME = "UserName";
        private const string USER_SETTING_PASSWORD = "Password";
        // Read and written at the same Winlogon key, so an enabled logon reads back as enabled.
        private const string Key_WindowsNtCurrentVersionWinlogon = RenmeRen.Windows.Common.Helpers.Registry.PolicyKey_WindowsNtCurrentVersionWinlogon;
        private const string ValueAutoAdminLogon = "AutoAdminLogon";
        private const string ValueDefaultUserName = "DefaultUserName";
        private const string ValueDefaultPassword = "DefaultPassword";
        #endregion

        #region Public Methods
        public override void LoadCurrentValue()
        {
            // Load the current value
            string autologon = Registry.GetValue(Registry.LocalMachine, Key_WindowsNtCurrentVersionWinlogon, ValueAutoAdminLogon) as string;
            // Each value is read with as string, so a missing value or one stored as a non-string
            // type comes back null.
            string user = Registry.GetValue(Registry.LocalMachine, Key_WindowsNtCurrentVersionWinlogon, ValueDefaultUserName) as string;
            string password = Registry.GetValue(Registry.LocalMachine, Key_WindowsNtCurrentVersionWinlogon, ValueDefaultPassword) as string;
            
            // Enabled only when AutoAdminLogon exists and is not "0" and both other values exist.
            // For example, "1", "kiosk" and an empty password string load as enabled, while a
            // missing password loads as disabled.
            if (autologon == null || autologon == "0" || (user == null || password == null))
            {
                // In both branches the user and initial settings get identical values, so right
                // after loading no setting differs from its initial copy.
                Settings.UserSettings[USER_SETTING_ENABLED].SetValue(false);
                Settings.InitialUserSettings[USER_SETTING_ENABLED].SetValue(false);

                Settings.UserSettings[USER_SETTING_USERNAME].SetValue(string.Empty);
                Settings.InitialUserSettings[USER_SETTING_USERNAME].SetValue(string.Empty);

                Settings.UserSettings[USER_SETTING_PASSWORD].SetValue((EncryptedString)null);
                Settings.InitialUserSettings[USER_SETTING_PASSWORD].SetValue((EncryptedString)null);
            }
            else
            {
                Settings.UserSettings[USER_SETTING_ENABLED].SetValue(true);
                Settings.InitialUserSettings[USER_SETTING_ENABLED].SetValue(true);

                Settings.UserSettings[USER_SETTING_USERNAME].SetValue(user);
                Settings.InitialUserSettings[USER_SETTING_USERNAME].SetValue(user);

                // The plain registry text becomes the Decrypted value of a new EncryptedString,
                // and each of the two settings gets its own instance.
                Settings.UserSettings[USER_SETTING_PASSWORD].SetValue(new EncryptedString { Decrypted = password });
                Settings.InitialUserSettings[USER_SETTING_PASSWORD].SetValue(new EncryptedString { Decrypted = password });
            }
        }

        public override void Apply()
        {
            // Set the key to true if we need to enable the autologin, delete the key if we need to disable the autologin
            bool isEnabled = Settings.UserSettings[USER_SETTING_ENABLED].GetValue<bool>(false);
            string username = Settings.UserSettings[USER_SETTING_USERNAME].GetValue<string>(null);
            EncryptedString password = Settings.UserSettings[USER_SETTING_PASSWORD].GetValue<EncryptedString>(null);

            // Any other combination, such as enabled without a password, takes the disable branch
            // and turns automatic logon off.
            if (isEnabled && username != null && password != null)
            {
                // Compared by string value, so only the exact marker text is replaced.
                if (username == CURRENTUSER)
                {
                    username = MainDialogController.MainWindow.AppIdentity.Name;
                }

                Registry.SetValue(Registry.LocalMachine, Key_WindowsNtCurrentVersionWinlogon, ValueAutoAdminLogon, 1, RegistryValueKind.String);
                Registry.SetValue(Registry.LocalMachine, RenmeRen.Windows.Common.Helpers.Registry.PolicyKey_WindowsNtCurrentVersionWinlogon, ValueDefaultUserName, username, RegistryValueKind.String);
                // The password is written from EncryptedString.Decrypted as a plain string value.
                Registry.SetValue(Registry.LocalMachine, RenmeRen.Windows.Common.Helpers.Registry.PolicyKey_WindowsNtCurrentVersionWinlogon, ValueDefaultPassword, password.Decrypted, RegistryValueKind.String);
            }
            else
            {
                // Disabling writes "0" and an empty user name instead of deleting them, and
                // removes only the password; LoadCurrentValue reads this state back as disabled
                // because AutoAdminLogon is "0".
                Registry.SetValue(Registry.LocalMachine, RenmeRen.Windows.Common.Helpers.Registry.PolicyKey_WindowsNtCurrentVersionWinlogon, ValueAutoAdminLogon, "0", RegistryValueKind.String);
                Registry.SetValue(Registry.LocalMachine, RenmeRen.Windows.Common.Helpers.Registry.PolicyKey_WindowsNtCurrentVersionWinlogon, ValueDefaultUserName, string.Empty, RegistryValueKind.String);
                Registry.DeleteValue(Registry.LocalMachine, RenmeRen.Windows.Common.Helpers.Registry.PolicyKey_WindowsNtCurrentVersionWinlogon, ValueDefaultPassword);
            }
        }

        public override void RunHyperlink()
        {
            // Started with no arguments, without disabling WOW64 file-system redirection, and with
            // the main window as owner.
            ShellHelper.LaunchProcess(MainDialogController.MainWindow, "netplwiz.exe", string.Empty, false);
        }

        /// <summary>
        /// Returns null when valid and a localized error text otherwise. Only the user name is
        /// checked, so an empty name fails even when Enabled is false. The tweaks argument is not
        /// read.
        /// </summary>
        public override string Validate(IEnumerable<Tweak> tweaks)
        {
            string err = null;

            string username = Settings.UserSettings[USER_SETTING_USERNAME].GetValue<string>(null);
            if (string.IsNullOrEmpty(username))
            {
                err = App.Launcher.LocalizedStrings2.AutoLoginMissingUserError();
            }

            return err;
        } 
        #endregion
    }
}
