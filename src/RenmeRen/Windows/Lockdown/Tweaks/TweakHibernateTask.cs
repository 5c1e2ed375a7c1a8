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
		// Fields
		private const string TWEAKHIBERNATETASK_NAME = "MBFFLT_Hibernate";

		// Methods
		public TweakHibernateTask() : base() {
			return;
		}

		/// <summary>
		/// Looks up the fixed name first, then the name with the identity suffix. The tweak reads
		/// as on only if the task exists, is enabled, its principal matches the identity name, and
		/// its first trigger is weekly. Anything else falls through to the defaults after the
		/// service is disposed.
		/// </summary>
		public override void LoadCurrentValue() {
			Microsoft.Win32.TaskScheduler.TaskService service1 = new Microsoft.Win32.TaskScheduler.TaskService();
			try {
				Microsoft.Win32.TaskScheduler.Task task1 = service1.FindTask(StringLookup.GetString(-1748899304), true);
				if (task1 == null) {
					task1 = service1.FindTask((StringLookup.GetString(-1748899231) + MainDialogController.MainWindow.AppIdentity.ID), true);
				}
				if ((task1 != null) && task1.Enabled && ShellHelper.PathsMatch(task1.Definition.Principal.UserId, MainDialogController.MainWindow.AppIdentity.ID)) {
					Microsoft.Win32.TaskScheduler.WeeklyTrigger trigger1 = task1.Definition.Triggers.FirstOrDefault<Microsoft.Win32.TaskScheduler.Trigger>() as Microsoft.Win32.TaskScheduler.WeeklyTrigger;
					if (trigger1 != null) {
						Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
						Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
						string text1 = StringLookup.GetString(-1748899255);
						// Only a trigger covering all seven days maps to the every-day choice. Any
						// subset, such as Monday to Friday or Sunday alone, reads as the default
						// choice.
						if ((trigger1.DaysOfWeek & Microsoft.Win32.TaskScheduler.DaysOfTheWeek.AllDays) == Microsoft.Win32.TaskScheduler.DaysOfTheWeek.AllDays) {
							text1 = StringLookup.GetString(-1748899258);
						}
						Settings.UserSettings[StringLookup.GetString(-1748899245)].SetValue(text1);
						Settings.InitialUserSettings[StringLookup.GetString(-1748899245)].SetValue(text1);
						// Keeps only the time of day, and drops the date of the start boundary.
						Settings.UserSettings[StringLookup.GetString(-1748898392)].SetValue(trigger1.StartBoundary.TimeOfDay);
						Settings.InitialUserSettings[StringLookup.GetString(-1748898392)].SetValue(trigger1.StartBoundary.TimeOfDay);
						return;
					}
				}
			}
			finally {
				service1.Dispose();
			}
			// Defaults are off, the default day choice, and 16:00.
			Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
			Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
			Settings.UserSettings[StringLookup.GetString(-1748899245)].SetValue(StringLookup.GetString(-1748899255));
			Settings.InitialUserSettings[StringLookup.GetString(-1748899245)].SetValue(StringLookup.GetString(-1748899255));
			Settings.UserSettings[StringLookup.GetString(-1748898392)].SetValue(TimeSpan.FromHours(16));
			Settings.InitialUserSettings[StringLookup.GetString(-1748898392)].SetValue(TimeSpan.FromHours(16));
		}

		public override void Apply() {
			Microsoft.Win32.TaskScheduler.TaskService service1 = new Microsoft.Win32.TaskScheduler.TaskService();
			try {
				// Both task names are removed before anything else. With off, no task is left.
				// With on, only the identity-suffixed task exists afterwards.
				if (service1.FindTask(StringLookup.GetString(-1748899304), true) != null) {
					service1.RootFolder.DeleteTask(StringLookup.GetString(-1748899304), true);
				}
				if (service1.FindTask((StringLookup.GetString(-1748899231) + MainDialogController.MainWindow.AppIdentity.ID), true) != null) {
					service1.RootFolder.DeleteTask((StringLookup.GetString(-1748899231) + MainDialogController.MainWindow.AppIdentity.ID), true);
				}
				if (Settings.UserSettings[StringLookup.GetString(-1748922000)].GetValue<bool>(false)) {
					Microsoft.Win32.TaskScheduler.TaskDefinition definition1 = service1.NewTask();
					definition1.RegistrationInfo.Description = App.Launcher.LocalizedStrings2.GetProductName() + StringLookup.GetString(-1748922345) + App.Launcher.LocalizedStrings2.GetHibernateTaskDescription();
					Microsoft.Win32.TaskScheduler.WeeklyTrigger trigger1 = new Microsoft.Win32.TaskScheduler.WeeklyTrigger();
					// The start boundary is today's date at the chosen hour and minute, with
					// seconds zeroed and any whole days of the TimeSpan ignored. For example,
					// 16:30:45 gives today at 16:30. A missing setting gives TimeSpan.Zero, which
					// is midnight.
					DateTime now1 = DateTime.Now;
					TimeSpan time1 = Settings.UserSettings[StringLookup.GetString(-1748898392)].GetValue<TimeSpan>(TimeSpan.Zero);
					trigger1.StartBoundary = new DateTime(now1.Year, now1.Month, now1.Day, time1.Hours, time1.Minutes, 0);
					// Sunday only stays if the choice reads null. Otherwise it is overwritten
					// below.
					trigger1.DaysOfWeek = Microsoft.Win32.TaskScheduler.DaysOfTheWeek.Sunday;
					trigger1.WeeksInterval = 1;
					RenmeRen.Settings.EnumValue value1 = Settings.UserSettings[StringLookup.GetString(-1748899245)].GetValue<RenmeRen.Settings.EnumValue>(StringLookup.GetString(-1748899255));
					if (value1 != null) {
						// The default choice becomes Monday to Friday, and any other value becomes
						// every day. These match what LoadCurrentValue maps back.
						if (value1.Value == StringLookup.GetString(-1748899255)) {
							trigger1.DaysOfWeek = Microsoft.Win32.TaskScheduler.DaysOfTheWeek.Monday | Microsoft.Win32.TaskScheduler.DaysOfTheWeek.Tuesday | Microsoft.Win32.TaskScheduler.DaysOfTheWeek.Wednesday | Microsoft.Win32.TaskScheduler.DaysOfTheWeek.Thursday | Microsoft.Win32.TaskScheduler.DaysOfTheWeek.Friday;
						}
						else {
							trigger1.DaysOfWeek = Microsoft.Win32.TaskScheduler.DaysOfTheWeek.AllDays;
						}
					}
					definition1.Triggers.Add<Microsoft.Win32.TaskScheduler.WeeklyTrigger>(trigger1);
					definition1.Actions.Add<Microsoft.Win32.TaskScheduler.ExecAction>(new Microsoft.Win32.TaskScheduler.ExecAction(StringLookup.GetString(-1748898395), StringLookup.GetString(-1748898378), null));
					// With InteractiveToken the task runs only while that user is logged on.
					definition1.Principal.LogonType = Microsoft.Win32.TaskScheduler.TaskLogonType.InteractiveToken;
					definition1.Principal.UserId = MainDialogController.MainWindow.AppIdentity.ID;
					// Registered under the prefix plus identity ID, the same name LoadCurrentValue
					// checks second and that is deleted above.
					service1.RootFolder.RegisterTaskDefinition((StringLookup.GetString(-1748899231) + MainDialogController.MainWindow.AppIdentity.ID), definition1);
				}
			}
			finally {
				service1.Dispose();
			}
		}
	}

}
