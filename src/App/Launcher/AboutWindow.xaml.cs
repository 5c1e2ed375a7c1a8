/*
 * Shows the launcher's about panel with the entry assembly's version and links to the support,
 * help and info pages. It also runs an update check and imports preset tweak configurations. The
 * update check downloads a version document and compares its version with the running
 * major.minor.build. Depending on the result, it offers to open a download page, reports a newer
 * local build, or reports that no update exists. The import button reads one of three preset
 * configurations embedded in the executing assembly. When that import succeeds, it sets the static
 * TweaksImported flag and switches the main window to its tweaks page.
 */
namespace App.Launcher
{
    using RenmeRen.SharedResources;
    using RenmeRen.Windows.Common.Helpers;
    using RenmeRen.Windows.Lockdown.Tweaks;
    using RenmeRen.Windows.UI;
    using RenmeRen.Windows.UI.Controls;
    using RenmeRen.Windows.UI.Controls.Dialogs;
    using RenmeRen.Windows.UI.Helpers;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using MessageBox = RenmeRen.Windows.UI.Controls.Dialogs.MessageBox;
    using Window = RenmeRen.Windows.UI.Controls.Dialogs.Window;

    public sealed partial class AboutWindow : ToolControl
    {
        /// <summary>
        /// Static, so it is shared by every instance and stays set after the panel closes;
        /// cntLoadSelected_Click sets it only after ImportTweakSettings returns without throwing.
        /// </summary>
        public static bool TweaksImported = false;
        public AboutWindow()
        {
            InitializeComponent();

            SetTitle(LocalizedStrings3.GetResourceString08());
            SetCustomTitle(LocalizedStrings3.GetResourceString01());
            Icon = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/branolix.Lockdown;component/Icons/Lockdown/dog.ico"));
            VersionRun.Text = string.Format(VersionRun.Text, Assembly.GetEntryAssembly().GetName().Version.ToString(3));
            OverlayBorder.Visibility = Visibility.Hidden;
        }

        public override void OnRefresh()
        {
            base.OnRefresh();

            bool isPlayer = true;
            // Both paths are built beside the executing assembly's file, not the entry assembly's.
            var exeFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var exeFile = Path.Combine(exeFolder, RenmeRen.SharedResources.Consts.Player.FILENAME_EXE);
            var argsFile = Path.Combine(exeFolder, PlayerConsts.RUN_FILE_FILENAME);
            // The animation is skipped only for this one combination; if neither file exists,
            // isPlayer stays true.
            if (File.Exists(exeFile) && !File.Exists(argsFile))
            {
                isPlayer = false;
            }

            // Start the animation, unless the player executable is present without its run file
            if (isPlayer)
            {
                Storyboard sb = RootGrid.FindResource("AnimationStoryboard") as Storyboard;
                sb.Begin();
            }
        }

        private void SupportLink_Click(object sender, RoutedEventArgs e)
        {
            UriLauncher.OpenFileOrUri(LocalizedStrings3.GetResourceString03());
        }

        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            UriLauncher.OpenFileOrUri(LocalizedStrings3.GetResourceString02());
        }

        #region Events
        private void DismissBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Stops the same storyboard resource that OnRefresh starts, and Collapsed (unlike the
            // Hidden set in the constructor) also frees the overlay's layout space.
            Storyboard sb = RootGrid.FindResource("AnimationStoryboard") as Storyboard;
            sb.Stop();
            OverlayBorder.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Both the "More information" text and the logo open the same help page as the Help
        /// button. The event args are passed as null because HelpButton_Click never reads them.
        /// </summary>
        private void MoreInformation_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            HelpButton_Click(sender, null);
        }

        private void InfoLink_Click(object sender, RoutedEventArgs e)
        {
            UriLauncher.OpenFileOrUri(LocalizedStrings3.GetResourceString04());
        }

