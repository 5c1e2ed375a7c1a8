/*
 * Derives the setting from the text output of an external command. LoadCurrentValue starts the
 * command with redirected output, splits the output into lines and takes the first line whose
 * lowered, trimmed text starts with a marker. If that line contains a second text, or no such line
 * exists, the setting loads as on. Apply starts one of two other invocations of the same program
 * and does not wait for either to finish.
 */
using RenmeRen.Windows.Common.Helpers;
using Microsoft.Win32.TaskScheduler;
using System;
using System.Diagnostics;
using System.Linq;

namespace RenmeRen.Windows.Lockdown.Tweaks {
	[Data.Group("Continous Operation")]
	[Scope(TweakScope.LocalMachine)]
	[Data.Index(250)]
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableWindowsSearch_Description")]
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableWindowsSearch_Name", true)]
	public class TweakDisableWindowsSearch : Tweak {
		public TweakDisableWindowsSearch() : base() {
		}

		public override void LoadCurrentValue() {
			string markerLine;
			// UseShellExecute must be false for RedirectStandardOutput to work. ReadToEnd blocks
			// until the output stream closes, before the using block disposes the process.
			using (Process process = Process.Start(new ProcessStartInfo(StringLookup.GetString(-1748899685), StringLookup.GetString(-1748899694))
			{
				UseShellExecute = false,
				CreateNoWindow = true,
				RedirectStandardOutput = true
			}))
				markerLine = process.StandardOutput.ReadToEnd().Split(new string[] { StringLookup.GetString(-1748899615), StringLookup.GetString(-1748899592), StringLookup.GetString(-1748916109) }, StringSplitOptions.None)
				.Where(l => l.ToLower().Trim().StartsWith(StringLookup.GetString(-1748899660)))
				.FirstOrDefault<string>();
			// When no line matches, control skips both branches and the setting loads as on.
			if (markerLine != null) {
				// A marker line that lacks the second text, compared after lowering, is the only
				// case that loads as off.
				if (!markerLine.ToLower().Contains(StringLookup.GetString(-1748899600))) {
					Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
					Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
					return;
				}
				Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
				Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
				return;
			}
			Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
			Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
		}

		public override void Apply() {
			if (Settings.UserSettings[StringLookup.GetString(-1748922000)].GetValue<bool>(false)) {
				// Dispose releases only the Process object, so the command may still be running
				// when Apply returns.
				Process.Start(new ProcessStartInfo(StringLookup.GetString(-1748899685), StringLookup.GetString(-1748899647))
				{
					UseShellExecute = false,
					CreateNoWindow = true
				}).Dispose();
				return;
			}
			Process.Start(new ProcessStartInfo(StringLookup.GetString(-1748899685), StringLookup.GetString(-1748899804))
			{
				UseShellExecute = false,
				CreateNoWindow = true
			}).Dispose();
		}
	}

}
