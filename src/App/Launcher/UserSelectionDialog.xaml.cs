/*
 * A dialog that lists the accounts from UserAccount.LoadAccounts grouped by their Type property,
 * preselects the account of the running user, and shows the domain panel only while a domain
 * account is selected.
 */
using App.ConsoleHost;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using RenmeRen.SharedResources.Strings;
using System.Windows.Controls;
using System.Collections.Generic;
using RenmeRen.Windows.UI.Controls.Dialogs;
using RenmeRen.Windows.Common.Helpers;
using MessageBox = RenmeRen.Windows.UI.Controls.Dialogs.MessageBox;

namespace App.Launcher
{
    public sealed partial class UserSelectionDialog : Dialog
    {
        public UserSelectionDialog()
        {
            InitializeComponent();

            List<UserAccount> userList = UserAccount.LoadAccounts();
            // If loading returns null, the list stays empty and nothing is preselected.
            if (userList != null)
            {
                ListCollectionView view = new ListCollectionView(userList);
                view.GroupDescriptions.Add(new PropertyGroupDescription("Type"));
                this.UserListBox.ItemsSource = view;

                UserAccount currentUser = null;

                // A current user id is matched against each account's Key, and the first match
                // wins. Only when no id is available does the code fall back to matching Name with
                // Environment.UserName.
                String currentUserId = SecurityPrincipalHelper.GetCurrentUserId();
                if (!String.IsNullOrEmpty(currentUserId))
                {
                    currentUser = userList.Where(item => item.Key == currentUserId).FirstOrDefault();
                }
                else
                {
                    currentUser = userList.Where(item => item.Name == Environment.UserName).FirstOrDefault();
                }

                if (currentUser != null)
                {
                    this.UserListBox.SelectedItem = currentUser;
                    // This brings the preselected account into view in a long list.
                    this.UserListBox.ScrollIntoView(currentUser);
                }
            }
        }

        void UserListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UserAccount selectedUser = this.UserListBox.SelectedItem as UserAccount;
            // A null selection collapses the panel in the same way as a non-domain account.
            if (selectedUser != null && selectedUser.IsDomain)
            {
                this.DomainPanel.Visibility = Visibility.Visible;   
            }
            else
            {
                this.DomainPanel.Visibility = Visibility.Collapsed;
            }
        }

        void Hyperlink_Instruct_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show(this, Common.strInformation, LocalizedStrings.GetCaption(), DialogTitleBackgroundBrushes.Blue);
        }
    }
}
