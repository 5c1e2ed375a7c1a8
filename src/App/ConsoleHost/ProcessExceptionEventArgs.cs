using System;

namespace App.ConsoleHost
{
    /// <summary>
    /// The event data of ProcessExceptionEventHandler; nothing reads a member of it.
    /// </summary>
    internal class ProcessExceptionEventArgs : EventArgs
    {
    }
}
