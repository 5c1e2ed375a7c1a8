using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Launcher;
using RenmeRen.Data;
using RenmeRen.Windows.Interop;
using RenmeRen.Windows.Common;
using RenmeRen.Common;
using RenmeRen.Common.Helpers;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
    /// <summary>
    /// Defines the applications that are started automatically at logon.
    /// NOTE: The RenmeRen tweaks have precedence over the RenmeRen user settings.
    /// TIP: Set "Scope" to "TweakScope.LocalMAchine" to enforce that changes apply to all users.
    /// </summary>
    [RenmeRen.Data.Index(135)]
    [RenmeRen.Data.Group("Startup Shutdown")]
    [NameAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strAutoStart_Name", true)]
    [DescriptionAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strAutoStart_Description")]
    [Scope(TweakScope.User)]
    [AdditionalInformationAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strAutoStart_AdditionalInformation")]

    public class TweakAutoStart : Tweak
    {
        #region Constants

        private const string TWEAKAUTOSTARTTASK_NAME = "MBFFLT_Autostart";

        #endregion

        #region Constructor

        /// <summary>
        /// Class constructor.
        /// </summary>
        public TweakAutoStart()
        {
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Loads the currently applied tweak value (workaround).
        /// </summary>
        public override void LoadCurrentValue()
        {
            // The unsuffixed name is looked up first; the per-identity name below is the one Apply
            // registers.
            using (Microsoft.Win32.TaskScheduler.TaskService taskService = new Microsoft.Win32.TaskScheduler.TaskService())
            {
                // find the task, considering the path from the old concept as well
                Microsoft.Win32.TaskScheduler.Task task = taskService.FindTask("MBFFLT_Autostart", true);
                if (task == null) task = taskService.FindTask("MBFFLT_Autostart_" + MainDialogController.MainWindow.AppIdentity.ID, true);
                // The task only counts as applied when it is enabled and its principal matches the
                // identity's ID, the user Apply registers it for; otherwise both settings are reset below.
                if (task != null && task.Enabled && ShellHelper.PathsMatch(task.Definition.Principal.UserId, MainDialogController.MainWindow.AppIdentity.ID))
                {
                    // Only the first trigger is checked, and it must be a logon trigger, or the
                    // task is treated as not applied.
                    Microsoft.Win32.TaskScheduler.LogonTrigger logonTrigger = task.Definition.Triggers.FirstOrDefault() as Microsoft.Win32.TaskScheduler.LogonTrigger;
                    if (logonTrigger != null)
                    {

                        // Actions that are not ExecAction are dropped, so only started programs
                        // are read back.
                        List<Application> applicationList = Application.ToApplicationList(
                            task.Definition.Actions.Where<Microsoft.Win32.TaskScheduler.Action>(a => a is Microsoft.Win32.TaskScheduler.ExecAction).Cast<Microsoft.Win32.TaskScheduler.ExecAction>());

                        // A task with no exec actions falls through to the reset below, just like
                        // a missing task.
                        if (applicationList.Count() > 0)
                        {
                            bool autostartRenmeRenValue = false;

                            string renmerenInstallPath = ShellHelper.GetInstallDirectory();
                            if (renmerenInstallPath != null)
                            {
                                // The RenmeRen entry is found by exact, case-sensitive path
                                // comparison. Only the first match is removed, and it becomes the
                                // AutostartAutoRun flag so the stored list holds just the extra
                                // programs.
                                Application startRenmeRen = applicationList.Where(a => a.FilePath == renmerenInstallPath).FirstOrDefault();
                                if (startRenmeRen != null)
                                {
                                    applicationList.Remove(startRenmeRen);
                                    autostartRenmeRenValue = true;
                                }
                            }

                            // User and initial settings get the same value, so a freshly loaded
                            // tweak starts out unchanged.
                            Settings.UserSettings["AutostartAutoRun"].SetValue(autostartRenmeRenValue);
                            Settings.InitialUserSettings["AutostartAutoRun"].SetValue(autostartRenmeRenValue);

                            string applications = Xml.Serialize(applicationList);
                            Settings.UserSettings["AutostartApplications"].SetValue(applications);
                            Settings.InitialUserSettings["AutostartApplications"].SetValue(applications);

                            // Returning here skips the reset below.
                            return;
                        }
                    }
                }
            }

            // There is no task applied
            Settings.UserSettings["AutostartAutoRun"].SetValue(false);
            Settings.InitialUserSettings["AutostartAutoRun"].SetValue(false);

            // Null rather than an empty list; Apply treats null and empty the same way.
            Settings.UserSettings["AutostartApplications"].SetValue(null);
            Settings.InitialUserSettings["AutostartApplications"].SetValue(null);
        }

        /// <summary>
        /// Applies the Tweak.
        /// </summary>
        /// <remarks>The tweak is completly independent from other tweaks.
        /// Values of other tweaks are not taken into account.</remarks>
        public override void Apply()
        {
            using (Microsoft.Win32.TaskScheduler.TaskService taskService = new Microsoft.Win32.TaskScheduler.TaskService())
            {
                // Both the unsuffixed and the per-identity tasks are deleted before anything else.
                // Re-applying therefore never leaves a stale task, and turning both settings off
                // leaves no task at all.
                if (taskService.FindTask("MBFFLT_Autostart", true) != null)
                {
                    taskService.RootFolder.DeleteTask("MBFFLT_Autostart");
                }

                if (taskService.FindTask("MBFFLT_Autostart_" + MainDialogController.MainWindow.AppIdentity.ID, true) != null)
                {
                    taskService.RootFolder.DeleteTask("MBFFLT_Autostart_" + MainDialogController.MainWindow.AppIdentity.ID);
                }

                bool autostartAutoRun = Settings.UserSettings["AutostartAutoRun"].GetValue(false);
                string applications = Settings.UserSettings["AutostartApplications"].GetValue<string>(null);
                List<Microsoft.Win32.TaskScheduler.ExecAction> applicationList = new List<Microsoft.Win32.TaskScheduler.ExecAction>();
                // A null or empty setting leaves the action list empty instead of deserializing.
                if (!string.IsNullOrEmpty(applications))
                {
                    applicationList = Application.ToExecActionList(Xml.Deserialize<List<Application>>(applications));
                }

                // A task is registered only when RenmeRen or at least one extra program should
                // start.
                if (autostartAutoRun || applicationList.Count() > 0)
                {
                    Microsoft.Win32.TaskScheduler.TaskDefinition taskDefinition = taskService.NewTask();
                    taskDefinition.RegistrationInfo.Description = LocalizedStrings2.GetCompanyPrefix() + "Renmeren Lockdown Autostart" + LocalizedStrings2.GetProductSuffix();
                    taskDefinition.Triggers.Add(new Microsoft.Win32.TaskScheduler.LogonTrigger());

                    if (autostartAutoRun)
                    {
                        string renmerenInstallPath = ShellHelper.GetInstallDirectory();
                        // When no install directory is found, the RenmeRen action is left out and
                        // only the extra programs are added.
                        if (!string.IsNullOrEmpty(renmerenInstallPath))
                            taskDefinition.Actions.Add(new Microsoft.Win32.TaskScheduler.ExecAction(renmerenInstallPath, null, null));
                    }

                    if (applicationList.Count() > 0)
                    {
                        taskDefinition.Actions.AddRange(applicationList);
                    }

                    // The interactive token runs the programs in the logged-on user's session, so
                    // no password is stored with the task.
                    taskDefinition.Principal.LogonType = Microsoft.Win32.TaskScheduler.TaskLogonType.InteractiveToken;
                    taskDefinition.Principal.UserId = MainDialogController.MainWindow.AppIdentity.ID;
                    // The name carries the identity ID, which gives each identity its own task;
                    // LoadCurrentValue looks for it under the same name.
                    taskService.RootFolder.RegisterTaskDefinition("MBFFLT_Autostart_" + MainDialogController.MainWindow.AppIdentity.ID, taskDefinition);
                }
            }
        }

        /// <summary>
        /// Returns a localized error text, or null when the tweak may be applied. The install
        /// directory is required even when AutostartAutoRun is off.
        /// </summary>
        public override string Validate(IEnumerable<Tweak> tweaks)
        {
            var shellTweak = tweaks.Where(a => a.GetType() == typeof(TweakWindowsShell)).FirstOrDefault();
            // RenmeRen must not be selected as shell in TweakWindowsShell while this tweak is
            // used.
            if (shellTweak != null && shellTweak.Settings.UserSettings["MBFFLT_WindowsShell_Value"].GetValue<string>(null) == TweakWindowsShell.RENMEREN)
            {
                return LocalizedStrings2.AutoStartValidateRenmerenMustNotBeShell();
            }

            if (String.IsNullOrEmpty(ShellHelper.GetInstallDirectory()))
            {
                return LocalizedStrings2.AutoStartValidateRenmerenNotInstalled();
            }

            return null;
        }

        #endregion

        /// <summary>
        /// One started program; a list of these is stored as XML in the AutostartApplications
        /// setting.
        /// </summary>
        public class Application
        {
            public Application() { }
            
            #region Public Properties
        
            /// <summary>
            /// Gets or sets the file path of the application.
            /// </summary>
            /// <value>The file path of the application.</value>
            public string FilePath { get; set; }

            /// <summary>
            /// Gets or sets the working dir of the application.
            /// </summary>
            /// <value>The working dir of the application.</value>
            public string WorkingDir { get; set; }

            /// <summary>
            /// Gets or sets the command line arguments for the application.
            /// </summary>
            /// <value>The command line arguments for the application.</value>
            public string Arguments { get; set; }
        
            #endregion
        
            #region Public Methods
        
            /// <summary>
            /// Null input yields an empty list, never null.
            /// </summary>
            public static List<Application> ToApplicationList(IEnumerable<Microsoft.Win32.TaskScheduler.ExecAction> execActions)
            {
                List<Application> applicationList = new List<Application>();
                if(execActions != null)
                {
                    foreach(Microsoft.Win32.TaskScheduler.ExecAction exec in execActions)
                    {
                        applicationList.Add(new Application()
                                       {
                                           FilePath = exec.Path,
                                           Arguments = exec.Arguments,
                                           WorkingDir = exec.WorkingDirectory
                                       });
                    }
                }
                return applicationList;
            }

            /// <summary>
            /// Null input yields an empty list, never null; the entries keep their order, so
            /// programs are added to the task in list order.
            /// </summary>
            public static List<Microsoft.Win32.TaskScheduler.ExecAction> ToExecActionList(List<Application> applicationList)
            {
                List<Microsoft.Win32.TaskScheduler.ExecAction> execActions = new List<Microsoft.Win32.TaskScheduler.ExecAction>();
                if (applicationList != null)
                {
                    foreach (Application application in applicationList)
                    {
                        execActions.Add(new Microsoft.Win32.TaskScheduler.ExecAction(application.FilePath, application.Arguments, application.WorkingDir));
                    }
                }
                return execActions;
            }

            public override string ToString()
            {
                return FilePath;
            }
        
            #endregion
        }
    }
}
