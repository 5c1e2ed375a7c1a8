/*
 * Bundles what one console host panel needs: a caption, an icon, a WPF user control and a
 * visibility flag, each a plain get/set property.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

namespace App.ConsoleHost
{
    public class ModulePanel : INotifyPropertyChanged
    {
        #region members
        public event PropertyChangedEventHandler PropertyChanged;

        string _Text = null;
        UserControl _Module = null;
        ImageSource _Icon = null;
        /// <summary>
        /// New panels start visible; the other fields stay null until assigned.
        /// </summary>
        bool _IsVisible = true;
        #endregion

        #region public properties
        public string Text {
            get { return _Text; }
            set { _Text = value; }
        }

        public bool IsVisible {
            get { return _IsVisible; }
            set { _IsVisible = value; }
        }

        /// <summary>
        /// The control is stored by reference as given.
        /// </summary>
        public UserControl Module {
            get { return _Module; }
            set { _Module = value; }
        }

        public ImageSource Icon {
            get { return _Icon; }
            set { _Icon = value; }
        }
        #endregion
    }
}
