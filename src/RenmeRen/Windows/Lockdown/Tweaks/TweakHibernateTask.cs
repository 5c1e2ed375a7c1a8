/*
 * Mirrors a scheduled Task Scheduler task into three settings: on or off, a day choice and a time
 * of day. LoadCurrentValue looks for the task first under a fixed name, then under a prefix joined
 * with the app identity ID. It counts the task only if it is enabled, belongs to that identity and
 * has a weekly first trigger; otherwise it loads defaults. Apply always deletes both names first,
 * then, when on, registers a new weekly task under the prefixed name. Each method disposes its
 * TaskService in a finally block.
 */
using RenmeRen.Windows.Common.Helpers;
using Microsoft.Win32.TaskScheduler;
using System;
using System.Linq;

namespace RenmeRen.Windows.Lockdown.Tweaks {
	[Scope(TweakScope.User)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strHibernateTask_Description")]
	[Data.Group("Startup Shutdown")]
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strHibernateTask_Name", true)]
	[Data.Index(170)]
	[AdditionalInformation("RenmeRen.Windows.Lockdown.Resources.Tweaks.strHibernateTask_AdditionalInformation")]
	public class TweakHibernateTask : Tweak {
		private const string TWEAKHIBERNATETASK_NAME = "MBFFLT_Hibernate";

		public TweakHibernateTask() : base() {
		}

		public override void LoadCurrentValue() {
			// Disposed in the finally block, so the connection is released on the early return and
			// on exceptions.
			Microsoft.Win32.TaskScheduler.TaskService taskService = new Microsoft.Win32.TaskScheduler.TaskService();
			try {
				// The second argument searches all folders, not only the root.
				Microsoft.Win32.TaskScheduler.Task task = taskService.FindTask(StringLookup.GetString(-1748899304), true);
				if (task == null) {
					task = taskService.FindTask((StringLookup.GetString(-1748899231) + MainDialogController.MainWindow.AppIdentity.ID), true);
				}
				// A task that is disabled, or whose principal is another user, is treated as
				// absent and falls through to the defaults.
				if ((task != null) && task.Enabled && ShellHelper.PathsMatch(task.Definition.Principal.UserId, MainDialogController.MainWindow.AppIdentity.ID)) {
					// Only the first trigger is inspected. A task whose first trigger is not
					// weekly loads as off even if a later trigger is weekly.
					Microsoft.Win32.TaskScheduler.WeeklyTrigger weeklyTrigger = task.Definition.Triggers.FirstOrDefault<Microsoft.Win32.TaskScheduler.Trigger>() as Microsoft.Win32.TaskScheduler.WeeklyTrigger;
					if (weeklyTrigger != null) {
						Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
						Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
						// The default choice corresponds to the Monday to Friday mask that Apply
						// writes. The other choice is taken only when all seven day bits are set,
						// so a Monday to Friday task keeps the default.
						string daysOfWeekSetting = StringLookup.GetString(-1748899255);
						if ((weeklyTrigger.DaysOfWeek & Microsoft.Win32.TaskScheduler.DaysOfTheWeek.AllDays) == Microsoft.Win32.TaskScheduler.DaysOfTheWeek.AllDays) {
							daysOfWeekSetting = StringLookup.GetString(-1748899258);
						}
						Settings.UserSettings[StringLookup.GetString(-1748899245)].SetValue(daysOfWeekSetting);
						Settings.InitialUserSettings[StringLookup.GetString(-1748899245)].SetValue(daysOfWeekSetting);
						// Only the time of day is kept. The date part of StartBoundary is dropped.
						Settings.UserSettings[StringLookup.GetString(-1748898392)].SetValue(weeklyTrigger.StartBoundary.TimeOfDay);
						Settings.InitialUserSettings[StringLookup.GetString(-1748898392)].SetValue(weeklyTrigger.StartBoundary.TimeOfDay);
						// Returning here still runs the finally block that disposes the service.
						return;
					}
				}
			}
			finally {
				taskService.Dispose();
			}
			// Defaults when no usable task exists: off, the default day choice, and 16:00.
			Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
			Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
			Settings.UserSettings[StringLookup.GetString(-1748899245)].SetValue(StringLookup.GetString(-1748899255));
			Settings.InitialUserSettings[StringLookup.GetString(-1748899245)].SetValue(StringLookup.GetString(-1748899255));
			Settings.UserSettings[StringLookup.GetString(-1748898392)].SetValue(TimeSpan.FromHours(16));
			Settings.InitialUserSettings[StringLookup.GetString(-1748898392)].SetValue(TimeSpan.FromHours(16));
		}

		public override void Apply() {
			Microsoft.Win32.TaskScheduler.TaskService taskService = new Microsoft.Win32.TaskScheduler.TaskService();
			try {
				// Both names are removed unconditionally, so turning off leaves no task and
				// turning on replaces the task instead of adding a second one.
				if (taskService.FindTask(StringLookup.GetString(-1748899304), true) != null) {
					taskService.RootFolder.DeleteTask(StringLookup.GetString(-1748899304), true);
				}
				if (taskService.FindTask((StringLookup.GetString(-1748899231) + MainDialogController.MainWindow.AppIdentity.ID), true) != null) {
					taskService.RootFolder.DeleteTask((StringLookup.GetString(-1748899231) + MainDialogController.MainWindow.AppIdentity.ID), true);
				}
				if (Settings.UserSettings[StringLookup.GetString(-1748922000)].GetValue<bool>(false)) {
					Microsoft.Win32.TaskScheduler.TaskDefinition taskDefinition = taskService.NewTask();
					taskDefinition.RegistrationInfo.Description = App.Launcher.LocalizedStrings2.GetProductName() + StringLookup.GetString(-1748922345) + App.Launcher.LocalizedStrings2.GetHibernateTaskDescription();
					Microsoft.Win32.TaskScheduler.WeeklyTrigger weeklyTrigger = new Microsoft.Win32.TaskScheduler.WeeklyTrigger();
					DateTime now = DateTime.Now;
					// A missing time falls back to TimeSpan.Zero, which schedules the task at
					// midnight.
					TimeSpan time = Settings.UserSettings[StringLookup.GetString(-1748898392)].GetValue<TimeSpan>(TimeSpan.Zero);
					// The start uses today's date. Seconds and any whole days in the TimeSpan are
					// dropped, so 16:30:45 becomes 16:30:00 today.
					weeklyTrigger.StartBoundary = new DateTime(now.Year, now.Month, now.Day, time.Hours, time.Minutes, 0);
					// Sunday remains only if the day setting comes back null.
					weeklyTrigger.DaysOfWeek = Microsoft.Win32.TaskScheduler.DaysOfTheWeek.Sunday;
					weeklyTrigger.WeeksInterval = 1;
					RenmeRen.Settings.EnumValue daysOfWeek = Settings.UserSettings[StringLookup.GetString(-1748899245)].GetValue<RenmeRen.Settings.EnumValue>(StringLookup.GetString(-1748899255));
					if (daysOfWeek != null) {
						// The default choice gives Monday to Friday. Any other value gives all
						// seven days.
						if (daysOfWeek.Value == StringLookup.GetString(-1748899255)) {
							weeklyTrigger.DaysOfWeek = Microsoft.Win32.TaskScheduler.DaysOfTheWeek.Monday | Microsoft.Win32.TaskScheduler.DaysOfTheWeek.Tuesday | Microsoft.Win32.TaskScheduler.DaysOfTheWeek.Wednesday | Microsoft.Win32.TaskScheduler.DaysOfTheWeek.Thursday | Microsoft.Win32.TaskScheduler.DaysOfTheWeek.Friday;
						}
						else {
							weeklyTrigger.DaysOfWeek = Microsoft.Win32.TaskScheduler.DaysOfTheWeek.AllDays;
						}
					}
					taskDefinition.Triggers.Add<Microsoft.Win32.TaskScheduler.WeeklyTrigger>(weeklyTrigger);
					taskDefinition.Actions.Add<Microsoft.Win32.TaskScheduler.ExecAction>(new Microsoft.Win32.TaskScheduler.ExecAction(StringLookup.GetString(-1748898395), StringLookup.GetString(-1748898378), null));
					// InteractiveToken runs the task only while that user is logged on
					// interactively.
					taskDefinition.Principal.LogonType = Microsoft.Win32.TaskScheduler.TaskLogonType.InteractiveToken;
					taskDefinition.Principal.UserId = MainDialogController.MainWindow.AppIdentity.ID;
					// Registered under the prefixed name, which LoadCurrentValue searches second,
					// so the next load finds this task.
					taskService.RootFolder.RegisterTaskDefinition((StringLookup.GetString(-1748899231) + MainDialogController.MainWindow.AppIdentity.ID), taskDefinition);
				}
			}
			finally {
				taskService.Dispose();
			}
		}
	}

}
