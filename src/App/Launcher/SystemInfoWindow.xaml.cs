/*
 * Gathers facts about the machine and the installed software and writes them as text into the
 * named controls of a read-only window. The constructor runs InitializeComponent first, so those
 * controls exist, then five loaders in a fixed order. Each loader writes only its own controls and
 * reads from the file system, the registry or Environment, with no state shared between them. Most
 * file and registry failures are caught and replaced with fallback text, so opening the window
 * does not fail when a program or key is missing. The hyperlink handler opens the text shown
 * inside a path link through ShellHelper.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using RenmeRen.Windows.Common.Helpers;
using RenmeRen.Windows.Interop;
using Microsoft.Win32;
using Registry = RenmeRen.Windows.Common.Helpers.Registry;

namespace App.Launcher
{
    public sealed partial class SystemInfoWindow : ToolControl
    {
        public SystemInfoWindow()
        {
            InitializeComponent();
            SetTitle(DisplayText.wd());
            SetCustomTitle(DisplayText.vk());
            // The icon is built from a URI string taken from StringLookup; an invalid URI would
            // throw here, before any loader runs.
            Icon = new BitmapImage(new Uri(StringLookup.GetString(-1748916307)));
            // Each loader is independent, so their order only decides which controls are filled
            // first; none reads a value another one sets.
            LoadProgramVersions();
            LoadSystemInfo();
            LoadUserInfo();
            LoadExtraComponentInfo();
            LoadDisplayInfo();
        }

        private void LoadDisplayInfo()
        {
            // AllScreens.Length counts every monitor Windows Forms reports, so a single-monitor
            // machine shows 1.
            ScreenCountText.Text = System.Windows.Forms.Screen.AllScreens.Length.ToString();
            int maxTouchPoints = Helpers.GetMaxTouchPoints();
            // Zero or a negative count from GetMaxTouchPoints shows the shared "no" string; a
            // positive count, for example 10, is put into the format string returned by wi.
            if (maxTouchPoints > 0)
            {
                TouchPointsText.Text = string.Format(DisplayText.wi(), maxTouchPoints);
            }
            else
            {
                TouchPointsText.Text = RenmeRen.SharedResources.Strings.Common.strNo;
            }
        }

        private void LoadProgramVersions()
        {
            try
            {
                string primaryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), StringLookup.GetString(-1748916227));
                string tertiaryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), StringLookup.GetString(-1748916429));
                // The secondary file is first looked for under a folder built by expanding
                // environment variables, and only if it is absent there under Program Files (x86);
                // the later File.Exists check uses whichever path was chosen last.
                string secondaryPath = Path.Combine(Environment.ExpandEnvironmentVariables(StringLookup.GetString(-1748916355)), StringLookup.GetString(-1748916416));
                if (!File.Exists(secondaryPath))
                {
                    secondaryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), StringLookup.GetString(-1748916416));
                }
                if (!File.Exists(primaryPath))
                {
                    PrimaryVersionText.Text = DisplayText.vo();
                    PrimaryPathText.Text = string.Empty;
                }
                else
                {
                    // The version shows only the product major, minor and build parts joined by
                    // one separator string, so a product version 5.2.1300.7 would show as 5, 2 and
                    // 1300 with the revision dropped. The version info is read once for each part.
                    PrimaryVersionText.Text = StringLookup.GetString(-1748916559) + FileVersionInfo.GetVersionInfo(primaryPath).ProductMajorPart + StringLookup.GetString(-1748916606) +
                              FileVersionInfo.GetVersionInfo(primaryPath).ProductMinorPart + StringLookup.GetString(-1748916606) +
                              FileVersionInfo.GetVersionInfo(primaryPath).ProductBuildPart;
                    // The path control holds the containing folder, not the file itself.
                    PrimaryPathText.Text = Path.GetDirectoryName(primaryPath);
                }
                if (!File.Exists(tertiaryPath))
                {
                    TertiaryVersionText.Text = DisplayText.vo();
                    TertiaryPathText.Text = string.Empty;
                }
                else
                {
                    TertiaryVersionText.Text = CurrentUserLabel.yt() + StringLookup.GetString(-1748915553) +
                              FileVersionInfo.GetVersionInfo(tertiaryPath).ProductMajorPart + StringLookup.GetString(-1748916606) +
                              FileVersionInfo.GetVersionInfo(tertiaryPath).ProductMinorPart + StringLookup.GetString(-1748916606) +
                              FileVersionInfo.GetVersionInfo(tertiaryPath).ProductBuildPart;
                    TertiaryPathText.Text = Path.GetDirectoryName(tertiaryPath);
                }
                if (!File.Exists(secondaryPath))
                {
                    SecondaryVersionText.Text = DisplayText.vo();
                    SecondaryPathText.Text = string.Empty;
                    // Unlike the other two programs, a missing secondary file also hides its value
                    // and label.
                    SecondaryVersionText.Visibility = Visibility.Collapsed;
                    SecondaryVersionLabel.Visibility = Visibility.Collapsed;
                }
                else
                {
                    SecondaryVersionText.Text = CurrentUserLabel.yt() + StringLookup.GetString(-1748915553) + FileVersionInfo.GetVersionInfo(secondaryPath).ProductMajorPart + StringLookup.GetString(-1748916606) + FileVersionInfo.GetVersionInfo(secondaryPath).ProductMinorPart + StringLookup.GetString(-1748916606) + FileVersionInfo.GetVersionInfo(secondaryPath).ProductBuildPart;
                    SecondaryPathText.Text = Path.GetDirectoryName(secondaryPath);
                }
            }
            catch
            {
                PrimaryVersionText.Text = DisplayText.vo();
                TertiaryVersionText.Text = DisplayText.vo();
                SecondaryVersionText.Text = DisplayText.vo();
            }
        }

        private void LoadSystemInfo()
        {
            // The architecture text starts with one value and is replaced only on a 64-bit
            // operating system.
            string architecture = StringLookup.GetString(-1748916582);
            if (Environment.Is64BitOperatingSystem)
            {
                architecture = StringLookup.GetString(-1748916592);
            }
            string versionName = string.Empty;
            // Only versions strictly between Windows 7 and Windows 11 insert this text. Outside
            // that range the placeholder below is replaced with an empty string.
            if (Windows.Version > Windows.WindowsVersion.Windows7 && Windows.Version < Windows.WindowsVersion.Windows11)
            {
                // Remove(0, 6) drops the first six characters of the enum member's name, and the
                // result is wrapped between two lookup strings.
                versionName = StringLookup.GetString(-1748916498) + Windows.Version.ToString().Remove(0, 6) + StringLookup.GetString(-1748916506);
            }
            // The line is written only when the registry value exists and is a string; otherwise
            // WindowsVersionText keeps whatever the markup gave it.
            if (Registry.GetValue(Registry.LocalMachine, StringLookup.GetString(-1748916483), StringLookup.GetString(-1748916702)) is string windowsName)
            {
                if (Windows.Version >= Windows.WindowsVersion.Windows11)
                {
                    // On Windows 11 and later one piece of the registry name is replaced with
                    // another before formatting.
                    windowsName = windowsName.Replace(StringLookup.GetString(-1748916688), StringLookup.GetString(-1748916721));
                }
                // The name, architecture and OSVersion.VersionString fill a three-slot format
                // string, and a placeholder in the result is then replaced by versionName, which
                // is empty outside the range checked above.
                WindowsVersionText.Text = string.Format(StringLookup.GetString(-1748916730), windowsName, architecture, Environment.OSVersion.VersionString).Replace(StringLookup.GetString(-1748916625), versionName);
            }
            if (Registry.GetValue(Registry.LocalMachine, StringLookup.GetString(-1748916635), StringLookup.GetString(-1748911702)) is string frameworkVersion)
            {
                // Commas in the stored version are turned into dots, so "4,8,1" would show as
                // "4.8.1".
                FrameworkVersionText.Text = frameworkVersion.Replace(',', '.');
            }
            else
            {
                FrameworkVersionText.Text = CurrentUserLabel.yk();
            }
            // Only an int value that is not zero picks vu; a missing key, a value of another type
            // or zero all pick vi.
            if (Registry.GetValue(Registry.LocalMachine, StringLookup.GetString(-1748911682), StringLookup.GetString(-1748911617)) is int value &&
                value != 0)
            {
                BitnessText.Text = DisplayText.vu();
            }
            else
            {
                BitnessText.Text = DisplayText.vi();
            }
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), StringLookup.GetString(-1748911649));
            // When the file is missing this control is not written at all, unlike the cases above
            // that fall back to yk.
            if (File.Exists(path))
            {
                try
                {
                    FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(path);
                    ProgramFilesVersionText.Text = versionInfo.FileVersion.ToString();
                }
                catch
                {
                    ProgramFilesVersionText.Text = CurrentUserLabel.yk();
                }
            }
            try
            {
                // The whole registry scan is in one try, so an error in any entry discards the
                // partial list and shows yk instead.
                InstalledProgramsText.Text = GetInstalledPrograms();
            }
            catch
            {
                InstalledProgramsText.Text = CurrentUserLabel.yk();
            }
        }

        private void LoadUserInfo()
        {
            string rights = DisplayText.wc();
            if (SecurityPrincipalHelper.IsAdministrator())
            {
                rights = DisplayText.vj();
            }
            // The user name is followed by the rights text between two lookup strings; rights is
            // wc unless the current user passes the administrator check, in which case it is vj.
            UserNameText.Text = Environment.UserName + StringLookup.GetString(-1748911822) + rights + StringLookup.GetString(-1748917179);
            MachineNameText.Text = Environment.MachineName;
        }

        private void LoadExtraComponentInfo()
        {
            try
            {
                // Without the file the text is vo and the registry is not read; with it, a string
                // registry value is shown after a prefix, and any other result shows a different
                // prefix followed by vx.
                if (File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), StringLookup.GetString(-1748911863))))
                {
                    if (Registry.GetValue(Registry.LocalMachine, StringLookup.GetString(-1748911761), StringLookup.GetString(-1748911950)) is string value)
                    {
                        ExtraComponentText.Text = StringLookup.GetString(-1748911995) + value;
                    }
                    else
                    {
                        ExtraComponentText.Text = StringLookup.GetString(-1748911892) + DisplayText.vx();
                    }
                }
                else
                {
                    ExtraComponentText.Text = DisplayText.vo();
                }
            }
            catch
            {
                ExtraComponentText.Text = DisplayText.vo();
            }
        }

        private string GetInstalledPrograms()
        {
            string programs = string.Empty;
            // The 32-bit registry view is opened explicitly, so on a 64-bit system the entries
            // come from the 32-bit part of HKLM whatever the bitness of the process. A missing
            // subkey gives null, and the method then returns an empty string.
            RegistryKey registryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                RegistryView.Registry32).OpenSubKey(StringLookup.GetString(-1748911927));
            try
            {
                if (registryKey != null)
                {
                    foreach (string entryName in registryKey.GetSubKeyNames())
                    {
                        // Only subkeys whose names start with the lookup prefix are examined; the
                        // others are skipped.
                        if (entryName.StartsWith(StringLookup.GetString(-1748912065)))
                        {
                            RegistryKey entryKey = registryKey.OpenSubKey(entryName);
                            string displayName = (string)entryKey.GetValue(StringLookup.GetString(-1748912073), string.Empty);
                            string publisher = entryKey.GetValue(StringLookup.GetString(-1748912127), string.Empty).ToString();
                            string text = entryKey.GetValue(StringLookup.GetString(-1748912104), string.Empty).ToString();
                            // An entry is listed as its key name and display name when the third
                            // value is empty, and with its publisher as well when that value
                            // equals one specific string and a publisher is set; any other value
                            // adds no line for the entry itself.
                            if (text == string.Empty)
                            {
                                programs = programs + entryName + StringLookup.GetString(-1748912022) + displayName + Environment.NewLine;
                            }
                            else if (publisher != string.Empty && text == StringLookup.GetString(-1748912031))
                            {
                                programs = programs + entryName + StringLookup.GetString(-1748912022) + displayName + StringLookup.GetString(-1748912007) +
                                        publisher + Environment.NewLine;
                            }
                            // An empty display name makes the entry be treated as a group, and
                            // each of its child keys is checked with the same rules.
                            if (displayName == string.Empty)
                            {
                                foreach (string childName in entryKey.GetSubKeyNames())
                                {
                                    RegistryKey childKey = entryKey.OpenSubKey(childName);
                                    displayName = (string)childKey.GetValue(StringLookup.GetString(-1748912073), string.Empty);
                                    // Each child's own publisher is used in the checks below.
                                    publisher = childKey.GetValue(StringLookup.GetString(-1748912127), string.Empty).ToString();
                                    text = childKey.GetValue(StringLookup.GetString(-1748912104), string.Empty).ToString();
                                    // For a child with an empty third value the line uses the
                                    // parent's key name, while the other two branches start with
                                    // the separator and use the child's name.
                                    if (text == string.Empty)
                                    {
                                        programs = programs + entryName + StringLookup.GetString(-1748912022) + displayName + Environment.NewLine;
                                    }
                                    else if (publisher != string.Empty && text == StringLookup.GetString(-1748912031))
                                    {
                                        programs = programs + StringLookup.GetString(-1748912022) + childName + StringLookup.GetString(-1748912022) + displayName +
                                                StringLookup.GetString(-1748912007) + publisher + Environment.NewLine;
                                    }
                                    else if (text == StringLookup.GetString(-1748912031))
                                    {
                                        programs = programs + StringLookup.GetString(-1748912022) + childName + StringLookup.GetString(-1748912022) + displayName +
                                                Environment.NewLine;
                                    }
                                    childKey.Close();
                                }
                            }
                            entryKey.Close();
                        }
                    }
                }
            }
            finally
            {
                if (registryKey != null)
                {
                    registryKey.Dispose();
                }
            }
            // TrimEnd removes the newline after the last line, so two matching entries give
            // exactly two lines.
            return programs.TrimEnd();
        }

        private void OnPathLinkClick(object sender, RoutedEventArgs e)
        {
            // The link is acted on only when its first inline is an InlineUIContainer holding a
            // TextBlock; a link of any other shape does nothing.
            if (sender is Hyperlink hyperlink && hyperlink.Inlines.FirstInline is InlineUIContainer inlineUIContainer && inlineUIContainer
                .Child is TextBlock textBlock)
            {
                // The text displayed in the link is what gets launched, with
                // MainDialogController.MainWindow passed as the window argument and no arguments.
                ShellHelper.LaunchProcess(MainDialogController.MainWindow, textBlock.Text, string.Empty, true);
            }
        }
    }
}
