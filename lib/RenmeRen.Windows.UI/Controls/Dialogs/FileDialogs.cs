using System.Collections.Generic;
using System.Linq;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace RenmeRen.Windows.UI.Controls.Dialogs
{
    /// <summary>
    /// Asks for one or more files to open.
    /// </summary>
    public static class OpenFileDialog
    {
        public static (CommonFileDialogResult, List<string>) ShowDialog(string initialDirectory, string title, string filter, bool multiselect, string fileName, System.Windows.Window owner, string defaultExtension)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog { InitialDirectory = initialDirectory, Title = title, Filter = filter, Multiselect = multiselect, FileName = fileName ?? string.Empty, DefaultExt = defaultExtension ?? string.Empty };
            return dialog.ShowDialog(owner) == true ? (CommonFileDialogResult.Ok, dialog.FileNames.ToList()) : (CommonFileDialogResult.Cancel, new List<string>());
        }
    }

    /// <summary>
    /// Asks for a file to save to.
    /// </summary>
    public static class SaveFileDialog
    {
        public static (CommonFileDialogResult, string) ShowDialog(string initialDirectory, string title, string filter, string fileName, System.Windows.Window owner, string defaultExtension)
        {
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog { InitialDirectory = initialDirectory, Title = title, Filter = filter, FileName = fileName ?? string.Empty, DefaultExt = defaultExtension ?? string.Empty };
            return dialog.ShowDialog(owner) == true ? (CommonFileDialogResult.Ok, dialog.FileName) : (CommonFileDialogResult.Cancel, null);
        }
    }
}
