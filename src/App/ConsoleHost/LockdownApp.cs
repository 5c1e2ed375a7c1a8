using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;

namespace App.ConsoleHost {
    
    
    /// <summary>
    /// LockdownApp
    /// </summary>
    public class LockdownApp : System.Windows.Application, branolix.m.Gui.ISingleInstanceApp, System.Windows.Markup.IComponentConnector {
        
        private const string Unique = "branolixRenmeRenLockdownApp";
        public static string OnStartupProfileFile;
        public static string OnStartupUserAccount;
        public static bool OnStartupSilentMode;
        public static bool OnStartupNoRestore;
        public static bool IsConsoleAttached;
        private bool _contentLoaded;
        
        [STAThread]
        [LoaderOptimization(LoaderOptimization.MultiDomainHost)]
        private static void Main() {
            ErrorReporter.Initialize();
            if (!branolix.m.Gui.SingleInstance<LockdownApp>.InitializeAsFirstInstance(StringTable.ReadString(14480))) {
                return;
            }
            LockdownApp app = new LockdownApp();
            app.InitializeComponent();
            app.Run();
            branolix.m.Gui.SingleInstance<LockdownApp>.Cleanup();
        }
        
        public bool SignalExternalCommandLineArgs(IList<string> args) {
            return true;
        }
        
        public static string AssemblyDirectory {
            get {
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }
        
        protected override void OnStartup(System.Windows.StartupEventArgs e) {
            base.OnStartup(e);
            IsConsoleAttached = ConsoleNative.AttachConsole(-1);
            ErrorReporter.ExceptionThrown += new OperationCompletedEventHandler(ExceptionHandler_ExceptionThrown);
            branolix.m.Common.CommandLineArguments arguments = new branolix.m.Common.CommandLineArguments(e.Args);
            ParseCommandLine(arguments);
        }
        
        private void ParseCommandLine(branolix.m.Common.CommandLineArguments arguments) {
            string profileFile = string.Empty;
            string userAccount = string.Empty;
            bool silentMode = false;
            bool noRestore = false;
            if (arguments[StringTable.ReadString(14537)] != null) {
                System.Windows.MessageBox.Show(string.Format(StringTable.ReadString(4584), branolix.RenmeRen.Lockdown.Properties.Resources.strCommandLineHelp, StringTable.ReadString(14540)), StringTable.ReadString(12958), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Question);
                System.Windows.Application.Current.Shutdown();
                return;
            }
            if (arguments.Count >= 1) {
                profileFile = arguments.GetParameterFromIndex(0).Key;
                if (!Path.IsPathRooted(profileFile)) {
                    profileFile = Path.Combine(AssemblyDirectory, profileFile);
                }
                if (!File.Exists(profileFile)) {
                    if (IsConsoleAttached) {
                        Console.WriteLine(string.Format(branolix.RenmeRen.Lockdown.Properties.Resources.strCannotFindProfileFile, profileFile));
                        System.Windows.Application.Current.Shutdown(2);
                        return;
                    }
                    System.Windows.MessageBox.Show(string.Format(StringTable.ReadString(4584), string.Format(branolix.RenmeRen.Lockdown.Properties.Resources.strCannotFindProfileFile, profileFile), StringTable.ReadString(14553)), StringTable.ReadString(12958), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                }
            }
            userAccount = arguments[StringTable.ReadString(14566)];
            if (arguments[StringTable.ReadString(14575)] != null) {
                silentMode = true;
            }
            if (arguments[StringTable.ReadString(14578)] != null) {
                noRestore = true;
            }
            OnStartupProfileFile = profileFile;
            OnStartupUserAccount = userAccount;
            OnStartupSilentMode = silentMode;
            OnStartupNoRestore = noRestore;
        }
        
        private void ExceptionHandler_ExceptionThrown(object sender, OperationCompletedEventArgs e) {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string tempPath = Path.GetTempPath();
            string fileNameFormat = StringTable.ReadString(14597);
            Guid id = Guid.NewGuid();
            string reportFile = Path.Combine(tempPath, string.Format(fileNameFormat, id.ToString(StringTable.ReadString(14632))));
            ErrorReporter.SaveReport(e.Error, reportFile);
            branolix.Common.OnlineFeedback.OnlineFeedbackForm.SendErrorDialog(StringTable.ReadString(14635), assembly.GetName().Version, 0, Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName, StringTable.ReadString(14646), BuildErrorDescription(e.Error), new string[] { reportFile });
            e.RequiresRetry = true;
        }
        
        private static string BuildErrorDescription(Exception exception) {
            string description = string.Empty;
            if (exception != null) {
                description = description + StringTable.ReadString(14663) + exception.Message;
                if (exception.InnerException != null) {
                    description = description + StringTable.ReadString(14688) + exception.InnerException.Message;
                }
                if (exception.GetBaseException() != null) {
                    description = description + StringTable.ReadString(14733) + exception.GetBaseException().Message;
                }
                if (exception.StackTrace != string.Empty) {
                    description = description + StringTable.ReadString(14776) + exception.StackTrace;
                }
            }
            return description.Trim();
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            this.StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);
            
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/branolix.Lockdown;component/application.xaml", System.UriKind.Relative);
            
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification="Generated code.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase", Justification="Generated code.")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
    }
}
