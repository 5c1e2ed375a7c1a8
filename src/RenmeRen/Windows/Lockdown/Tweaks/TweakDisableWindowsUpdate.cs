/*
 * Maps the text output of an external command to one boolean setting, using the same program and
 * line markers as the search tweak but different arguments. LoadCurrentValue reads all redirected
 * output and picks the first line that, once lowered and trimmed, starts with a marker. It loads
 * as off only when that line lacks a second text. Apply launches one of two other invocations and
 * returns without waiting for them.
 */
using RenmeRen.Windows.Common.Helpers;
using Microsoft.Win32.TaskScheduler;
using System;
using System.Diagnostics;
using System.Linq;

namespace RenmeRen.Windows.Lockdown.Tweaks {
	[Data.Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableWindowsUpdate_Description")]
	[Data.Group("Continous Operation")]
	[Data.Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableWindowsUpdate_Name", true)]
	[Data.Index(100)]
	[Scope(TweakScope.LocalMachine)]
	[AdditionalInformation("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableWindowsUpdate_AdditionalInformation")]
	public class TweakDisableWindowsUpdate : Tweak {
		public TweakDisableWindowsUpdate() : base() {
		}

		public override void LoadCurrentValue() {
			string markerLine;
			// Output redirection requires UseShellExecute false, and the output is read fully
			// before the process is disposed.
			using (Process process = Process.Start(new ProcessStartInfo(StringLookup.GetString(-1748899685), StringLookup.GetString(-1748899821))
			{
				UseShellExecute = false,
				CreateNoWindow = true,
				RedirectStandardOutput = true
			}))
				markerLine = process.StandardOutput.ReadToEnd().Split(new string[] { StringLookup.GetString(-1748899615), StringLookup.GetString(-1748899592), StringLookup.GetString(-1748916109) }, StringSplitOptions.None)
				.Where(l => l.ToLower().Trim().StartsWith(StringLookup.GetString(-1748899660)))
				.FirstOrDefault<string>();
			if (markerLine != null) {
				// The test runs on the lowered line, so the second text must be lowercase to ever
				// match.
				if (!markerLine.ToLower().Contains(StringLookup.GetString(-1748899600))) {
					Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
					Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(false);
				}
				else {
					Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
					Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
				}
			}
			else {
				Settings.UserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
				Settings.InitialUserSettings[StringLookup.GetString(-1748922000)].SetValue(true);
			}
		}

		public override void Apply() {
			if (Settings.UserSettings[StringLookup.GetString(-1748922000)].GetValue<bool>(false)) {
				// The started process is disposed without being awaited, so Apply does not report
				// whether the command succeeded.
				Process.Start(new ProcessStartInfo(StringLookup.GetString(-1748899685), StringLookup.GetString(-1748899743))
				{
					UseShellExecute = false,
					CreateNoWindow = true
				}).Dispose();
				return;
			}
			Process.Start(new ProcessStartInfo(StringLookup.GetString(-1748899685), StringLookup.GetString(-1748899749))
			{
				UseShellExecute = false,
				CreateNoWindow = true
			}).Dispose();
		}
	}
}
