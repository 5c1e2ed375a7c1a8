/*
 * Manages a daily scheduled shutdown of the computer through the Windows Task Scheduler, with the
 * value being a time of day edited in a time picker. LoadValue reads the time back from an
 * existing task that belongs to the current user. ValidateValue deletes earlier tasks and, when a
 * time is set, registers a new one named from Common.C_PREFIX_TASK_WOL and the user's SID.
 * ApplyValue only deletes. Each method creates and disposes its own TaskService, so nothing is
 * shared between calls, and an empty CurrentValue means no shutdown is scheduled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using System.Security.Principal;
using System.Linq;
using System.Resources;
using System.Reflection;

namespace branolix.RenmeRen.Lockdown.Tweaks
{
    /// <summary>
    /// Tweak whose value is a time-of-day string; empty means no scheduled shutdown and is the
    /// default.
    /// </summary>
    public class TweakShutdownTask : Tweak
    {
        /// <summary>
        /// Looked up and deleted, but never used for registration; new tasks get the prefixed
        /// per-user name.
        /// </summary>
        const string strTaskName = "MBFFLT_Shutdown";
        /// <summary>
        /// Starts empty, and therefore default, in the startup/shutdown menu with a custom editor
        /// template.
        /// </summary>
        public TweakShutdownTask()
            : base()
        {
            DefaultValue = string.Empty;
            Type = TweakType.Custom;
            Menu = TweakMenu.StartupShutdown;
            CurrentValue = string.Empty;
        }

        public override DataTemplate CreateTemplate()
        {
            // FindResource throws if the key is missing from application resources; the as-cast
            // gives null for a non-DataTemplate resource.
            return Application.Current.FindResource("TimePickerTemplate") as DataTemplate;
        }

        public override void ResetValue()
        {
            #region Code

            // Only an exact empty string counts as default; a non-string value becomes null and
            // makes IsDefault false.
            IsDefault = CurrentValue as string == string.Empty;

            #endregion
        }

        /// <summary>
        /// Reads like the restart tweak, with one more condition: the task's principal must be this
        /// user's account name, so a task registered for another user reads as empty.
        /// </summary>
        public override void LoadValue(string strSidCurrentUser)
        {
            #region Code

            TaskService tsLocalTaskScheduler = null;
            Microsoft.Win32.TaskScheduler.Task tskCurrentTask = null;
            IdentityReference sidTaskPrincipal = null;
            Microsoft.Win32.TaskScheduler.Trigger trTaskTrigger = null;

            try
            {
                #region SchedulerObjects

                tsLocalTaskScheduler = new TaskService();

                #endregion

                #region GetTask

                tskCurrentTask = tsLocalTaskScheduler.FindTask(strTaskName);

                if (tskCurrentTask == null)     //überprüfe auf benutzerbezogenen task
                    #pragma warning disable 162
                    tskCurrentTask = tsLocalTaskScheduler.FindTask(Common.C_PREFIX_TASK_WOL + strSidCurrentUser);
                    #pragma warning restore 162

                #endregion

                #region Value

                if (tskCurrentTask != null)
                {
                    // The translation runs inside the try, so a malformed or unmappable SID ends
                    // in the catch block with an empty, default value.
                    sidTaskPrincipal = (new SecurityIdentifier(strSidCurrentUser)).Translate(typeof(NTAccount));
                    if (tskCurrentTask.Enabled &&
                        tskCurrentTask.Definition.Principal.UserId == sidTaskPrincipal.Value)
                    {
                        #region GetTriggers

                        trTaskTrigger = tskCurrentTask.Definition.Triggers.FirstOrDefault();    //kopie vom einzigen, laut erstellskript kann nur einer vorhanden sein

                        #endregion

                        if (trTaskTrigger != null)
                        {
                            // A trigger starting at 07:15 gives "07:15:00", which TimeSpan.Parse
                            // in ValidateValue accepts.
                            CurrentValue = trTaskTrigger.StartBoundary.TimeOfDay.ToString();   //die zeit im trigger

                            ResetValue();
                        }
                        else
                        {
                            CurrentValue = string.Empty;  //tweak nicht gesetzt

                            ResetValue();
                        }
                    }
                    else
                    {
                        CurrentValue = string.Empty;  //tweak nicht gesetzt

                        ResetValue();
                    }
                }
                else
                {
                    CurrentValue = string.Empty;  //tweak nicht gesetzt

                    ResetValue();
                }

                #endregion
            }
            #region Exceptions
            catch
            {
                // Failures read as "not set" instead of reaching the caller.
                CurrentValue = string.Empty;
                IsDefault = true;
            }
            finally
            {
                if ((object)tsLocalTaskScheduler != null)
                    tsLocalTaskScheduler.Dispose();                                                 //cleanup scheduling objects
            }
            #endregion


            #endregion
        }

        /// <summary>
        /// Deletes both possible earlier tasks first, so an empty value removes the shutdown and a
        /// non-empty one replaces it with a single task. Nothing is caught; exceptions reach the
        /// caller after the TaskService is disposed.
        /// </summary>
        public override void ValidateValue(string strSidCurrentUser)
        {
            #region Code

            TaskService tsLocalTaskScheduler = null;
            Microsoft.Win32.TaskScheduler.Task tskCurrentTask = null;
            ResourceManager resMessageManager = null;
            TaskDefinition tdTaskDefinition = null;
            DateTime tdToday;                           //um das datumsteil von "heute" zu bekommen
            System.TimeSpan tmWakeUpTime;               //um das zeitteil vom vom wakeup zu bekommen
            DateTime tdWakeUp;                          //heute mit der passenden zeit
            IdentityReference sidTaskPrincipal = null;
            DailyTrigger trShutdown = null;             //shutdown creiren

            try
            {
                #region SchedulerObjects

                tsLocalTaskScheduler = new TaskService();

                #endregion

                #region DeleteOld

                #region GetTask

                tskCurrentTask = tsLocalTaskScheduler.FindTask(strTaskName);

                if (tskCurrentTask != null)     //lösche alten MBFFLT_Shutdown
                #pragma warning disable 162
                    tsLocalTaskScheduler.RootFolder.DeleteTask(strTaskName);
                #pragma warning restore 162

                // This is the same prefixed name that is registered below, so repeated calls
                // replace the task instead of duplicating it.
                tskCurrentTask = tsLocalTaskScheduler.FindTask(Common.C_PREFIX_TASK_WOL + strSidCurrentUser);

                if (tskCurrentTask != null)     //lösche alten MBFFLT_WoL_Schedule_<user-sid>
                    tsLocalTaskScheduler.RootFolder.DeleteTask(Common.C_PREFIX_TASK_WOL + strSidCurrentUser);

                #endregion

                #endregion

                #region ProceedValue

                // A null, non-string or empty ConvertedValue skips creation and leaves no task.
                if (!String.IsNullOrEmpty(ConvertedValue as string))
                {
                    #region Thingys

                    resMessageManager = new ResourceManager("branolix.RenmeRen.Lockdown.Settings.MessageResource", GetType().Assembly);

                    tdTaskDefinition = tsLocalTaskScheduler.NewTask();                          //creiert einen neue task
                    // Resource key built from the class name, followed by two line breaks and a
                    // fixed note.
                    tdTaskDefinition.RegistrationInfo.Description = resMessageManager.GetString(String.Format(Common.C_MSG_RESOURCE_DESCRIPTION_TWEAK, GetType().Name)) + Environment.NewLine + Environment.NewLine +
                                                                    Properties.Resources.strCreatedByRenmeRenLockdownTool;             //Beschreibung etwas genauer

                    tdToday = DateTime.Now;                                                     //wie gesagt, um datum zu holen
                    // Unreadable text throws FormatException out of this method; "07:15" gives 7 h
                    // 15 min.
                    tmWakeUpTime = TimeSpan.Parse(ConvertedValue as string);                    //um zeit zu holen
                    // Seconds are forced to zero and any day part is ignored: "07:15:30" starts
                    // today at 07:15:00.
                    tdWakeUp = new DateTime(tdToday.Year,
                                            tdToday.Month,
                                            tdToday.Day,
                                            tmWakeUpTime.Hours,
                                            tmWakeUpTime.Minutes,
                                            0);                                                 //neue start time

                    #endregion

                    #region CreateTask

                    // Fires once a day at StartBoundary's time of day.
                    trShutdown = new DailyTrigger((short)1);                                                                //neuer trigger mit den passenden settings
                    trShutdown.DaysInterval = (short)1;                                                                     //taeglich
                    trShutdown.StartBoundary = tdWakeUp;                                                                    //zur angegebenen zeit
                    tdTaskDefinition.Triggers.Add(trShutdown);                                                              //fügt den trigger in den task

                    // The /s switch shuts down instead of restarting; /t 30 and /d p:0:0 give the
                    // same 30-second delay and planned reason code as the restart tweak.
                    tdTaskDefinition.Actions.Add(new ExecAction("shutdown.exe", "/s /t 30 /d p:0:0", null));                //definiert die aktion, nämlich der shutdown mit Grund: Anderes, Frist, egal

                    // No idle, battery or wake settings are changed here, so the task definition's
                    // defaults apply, unlike in the restart tweak.
                    tdTaskDefinition.Principal.LogonType = TaskLogonType.InteractiveToken;                                  //wird bei Anmeldung des Benutzers gestartet
                    sidTaskPrincipal = (new SecurityIdentifier(strSidCurrentUser)).Translate(typeof(NTAccount));            //benutzername fürs herausfinden übersetzen
                    tdTaskDefinition.Principal.UserId = sidTaskPrincipal.Value;                                             //user übertragen
                    // LoadValue finds this task only through its fallback lookup, since it is not
                    // registered under strTaskName.
                    tsLocalTaskScheduler.RootFolder.RegisterTaskDefinition(Common.C_PREFIX_TASK_WOL + strSidCurrentUser, tdTaskDefinition);    //aufs ganze rauf mit den radau

                    #endregion

                }

                #endregion
            }
            #region Exceptions
            finally
            {
                if ((object)tsLocalTaskScheduler != null)
                    tsLocalTaskScheduler.Dispose();                                                 //cleanup scheduling objects
            }

            #endregion

            #endregion
        }

        /// <summary>
        /// Removes the fixed-name and per-user tasks and creates nothing; errors propagate and the
        /// scheduler is still disposed.
        /// </summary>
        public override void ApplyValue(string strSidCurrentUser)
        {
            #region ResetFeature

            TaskService tsLocalTaskScheduler = null;                                                            //sperrung rücksetzen
            Microsoft.Win32.TaskScheduler.Task tskCurrentTask;

            try
            {
                #region SchedulerObjects

                tsLocalTaskScheduler = new TaskService();

                #endregion

                #region DeleteOld

                #region GetTask

                tskCurrentTask = tsLocalTaskScheduler.FindTask(strTaskName);    //lösche alten MBFFLT_Shutdown

                if (tskCurrentTask != null)
                #pragma warning disable 162
                    tsLocalTaskScheduler.RootFolder.DeleteTask(strTaskName);
                #pragma warning restore 162

                tskCurrentTask = tsLocalTaskScheduler.FindTask(Common.C_PREFIX_TASK_WOL + strSidCurrentUser);   //lösche alten MBFFLT_WoL_Schedule_<user-sid>

                if (tskCurrentTask != null)
                    tsLocalTaskScheduler.RootFolder.DeleteTask(Common.C_PREFIX_TASK_WOL + strSidCurrentUser);

                #endregion

                #endregion
            }
            #region Exceptions
            finally
            {
                if ((object)tsLocalTaskScheduler != null)
                    tsLocalTaskScheduler.Dispose();                                                 //cleanup scheduling objects
            }
            #endregion

            #endregion
        }
    }
}
