#region

using System.Management;
using System.Windows;

#endregion

namespace App.ConsoleHost
{
    #region Delegates

    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event arguments.</param>
    internal delegate void ProcessExceptionEventHandler(object sender, ProcessExceptionEventArgs e);

    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The event arguments.</param>
    internal delegate void RequestFailedEventHandler(object sender, RequestFailedEventArgs e);

    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The event args.</param>
    internal delegate void OperationCompletedEventHandler(object sender, OperationCompletedEventArgs e);

    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The event arguments.</param>
    internal delegate void OperationResultEventHandler(object sender, OperationResultEventArgs e);

    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The event arguments.</param>
    internal delegate void ValuesEventHandler(object sender, ValuesEventArgs e);

    #endregion
    #region Enums

    /// <summary>
    /// Normal is 0, so an unset Mode field reads as Normal; explicit numbers survive reordering.
    /// </summary>
    public enum Mode
    {
        Normal = 0,
        Alternate = 1,
        Extended = 2
    }

    #endregion

    public static class ConsoleNative
    {
        /// <summary>
        /// A process has at most one console; AllocConsole returns false if one is already
        /// attached.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "AllocConsole")]
        public static extern bool AllocConsole();
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "FreeConsole")]
        public static extern bool FreeConsole();
        /// <summary>
        /// Passing -1 attaches to the parent process's console; FreeConsole must run first if a
        /// console is already attached.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Kernel32.dll", EntryPoint = "AttachConsole")]
        public static extern bool AttachConsole(int processId);
    }
}
