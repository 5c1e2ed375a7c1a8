/*
 * Manages a Windows Task Scheduler task that runs a daily suspend command for one session's user,
 * and exposes its start time as this tweak's string value. LoadValue reads the time of day from
 * the first trigger of an enabled task owned by the session's account. It looks first under the
 * bare task name and then under that name suffixed with the session SID. ValidateValue deletes
 * both names and, when ConvertedValue holds a time, registers a new per-session task; ApplyValue
 * only deletes both names. An empty string means no task and is the default.
 */
using System;
using System.Linq;
using System.Security.Principal;
using System.Windows;
using Microsoft.Win32.TaskScheduler;

namespace branolix.RenmeRen.Lockdown.Tweaks
{
    public class TweakHibernateTask : Tweak
    {
        /// <summary>
        /// Bare name of the older shared task; per-session tasks append "_" and the session SID.
        /// </summary>
        private const string TaskName = "MBFFLT_Hibernate";

        public TweakHibernateTask()
        {
            DefaultValue = string.Empty;
            Type = TweakType.Custom;
            Menu = TweakMenu.StartupShutdown;
            CurrentValue = string.Empty;
        }

        public override DataTemplate CreateTemplate()
        {
            var template = Application.Current.FindResource("UITemplateTweakHibernateTask") as DataTemplate;
            return template;
        }

        public override void ResetValue()
        {
            // When CurrentValue is not a string, the cast gives null, so IsDefault becomes false.
            IsDefault = CurrentValue as string == string.Empty;
        }

        public override void LoadValue(string strSessionSID)
        {
            try
            {
                using (var ts = new TaskService())
                {
                    var tmTask = ts.FindTask(TaskName, true);
                    if (tmTask == null)
                    {
                        // Falls back to the per-session name only when no task has the bare name.
                        tmTask = ts.FindTask(TaskName + "_" + strSessionSID, true);
                    }
                    if (tmTask != null)
                    {
                        // Resolves the SID to an account name because the task principal's UserId
                        // is compared as that text.
                        var strSID = new SecurityIdentifier(strSessionSID).Translate(typeof(NTAccount)) as NTAccount;
                        if (tmTask.Enabled)
                        {
                            if (tmTask.Definition.Principal.UserId == strSID.Value)
                            {
                                var tmTaskTrigger = tmTask.Definition.Triggers.FirstOrDefault();
                                if (tmTaskTrigger != null)
                                {
                                    // Only the first trigger counts; a start of today at 22:30
                                    // yields "22:30:00".
                                    CurrentValue = tmTaskTrigger.StartBoundary.TimeOfDay.ToString();
                                    ResetValue();
                                    return;
                                }
                            }
                        }
                    }
                }

                CurrentValue = string.Empty;
                ResetValue();
            }
            catch
            {
                // Any failure, such as an SID that cannot be translated or a scheduler error,
                // counts as having no task.
                CurrentValue = string.Empty;
                IsDefault = true;
            }
        }

        public override void ValidateValue(string strSessionSID)
        {
            using (var ts = new TaskService())
            {
                //First remove deprecated tasks
                var tmTask = ts.FindTask(TaskName, true);
                if (tmTask != null)
                {
                    // Both names are removed before registering, so at most one suspend task
                    // remains per session.
                    ts.RootFolder.DeleteTask(TaskName, true);
                }

                //Second remove target tasks
                tmTask = ts.FindTask(TaskName + "_" + strSessionSID, true);
                if (tmTask != null)
                {
                    ts.RootFolder.DeleteTask(TaskName + "_" + strSessionSID, true);
                }

                // An empty or null ConvertedValue leaves the session with no task, so clearing the
                // value removes the schedule.
                if (!string.IsNullOrEmpty(ConvertedValue as string))
                    {
                        var properties = new System.Resources.ResourceManager("branolix.RenmeRen.Lockdown.Properties.Resources", GetType().Assembly);

                        // Create a new task definition and assign properties
                        var td = ts.NewTask();
                        td.RegistrationInfo.Description = properties.GetString(string.Format("{0}_TT", GetType().Name)) + " " + Lockdown.Properties.Resources.strCreatedByRenmeRenLockdownTool;

                        // Define the time to start daily
                        var now = System.DateTime.Now;
                        // Text that is not a valid TimeSpan throws here, after both tasks have
                        // already been deleted.
                        var time = System.TimeSpan.Parse(ConvertedValue as string);
                        // Seconds are dropped, so "23:15:40" gives a start at 23:15:00 today; the
                        // daily trigger then repeats at that time.
                        var startDate = new System.DateTime(now.Year, now.Month, now.Day, time.Hours, time.Minutes, 0);
                        var daily = td.Triggers.Add(new DailyTrigger
                        {
                            DaysInterval = 1,
                            StartBoundary = startDate
                        });

                        // Create an action that suspends the computer whenever the trigger fires
                        td.Actions.Add(new ExecAction("rundll32", "powrprof.dll,SetSuspendState", null));

                        // Set logon type
                        td.Principal.LogonType = TaskLogonType.InteractiveToken;

                        var strSID = new SecurityIdentifier(strSessionSID).Translate(typeof(NTAccount)) as NTAccount;
                        // Sets the owner to the same account name that LoadValue compares against.
                        td.Principal.UserId = strSID.Value;

                        // Register the task in the root folder of the local machine
                        var t = ts.RootFolder.RegisterTaskDefinition(TaskName + "_" + strSessionSID, td);
                }
            }
        }

        public override void ApplyValue(string strSessionSID)
        {
            using (var ts = new TaskService())
            {
                //First remove deprecated tasks
                var tmTask = ts.FindTask(TaskName, true);
                if (tmTask != null)
                {
                    // Deletes the tasks without creating a new one.
                    ts.RootFolder.DeleteTask(TaskName, true);
                }

                //Second remove target tasks
                tmTask = ts.FindTask(TaskName + "_" + strSessionSID, true);
                if (tmTask != null)
                {
                    ts.RootFolder.DeleteTask(TaskName + "_" + strSessionSID, true);
                }
            }
        }
    }
}
