using System;
using System.Windows;
using RenmeRen.SharedResources.Strings;
using RenmeRen.Windows.Lockdown.Modules;
using RenmeRen.Windows.UI.Controls.Dialogs;
using MessageBox = RenmeRen.Windows.UI.Controls.Dialogs.MessageBox;

namespace App.Launcher
{
    /// <summary>
    /// Shuts the computer down, after the user confirms.
    /// </summary>
    public sealed class ShutdownToolItem : SystemToolItem
    {
        public ShutdownToolItem(string icon, string name, string group)
            : base(icon, name, group, null, null, false, true)
        {
        }

        public override void Execute()
        {
            // Only Yes goes on; No, Cancel and closing the box all leave the computer running.
            if (MessageBox.Show(MainDialogController.MainWindow, Common.strWarning, Texts.Get("ShutdownConfirmation"), MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, DialogTitleBackgroundBrushes.Red) == MessageBoxResult.Yes)
            {
                // The main window closes before the shutdown call, so if the call throws, the
                // error box appears with the main window already gone.
                Application.Current.MainWindow.Close();
                try
                {
                    RenmeRen.Windows.Interop.Windows.Shutdown(true);
                }
                catch (Exception ex)
                {
                    MessageBox.Error(ex.Message, true);
                }
            }
        }
    }

    /// <summary>
    /// Shows the system information page.
    /// </summary>
    public sealed class InformationToolItem : SystemToolItem
    {
        public InformationToolItem(string icon, string name, string group)
            : base(icon, name, group, null, null, false, true)
        {
        }

        public override void Execute()
        {
            MainDialogController.ShowPage(MainDialogController.SystemInfoPage);
        }
    }
}
