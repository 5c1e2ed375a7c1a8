/*
 * Manages a daily scheduled restart of the computer through the Windows Task Scheduler, with the
 * value being a time of day edited in a time picker. LoadValue reads the time back from an
 * existing task. ValidateValue deletes any earlier task and, when a time is set, registers a new
 * one under a name built from Common.C_PREFIX_TASK_SNMPSHUTDOWN and the user's SID. ApplyValue
 * only deletes those tasks. Each method opens its own TaskService and disposes it in a finally
 * block, so no scheduler state is kept between calls, and an empty CurrentValue means no restart
 * is scheduled.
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
    /// Tweak whose value is a time-of-day string; the empty string stands for "no scheduled
    /// restart" and is also the default.
    /// </summary>
    public class TweakRestartTask : Tweak
    {
        /// <summary>
        /// This fixed name is looked up and deleted alongside the per-user task, but no task is
        /// ever registered under it here; new tasks get the prefixed per-user name.
        /// </summary>
        const string strTaskName = "MBFFLT_Restart";

        /// <summary>
        /// Starts empty, and therefore default, under TweakMenu.StartupShutdown with a custom
        /// editor template.
        /// </summary>
        public TweakRestartTask()
            : base()
        {
            DefaultValue = string.Empty;
            Type = TweakType.Custom;
            Menu = TweakMenu.StartupShutdown;
            CurrentValue = string.Empty;
        }

        /// <summary>
        /// Looks the key up in application-wide resources; FindResource throws if the key is
        /// missing, and the as-cast gives null if the resource is not a DataTemplate.
        /// </summary>
        public override DataTemplate CreateTemplate()
        {
            return Application.Current.FindResource("TimePickerTemplate") as DataTemplate;
        }

        public override void ResetValue()
        {
            #region Code

            // A CurrentValue that is not a string becomes null through the as-cast, which is not
            // equal to the empty string, so IsDefault turns false; only an exact empty string
            // counts as default.
            IsDefault = CurrentValue as string == string.Empty;

            #endregion
        }
        /// <summary>
        /// The fixed-name task wins if present, otherwise the per-user task is used. Only an
        /// enabled task with at least one trigger yields a time; every other case, and any
        /// exception, leaves an empty, default value.
        /// </summary>
        public override void LoadValue(string strSidCurrentUser)
        {
            #region Code

            TaskService tsLocalTaskScheduler = null;
            Microsoft.Win32.TaskScheduler.Task tskCurrentTask = null;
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
                    tskCurrentTask = tsLocalTaskScheduler.FindTask(Common.C_PREFIX_TASK_SNMPSHUTDOWN + strSidCurrentUser);
#pragma warning restore 162

                #endregion

                #region Value

                if (tskCurrentTask != null)
                {
                    if (tskCurrentTask.Enabled)
                    {
                        #region GetTriggers

                        trTaskTrigger = tskCurrentTask.Definition.Triggers.FirstOrDefault();    //kopie vom einzigen, laut erstellskript kann nur einer vorhanden sein

                        #endregion

                        if (trTaskTrigger != null)
                        {
                            // TimeOfDay drops the date, so a trigger starting at 22:30 on any day
                            // gives "22:30:00", a form TimeSpan.Parse in ValidateValue reads back.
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
                // Any scheduler or access failure is reported as "not set" instead of reaching the
                // caller.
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
        /// Writes to the scheduler. Both possible earlier tasks are deleted first, so an empty
        /// value removes the restart and a non-empty value replaces it with one new task.
        /// Exceptions are not caught and reach the caller, after the TaskService is disposed.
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
            DailyTrigger trRestart = null;              //restart creiren

            try
            {
                #region SchedulerObjects

                tsLocalTaskScheduler = new TaskService();

                #endregion

                #region DeleteOld

                #region GetTask

                tskCurrentTask = tsLocalTaskScheduler.FindTask(strTaskName);

                if (tskCurrentTask != null)     //loesche alten MBFFLT_Restart
#pragma warning disable 162
                    tsLocalTaskScheduler.RootFolder.DeleteTask(strTaskName);
#pragma warning restore 162

                // The per-user name is the prefix followed by the SID string, the same name
                // registered further down, so running this again replaces the task instead of
                // adding a second one.
                tskCurrentTask = tsLocalTaskScheduler.FindTask(Common.C_PREFIX_TASK_SNMPSHUTDOWN + strSidCurrentUser);

                if (tskCurrentTask != null)     //loesche alten MBFFLT_SNMPShutdown_Schedule_<user-sid>
                    tsLocalTaskScheduler.RootFolder.DeleteTask(Common.C_PREFIX_TASK_SNMPSHUTDOWN + strSidCurrentUser);

                #endregion

                #endregion

                #region ProceedValue

                // ConvertedValue comes from the base class; a null, non-string or empty value
                // skips creation, leaving no task at all.
                if (!String.IsNullOrEmpty(ConvertedValue as string))
                {
                    #region Thingys

                    resMessageManager = new ResourceManager("branolix.RenmeRen.Lockdown.Settings.MessageResource", GetType().Assembly);

                    tdTaskDefinition = tsLocalTaskScheduler.NewTask();                          //creiert einen neue task
                    // The resource key is formed from the class name, and two line breaks plus a
                    // fixed note from Properties.Resources are appended to the looked-up text.
                    tdTaskDefinition.RegistrationInfo.Description = resMessageManager.GetString(String.Format(Common.C_MSG_RESOURCE_DESCRIPTION_TWEAK, GetType().Name)) + Environment.NewLine + Environment.NewLine +
                                                                    Properties.Resources.strCreatedByRenmeRenLockdownTool;             //Beschreibung etwas genauer

                    tdToday = DateTime.Now;                                                     //wie gesagt, um datum zu holen
                    // TimeSpan.Parse throws FormatException on text it cannot read, and that
                    // exception leaves this method; "22:30:00" gives 22 h 30 min.
                    tmWakeUpTime = TimeSpan.Parse(ConvertedValue as string);                    //um zeit zu holen
                    // Only hours and minutes are kept and seconds are forced to zero, on today's
                    // date. "22:30:45" starts today at 22:30:00; a day part such as "1.06:00" is
                    // dropped, giving 06:00.
                    tdWakeUp = new DateTime(tdToday.Year,
                                            tdToday.Month,
                                            tdToday.Day,
                                            tmWakeUpTime.Hours,
                                            tmWakeUpTime.Minutes,
                                            0);                                                 //neue start time

                    #endregion

                    #region CreateTask

                    // DaysInterval is 1 both from the constructor argument and from the next line;
                    // with StartBoundary, this fires once a day at the chosen time.
                    trRestart = new DailyTrigger((short)1);                                                              //neuer trigger mit den passenden settings
                    trRestart.DaysInterval = (short)1;                                                                   //taeglich
                    trRestart.StartBoundary = tdWakeUp;                                                                    //zur angegebenen zeit
                    tdTaskDefinition.Triggers.Add(trRestart);                                                            //fügt den trigger in den task

                    // The /r switch restarts, /t 30 waits 30 seconds first, and /d p:0:0 records a
                    // planned reason with major and minor code 0.
                    tdTaskDefinition.Actions.Add(new ExecAction("shutdown.exe", "/t 30 /r /d p:0:0", null));                //definiert die aktion, nämlich der restart mit Grund: Anderes, Frist, egal

                    // InteractiveToken runs the task only in the session of the logged-on user
                    // named below, so no password is stored with the task.
                    tdTaskDefinition.Principal.LogonType = TaskLogonType.InteractiveToken;                                  //wird bei Anmeldung des Benutzers gestartet
                    // These four settings let the restart run when the PC is busy or on battery
                    // and wake the machine for it; the shutdown tweak leaves them at their
                    // defaults.
                    tdTaskDefinition.Settings.RunOnlyIfIdle = false;                                                        //auch wenn PC nicht idle
                    tdTaskDefinition.Settings.WakeToRun = true;                                                             //PC zum ausführen aufwecken
                    tdTaskDefinition.Settings.DisallowStartIfOnBatteries = false;                                           //auch im akkubetrieb starten
                    tdTaskDefinition.Settings.StopIfGoingOnBatteries = false;                                               //im akkubetrieb nicht abbrechen
                    sidTaskPrincipal = (new SecurityIdentifier(strSidCurrentUser)).Translate(typeof(NTAccount));            //benutzername fürs herausfinden übersetzen
                    tdTaskDefinition.Principal.UserId = sidTaskPrincipal.Value;                                             //user übertragen
                    // Registered under the per-user name and not under strTaskName, so LoadValue
                    // finds it through its fallback lookup.
                    tsLocalTaskScheduler.RootFolder.RegisterTaskDefinition(Common.C_PREFIX_TASK_SNMPSHUTDOWN + strSidCurrentUser, tdTaskDefinition);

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
        /// Deletes the fixed-name and per-user tasks and registers nothing. Errors propagate as in
        /// ValidateValue, while the scheduler is still disposed.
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

                tskCurrentTask = tsLocalTaskScheduler.FindTask(strTaskName);    //lösche alten MBFFLT_Restart

                if (tskCurrentTask != null)
                #pragma warning disable 162
                    tsLocalTaskScheduler.RootFolder.DeleteTask(strTaskName);
                #pragma warning restore 162

                tskCurrentTask = tsLocalTaskScheduler.FindTask(Common.C_PREFIX_TASK_SNMPSHUTDOWN + strSidCurrentUser);    //lösche alten MBFFLT_SNMPShutdown_Schedule_<user-sid>

                if (tskCurrentTask != null)
                    tsLocalTaskScheduler.RootFolder.DeleteTask(Common.C_PREFIX_TASK_SNMPSHUTDOWN + strSidCurrentUser);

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
