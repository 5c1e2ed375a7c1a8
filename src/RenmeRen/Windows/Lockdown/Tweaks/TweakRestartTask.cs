/*
 * Keeps a weekly scheduled restart task in step with three user settings: enabled, days and start
 * time. LoadCurrentValue looks for the task under its plain name, then under that name with the
 * app identity ID appended, and copies its state into both UserSettings and InitialUserSettings.
 * When no usable task exists it writes fixed defaults instead. Apply deletes the task under both
 * names and, only when the setting is on, registers a fresh one under the suffixed name, where a
 * later LoadCurrentValue finds it.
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
    [Index(160)]
    [Group("Startup Shutdown")]
    [AdditionalInformation("RenmeRen.Windows.Lockdown.Resources.Tweaks.strRestartTask_AdditionalInformation")]
    [Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strRestartTask_Description")]
    [Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strRestartTask_Name", true)]
    public class TweakRestartTask : Tweak
    {
        #region Constants

        /// <summary>
        /// Base task name; the per-identity task is this text followed by the app identity ID.
        /// </summary>
        private const String TWEAKRESTARTTASK_NAME = "MBFFLT_Restart";

        #endregion

        #region Interface : Constructor

        public TweakRestartTask() : base()
        {
        }

        #endregion

        #region Interface : Methods : Load current value

        public override void LoadCurrentValue()
        {
            using (TaskService taskService = new TaskService())
            {
                // The plain name is tried first; the suffixed name below is the one Apply
                // registers.
                Task task = taskService.FindTask(@"MBFFLT_Restart");
                if (task == null)
                {
                    task = taskService.FindTask(@"MBFFLT_Restart" + MainDialogController.MainWindow.AppIdentity.ID);
                }

                // A task counts only if it exists, is enabled and runs as the app identity;
                // PathsMatch compares the principal's UserId with the identity ID.
                if ((task != null) && task.Enabled && ShellHelper.PathsMatch(task.Definition.Principal.UserId, MainDialogController.MainWindow.AppIdentity.ID))
                {
                    // Only the first trigger is read; if it is missing or not weekly, the method
                    // falls through to the defaults below.
                    WeeklyTrigger weeklyTrigger = task.Definition.Triggers.FirstOrDefault() as WeeklyTrigger;
                    if (weeklyTrigger != null)
                    {
                        // Each setting is written to UserSettings and InitialUserSettings with the
                        // same value.
                        Settings.UserSettings[@"MBFFLT_RestartTask_Enabled"].SetValue(true);
                        Settings.InitialUserSettings[@"MBFFLT_RestartTask_Enabled"].SetValue(true);

                        String daysOfWeekSetting = RenmeRen.Globalization.Localizable.Strings.Tweaks.strConfigurationOptionAtAtStartup_Once;
                        // The mask must contain all seven day bits, so AllDays reads back as
                        // Always, while the Monday to Friday pattern Apply writes for Once has
                        // only five bits and reads back as Once.
                        if ((weeklyTrigger.DaysOfWeek & DaysOfTheWeek.AllDays) == DaysOfTheWeek.AllDays)
                        {
                            daysOfWeekSetting = RenmeRen.Globalization.Localizable.Strings.Tweaks.strConfigurationOptionAtAtStartup_Always;
                        }
                        Settings.UserSettings[@"MBFFLT_RestartTask_DaysOfWeek"].SetValue(daysOfWeekSetting);
                        Settings.InitialUserSettings[@"MBFFLT_RestartTask_DaysOfWeek"].SetValue(daysOfWeekSetting);

                        // Only the time of day is kept and the date in StartBoundary is dropped,
                        // e.g. a boundary of some day at 07:30 stores 07:30.
                        Settings.UserSettings[@"MBFFLT_RestartTask_DailyStartTime"].SetValue(weeklyTrigger.StartBoundary.TimeOfDay);
                        Settings.InitialUserSettings[@"MBFFLT_RestartTask_DailyStartTime"].SetValue(weeklyTrigger.StartBoundary.TimeOfDay);

                        return;
                    }
                }
            }

            // Reached when no task is found, it is disabled, it runs as another user or its first
            // trigger is not weekly: the tweak reads as off, Once, 08:00.
            Settings.UserSettings[@"MBFFLT_RestartTask_Enabled"].SetValue(false);
            Settings.InitialUserSettings[@"MBFFLT_RestartTask_Enabled"].SetValue(false);

            Settings.UserSettings[@"MBFFLT_RestartTask_DaysOfWeek"].SetValue(RenmeRen.Globalization.Localizable.Strings.Tweaks.strConfigurationOptionAtAtStartup_Once);
            Settings.InitialUserSettings[@"MBFFLT_RestartTask_DaysOfWeek"].SetValue(RenmeRen.Globalization.Localizable.Strings.Tweaks.strConfigurationOptionAtAtStartup_Once);

            Settings.UserSettings[@"MBFFLT_RestartTask_DailyStartTime"].SetValue(TimeSpan.FromHours(8));
            Settings.InitialUserSettings[@"MBFFLT_RestartTask_DailyStartTime"].SetValue(TimeSpan.FromHours(8));
        }

        #endregion

        #region Interface : Methods : Apply

        public override void Apply()
        {
            using(TaskService taskService = new TaskService())
            {
                // Both the plain and the suffixed task are removed on every Apply, so turning the
                // setting off leaves no restart task under either name.
                if (taskService.FindTask(@"MBFFLT_Restart") != null)
                {
                    taskService.RootFolder.DeleteTask(@"MBFFLT_Restart");
                }
                if (taskService.FindTask(@"MBFFLT_Restart" + MainDialogController.MainWindow.AppIdentity.ID) != null)
                {
                    taskService.RootFolder.DeleteTask(@"MBFFLT_Restart" + MainDialogController.MainWindow.AppIdentity.ID);
                }

                if (Settings.UserSettings[@"MBFFLT_RestartTask_Enabled"].GetValue<Boolean>(false) == true)
                {
                    TaskDefinition taskDefinition = taskService.NewTask();
                    taskDefinition.RegistrationInfo.Description = LocalizedStrings2.RestartTaskTitle() + @": " + LocalizedStrings2.ScheduledTaskDescription();

                    DateTime now = DateTime.Now;
                    // With no stored time the default TimeSpan.Zero schedules midnight.
                    TimeSpan startTime = Settings.UserSettings[@"MBFFLT_RestartTask_DailyStartTime"].GetValue<TimeSpan>(TimeSpan.Zero);
                    // Today's date is combined with the stored hours and minutes and seconds are
                    // dropped, e.g. 07:45:30 becomes today at 07:45:00.
                    DateTime start = new DateTime(now.Year, now.Month, now.Day, startTime.Hours, startTime.Minutes, 0);
                    // Sunday is the day that stays set only when the days setting comes back null;
                    // otherwise the block below overwrites it.
                    WeeklyTrigger taskTrigger = new WeeklyTrigger(DaysOfTheWeek.Sunday, 1);
                    taskTrigger.StartBoundary = start;

                    EnumValue daysOfWeek = Settings.UserSettings[@"MBFFLT_RestartTask_DaysOfWeek"].GetValue<EnumValue>(RenmeRen.Globalization.Localizable.Strings.Tweaks.strConfigurationOptionAtAtStartup_Once);
                    if (daysOfWeek != null)
                    {
                        // The stored value is compared as text with the Once option; Once gives
                        // Monday to Friday, anything else every day.
                        if (daysOfWeek.Value == RenmeRen.Globalization.Localizable.Strings.Tweaks.strConfigurationOptionAtAtStartup_Once)
                        {
                            taskTrigger.DaysOfWeek = DaysOfTheWeek.Monday | DaysOfTheWeek.Tuesday | DaysOfTheWeek.Wednesday | DaysOfTheWeek.Thursday | DaysOfTheWeek.Friday;
                        }
                        else
                        {
                            taskTrigger.DaysOfWeek = DaysOfTheWeek.AllDays;
                        }
                    }

                    taskDefinition.Triggers.Add(taskTrigger);
                    // shutdown.exe with /r restarts, /t 0 sets no delay and /f closes running
                    // applications without asking.
                    taskDefinition.Actions.Add(new ExecAction(@"shutdown.exe", @"/r /t 0 /f", null));
                    // InteractiveToken runs the task in the logged-on user's session, so it runs
                    // only while that user is logged on.
                    taskDefinition.Principal.LogonType = TaskLogonType.InteractiveToken;
                    taskDefinition.Settings.RunOnlyIfIdle = false;
                    // The task may wake the machine, and the two battery settings let it start and
                    // keep running on battery power.
                    taskDefinition.Settings.WakeToRun = true;
                    taskDefinition.Settings.DisallowStartIfOnBatteries = false;
                    taskDefinition.Settings.StopIfGoingOnBatteries = false;
                    // This UserId is what LoadCurrentValue compares against the identity ID.
                    taskDefinition.Principal.UserId = MainDialogController.MainWindow.AppIdentity.ID;

                    // Registered in the root folder under the suffixed name, which
                    // LoadCurrentValue tries second.
                    taskService.RootFolder.RegisterTaskDefinition(@"MBFFLT_Restart" + MainDialogController.MainWindow.AppIdentity.ID, taskDefinition);
                }
            }
        }

        #endregion
    }
}
