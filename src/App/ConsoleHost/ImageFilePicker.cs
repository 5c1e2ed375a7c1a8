/*
 * Lets the user browse for an executable and shows its path in FilePathTextBox, wrapped in double
 * quotes. On construction it reveals each of two preview images when the matching shell path does
 * not exist on disk. The browse dialog's filter and title come from the Dialogs resource set.
 */
using System;
using System.IO;
using System.Resources;
using System.Windows;
using System.Windows.Controls;

namespace App.ConsoleHost
{
    /// <summary>
    /// Interaction logic for ImageFilePicker.xaml
    /// </summary>
    public partial class ImageFilePicker : UserControl
    {
        public ImageFilePicker()
        {
            InitializeComponent();
            // The stored shell paths may carry surrounding double quotes, so they are trimmed
            // before File.Exists, which would otherwise test a name containing quote characters.
            if (!(File.Exists(branolix.RenmeRen.Lockdown.Tweaks.TweakWindowsShell.ShellHelperPath.Trim("\"".ToCharArray()))))
            {
                FirstPreviewImage.Visibility = Visibility.Visible;
            }
            if (!(File.Exists(branolix.RenmeRen.Lockdown.Tweaks.TweakWindowsShell.ShellAgentPath.Trim("\"".ToCharArray()))))
            {
                SecondPreviewImage.Visibility = Visibility.Visible;
            }
        }

        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            ResourceManager res = null;
            Microsoft.Win32.OpenFileDialog dlg = null;
            Nullable<bool> result = null;

            try
            {
                // The resource base name must match the embedded resource in this control's
                // assembly, or GetString throws MissingManifestResourceException.
                res = new ResourceManager("Lockdown.Resources.Dialogs.Dialogs", this.GetType().Assembly);

                // Create OpenFileDialog
                dlg = new Microsoft.Win32.OpenFileDialog();

                // Set filter and title
                dlg.Filter = res.GetString("browseFilter");
                dlg.Title = res.GetString("browsTitle");

                // Display OpenFileDialog by calling ShowDialog method
                result = dlg.ShowDialog();

                // Get the selected file name and display in a TextBox
                if (result == true && result.HasValue)
                {
                    // The quotes keep a path with spaces as one token when it is later used as a
                    // command, matching the quoted form the shell paths use.
                    FilePathTextBox.Text = "\"" + dlg.FileName + "\"";
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
