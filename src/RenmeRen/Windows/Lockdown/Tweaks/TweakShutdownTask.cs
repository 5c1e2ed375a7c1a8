/*
 * Keeps a weekly scheduled shutdown task in step with the enabled, days and shutdown time
 * settings. LoadCurrentValue looks for the task under its plain name, then under the name with the
 * app identity ID appended, and writes its state into both UserSettings and InitialUserSettings.
 * When none fits it writes defaults of off, Once and 16:00. Apply removes both names and, only
 * when enabled, registers a new task under the suffixed name. Once stands for Monday to Friday,
 * and any other days value means every day.
 */
using System;
using System.Linq;
using App.Launcher;
using RenmeRen.Windows.Lockdown.Tweaks;
using RenmeRen.Data;
using RenmeRen.Settings;
using Microsoft.Win32.TaskScheduler;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
    [Scope(TweakScope.User)]
    [Index(150)]
    [Group("Startup Shutdown")]
    [AdditionalInformation("RenmeRen.Windows.Lockdown.Resources.Tweaks.strShutdownTask_AdditionalInformation")]
    [Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strShutdownTask_Description")]
    [Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strShutdownTask_Name", true)]
    public class TweakShutdownTask : Tweak
    {
        #region Constants

        /// <summary>
        /// Base task name; the per-identity task appends the app identity ID to it.
        /// </summary>
        private const String TWEAKSHUTDOWNTASK_NAME = "MBFFLT_Shutdown";

        #endregion

        #region Interface : Constructor

        public TweakShutdownTask() : base()
        {
        }

        #endregion

        #region Interface : Methods : Load current value

        public override void LoadCurrentValue()
        {
            using(TaskService taskService = new TaskService())
            {
                // Falls back to the suffixed name that Apply registers when the plain name is
                // absent.
                Task task = taskService.FindTask(@"MBFFLT_Shutdown");
                if (task == null)
                {
                    task = taskService.FindTask(@"MBFFLT_Shutdown" + MainDialogController.MainWindow.AppIdentity.ID);
                }

                // The task must exist, be enabled and run as the app identity, with the UserId
                // compared through PathsMatch.
                if ((task != null) && task.Enabled && ShellHelper.PathsMatch(task.Definition.Principal.UserId, MainDialogController.MainWindow.AppIdentity.ID))
                {
                    // Only the first trigger is considered; one that is missing or not weekly
                    // leads to the defaults.
                    WeeklyTrigger weeklyTrigger = task.Definition.Triggers.FirstOrDefault() as WeeklyTrigger;
                    if (weeklyTrigger != null)
                    {
                        Settings.UserSettings[@"MBFFLT_ShutdownTask_Enabled"].SetValue(true);
                        Settings.InitialUserSettings[@"MBFFLT_ShutdownTask_Enabled"].SetValue(true);

                        String daysOfWeekSetting = RenmeRen.Globalization.Localizable.Strings.Tweaks.strConfigurationOptionAtAtStartup_Once;
                        // Only a full seven-day mask reads as Always; Monday to Friday, as written
                        // for Once, or any other subset reads as Once.
                        if ((weeklyTrigger.DaysOfWeek & DaysOfTheWeek.AllDays) == DaysOfTheWeek.AllDays)
                        {
                            daysOfWeekSetting = RenmeRen.Globalization.Localizable.Strings.Tweaks.strConfigurationOptionAtAtStartup_Always;
                        }
                        Settings.UserSettings[@"MBFFLT_ShutdownTask_DaysOfWeek"].SetValue(daysOfWeekSetting);
                        Settings.InitialUserSettings[@"MBFFLT_ShutdownTask_DaysOfWeek"].SetValue(daysOfWeekSetting);

                        // The date in StartBoundary is discarded and its time of day becomes the
                        // shutdown time.
                        Settings.UserSettings[@"MBFFLT_ShutdownTask_DailyShutdownTime"].SetValue(weeklyTrigger.StartBoundary.TimeOfDay);
                        Settings.InitialUserSettings[@"MBFFLT_ShutdownTask_DailyShutdownTime"].SetValue(weeklyTrigger.StartBoundary.TimeOfDay);

                        return;
                    }
                }
            }

            // Reached when no task is found, it is disabled, it runs as another user or it lacks a
            // weekly first trigger.
            Settings.UserSettings[@"MBFFLT_ShutdownTask_Enabled"].SetValue(false);
            Settings.InitialUserSettings[@"MBFFLT_ShutdownTask_Enabled"].SetValue(false);

            Settings.UserSettings[@"MBFFLT_ShutdownTask_DaysOfWeek"].SetValue(RenmeRen.Globalization.Localizable.Strings.Tweaks.strConfigurationOptionAtAtStartup_Once);
            Settings.InitialUserSettings[@"MBFFLT_ShutdownTask_DaysOfWeek"].SetValue(RenmeRen.Globalization.Localizable.Strings.Tweaks.strConfigurationOptionAtAtStartup_Once);

            Settings.UserSettings[@"MBFFLT_ShutdownTask_DailyShutdownTime"].SetValue(TimeSpan.FromHours(16));
            Settings.InitialUserSettings[@"MBFFLT_ShutdownTask_DailyShutdownTime"].SetValue(TimeSpan.FromHours(16));
        }

        #endregion

        #region Interface : Methods : Apply

        public override void Apply()
        {
            using (TaskService taskService = new TaskService())
            {
                // Both names are deleted first, so disabling removes the task and enabling
                // replaces it.
                if (taskService.FindTask(@"MBFFLT_Shutdown") != null)
                {
                    taskService.RootFolder.DeleteTask(@"MBFFLT_Shutdown");
                }
                if (taskService.FindTask(@"MBFFLT_Shutdown" + MainDialogController.MainWindow.AppIdentity.ID) != null)
                {
                    taskService.RootFolder.DeleteTask(@"MBFFLT_Shutdown" + MainDialogController.MainWindow.AppIdentity.ID);
                }

                if (Settings.UserSettings[@"MBFFLT_ShutdownTask_Enabled"].GetValue<Boolean>(false) == true)
                {
                    TaskDefinition taskDefinition = taskService.NewTask();
                    taskDefinition.RegistrationInfo.Description = LocalizedStrings2.ShutdownTaskTitle() + @": " + LocalizedStrings2.ScheduledTaskDescription();

                    DateTime now = DateTime.Now;
                    // A missing time reads as TimeSpan.Zero, which schedules midnight.
                    TimeSpan startTime = Settings.UserSettings[@"MBFFLT_ShutdownTask_DailyShutdownTime"].GetValue<TimeSpan>(TimeSpan.Zero);
                    // Seconds are dropped and today's date is used, e.g. a stored 16:00:45 gives
                    // today at 16:00:00.
                    DateTime start = new DateTime(now.Year, now.Month, now.Day, startTime.Hours, startTime.Minutes, 0);
                    // Sunday remains the day only if the days setting is null; otherwise the block
                    // below overwrites it.
                    WeeklyTrigger taskTrigger = new WeeklyTrigger(DaysOfTheWeek.Sunday, 1);
                    taskTrigger.StartBoundary = start;

                    EnumValue daysOfWeek = Settings.UserSettings["MBFFLT_ShutdownTask_DaysOfWeek"].GetValue<EnumValue>(RenmeRen.Globalization.Localizable.Strings.Tweaks.strConfigurationOptionAtAtStartup_Once);
                    if (daysOfWeek != null)
                    {
                        if (daysOfWeek.Value == RenmeRen.Globalization.Localizable.Strings.Tweaks.strConfigurationOptionAtAtStartup_Once)
                        {
                            // Once maps to the five weekdays.
                            taskTrigger.DaysOfWeek = DaysOfTheWeek.Monday | DaysOfTheWeek.Tuesday | DaysOfTheWeek.Wednesday | DaysOfTheWeek.Thursday | DaysOfTheWeek.Friday;
                        }
                        else
                        {
                            taskTrigger.DaysOfWeek = DaysOfTheWeek.AllDays;
                        }
                    }

                    taskDefinition.Triggers.Add(taskTrigger);
                    // /s shuts down, /t 0 sets no delay and /f closes running applications without
                    // asking.
                    taskDefinition.Actions.Add(new ExecAction(@"shutdown.exe", @"/s /t 0 /f", null));
                    // Only the logon type and user are set; idle, wake and battery settings keep
                    // whatever NewTask returned, and InteractiveToken means the task runs only
                    // while the user is logged on.
                    taskDefinition.Principal.LogonType = TaskLogonType.InteractiveToken;
                    taskDefinition.Principal.UserId = MainDialogController.MainWindow.AppIdentity.ID;

                    // The suffixed name here is the one LoadCurrentValue tries after the plain
                    // name.
                    taskService.RootFolder.RegisterTaskDefinition(@"MBFFLT_Shutdown" + MainDialogController.MainWindow.AppIdentity.ID, taskDefinition);
                }
            }
        }

        #endregion
    }
}
