/*
 * Maintains a list of auto-start applications that is stored as an XML string in the two-way
 * ApplicationList dependency property. Each time the property is set, its coerce callback
 * deserializes the string into a list and shows that list in applicationListBox. The add, edit and
 * remove handlers change the list through AutoStartEditDialog and then call SaveApplicationList.
 * That method writes the serialized list back to the property, so the bound source gets the new
 * XML and the list box is rebuilt from it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using RenmeRen.Windows.UI.Controls.Dialogs;
using RenmeRen.Common.Helpers;
using Application = RenmeRen.Windows.Lockdown.Tweaks.TweakAutoStart.Application;

namespace App.Launcher
{
    /// <summary>
    /// Interaction logic for AutoStartEditor.xaml
    /// </summary>
    public sealed partial class AutoStartEditor : UserControl
    {
        /// <summary>
        /// The coerce callback serves as the change hook: it runs on every set, including
        /// SetCurrentValue from SaveApplicationList, and returns the value unchanged.
        /// </summary>
        public static readonly DependencyProperty ApplicationListProperty = DependencyProperty.Register(
            "ApplicationList", typeof(object), typeof(AutoStartEditor),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null,
                new CoerceValueCallback(OnApplicationListChanged)));

        private List<Application> applicationList;

        public List<Application> GetApplicationList()
        {
            return applicationList;
        }

        public void SetApplicationList(List<Application> value)
        {
            applicationList = value;
        }

        public object ApplicationList
        {
            get { return GetValue(ApplicationListProperty); }
            set { SetValue(ApplicationListProperty, value); }
        }

        private static object OnApplicationListChanged(DependencyObject controlObject, object baseValue)
        {
            var controlInstance = controlObject as AutoStartEditor;

            if (controlInstance != null)
            {
                List<Application> additionalApps = new List<Application>();
                // A value that is not a string, an empty string, or XML that fails to deserialize
                // leaves the empty list, so the editor shows no items instead of throwing.
                var xml = baseValue as string;

                if (xml != null && !string.IsNullOrEmpty(xml))
                {
                    try
                    {
                        additionalApps = Xml.Deserialize<List<Application>>(xml);
                    }
                    catch { }
                }

                controlInstance.SetApplicationList(additionalApps);
                // Rebinding to the newly built list is what refreshes the list box after a save,
                // because a plain List raises no change notifications.
                controlInstance.applicationListBox.ItemsSource = controlInstance.GetApplicationList();
            }

            return baseValue;
        }

        public AutoStartEditor()
        {
            InitializeComponent();
        }


        private void OpenBrowseAdditionalItems(object sender, RoutedEventArgs e)
        {
            var item = new Application();


            var inputWindow = new AutoStartEditDialog(item, false);

            if (inputWindow.ShowDialog() == DialogResult.OK)
            {
                // The picker and text box values are copied only when the dialog returns OK, so
                // cancelling discards the new item.
                item.FilePath = inputWindow.filePicker.SelectedPath;
                item.WorkingDir = inputWindow.workingDirPicker.SelectedPath;
                item.Arguments = inputWindow.argumentsTextBox.Text;
                GetApplicationList().Add(item);
                SaveApplicationList();
            }

        }
        private void EditItem(object sender, RoutedEventArgs e)
        {
            var item = applicationListBox.SelectedItem as Application;

            if (item != null)
            {
                var inputWindow = new AutoStartEditDialog(item, true);

                if (inputWindow.ShowDialog() == DialogResult.OK)
                {
                    // The selected item is changed in place, so its position and the list's count
                    // stay the same.
                    item.FilePath = inputWindow.filePicker.SelectedPath;
                    item.WorkingDir = inputWindow.workingDirPicker.SelectedPath;
                    item.Arguments = inputWindow.argumentsTextBox.Text;
                    SaveApplicationList();
                }
            }


        }



        public void SaveApplicationList()
        {
            var xmlSerialized = Xml.Serialize(GetApplicationList());

            if (!string.IsNullOrEmpty(xmlSerialized))
            {
                // An empty list is stored as an empty string instead of as XML for an empty list,
                // and the coerce callback turns that back into an empty list.
                if (GetApplicationList().Count == 0)
                    xmlSerialized = string.Empty;
                SetCurrentValue(ApplicationListProperty, xmlSerialized);
            }
        }

        private void RemoveItem(object sender, RoutedEventArgs e)
        {
            var item = applicationListBox.SelectedItem as Application;

            if (item != null)
            {
                GetApplicationList().Remove(item);
                SaveApplicationList();
            }
        }
    }
}
