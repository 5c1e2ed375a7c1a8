using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RenmeRen.Windows.UI.Controls
{
    /// <summary>
    /// A box with a header text over its content.
    /// </summary>
    public class HeaderBox : GroupBox
    {
        public object HeaderContent
        {
            get { return Header; }
            set { Header = value; }
        }
    }

    public class PathButton : System.Windows.Controls.Button
    {
    }

    /// <summary>
    /// A flat button for a link; its content is the item it stands for.
    /// </summary>
    public class IconLinkButton : System.Windows.Controls.Button
    {
        public IconLinkButton()
        {
            Background = Brushes.Transparent;
            BorderThickness = new Thickness(0);
            HorizontalContentAlignment = HorizontalAlignment.Left;
            Cursor = System.Windows.Input.Cursors.Hand;
        }
    }

    public class Button : System.Windows.Controls.Button
    {
    }

    public class CheckBox : System.Windows.Controls.CheckBox
    {
    }

    public class RadioButton : System.Windows.Controls.RadioButton
    {
    }

    public class TextBox : System.Windows.Controls.TextBox
    {
    }

    public class ComboBox : System.Windows.Controls.ComboBox
    {
    }

    public class MenuItem : System.Windows.Controls.MenuItem
    {
    }

    public class ListBox : System.Windows.Controls.ListBox
    {
    }

    public class TreeView : System.Windows.Controls.TreeView
    {
        /// <summary>
        /// The scroll viewer of the tree's template.
        /// </summary>
        public ScrollViewer ScrollViewer
        {
            get { return FindScrollViewer(this); }
        }

        private static ScrollViewer FindScrollViewer(DependencyObject parent)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                ScrollViewer found = child as ScrollViewer ?? FindScrollViewer(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// A path in a text box, with a button that chooses it in a dialog.
    /// </summary>
    public abstract class PathPicker : UserControl
    {
        public static readonly DependencyProperty SelectedPathProperty = DependencyProperty.Register(
            nameof(SelectedPath), typeof(string), typeof(PathPicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((PathPicker)d).SelectedPathChanged?.Invoke(d, EventArgs.Empty)));

        protected PathPicker()
        {
            System.Windows.Controls.TextBox textBox = new System.Windows.Controls.TextBox();
            textBox.SetBinding(System.Windows.Controls.TextBox.TextProperty, new System.Windows.Data.Binding(nameof(SelectedPath)) { Source = this, UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged });
            System.Windows.Controls.Button browseButton = new System.Windows.Controls.Button { Content = "...", MinWidth = 30, Margin = new Thickness(4, 0, 0, 0) };
            browseButton.Click += (sender, e) =>
            {
                string path = Browse(SelectedPath);
                if (path != null)
                {
                    SelectedPath = path;
                }
            };
            DockPanel.SetDock(browseButton, Dock.Right);
            Content = new DockPanel { Children = { browseButton, textBox } };
        }

        public event EventHandler SelectedPathChanged;

        public string SelectedPath
        {
            get { return (string)GetValue(SelectedPathProperty); }
            set { SetValue(SelectedPathProperty, value); }
        }

        /// <summary>
        /// The chosen path, or null when the dialog was cancelled.
        /// </summary>
        protected abstract string Browse(string currentPath);
    }

    public class FilePicker : PathPicker
    {
        protected override string Browse(string currentPath)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog { FileName = currentPath ?? string.Empty };
            return dialog.ShowDialog(System.Windows.Window.GetWindow(this)) == true ? dialog.FileName : null;
        }
    }

    public class DirPicker : PathPicker
    {
        protected override string Browse(string currentPath)
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = currentPath ?? string.Empty })
            {
                return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.SelectedPath : null;
            }
        }
    }
}
