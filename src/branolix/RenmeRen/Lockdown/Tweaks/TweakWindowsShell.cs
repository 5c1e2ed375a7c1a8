/*
 * Sets the program Windows starts as the shell for every user, via the Shell value in the
 * machine-wide Winlogon key, with explorer.exe as the default. LoadValue reads that value into
 * CurrentValue. ValidateValue writes the chosen command after expanding %ProgramFilesX86%, unless
 * the command equals the localized NextBoot string. ApplyValue writes explorer.exe back.
 */
using System;
using System.Text;

using Microsoft.Win32;
using System.IO;
using System.Resources;

namespace branolix.RenmeRen.Lockdown.Tweaks
{
	public class TweakWindowsShell : Tweak
	{
		public TweakWindowsShell() : base()
		{
			DefaultValue = "explorer.exe";
			Type = TweakType.Custom;
			Menu = TweakMenu.StartupShutdown;
			CurrentValue = "explorer.exe";
			IsUserSpecific = false;
		}

		/// <summary>
		/// Quoted full paths, built the same way as the ones in TweakAutoStart.
		/// </summary>
		public static string ShellAgentPath = @"""" + Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), @"branolix\\Eventmanager\\Eventmanager.exe") + @"""";
		public static string ShellHelperPath = @"""" + Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), @"branolix\\LicenseManager\\LicenseManager.exe") + @"""";

		#region C:M:E:ResetValue
		public override void ResetValue()
		{
			// Compared after ToLower, so Explorer.EXE also counts as default; LoadValue calls this
			// only when CurrentValue is non-null.
			IsDefault = (CurrentValue as String).ToLower() == "explorer.exe";
		}
		#endregion

		#region C:M:P:CreateTemplate
		public override System.Windows.DataTemplate CreateTemplate()
		{
			System.Windows.DataTemplate d = null;
			d = System.Windows.Application.Current.FindResource("TweakWindowsShellTemplate") as System.Windows.DataTemplate;
			return d;
		}
		#endregion
		
		#region C:M:E:LoadValue
		public override void LoadValue(String master)
		{
			RegistryKey HKLM = null;

			try
			{
				HKLM = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\Winlogon", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);
				// A missing Shell value or any read error falls back to explorer.exe, marked as
				// default.
				CurrentValue = (String)HKLM.GetValue("Shell");
				HKLM.Close();
				if (CurrentValue != null)
				{
					ResetValue();
				}
				else
				{
					CurrentValue = "explorer.exe";
					IsDefault = true;
				}
			}
			catch
			{
				CurrentValue = "explorer.exe";
				IsDefault = true;
			}
		}
		#endregion

		#region C:M:E:ValidateValue
		public override void ValidateValue(string master)
		{
			RegistryKey HKLM = null;
			ResourceManager ResourceManager = null;
			String Path = null;

			// Opened with only SetValue rights, which is enough for the single write below.
			HKLM = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\Winlogon", RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.SetValue);

			ResourceManager = new ResourceManager("branolix.RenmeRen.Lockdown.Tweaks.branolix", this.GetType().Assembly);
			// NextBoot leaves the current Shell value untouched.
			if ((ConvertedValue as String) == ResourceManager.GetString("NextBoot"))
			{
				HKLM.Close();
				return;
			}
			else
			{
				Path = (ConvertedValue as String).Replace("%ProgramFilesX86%", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86));
				HKLM.SetValue("Shell", Path, RegistryValueKind.String);
				HKLM.Close();
			}
		}
		#endregion

		#region C:M:E:ApplyValue
		public override void ApplyValue(String sid)
		{
			RegistryKey HKLM = null;

			HKLM = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\Winlogon", RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.SetValue);
			// Restores the standard shell regardless of the tweak's value.
			HKLM.SetValue("Shell", "explorer.exe", RegistryValueKind.String);
			HKLM.Close();
		}
		#endregion
	}
}
