using System;
using System.Diagnostics;

namespace RenmeRen.Logging
{
    public enum LogType
    {
        Information,
        Warning,
        Error
    }

    /// <summary>
    /// Writes to the trace log.
    /// </summary>
    public static class Logger
    {
        public static void Log(string source, string message, Exception exception)
        {
            Log(source, message, exception, LogType.Error);
        }

        public static void Log(string source, string message, Exception exception, LogType type)
        {
            Trace.WriteLine(string.Format("{0:u} {1} {2}: {3}{4}", DateTime.Now, type, source, message, exception == null ? string.Empty : Environment.NewLine + exception), type.ToString());
        }
    }
}
