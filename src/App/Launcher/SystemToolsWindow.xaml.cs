/*
 * A tool page that builds a fixed list of SystemToolItem entries in its constructor and binds that
 * list to ToolList. The entries fall into three categories taken from localized texts. Clicking an
 * entry's button runs Execute on the item bound to that button, so display and execution share one
 * list.
 */
using RenmeRen.Windows.Lockdown.Modules;
using RenmeRen.Windows.UI.Controls;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace App.Launcher
{
	public sealed partial class SystemToolsWindow : ToolControl
	{
		/// <summary>
		/// This is a plain List, which raises no change notifications, so LoadTools must fill it
		/// before it becomes ToolList.ItemsSource. Items added after binding would not appear.
		/// </summary>
		private readonly List<SystemToolItem> tools = new List<SystemToolItem>();

		public SystemToolsWindow()
		{
			InitializeComponent();
			SetTitle(LocalizedResources.GetLocalizedText22());
			SetCustomTitle(LocalizedResources.GetLocalizedText02());
			Icon = new BitmapImage(new Uri(StringLookup.GetString(-1748911196)));
			LoadTools();
			ToolList.ItemsSource = tools;
		}

		private void LoadTools()
		{
			string powerCategory = LocalizedResources.GetLocalizedText12();
			string infoCategory = LocalizedResources.GetLocalizedText11();
			string toolsCategory = LocalizedResources.GetLocalizedText10();

			tools.Add(new RebootTool(StringLookup.GetString(-1748911115), LocalizedResources.GetLocalizedText13(), powerCategory));
			tools.Add(new ShutdownToolItem(StringLookup.GetString(-1748911359), LocalizedResources.GetLocalizedText14(), powerCategory));

			// Both paths are expanded for environment variables only for the File.Exists check.
			// The items receive the unexpanded paths, and the check result becomes their last
			// constructor argument.
			string firstInfoToolPath = StringLookup.GetString(-1748911278);
			string secondInfoToolPath = StringLookup.GetString(-1748911383);
			bool firstInfoToolExists = File.Exists(Environment.ExpandEnvironmentVariables(firstInfoToolPath));
			bool secondInfoToolExists = File.Exists(Environment.ExpandEnvironmentVariables(secondInfoToolPath));
			tools.Add(new SystemToolItem(StringLookup.GetString(-1748911579), LocalizedResources.GetLocalizedText04(), infoCategory, firstInfoToolPath, string.Empty, false, firstInfoToolExists));
			tools.Add(new SystemToolItem(StringLookup.GetString(-1748911543), LocalizedResources.GetLocalizedText05(), infoCategory, secondInfoToolPath, string.Empty, false, secondInfoToolExists));
			tools.Add(new InformationToolItem(StringLookup.GetString(-1748910702), LocalizedResources.GetLocalizedText03(), infoCategory));

			// From here on, every item passes true for the last two arguments, while the two items
			// above pass false and their existence check.
			tools.Add(new SystemToolItem(StringLookup.GetString(-1748914595), LocalizedResources.GetLocalizedText09(), toolsCategory, StringLookup.GetString(-1748917528), StringLookup.GetString(-1748917556), true, true));
			tools.Add(new SystemToolItem(StringLookup.GetString(-1748910627), LocalizedResources.GetLocalizedText08(), toolsCategory, StringLookup.GetString(-1748910744), StringLookup.GetString(-1748910781), true, true));

			// One of two paths is chosen by comparing the running Windows version with Windows 8.
			// For example, Windows 10 takes the first branch.
			string versionDependentPath = RenmeRen.Windows.Interop.Windows.Version >= RenmeRen.Windows.Interop.Windows.WindowsVersion.Windows8
				? StringLookup.GetString(-1748910873)
				: StringLookup.GetString(-1748910883);
			tools.Add(new SystemToolItem(StringLookup.GetString(-1748910762), LocalizedResources.GetLocalizedText06(), toolsCategory, versionDependentPath, string.Empty, true, true));

			tools.Add(new SystemToolItem(StringLookup.GetString(-1748911055), LocalizedResources.GetLocalizedText15(), toolsCategory, StringLookup.GetString(-1748911027), string.Empty, true, true));
			tools.Add(new SystemToolItem(StringLookup.GetString(-1748911009), LocalizedResources.GetLocalizedText18(), toolsCategory, StringLookup.GetString(-1748910102), string.Empty, true, true));
			tools.Add(new SystemToolItem(StringLookup.GetString(-1748910081), LocalizedResources.GetLocalizedText20(), toolsCategory, StringLookup.GetString(-1748910325), string.Empty, true, true));
			tools.Add(new SystemToolItem(StringLookup.GetString(-1748910311), LocalizedResources.GetLocalizedText17(), toolsCategory, StringLookup.GetString(-1748910250), string.Empty, true, true));
			tools.Add(new SystemToolItem(StringLookup.GetString(-1748910427), LocalizedResources.GetLocalizedText19(), toolsCategory, StringLookup.GetString(-1748910351), string.Empty, true, true));
			tools.Add(new SystemToolItem(StringLookup.GetString(-1748910393), LocalizedResources.GetLocalizedText16(), toolsCategory, StringLookup.GetString(-1748910563), string.Empty, true, true));

			// The same path backs the next two items, which differ only in their name, their text
			// and their fifth argument.
			string sharedToolPath = StringLookup.GetString(-1748913729);
			tools.Add(new SystemToolItem(StringLookup.GetString(-1748910494), LocalizedResources.GetLocalizedText21(), toolsCategory, sharedToolPath, StringLookup.GetString(-1748913765), true, true));
			tools.Add(new SystemToolItem(StringLookup.GetString(-1748913714), LocalizedResources.GetLocalizedText01(), toolsCategory, sharedToolPath, StringLookup.GetString(-1748913896), true, true));
		}

		/// <summary>
		/// Clicks from anything other than an IconLinkButton are ignored. The tool is read from the
		/// button's DataContext, which is the item from the tools list that the button is bound to.
		/// </summary>
		private void OnToolClicked(object sender, RoutedEventArgs e)
		{
			IconLinkButton button = sender as IconLinkButton;
			if (button == null)
			{
				return;
			}
			SystemToolItem tool = button.DataContext as SystemToolItem;
			if (tool != null)
			{
				tool.Execute();
			}
		}
	}
}
