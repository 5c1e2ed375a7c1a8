/*
 * Configures Windows automatic logon through the AutoAdminLogon, DefaultUserName and
 * DefaultPassword values under the machine-wide Winlogon key. LoadValue reads those values into
 * one shared AutoLoginData, which also becomes CurrentValue. It then subscribes to that object's
 * PropertyChanged, so later edits re-serialize it into the XML string Value. ConvertedValue parses
 * Value back into an object, and ValidateValue writes it to the registry, resolving the
 * current-user placeholder through a SID. ApplyValue writes the disabled state whatever Value
 * holds.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Security.Principal;
using App.ConsoleHost;

namespace branolix.RenmeRen.Lockdown.Tweaks
{
	public class TweakAutoLoginWithoutPassword : Tweak
	{
		/// <summary>
		/// The constructor and LoadValue also assign this instance to CurrentValue, so changes made
		/// through this field show through CurrentValue until the ConvertedValue setter swaps in
		/// another object.
		/// </summary>
		private AutoLoginData _autoLoginData;

		#region C:M:E:AutoLoginWithoutPassword
		public TweakAutoLoginWithoutPassword()
		{
			_autoLoginData = new AutoLoginData();
			// DefaultValue is the XML of a freshly constructed AutoLoginData, while CurrentValue
			// below holds the object itself.
			DefaultValue = AutoLoginDataXml(_autoLoginData);
			Type = TweakType.Custom;
			Menu = TweakMenu.StartupShutdown;
			CurrentValue = _autoLoginData;
			IsUserSpecific = false;
		}
		#endregion

		#region C:M:E:_autoLoginData_DataChanged
		/// <summary>
		/// Subscribed in LoadValue; it keeps Value equal to the XML of the shared object and treats
		/// a disabled login as the default state.
		/// </summary>
		private void _autoLoginData_DataChanged(object sender, PropertyChangedEventArgs e)
		{
			Value = AutoLoginDataXml(_autoLoginData);
			IsDefault = !_autoLoginData.IsEnabled;
			IsModified = true;
		}
		#endregion

		#region C:M:E:AutoLoginDataFromXml
		/// <summary>
		/// Copies the deserialized fields onto the shared _autoLoginData instead of returning the
		/// new object, and fills an empty user name from the current user's SID. Any exception is
		/// swallowed, so unparsable XML yields the shared object with whatever fields were copied
		/// before the failure.
		/// </summary>
		private AutoLoginData AutoLoginDataFromXml(String xml)
		{
			XmlSerializer Serializer = null;
			StringReader Reader = null;
			AutoLoginData data = null;
			String sidString = null;
			SecurityIdentifier userSid = null;
			String translatedUserSid = null;
			String[] tokens = null;

			try
			{
				Serializer = new XmlSerializer(typeof(AutoLoginData));
				Reader = new StringReader(xml);
				data = (AutoLoginData)Serializer.Deserialize(Reader);
				_autoLoginData.IsEnabled = data.IsEnabled;
				_autoLoginData.Password = data.Password;
				_autoLoginData.UserName = data.UserName;
				
				if (String.IsNullOrEmpty(data.UserName))
				{
					sidString = ShellLauncher.GetCurrentUserSid();
					userSid = new SecurityIdentifier(sidString);

					// Translate yields an account name such as PC01\kiosk; when it starts with the
					// machine name, only the part after the last backslash is kept (kiosk),
					// otherwise a name like CORP\kiosk is stored unchanged.
					translatedUserSid = userSid.Translate(typeof(NTAccount)).Value;
					if (translatedUserSid.StartsWith(Environment.MachineName))
					{
						tokens = translatedUserSid.Split("\\".ToCharArray());

						if (tokens.Length > 1)
						{
							_autoLoginData.UserName = tokens[tokens.Length - 1];
						}
					}
					else
					{
						_autoLoginData.UserName = translatedUserSid;
					}
				}

				Reader.Dispose();
			}
			catch
			{ }

			return _autoLoginData;
		}
		#endregion

		#region C:M:E:AutoLoginDataXml
		/// <summary>
		/// Serializes the object with XmlSerializer into the string form that Value and
		/// DefaultValue hold and AutoLoginDataFromXml parses back.
		/// </summary>
		private String AutoLoginDataXml(AutoLoginData data)
		{
			AutoLoginData temp = null;
			XmlWriterSettings Settings = null;
			StringWriter Writer = null;
			XmlSerializer Serializer = null;
			String Xml = null;

			temp = data;

			Settings = new XmlWriterSettings();
			Settings.Indent = true;
			Writer = new StringWriter();
			Serializer = new XmlSerializer(typeof(AutoLoginData));
			Serializer.Serialize(Writer, temp);
			Xml = Writer.ToString();
			Writer.Dispose();

			return Xml;
		}
		#endregion

		#region C:P:E:CovertedValue
		public override object ConvertedValue
		{
			get
			{
				// Befindet sich in der Property Value ein gültiger AutoLoginData-Eintrag?
				// wenn nicht, dann den CurrentValue zurückliefern!
				if (String.IsNullOrEmpty(Value))
				{
					return CurrentValue;
				}
				// Each read re-parses Value, and that parse overwrites the fields of the shared
				// _autoLoginData.
				return AutoLoginDataFromXml(Value);
			}
			set
			{
				// The incoming object replaces the shared field; IsModified compares it with
				// CurrentValue through AutoLoginData.Equals.
				_autoLoginData = value as AutoLoginData;

				Value = AutoLoginDataXml(_autoLoginData);
				IsDefault = !_autoLoginData.IsEnabled;
				IsModified = !_autoLoginData.Equals(CurrentValue);
			}
		}
		#endregion

		#region C:M:E:ValidateValue
		public override void ValidateValue(String ntUserSid)
		{
			RegistryKey Key = null;
			AutoLoginData Data = null;
			String UserName = null;
			SecurityIdentifier UserSid = null;
			String[] Tokens = null;

			// Opening the machine-wide Winlogon key with full control requires administrative
			// rights on HKLM.
			Key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Winlogon", RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.FullControl);

			Data = ConvertedValue as AutoLoginData;
			if (Data != null)
			{
				if (Data.IsEnabled)
				{
					UserName = Data.UserName;
					// The CURRENTUSER placeholder is replaced by the account of the SID passed in,
					// shortened the same way as in AutoLoginDataFromXml, e.g. PC01\kiosk becomes
					// kiosk.
					if (UserName == WindowsUserSelector.CURRENTUSER)
					{
						UserSid = new SecurityIdentifier(ntUserSid);
						UserName = UserSid.Translate(typeof(NTAccount)).Value;
						if (UserName.StartsWith(Environment.MachineName))
						{
							Tokens = UserName.Split("\\".ToCharArray());
							if (Tokens.Length > 1)
							{
								UserName = Tokens[Tokens.Length - 1];
							}
						}
					}

					// The enabled branch turns AutoAdminLogon on; the disabled branch and ApplyValue
					// turn it off.
					Key.SetValue("AutoAdminLogon", "1", RegistryValueKind.String);

					Key.SetValue("DefaultUserName", UserName);
					Key.SetValue("DefaultPassword", Data.Password);
				}
				else
				{
					// Disabling clears the user name and removes DefaultPassword only if it is
					// present, because DeleteValue throws for a missing name.
					Key.SetValue("AutoAdminLogon", "0", RegistryValueKind.String);

					Key.SetValue("DefaultUserName", String.Empty);
					if (Key.GetValueNames().Contains("DefaultPassword"))
					{
						Key.DeleteValue("DefaultPassword");
					}
				}
			}

			Key.Close();
		}
		#endregion

		#region C:M:E:ResetValue
		public override void ResetValue()
		{
			// Default means auto-logon is off; only IsDefault is recomputed and the shared data
			// stays as loaded.
			IsDefault = !_autoLoginData.IsEnabled;
		}
		#endregion

		#region C:M:E:LoadValue
		public override void LoadValue(string ntUserSid)
		{
			RegistryKey Key = null;
			bool IsEnabled = false;
			string UserName = null, Password = null, CurrentSid = null;
			SecurityIdentifier UserSid = null;
			String[] Tokens = null;

			try
			{
				// Opened read-only. Auto-logon counts as enabled whenever DefaultUserName is
				// non-empty; the AutoAdminLogon flag itself is not read.
				Key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Winlogon", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);
				try
				{
					UserName = (string)Key.GetValue("DefaultUserName");
					if (UserName == null)
					{
						UserName = String.Empty;
					}
					Password = (string)Key.GetValue("DefaultPassword");
					if (Password == null)
					{
						Password = String.Empty;
					}
				}
				catch
				{
					// A failing read falls back to empty strings, which leads to the disabled path
					// below.
					UserName = Password = String.Empty;
				}
				
				Key.Close();
				if (UserName == String.Empty)
				{
					// nicht in Registry gefunden, dann den aktuellen Benutzer ermitteln
					CurrentSid = ShellLauncher.GetCurrentUserSid();
					UserSid = new SecurityIdentifier(CurrentSid);
					// With no stored user name, the current user's account is proposed (PC01\kiosk
					// shortened to kiosk) while IsEnabled stays false.
					UserName = UserSid.Translate(typeof(NTAccount)).Value;
					if (UserName.StartsWith(Environment.MachineName))
					{
						Tokens = UserName.Split("\\".ToCharArray());
						if (Tokens.Length > 1)
						{
							UserName = Tokens[Tokens.Length - 1];
						}
					}
				}
				else
				{
					IsEnabled = true;
				}

				_autoLoginData.IsEnabled = IsEnabled;
				_autoLoginData.UserName = UserName;
				_autoLoginData.Password = Password;
				CurrentValue = _autoLoginData;

				ResetValue();
			}
			catch
			{
				// If anything above throws, the shared object keeps whatever fields were already
				// set, and the tweak reports itself as default.
				CurrentValue = _autoLoginData;
				IsDefault = true;
			}
			finally
			{
				// Subscribing in finally means later edits to the shared object update Value even
				// when loading failed.
				_autoLoginData.PropertyChanged += new PropertyChangedEventHandler(_autoLoginData_DataChanged);
			}
		}
		#endregion

		#region C:M:E:ApplyValue
		/// <summary>
		/// Writes AutoAdminLogon 0 and an empty DefaultUserName, and removes DefaultPassword if
		/// present; the tweak's value is not consulted.
		/// </summary>
		public override void ApplyValue(String sid)
		{
			RegistryKey key = null;
			String[] valueNames = null;

			key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Winlogon", RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.FullControl);
			valueNames = key.GetValueNames();

			key.SetValue("AutoAdminLogon", "0", RegistryValueKind.String);
			key.SetValue("DefaultUserName", String.Empty, RegistryValueKind.String);
			if (valueNames.Contains<String>("DefaultPassword"))
			{
				key.DeleteValue("DefaultPassword");
			}

			key.Close();
		}
		#endregion

		#region C:M:E:CreateTemplate
		public override System.Windows.DataTemplate CreateTemplate()
		{
			// The template comes from the running WPF application's resources; FindResource throws
			// if the key is absent.
			return System.Windows.Application.Current.FindResource("TweakAutoLoginWithoutPasswordTemplate") as System.Windows.DataTemplate;
		}
		#endregion
	}
}
