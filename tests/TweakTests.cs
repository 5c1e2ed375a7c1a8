/*
 * Exercises the Tweak API against the registry: loading, applying, resetting and undoing
 * local-machine and per-user tweaks, validation across tweaks, export and import of settings
 * files, and resource-backed names and ordering. xUnit builds a new instance per test, and its
 * constructor creates the test user's hive key, selects that user and empties the shared tweak
 * list, so per-user writes land under HKEY_USERS and export sees only the tweaks a test adds.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using RenmeRen.Data;
using RenmeRen.Windows.Lockdown.Tweaks;
using Xunit;
using Registry = RenmeRen.Windows.Common.Helpers.Registry;

// Tweak.AvailableTweaks and the selected user are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lockdown.Tests
{
    public class TweakTests
    {
        private const string Sid = "S-1-5-21-1000-2000-3000-1001";

        public TweakTests()
        {
            // Under Mono the users' hives are plain keys below HKEY_USERS.
            Microsoft.Win32.Registry.Users.CreateSubKey(Sid).Close();
            // From here Registry.SelectedUser resolves to this SID's hive, which the per-user
            // tweaks read and write.
            Registry.SetSelectedUserID(Sid);
            Tweak.AvailableTweaks.Clear();
        }

        [Fact]
        public void LocalMachineTweakLoadsAppliesResetsAndUndoes()
        {
            var tweak = new TweakAutoRestartShell();
            // Seeding 0 makes the loaded value differ from the default, so IsDefault is false
            // while IsModified is still false.
            Registry.SetValue(Registry.LocalMachine, Registry.PolicyKey_WindowsNtCurrentVersionWinlogon, "AutoRestartShell", 0, Microsoft.Win32.RegistryValueKind.DWord);
            tweak.LoadCurrentValue();
            // The fallback is true, so a false result can only come from the loaded value.
            Assert.False(tweak.Settings.UserSettings["Enabled"].GetValue(true));
            Assert.False(tweak.IsModified);
            Assert.False(tweak.IsDefault);

            tweak.Settings.UserSettings["Enabled"].SetValue(true);
            Assert.True(tweak.IsModified);
            tweak.Apply();
            Assert.Equal(1, Registry.GetValue(Registry.LocalMachine, Registry.PolicyKey_WindowsNtCurrentVersionWinlogon, "AutoRestartShell"));
            // Reloading moves the applied value into the loaded state, which clears IsModified.
            tweak.LoadCurrentValue();
            Assert.True(tweak.Settings.UserSettings["Enabled"].GetValue(false));
            Assert.False(tweak.IsModified);

            tweak.Settings.UserSettings["Enabled"].SetValue(false);
            // UndoChanges brings back the last loaded value, true, over the unsaved false.
            tweak.UndoChanges();
            Assert.True(tweak.Settings.UserSettings["Enabled"].GetValue(false));
            tweak.Settings.UserSettings["Enabled"].SetValue(false);
            tweak.ResetToDefault();
            Assert.True(tweak.IsDefault);

            // Windows reads the Cortana policy from the plain Policies key on a 64-bit system too.
            var cortana = new TweakDisableCortana();
            cortana.Settings.UserSettings["Disable"].SetValue(true);
            cortana.Apply();
            // Setting Disable to true is written as AllowCortana = 0.
            Assert.Equal(0, Registry.GetValue(Registry.LocalMachine, @"SOFTWARE\Policies\Microsoft\Windows\Windows Search", "AllowCortana"));
        }

        [Fact]
        public void SelectedUserTweakWritesToTheChosenAccountsHive()
        {
            var tweak = new TweakDeactivateDrive();
            tweak.LoadCurrentValue();
            // A fresh hive has no NoDrives value, which loads as an empty list rather than null.
            Assert.Empty(tweak.Settings.UserSettings["Drives"].GetValue<RenmeRen.Settings.OptionList>(null));

            var drives = new RenmeRen.Settings.OptionList { "C", "E" };
            tweak.Settings.UserSettings["Drives"].SetValue(drives);
            Assert.True(tweak.IsModified);
            tweak.Apply();
            const string explorer = @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer";
            // The mask has one bit per letter starting with A = 1, so C (4) and E (16) give 20;
            // reading through Microsoft.Win32 confirms that the helper's selected user is
            // HKEY_USERS\SID.
            Assert.Equal(20, Microsoft.Win32.Registry.Users.OpenSubKey(Sid + "\\" + explorer).GetValue("NoDrives"));

            // A new instance shows that the drives come back from the registry, not from the
            // object that wrote them.
            var reloaded = new TweakDeactivateDrive();
            reloaded.LoadCurrentValue();
            Assert.Equal(new[] { "C", "E" }, reloaded.Settings.UserSettings["Drives"].GetValue<RenmeRen.Settings.OptionList>(null));
            Assert.False(reloaded.IsModified);

            reloaded.Settings.UserSettings["Drives"].SetValue(new RenmeRen.Settings.OptionList());
            reloaded.Apply();
            // An empty list removes NoDrives instead of writing 0.
            Assert.Null(Registry.GetValue(Registry.SelectedUser, explorer, "NoDrives"));

            // Masks set by another tool load as their union.
            Registry.SetValue(Registry.SelectedUser, explorer, "NoDrives", 4, Microsoft.Win32.RegistryValueKind.DWord);
            // NoDrives 4 hides C and NoViewOnDrive 8 blocks D; loading merges both masks into one
            // list.
            Registry.SetValue(Registry.SelectedUser, explorer, "NoViewOnDrive", 8, Microsoft.Win32.RegistryValueKind.DWord);
            reloaded.LoadCurrentValue();
            Assert.Equal(new[] { "C", "D" }, reloaded.Settings.UserSettings["Drives"].GetValue<RenmeRen.Settings.OptionList>(null));
        }

        [Fact]
        public void CustomShellOfTheChosenUserLoadsBackAsItsCommand()
        {
            Registry.SetValue(Registry.SelectedUser, Registry.PolicyKey_WindowsNtCurrentVersionWinlogon, "Shell", @"C:\Kiosk\kiosk.exe", Microsoft.Win32.RegistryValueKind.String);
            var tweak = new TweakWindowsShell();
            // The Shell value is read from the selected user's hive, not the local machine.
            tweak.LoadCurrentValue();
            Assert.Equal(@"C:\Kiosk\kiosk.exe", tweak.Settings.UserSettings["MBFFLT_WindowsShell_Value"].GetValue<string>(null));

            // An empty setting applies the standard shell.
            tweak.Settings.UserSettings["MBFFLT_WindowsShell_Value"].SetValue(string.Empty);
            tweak.Apply();
            // Apply turns the empty setting into explorer.exe rather than writing an empty string.
            Assert.Equal("explorer.exe", Registry.GetValue(Registry.SelectedUser, Registry.PolicyKey_WindowsNtCurrentVersionWinlogon, "Shell"));
        }

        [Fact]
        public void AutoLoginWritesAndReadsTheSameWinlogonKey()
        {
            var tweak = new TweakAutoLogin();
            Registry.SetValue(Registry.LocalMachine, Registry.PolicyKey_WindowsNtCurrentVersionWinlogon, "AutoAdminLogon", "1", Microsoft.Win32.RegistryValueKind.String);
            Registry.SetValue(Registry.LocalMachine, Registry.PolicyKey_WindowsNtCurrentVersionWinlogon, "DefaultUserName", "kiosk", Microsoft.Win32.RegistryValueKind.String);
            Registry.SetValue(Registry.LocalMachine, Registry.PolicyKey_WindowsNtCurrentVersionWinlogon, "DefaultPassword", "secret", Microsoft.Win32.RegistryValueKind.String);
            // AutoAdminLogon is stored as the string "1", and DefaultPassword is read into an
            // EncryptedString whose Decrypted gives back the plain text.
            tweak.LoadCurrentValue();
            Assert.True(tweak.Settings.UserSettings["Enabled"].GetValue(false));
            Assert.Equal("secret", tweak.Settings.UserSettings["Password"].GetValue<EncryptedString>(null).Decrypted);
            // Straight after loading, nothing counts as changed.
            Assert.False(tweak.IsModified);
        }

        [Fact]
        public void ValidateRejectsAMissingShellOrUserAndAcceptsGoodInput()
        {
            var login = new TweakAutoLogin();
            // Validate returns null when the input is acceptable and a message otherwise; a new
            // AutoLogin has no user name.
            Assert.NotNull(login.Validate(new Tweak[0]));
            login.Settings.UserSettings["UserName"].SetValue("kiosk");
            Assert.Null(login.Validate(new Tweak[0]));

            var shell = new TweakWindowsShell();
            shell.Settings.UserSettings["MBFFLT_WindowsShell_Value"].SetValue(string.Empty);
            // Apply maps an empty shell to explorer.exe, but Validate rejects it.
            Assert.NotNull(shell.Validate(new Tweak[0]));

            // RenmeRen as the shell conflicts with starting it at logon.
            var autoStart = new TweakAutoStart();
            autoStart.Settings.UserSettings["AutostartAutoRun"].SetValue(true);
            shell.Settings.UserSettings["MBFFLT_WindowsShell_Value"].SetValue(TweakWindowsShell.RENMEREN);
            // Validate receives the whole tweak list so each side of the conflict can see the
            // other, and each side reports its own message.
            Assert.Equal(App.Launcher.LocalizedStrings2.ShellConflictsWithAutoStartMessage(), shell.Validate(new Tweak[] { autoStart, shell }));
            Assert.Equal(App.Launcher.LocalizedStrings2.AutoStartValidateRenmerenMustNotBeShell(), autoStart.Validate(new Tweak[] { autoStart, shell }));
        }

        [Fact]
        public void ExportThenImportRestoresTheChangedSettings()
        {
            var restart = new TweakRestartTask();
            var drives = new TweakDeactivateDrive();
            // Export and import work on Tweak.AvailableTweaks, which holds only these two after
            // the constructor cleared it.
            Tweak.AvailableTweaks.AddRange(new Tweak[] { restart, drives });
            restart.Settings.UserSettings["MBFFLT_RestartTask_Enabled"].SetValue(true);
            restart.Settings.UserSettings["MBFFLT_RestartTask_DailyStartTime"].SetValue(TimeSpan.FromHours(6.5));
            drives.Settings.UserSettings["Drives"].SetValue(new RenmeRen.Settings.OptionList { "D" });
            string file = Path.GetTempFileName();
            Tweak.ExportTweakSettings(file);

            // Resetting first means the asserts below can only pass if the import restores the
            // exported values.
            restart.ResetToDefault();
            drives.ResetToDefault();
            Assert.True(restart.IsDefault && drives.IsDefault);
            Tweak.ImportTweakSettings(file);
            Assert.True(restart.Settings.UserSettings["MBFFLT_RestartTask_Enabled"].GetValue(false));
            Assert.Equal(TimeSpan.FromHours(6.5), restart.Settings.UserSettings["MBFFLT_RestartTask_DailyStartTime"].GetValue(TimeSpan.Zero));
            // DaysOfWeek was never set; after the round trip it reads Once, and the fallback x
            // would appear if it were missing.
            Assert.Equal("Once", restart.Settings.UserSettings["MBFFLT_RestartTask_DaysOfWeek"].GetValue<RenmeRen.Settings.EnumValue>("x").Value);
            Assert.Equal(new[] { "D" }, drives.Settings.UserSettings["Drives"].GetValue<RenmeRen.Settings.OptionList>(null));
        }

        [Theory]
        [InlineData("<Settings Version=\"2.0\"><Tweaks /></Settings>")]
        [InlineData("<Sdk Version=\"1.0\"><Tweaks /></Sdk>")]
        public void ImportRejectsAnotherRootOrVersion(string xml)
        {
            // One case changes only the version under a Settings root, the other only the root
            // name with Version 1.0; either change alone makes the import throw
            // NotSupportedException.
            Assert.Throws<NotSupportedException>(() => Tweak.ImportTweakSettings(new MemoryStream(Encoding.UTF8.GetBytes(xml))));
        }

        [Fact]
        public void NamesAndDescriptionsComeFromTheResourcesAndTheIndexOrders()
        {
            var tweak = new TweakDisableCamera();
            Assert.Equal("Turn off the camera", tweak.Name);
            Assert.Equal("Stops programs from using the camera.", tweak.Description);
            Assert.Equal(Tweak.TWEAK_GROUP_CONTINOUSOPERATION, tweak.Group);
            Assert.Equal(TweakScope.LocalMachine, tweak.Scope);
            // Only tweaks that supply extra text have AdditionalInformation, and the camera tweak
            // has none.
            Assert.NotNull(new TweakUEFIInfo().AdditionalInformation);
            Assert.Null(tweak.AdditionalInformation);

            // MetaAttribute.Index serves as the sort key for each type, so the result follows the
            // index values, not the order given.
            var ordered = new[] { typeof(TweakShutdownTask), typeof(TweakAutoLogin), typeof(TweakAutoStart) }.OrderBy(MetaAttribute.Index).ToArray();
            Assert.Equal(new[] { typeof(TweakAutoLogin), typeof(TweakAutoStart), typeof(TweakShutdownTask) }, ordered);
        }
    }
}
