/*
 * A system tool that asks for confirmation in a red warning dialog and, on Yes, closes the main
 * window and calls Windows.Reboot, reporting any exception in an error box.
 */
using System;
using System.Windows;
using App.Launcher;
using RenmeRen.Windows.Lockdown.Modules;
using RenmeRen.SharedResources.Strings;
using RenmeRen.Windows.UI.Controls.Dialogs;
using MessageBox = RenmeRen.Windows.UI.Controls.Dialogs.MessageBox;

public sealed class RebootTool : SystemToolItem
{
    public RebootTool(String icon, String name, String group)
        : base(icon, name, group, null, null, false, true)
    {
    }

    public override void Execute()
    {
        // Answering No or Cancel leaves everything unchanged.
        if (MessageBox.Show(MainDialogController.MainWindow, Common.strWarning, LocalizedStrings.GetMessage(), MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, DialogTitleBackgroundBrushes.Red) == MessageBoxResult.Yes)
        {
            // The window closes before the reboot call, so an error box from a failed reboot
            // appears after it is gone.
            Application.Current.MainWindow.Close();
            try
            {
                RenmeRen.Windows.Interop.Windows.Reboot(true);
            }
            catch (Exception ex)
            {
                MessageBox.Error(ex.Message, true);
            }
        }
    }
}
