/*
 * Shows HTML in a window and sends every link the user clicks outside the embedded browser. The
 * constructor stores the markup, and Window_Loaded writes it into the WebView. Only after that is
 * the Navigating handler attached. The handler cancels each navigation and passes the URL to the
 * shell, a URI launcher or Process.Start.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using RenmeRen.Windows.Common.Helpers;
using RenmeRen.Windows.UI.Helpers;
using MessageBox = RenmeRen.Windows.UI.Controls.Dialogs.MessageBox;

namespace App.Launcher
{
    public sealed partial class HtmlViewerWindow : 
        System.Windows.Window {
        /// <summary>
        /// Held from construction until Window_Loaded writes it into the WebView.
        /// </summary>
        private string htmlContent;

        public HtmlViewerWindow(string html) {
            InitializeComponent();
            htmlContent = html;
        }

        /// <summary>
        /// Links clicked in the shown text are opened outside the window.
        /// </summary>
        private void WebView_Navigating(object sender, System.Windows.Forms.WebBrowserNavigatingEventArgs e) {
            object postData = null;
            bool cancel = false;
            // Only the URL is read; the cancel result is copied back so the browser stays on the
            // shown text.
            WebView_BeforeNavigate(e.Url.ToString(), 0, e.TargetFrameName, ref postData, null, ref cancel);
            e.Cancel = cancel;
        }

        private void WebView_BeforeNavigate(string url, int flags, string targetFrameName, ref object postData, string headers, ref bool cancel) {
            // Set before any branch, so navigation stays cancelled even when launching fails.
            cancel = true;

            if (url.StartsWith(StringLookup.GetString(-1748914865)))
                url = url.Remove(0, 6);

            if (url == StringLookup.GetString(-1748914854)) {
                Process.Start(StringLookup.GetString(-1748915039), StringLookup.GetString(-1748915021));
                return;
            }

            // Compared in lower case, so this prefix matches in any letter case.
            if (url.ToLower().StartsWith(StringLookup.GetString(-1748915072))) {
                UriLauncher.OpenFileOrUri(url);
                return;
            }

            try {
                // Expands %NAME% environment variable references before the URL is split.
                url = Environment.ExpandEnvironmentVariables(url);

                var regex = new System.Text.RegularExpressions.Regex(StringLookup.GetString(-1748915043));
                var groups = regex
                    .Matches(url)
                    .OfType<System.Text.RegularExpressions.Match>()
                    .Select((match) => match.Groups[0])
                    .ToArray();

                // The first match names the program; with no match this index throws and the catch
                // shows the error.
                var fileName = groups[0].Value;
                var arguments = string.Empty;

                // Later matches become arguments joined by a looked-up separator, e.g. matches a,
                // b, c give program a with arguments b and c.
                for (int j = 1; j < groups.Length; j++)
                    arguments += groups[j].Value + StringLookup.GetString(-1748915553);

                arguments = arguments.Trim();

                Process.Start(fileName, arguments);
            
            } catch (Exception ex) {
                MessageBox.Error(ex.Message, true);
            }
        }
 
        private void Window_SourceInitialized(object sender, EventArgs e) {
            WindowExtensions.HideMinimizeButton(this);
        }

        private void ShowHtml(string html) {
            if (WebView != null) {
                WebView.DocumentText = StringLookup.GetString(-1748914969);
                WebView.Document.OpenNew(true);
                WebView.Document.Write(html);
                WebView.Refresh();
                // Only navigation away from the written text goes through the handler.
                WebView.Navigating += WebView_Navigating;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            ShowHtml(htmlContent);
        }
    }
}
