namespace App.ConsoleHost {
    internal class OperationResultEventArgs : System.EventArgs {
        internal bool succeeded;

        internal System.Exception error;

        public OperationResultEventArgs(bool succeeded, System.Exception error) {
            this.succeeded = succeeded;
            this.error = error;
        }

        public bool Succeeded {
            get {
                return this.succeeded;
            }
        }

        public System.Exception Error {
            get {
                return this.error;
            }
        }
    }

    internal class ValuesEventArgs : System.EventArgs {

        internal System.Collections.Generic.Dictionary<string, string> values;

        internal System.Exception error;

        internal ValuesEventArgs(System.Collections.Generic.Dictionary<string, string> values, System.Exception error) {
            this.values = values;
            this.error = error;
        }

        public System.Collections.Generic.Dictionary<string, string> Values {
            get {
                return this.values;
            }
        }

        public System.Exception Error {
            get {
                return this.error;
            }
        }
    }

    public partial class DialogWindow : System.Windows.Window {
        /// <summary>
        /// GWL_STYLE selects the window style word for GetWindowLong and SetWindowLong.
        /// </summary>
        private const int GWL_STYLE = -16;

        /// <summary>
        /// 524288 is 0x00080000, the WS_SYSMENU style bit.
        /// </summary>
        private const int WS_SYSMENU = 524288;

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetWindowLong", SetLastError = true)]
        private static extern int GetWindowLong(System.IntPtr hWnd, int index);

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetWindowLong", SetLastError = true)]
        private static extern int SetWindowLong(System.IntPtr hWnd, int index, int newLong);

        public DialogWindow() {
            this.InitializeComponent();
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            // By Loaded the window has its native handle; before that, Handle would be zero.
            System.IntPtr handle = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            // Clearing WS_SYSMENU drops the title bar's system menu and with it the close,
            // minimize and maximize buttons. The AND keeps every other style bit as it was.
            SetWindowLong(handle, GWL_STYLE, GetWindowLong(handle, GWL_STYLE) & ~WS_SYSMENU);
        }
    }
}
