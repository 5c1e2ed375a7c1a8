/*
 * Modal dialog for adding or editing one auto-start application entry. The constructor parents it
 * to the main window, sets its title from the editing flag and fills its three fields from the
 * entry's current values.
 */
using RenmeRen.Common;
using RenmeRen.SharedResources;
using System.Windows;
using System.Windows.Controls;
using RenmeRen.Windows.UI.Controls;
using RenmeRen.Windows.UI.Controls.Dialogs;
using Strings = RenmeRen.SharedResources.Strings;

namespace App.Launcher
{
    public sealed partial class AutoStartEditDialog : Dialog
    {
        public AutoStartEditDialog(RenmeRen.Windows.Lockdown.Tweaks.TweakAutoStart.Application app, bool editing = false)
        {
            InitializeComponent();

            this.Owner = MainDialogController.MainWindow;

            // The editing flag only changes the title.
            if(editing)
            {
                this.Title = Strings.Common.strEdit;
            }
            else
            {
                this.Title = Strings.Common.strAdd;
            }

            this.filePicker.SelectedPath = app.FilePath;
            this.workingDirPicker.SelectedPath = app.WorkingDir;
            this.argumentsTextBox.Text = app.Arguments;

        }




    }
}
