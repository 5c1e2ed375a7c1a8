using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Telerik.Windows.Controls;

namespace RenmeRen.Windows.UI.Helpers
{
    public static class WpfUtils
    {
        /// <summary>
        /// Lets the dispatcher render and handle input for the given time, so that a change to the
        /// window shows before a blocking call.
        /// </summary>
        public static void DoEvents(int milliseconds)
        {
            DispatcherFrame frame = new DispatcherFrame();
            DispatcherTimer timer = new DispatcherTimer(TimeSpan.FromMilliseconds(milliseconds), DispatcherPriority.Background, (sender, e) => frame.Continue = false, Dispatcher.CurrentDispatcher);
            timer.Start();
            Dispatcher.PushFrame(frame);
            timer.Stop();
        }
    }

    public static class WindowExtensions
    {
        private const int GWL_STYLE = -16;
        private const int WS_MINIMIZEBOX = 0x20000;

        /// <summary>
        /// Removes the minimize button from the window's title bar; call it once the window has a
        /// handle.
        /// </summary>
        public static void HideMinimizeButton(this System.Windows.Window window)
        {
            IntPtr handle = new WindowInteropHelper(window).Handle;
            SetWindowLong(handle, GWL_STYLE, GetWindowLong(handle, GWL_STYLE) & ~WS_MINIMIZEBOX);
        }

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int index);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int index, int newLong);
    }

    public static class UriLauncher
    {
        /// <summary>
        /// Opens a file, folder or web address with the program Windows has for it.
        /// </summary>
        public static void OpenFileOrUri(string fileOrUri)
        {
            Process.Start(new ProcessStartInfo(fileOrUri) { UseShellExecute = true });
        }
    }

    public static class ProgressBarExtensions
    {
        /// <summary>
        /// Moves the bar to the value in a short animation.
        /// </summary>
        public static void SetValueSmooth(this RadProgressBar progressBar, double value)
        {
            progressBar.BeginAnimation(System.Windows.Controls.Primitives.RangeBase.ValueProperty, new DoubleAnimation(value, TimeSpan.FromMilliseconds(300)) { FillBehavior = FillBehavior.HoldEnd });
        }
    }
}
