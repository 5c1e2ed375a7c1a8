/*
 * A user control that lists account names in its combo box: the current-user entry from the
 * auto-login tweak always comes first, followed by the name of each account that
 * UserAccount.LoadAccounts returns. SelectedValue is a dependency property that binds two-way by
 * default.
 */
using RenmeRen.Windows.Lockdown.Tweaks;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using App.ConsoleHost;

namespace App.Launcher
{
	public sealed partial class AccountSelector : UserControl
	{
		public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register("SelectedValue", typeof(object), typeof(AccountSelector), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		public object SelectedValue
		{
			get
			{
				return GetValue(SelectedValueProperty);
			}
			set
			{
				SetValue(SelectedValueProperty, value);
			}
		}

		public AccountSelector()
		{
			InitializeComponent();
			List<UserAccount> userList = UserAccount.LoadAccounts();
			List<string> accountNames = new List<string>();
			// The current-user entry is added before the loop, so it sits at index 0 even when
			// LoadAccounts returns no accounts.
			accountNames.Add(TweakAutoLogin.CURRENTUSER);
			foreach (UserAccount account in userList)
			{
				accountNames.Add(account.Name);
			}
			AccountComboBox.ItemsSource = accountNames;
		}
	}
}