        private void cntUpdate_Click(object sender, RoutedEventArgs e)
        {
            // The cast assumes the hosting window is the library's dialog Window type; parent owns
            // every message box below, including the error from the catch block.
            Window parent = (Window)Window.GetWindow(this);

            // Setup
            try
            {
                // XmlDocument.Load with a URL downloads synchronously, so the UI thread blocks
                // here and the wait cursor is shown for that time.
                Mouse.OverrideCursor = Cursors.Wait;

                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.Load(RenmeRen.Windows.Lockdown.Strings.LockdownInfo.URL_VERSION_NO_EXPORT);

                // A network error, a missing /Version node or text that is not a valid version all
                // end in the catch block's generic error. An absent version part compares lower
                // than any value, so a document version of "2.4" ranks below a running 2.4.0.
                Version latestVersion = new Version(xmlDoc.SelectSingleNode("/Version").InnerText);
                Version currentVersion = new Version(
                    Assembly.GetEntryAssembly().GetName().Version.Major,
                    Assembly.GetEntryAssembly().GetName().Version.Minor,
                    Assembly.GetEntryAssembly().GetName().Version.Build);
                string url;

                // Any culture whose two-letter language is nl, such as nl-NL or nl-BE, gets
                // Url_NL; every other language gets Url_EN.
                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "nl")
                {
                    url = xmlDoc.SelectSingleNode("/Version/Url_NL").InnerText;
                }
                else
                {
                    url = xmlDoc.SelectSingleNode("/Version/Url_EN").InnerText;
                }

                // Reset here so the dialogs below show the normal cursor; the finally block resets
                // it again for paths that throw.
                Mouse.OverrideCursor = null;

                // Example: document 2.5.0 against running 2.4.1 offers the update, document 2.4.0
                // against 2.4.1 reports a newer local build, and equal versions report no update.
                if (latestVersion > currentVersion)
                {
                    // It is, so ask the user if it is ok to update
                    if (MessageBox.Show(parent, RenmeRen.SharedResources.Strings.Common.strInformation, LocalizedStrings3.GetResourceString10(), MessageBoxButton.YesNo, MessageBoxImage.Question, DialogTitleBackgroundBrushes.Blue) != MessageBoxResult.Yes)
                        return;

                    // Yes, Lockdown is outdated
                    // Go to the url for the latest version
                    Uri updateUri;
                    // Only an absolute http or https address is handed to the shell; anything else
                    // throws FormatException, which the catch block reports like a failed
                    // download.
                    if (!Uri.TryCreate(url, UriKind.Absolute, out updateUri) ||
                        (updateUri.Scheme != Uri.UriSchemeHttp && updateUri.Scheme != Uri.UriSchemeHttps))
                    {
                        throw new FormatException();
                    }

                    Process browserProcess = new Process();
                    browserProcess.StartInfo.FileName = updateUri.AbsoluteUri;
                    // With UseShellExecute the shell opens the address with the default handler
                    // for its scheme instead of treating it as an executable path.
                    browserProcess.StartInfo.UseShellExecute = true;
                    browserProcess.Start();
                }
                else if (latestVersion < currentVersion)
                {
                    // Dev version, no check for update
                    MessageBox.Show(parent, RenmeRen.SharedResources.Strings.Common.strInformation, LocalizedStrings3.GetResourceString12(), DialogTitleBackgroundBrushes.ThemeAccent);
                }
                else
                {
                    // No, so notify the user that there are no updates
                    MessageBox.Show(parent, RenmeRen.SharedResources.Strings.Common.strInformation, LocalizedStrings3.GetResourceString11(), DialogTitleBackgroundBrushes.Blue);
                }
            }
            catch
            {
                // Reached for every exception from the try block, whatever its type, including the
                // FormatException thrown for a bad update address.
                MessageBox.Error(parent, string.Format(RenmeRen.Windows.Lockdown.Strings.Modules.strErrorUpdateCheckAvailable, LocalizedStrings3.GetResourceString09(), "http://www.vendor.example"), true);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        private void cntLoadSelected_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string streamName = string.Empty;
                // Index 0, 1 and 2 map to the default, speed-up and all-settings configurations;
                // no selection (-1) or any other index leaves streamName empty, so the click does
                // nothing.
                switch (PresetComboBox.SelectedIndex)
                {
                    case 0:
                        streamName = "RenmeRen.Windows.Lockdown.Resources.Predefined_Configuration_Default.xml";
                        break;
                    case 1:
                        streamName = "RenmeRen.Windows.Lockdown.Resources.Predefined_Configuration_SpeedUp.xml";
                        break;
                    case 2:
                        streamName = "RenmeRen.Windows.Lockdown.Resources.Predefined_Configuration_AllSettings.xml";
                        break;
                }

                if (!string.IsNullOrEmpty(streamName))
                {
                    // The busy overlay goes up before the import; the catch blocks hide it again
                    // when any step below throws.
                    MainDialogController.MainWindow.ShowIsBusyOverlay(RenmeRen.SharedResources.Strings.Common.strPleaseWait, null);
                    // DoEvents(200) runs between showing the overlay and starting the import.
                    WpfUtils.DoEvents(200);

                    // The using block disposes the resource stream even when the import throws.
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName))
                    {
                        Tweak.ImportTweakSettings(stream);
                    }

                    TweaksImported = true;

                    // Show the list of tweaks
                    MainDialogController.ShowPage(MainDialogController.MainWindow.TweaksPage);
                }

            }
            catch (NotSupportedException ex)
            {
                // The two handlers differ only in the last argument passed to MessageBox.Error:
                // false for NotSupportedException and true for every other exception.
                MainDialogController.MainWindow.HideIsBusyOverlay();
                MessageBox.Error(MainDialogController.MainWindow, ex.Message, false);
            }
            catch (Exception ex)
            {
                MainDialogController.MainWindow.HideIsBusyOverlay();
                MessageBox.Error(MainDialogController.MainWindow, ex.Message, true);
            }
        }
        #endregion
    }
}
