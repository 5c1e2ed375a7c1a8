using System.Windows;
using RenmeRen.Windows.UI.Controls.Dialogs;
using MessageBox = RenmeRen.Windows.UI.Controls.Dialogs.MessageBox;

namespace branolix.m.Gui.Controls.Dialogs
{
    /// <summary>
    /// The older version's dialog window.
    /// </summary>
    public class AdvDialog : Dialog
    {
        /// <summary>
        /// Setting it closes the dialog, as with a WPF window.
        /// </summary>
        public new bool? DialogResult
        {
            get { return ((System.Windows.Window)this).DialogResult; }
            set { ((System.Windows.Window)this).DialogResult = value; }
        }
    }

    public enum AdvDialogTitleBackgroundBrushes
    {
        Blue,
        Red
    }

    /// <summary>
    /// The older version's message box; it hands on to the new one with the same arguments.
    /// </summary>
    public static class AdvMessageBox
    {
        public static MessageBoxResult Show(System.Windows.Window owner, string caption, string text, MessageBoxButton buttons)
        {
            return MessageBox.Show(owner, caption, text, buttons, MessageBoxImage.None, DialogTitleBackgroundBrushes.ThemeAccent);
        }

        public static MessageBoxResult Show(System.Windows.Window owner, string caption, string text, MessageBoxButton buttons, MessageBoxImage image, AdvDialogTitleBackgroundBrushes titleBrush)
        {
            return MessageBox.Show(owner, caption, text, buttons, image, titleBrush == AdvDialogTitleBackgroundBrushes.Red ? DialogTitleBackgroundBrushes.Red : DialogTitleBackgroundBrushes.Blue);
        }

        public static MessageBoxResult Show(string caption, string text, MessageBoxButton buttons, MessageBoxImage image, AdvDialogTitleBackgroundBrushes titleBrush)
        {
            return Show(Application.Current?.MainWindow, caption, text, buttons, image, titleBrush);
        }
    }
}
