/*
 * Tool window that lists tweaks in a tree and handles the actions offered on each tweak from
 * menus, hyperlinks and password boxes. The constructor sets the title, the HTML header, the icon
 * and the tree's items. The first OnShown switches to the app-starting cursor. OnLayoutUpdated
 * clears that cursor and, when the import flag is set, clears the flag, hides the main window's
 * busy overlay and shows an information message. The menu and hyperlink handlers cast the sender,
 * take the tweak from its DataContext and do nothing when either cast fails. The two converters
 * format a tweak's scope and a machine name for display.
 */
using RenmeRen.Common;
using RenmeRen.Settings;
using RenmeRen.SharedResources;
using RenmeRen.Windows.Common;
using RenmeRen.Windows.Interop;
using RenmeRen.Windows.UI;
using RenmeRen.Windows.UI.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Strings = RenmeRen.SharedResources.Strings;

namespace App.Launcher
{
    public sealed partial class TweakListWindow : ToolControl
    {
        /// <summary>
        /// Set by the first OnShown, so the busy cursor is applied only once per window instance.
        /// </summary>
        private bool loaded = false;


        public TweakListWindow(string title, string htmlContent, string icon, IEnumerable<RenmeRen.Windows.Lockdown.Tweaks.Tweak> tweaks)
        {
            InitializeComponent();

            // This assigns a setting on the static Fluent palette, so it applies to other Telerik
            // controls that use that palette, not only this window.
            FluentPalette.Palette.ScrollBarsMode = Telerik.Windows.Controls.Theming.ScrollViewerScrollBarsMode.Normal;


            // Set the window title
            SetTitle(title);

            SetCustomTitle(htmlContent);

            // The Uri(string) constructor throws UriFormatException when icon is not an absolute
            // URI, so a plain relative path fails here.
            this.Icon = new BitmapImage(new Uri(icon));

            this.tweakTree.ItemsSource = tweaks;
        }



        /// <summary>
        /// The menu item's DataContext is the tree item the menu opened on; anything that isn't a
        /// Tweak is ignored.
        /// </summary>
        private void OnTweakUndoChanges(object sender, RoutedEventArgs e)
        {
            var menuItem = sender as RenmeRen.Windows.UI.Controls.MenuItem;

            if(menuItem != null)
            {
                var tweak = menuItem.DataContext as RenmeRen.Windows.Lockdown.Tweaks.Tweak;
                if(tweak != null)
                {
                    tweak.UndoChanges();
                }
            }
        }

        private void OnTweakReset(object sender, RoutedEventArgs e)
        {
            var menuItem = sender as RenmeRen.Windows.UI.Controls.MenuItem;

            if(menuItem != null)
            {
                var tweak = menuItem.DataContext as RenmeRen.Windows.Lockdown.Tweaks.Tweak;
                if(tweak != null)
                {
                    tweak.ResetToDefault();
                }
            }
        }

        private void OnShowAdditionalInformation(object sender, RoutedEventArgs e)
        {
            var menuItem = sender as RenmeRen.Windows.UI.Controls.MenuItem;

            if(menuItem != null)
            {
                var tweak = menuItem.DataContext as RenmeRen.Windows.Lockdown.Tweaks.Tweak;
                if(tweak != null)
                {
                    // The viewer is owned by the application's main window, and ShowDialog blocks
                    // until the viewer is closed.
                    var dialog = new HtmlViewerWindow(tweak.AdditionalInformation);
                    dialog.Owner = System.Windows.Application.Current.MainWindow;
                    dialog.ShowDialog();
                }
            }
        }


        /// <summary>
        /// Runs after every layout pass, so the cursor reset repeats often. The import flag is
        /// cleared before the overlay is hidden and the message shown, so the message appears only
        /// once per import.
        /// </summary>
        private void OnLayoutUpdated(object sender, EventArgs e)
        {
            Mouse.OverrideCursor = null;

            if(AboutWindow.TweaksImported)
            {
                AboutWindow.TweaksImported = false;

                MainDialogController.MainWindow.HideIsBusyOverlay();
                RenmeRen.Windows.UI.Controls.Dialogs.MessageBox.Show(
                                            MainDialogController.MainWindow,
                                            Strings.Common.strInformation,
                                            LocalizedStrings3.GetResourceString07(),
                                            RenmeRen.Windows.UI.Controls.Dialogs.DialogTitleBackgroundBrushes.Information);
            }
        }


        public override void OnShown()
        {
            base.OnShown();

            // The cursor set here stays in effect until the next layout pass, when OnLayoutUpdated
            // resets it.
            if (!this.loaded)
            {
                Mouse.OverrideCursor = Cursors.AppStarting;
                this.loaded = true;
            }
        }


        /// <summary>
        /// A password box cannot be bound: each change is stored, encrypted, in its setting.
        /// </summary>
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            // The hard cast throws InvalidCastException if this handler is attached to anything
            // but a PasswordBox. A DataContext that is not a Setting is ignored.
            var box = (System.Windows.Controls.PasswordBox)sender;
            (box.DataContext as RenmeRen.Settings.Setting)?.SetValue(new RenmeRen.Data.EncryptedString { Decrypted = box.Password });
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            var hyperlink = sender as Hyperlink;

            if(hyperlink != null)
            {
                var tweak = hyperlink.DataContext as RenmeRen.Windows.Lockdown.Tweaks.Tweak;
                if(tweak != null)
                {
                    tweak.RunHyperlink();
                }
            }
        }

    }


    /// <summary>
    /// Turns a TweakScope into display text. LocalMachine gets one fixed string, any other scope
    /// gets text built around the selected account's name, and a value that is not a scope gets a
    /// third string.
    /// </summary>
    public sealed class TweakScopeToTextConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value is RenmeRen.Windows.Lockdown.Tweaks.TweakScope)
            {
                var scope = (RenmeRen.Windows.Lockdown.Tweaks.TweakScope)value;
                if(scope == RenmeRen.Windows.Lockdown.Tweaks.TweakScope.LocalMachine)
                {
                    return StringLookup.GetString(-1748917227);
                }
                else
                {
                    // Requires the application's main window to be a MainWindow with a selected
                    // account; otherwise the cast yields null and reading SelectedAccount throws.
                    return StringLookup.GetString(-1748917145) + (System.Windows.Application.Current.MainWindow as MainWindow).SelectedAccount.Name + StringLookup.GetString(-1748917179);
                }
            }

            return StringLookup.GetString(-1748917155);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: ConvertBack throws, so a binding that uses this converter must not
            // write back.
            throw new System.NotSupportedException();
        }
    }


    /// <summary>
    /// Passes any non-null value through unchanged and shows the local computer's name in place of
    /// null.
    /// </summary>
    public sealed class MachineNameConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value != null)
                return value;

            return System.Environment.MachineName;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
