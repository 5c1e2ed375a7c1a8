/*
 * Code-behind for a welcome panel. It hides a notice when a sequential-click tweak file sits
 * beside the executing assembly, and it writes the version into a text run. It also opens web
 * pages through the shell, loads one of two embedded lockdown profiles into the shared
 * ShellLauncher, starts the user accounts control panel and checks a remote version document for
 * updates. Each handler wraps its work in an outer try that passes the exception and the handler's
 * local state to ErrorReporter and then rethrows. Inner try blocks turn expected failures, such as
 * no browser or no network, into an error dialog instead.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Xml;
using System.Threading;
using System.Windows.Resources;
using branolix.m.Gui.Controls.Dialogs;
using branolix.m.Common;
using Properties = branolix.RenmeRen.Lockdown.Properties;

namespace App.ConsoleHost
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : UserControl
    {
        /// <summary>
        /// InitializeComponent has to run first so that NoticeBorder exists. The notice stays
        /// visible unless the tweak file is found in the Tweaks folder, in either its .xml or its
        /// .mrfx form.
        /// </summary>
        public MainView()
        {
            InitializeComponent();
            // The folder is taken from the executing assembly's location rather than the working
            // directory, so the check gives the same answer however the process was started.
            string curPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			if (File.Exists(Path.Combine(curPath, @"Tweaks\Tweak_AllowSequential.xml")) ||
                File.Exists(Path.Combine(curPath, @"Tweaks\Tweak_AllowSequential.mrfx")))
			{
				NoticeBorder.Visibility = System.Windows.Visibility.Hidden;
			}
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                VersionRun.Text = String.Format(VersionRun.Text, System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString(3));
            }
            catch (Exception ex)
            {
                ErrorReporter.Exception(ex, this, sender, e);
                throw;
            }
        }

        /// <summary>
        /// UseShellExecute lets the shell pass the web address to whatever handler is registered
        /// for it, normally the default browser.
        /// </summary>
        private void tbInfoRenmeRenPD_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Process p = null;
            Exception exception = null;
            try
            {
                try
                {
                    p = new Process();
                    p.StartInfo.FileName = "http://profiles.vendor.example/products";
                    p.StartInfo.UseShellExecute = true;
                    p.Start();
                }
                catch (Exception ex)
                {
                    // A failure to start the handler is kept in exception and shown as a red error
                    // dialog with a fallback address; it is not rethrown. Only a failure inside
                    // this handling, such as the dialog itself throwing, reaches the outer catch.
                    exception = ex;
                    AdvMessageBox.Show(Window.GetWindow(this), Properties.Resources.strError, 
                        String.Format("{0}\r\n\r\nIf you have no Internet connection, please visit {1} to update.", 
                        exception.Message, "http://support.vendor.example"), 
                        MessageBoxButton.OK, MessageBoxImage.Error,  AdvDialogTitleBackgroundBrushes.Red);
                }
            }
            catch (Exception ex)
            {
                // The process object and any caught start exception are passed along, so the
                // report holds both the outer and the inner failure.
                ErrorReporter.Exception(ex, this, sender, e, p, exception);
                throw;
            }
        }

        /// <summary>
        /// Same pattern as the handler above, with a different page.
        /// </summary>
        private void tbInfoRenmeRenTK_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Process p = null;
            Exception exception = null;
            try
            {
                try
                {
                    p = new Process();
                    p.StartInfo.FileName = "http://www.partner.example/index.php?lang=en";
                    p.StartInfo.UseShellExecute = true;
                    p.Start();
                }
                catch (Exception ex)
                {
                    exception = ex;
                    AdvMessageBox.Show(Window.GetWindow(this), Properties.Resources.strError,
                        String.Format("{0}\r\n\r\nIf you have no Internet connection, please visit {1} to update.",
                        exception.Message, "http://support.vendor.example"),
                        MessageBoxButton.OK, MessageBoxImage.Error, AdvDialogTitleBackgroundBrushes.Red);
                }
            }
            catch (Exception ex)
            {
                ErrorReporter.Exception(ex, this, sender, e, p, exception);
                throw;
            }
        }

        /// <summary>
        /// Index 0 of ProfileComboBox picks the 800x600 profile and index 1 the profile for
        /// 1024x768 and larger. Any other index, including -1 for no selection, loads nothing.
        /// </summary>
        private void btnLoadProfile_Click(object sender, RoutedEventArgs e)
        {
            StreamResourceInfo sri = null;
            StreamResourceInfo sriBig = null;

            try
            {
                if (ProfileComboBox.SelectedIndex == 0)
                {
                    // The profile is a resource packed into the application and addressed by a
                    // relative URI. A null result skips loading; otherwise the stream goes to the
                    // singleton ShellLauncher.
                    sri = Application.GetResourceStream(new Uri("Profiles/RenmeRen_Lockdown_800x600.xml", UriKind.Relative));
                    if (sri != null)
                    {
                        ShellLauncher.Instance.LoadLockdownProfileFromStream(sri.Stream);
                    }
                }
                else if (ProfileComboBox.SelectedIndex == 1)
                {
                    sriBig = Application.GetResourceStream(new Uri("Profiles/RenmeRen_Lockdown_>=1024x768.xml", UriKind.Relative));
                    if (sriBig != null)
                    {
                        ShellLauncher.Instance.LoadLockdownProfileFromStream(sriBig.Stream);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the branch that ran assigns its resource info, so the report shows which
                // profile was being loaded.
                ErrorReporter.Exception(ex, this, sender, e, sri, sriBig);
                throw;
            }
        }

        /// <summary>
        /// Same shell-launch pattern for the support page, with the other web page given as the
        /// fallback in the error text.
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            Process p = null;
            Exception exception = null;
            try
            {
                try
                {
                    p = new Process();
                    p.StartInfo.FileName = "http://support.vendor.example";
                    p.StartInfo.UseShellExecute = true;
                    p.Start();
                }
                catch (Exception ex)
                {
                    exception = ex;
                    AdvMessageBox.Show(Window.GetWindow(this), Properties.Resources.strError,
                        String.Format("{0}\r\n\r\nIf you have no Internet connection, please visit {1} to update.",
                        exception.Message, "http://www.partner.example/index.php?lang=en"),
                        MessageBoxButton.OK, MessageBoxImage.Error, AdvDialogTitleBackgroundBrushes.Red);
                }
            }
            catch (Exception ex)
            {
                ErrorReporter.Exception(ex, this, sender, e, p, exception);
                throw;
            }
        }

        /// <summary>
        /// The notice is dismissed only for this session. Nothing is saved, so the constructor
        /// shows it again on the next start unless the tweak file exists.
        /// </summary>
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                NoticeBorder.Visibility = System.Windows.Visibility.Hidden;
            }
            catch (Exception ex)
            {
                ErrorReporter.Exception(ex, this, sender, e);
                throw;
            }
        }

        /// <summary>
        /// As a Preview (tunneling) handler it runs before descendant elements see the mouse-up. It
        /// opens the help page about allowing sequential mouse clicks.
        /// </summary>
        private void TextBlock_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Process p = null;
            Exception exception = null;
            try
            {
                try
                {
                    p = new Process();
                    p.StartInfo.FileName = "http://support.vendor.example/en/LockdownDocs/AllowSequentialMouseClicks.htm";
                    p.StartInfo.UseShellExecute = true;
                    p.Start();
                }
                catch (Exception ex)
                {
                    exception = ex;
                    AdvMessageBox.Show(Window.GetWindow(this), Properties.Resources.strError,
                        String.Format("{0}\r\n\r\nIf you have no Internet connection, please visit {1} to update.",
                        exception.Message, "http://support.vendor.example"),
                        MessageBoxButton.OK, MessageBoxImage.Error, AdvDialogTitleBackgroundBrushes.Red);
                }
            }
            catch (Exception ex)
            {
                ErrorReporter.Exception(ex, this, sender, e, p, exception);
                throw;
            }
        }

        private void hlStartUserAccountManagement_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Starts the Windows user accounts control panel applet with empty arguments.
                ShellLauncher.LaunchApp(this, "nusrmgr.cpl", "", false);
            }
            catch (Exception ex)
            {
                ErrorReporter.Exception(ex, this, sender, e);
                throw;
            }
        }

        /// <summary>
        /// Downloads a version document and compares its /Lockdown/Version with the entry assembly
        /// version. It then either opens the update page for the UI language or reports that no
        /// update exists.
        /// </summary>
        private void HyperlinkCheckForUpdates_Click(object sender, RoutedEventArgs e)
        {
            XmlDocument versionXml = null;
            Version latestVersion = null;
            Version currentVersion = null;
            string url = null;
            Process p = null;
            
            try
            {
                try
                {
                    // The download blocks the UI thread, so a wait cursor is set application-wide.
                    // The finally below clears it even when loading or parsing fails.
                    Mouse.OverrideCursor = Cursors.Wait;
                    versionXml = new XmlDocument();
                    // With a null resolver, external DTDs and entities referenced by the
                    // downloaded document are not fetched.
                    versionXml.XmlResolver = null;
                    versionXml.Load(@"http://updates.vendor.example/tmp/Version.xml");
                    // A missing node makes InnerText throw on null, and text that is not two to
                    // four numeric parts makes the Version constructor throw. Both land in the
                    // inner catch.
                    latestVersion = new Version(versionXml.SelectSingleNode(@"/Lockdown/Version").InnerText);
                    currentVersion = Assembly.GetEntryAssembly().GetName().Version;

                    // German UI cultures get the DE update address and every other culture the EN
                    // one.
                    if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "de")
                    {
                        url = versionXml.SelectSingleNode(@"/Lockdown/Update/DE").InnerText;
                    }
                    else
                    {
                        url = versionXml.SelectSingleNode(@"/Lockdown/Update/EN").InnerText;
                    }
                    Mouse.OverrideCursor = null;

                    if (latestVersion > currentVersion)
                    {
                        Uri updateUri;
                        // Only absolute http or https addresses are opened. A file path or any
                        // other scheme throws here, so the inner catch shows the error dialog
                        // instead of handing the address to the shell.
                        if (!Uri.TryCreate(url, UriKind.Absolute, out updateUri) ||
                            (updateUri.Scheme != Uri.UriSchemeHttp && updateUri.Scheme != Uri.UriSchemeHttps))
                        {
                            throw new InvalidDataException("The update location is not a web address.");
                        }

                        p = new Process();
                        p.StartInfo.FileName = updateUri.AbsoluteUri;
                        p.StartInfo.UseShellExecute = true;
                        p.Start();
                    }
                    else
                    {
                        AdvMessageBox.Show(Window.GetWindow(this), Properties.Resources.strInformation,
                            Properties.Resources.strWelcome_NoUpdatesFound, MessageBoxButton.OK);
                    }
                }
                catch
                {
                    // Every failure in the check, including a rejected address, ends in this same
                    // generic dialog; the exception itself is not reported.
                    AdvMessageBox.Show(Window.GetWindow(this), Properties.Resources.strError,
                        String.Format("{0}\r\n\r\nIf you have no Internet connection, please visit {1} to update.", 
                        Properties.Resources.strWelcome_UpdateError, "http://support.vendor.example"),
                        MessageBoxButton.OK, MessageBoxImage.Error, AdvDialogTitleBackgroundBrushes.Red);
                }
                finally
                {
                    Mouse.OverrideCursor = null;
                }
            }
            catch (Exception ex)
            {
                // This is reached only if the dialog or the cursor reset throws.
                ErrorReporter.Exception(ex, this, sender, e, versionXml, latestVersion, currentVersion, url, p);
                throw;
            }
        }
    }
}
