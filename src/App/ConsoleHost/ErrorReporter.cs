using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Threading;

namespace App.ConsoleHost
{
    /// <summary>
    /// Turns unhandled exceptions into ExceptionThrown events, writes error reports and logs
    /// handled exceptions with their context.
    /// </summary>
    internal static class ErrorReporter
    {
        public static event OperationCompletedEventHandler ExceptionThrown;

        public static void Initialize()
        {
            // This event cannot stop the process from ending, so the returned args go unused. A
            // thrown object that is not an Exception reaches handlers as a null error.
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => Raise(e.ExceptionObject as System.Exception);
            // Main runs on the thread that the application's dispatcher will use.
            Dispatcher.CurrentDispatcher.UnhandledException += (sender, e) => e.Handled = Raise(e.Exception).RequiresRetry;
        }

        private static OperationCompletedEventArgs Raise(System.Exception exception)
        {
            OperationCompletedEventArgs args = new OperationCompletedEventArgs { error = exception };
            ExceptionThrown?.Invoke(null, args);
            return args;
        }

        public static void SaveReport(System.Exception exception, string path)
        {
            // Any existing file at path is overwritten. A null exception leaves the last line
            // empty.
            File.WriteAllText(path, string.Join(Environment.NewLine,
                "Date: " + DateTime.Now.ToString("u"),
                "Program: " + Assembly.GetExecutingAssembly().GetName().FullName,
                "OS: " + Environment.OSVersion,
                "CLR: " + Environment.Version,
                string.Empty,
                exception == null ? string.Empty : exception.ToString()));
        }

        public static void Exception(System.Exception exception, params object[] context)
        {
            // A null context array prints as empty and null entries as "null": context ("a", null)
            // gives "Context: a, null".
            Trace.TraceError("{0}{1}Context: {2}", exception, Environment.NewLine, string.Join(", ", (context ?? new object[0]).Select(c => c ?? "null")));
        }

        public static void ExceptionHandling(System.Exception exception, params object[] context)
        {
            Exception(exception, context);
        }

        public static void Report(System.Exception exception, params object[] context)
        {
            Exception(exception, context);
        }
    }
}
