/*
 * Controls whether a program starts at logon for one user, through an eventmanager value in the
 * Run key of that user's hive under HKEY_USERS. An empty string means no entry and is the default
 * state. LoadValue reads the entry into CurrentValue, ValidateValue writes or deletes it according
 * to ConvertedValue, and ApplyValue deletes it. Both writing methods first remove two shortcut
 * files from the common Start menu.
 */
using System;
using System.Linq;
using System.Text;

using Microsoft.Win32;
using System.IO;
using System.Reflection;
using System.Resources;

namespace branolix.RenmeRen.Lockdown.Tweaks
{
	public class TweakAutoStart : Tweak
	{
		/// <summary>
		/// Wrapped in quotes so a path containing spaces under Program Files stays one command-line
		/// token.
		/// </summary>
		public static string StartupAgentPath = @"""" + Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), @"branolix\\Eventmanager\\Eventmanager.exe") + @"""";
		public static string StartupHelperPath = @"""" + Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), @"branolix\\LicenseManager\\LicenseManager.exe") + @"""";

		#region C:M:E:AutoStart
		public TweakAutoStart() : base()
		{
			DefaultValue = String.Empty;
			Type = TweakType.Custom;
			Menu = TweakMenu.StartupShutdown;
			CurrentValue = String.Empty;
		}
		#endregion

		#region C:M:P:CreateTemplate
		public override System.Windows.DataTemplate CreateTemplate()
		{
			System.Windows.DataTemplate d = null;
			d = System.Windows.Application.Current.FindResource("TweakAutoStartTemplate") as System.Windows.DataTemplate;
			return d;
		}
		#endregion

		#region C:M:E:CheckLinkAndDeleteBaseKey
		/// <summary>
		/// Deletes the Eventmanager and LicenseManager shortcuts from the all-users Start menu;
		/// File.Delete does nothing for a missing file, and other errors are ignored.
		/// </summary>
		private void CheckLinkAndDeleteBaseKey()
		{
			String QuicklaunchPath = null;
			String StartmenuPath = null;

			QuicklaunchPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), "branolix Eventmanager.lnk");
			StartmenuPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), "branolix LicenseManager.lnk");

			try
			{
				System.IO.File.Delete(QuicklaunchPath);
				System.IO.File.Delete(StartmenuPath);
			}
			catch{}
		}
		#endregion

		#region C:M:E:LoadValue
		public override void LoadValue(string master)
		{
			RegistryKey Config = null;
			RegistryKey Run = null;

			// OpenSubKey returns null when no hive is loaded for that SID; the resulting exception
			// in the inner try leads to the empty default, and Config?.Close tolerates the null.
			Config = Registry.Users.OpenSubKey(master);

			try
			{
				try
				{
					Run = Config.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);
					// A missing eventmanager value reads as null, which is replaced by an empty
					// string and counted as default.
					CurrentValue = Run.GetValue("eventmanager") as String;
					Run.Close();
					if (CurrentValue != null)
					{
						ResetValue();
					}
					else
					{
						CurrentValue = String.Empty;
						IsDefault = true;
					}
				}
				catch
				{
					CurrentValue = String.Empty;
					IsDefault = true;
				}
			}
			finally
			{
				Config?.Close();
			}

		}
		#endregion

		#region C:M:E:ValidateValue
		public override void ValidateValue(string master)
		{
			RegistryKey Config = null;
			RegistryKey Run = null;
			string[] Valuenames = null;
			ResourceManager ResourceManager = null;
			String Path = null;

			CheckLinkAndDeleteBaseKey();

			Config = Registry.Users.OpenSubKey(master);

			try
			{
				Run = Config.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.FullControl);

				// An empty value removes the entry, checking first because DeleteValue throws for
				// a missing name.
				if (String.IsNullOrEmpty(ConvertedValue as String))
				{
					Valuenames = Run.GetValueNames();
					if (Valuenames != null)
					{
						if (Valuenames.Contains<String>("eventmanager"))
						{
							Run.DeleteValue("eventmanager");
						}
					}
				}
				else
				{
					ResourceManager = new ResourceManager("branolix.RenmeRen.Lockdown.Tweaks.branolix", this.GetType().Assembly);
					// The localized NextBoot string means the Run entry is left exactly as it is.
					if (ConvertedValue as String == ResourceManager.GetString("NextBoot"))
					{
						Run.Close();
						return;
					}
					else
					{
						// The %ProgramFilesX86% placeholder is expanded, e.g.
						// %ProgramFilesX86%\app.exe becomes C:\Program Files (x86)\app.exe on a
						// typical 64-bit system.
						Path = (ConvertedValue as String).Replace("%ProgramFilesX86%", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86));
						Run.SetValue("eventmanager", Path, RegistryValueKind.String);
					}
				}
				Run.Close();
			}
			finally
			{
				Config.Close();
			}
		}
		#endregion

		#region C:M:E:ApplyValue
		/// <summary>
		/// Removes the Run entry regardless of the value, returning the user to the default state.
		/// </summary>
		public override void ApplyValue(String ntUserSid)
		{
			RegistryKey Config = null;
			RegistryKey Run = null;

			CheckLinkAndDeleteBaseKey();

			Config = Registry.Users.OpenSubKey(ntUserSid);

			try
			{
				Run = Config.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.FullControl);
				String[] valueNames = Run.GetValueNames();
				if (valueNames.Contains<String>("eventmanager"))
				{
					Run.DeleteValue("eventmanager");
				}
				Run.Close();
			}
			finally
			{
				Config.Close();
			}
		}
		#endregion

		#region C:M:E:ResetValue
		public override void ResetValue()
		{
			// Only an exact empty string counts as default; LoadValue turns a missing entry into
			// that string.
			IsDefault = ((CurrentValue as String) == String.Empty);
		}
		#endregion
	}
}
