using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Windows;

namespace branolix.m.Gui
{
    public interface ISingleInstanceApp
    {
        bool SignalExternalCommandLineArgs(IList<string> args);
    }

    /// <summary>
    /// Keeps one instance per user: the first holds a named mutex and listens on a named pipe;
    /// a later one hands its command line to the first and is told to quit.
    /// </summary>
    public static class SingleInstance<TApplication> where TApplication : Application, ISingleInstanceApp
    {
        private static Mutex singleInstanceMutex;
        private static bool ownsMutex;

        public static bool InitializeAsFirstInstance(string uniqueName)
        {
            string applicationIdentifier = uniqueName + Environment.UserName;
            string channelName = applicationIdentifier + "SingleInstanceChannel";
            singleInstanceMutex = new Mutex(true, applicationIdentifier, out ownsMutex);
            if (ownsMutex)
            {
                new Thread(() => Listen(channelName)) { IsBackground = true }.Start();
            }
            else
            {
                SignalFirstInstance(channelName, Environment.GetCommandLineArgs());
            }
            return ownsMutex;
        }

        public static void Cleanup()
        {
            if (singleInstanceMutex != null)
            {
                if (ownsMutex)
                {
                    singleInstanceMutex.ReleaseMutex();
                }
                singleInstanceMutex.Close();
                singleInstanceMutex = null;
            }
        }

        private static void Listen(string channelName)
        {
            while (true)
            {
                using (NamedPipeServerStream pipe = new NamedPipeServerStream(channelName, PipeDirection.In))
                {
                    pipe.WaitForConnection();
                    List<string> args = new List<string>();
                    StreamReader reader = new StreamReader(pipe);
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        args.Add(line);
                    }
                    Application application = Application.Current;
                    application?.Dispatcher.BeginInvoke(new Action(() => ((TApplication)application).SignalExternalCommandLineArgs(args)));
                }
            }
        }

        private static void SignalFirstInstance(string channelName, IList<string> args)
        {
            using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", channelName, PipeDirection.Out))
            {
                pipe.Connect(5000);
                using (StreamWriter writer = new StreamWriter(pipe))
                {
                    foreach (string arg in args)
                    {
                        writer.WriteLine(arg);
                    }
                }
            }
        }
    }
}
