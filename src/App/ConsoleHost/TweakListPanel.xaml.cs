/*
 * Same pattern as TweakListControl: it loads its XAML, then binds a caller's Tweak list to the
 * tweakList element under Host.
 */
namespace App.ConsoleHost
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Collections.Generic;
    /// <summary>
    /// Interaction logic for TweakListPanel.xaml
    /// </summary>
    public partial class TweakListPanel : UserControl
    {
        public TweakListPanel()
        {
            InitializeComponent();
        }
        public void SetTweaks(List<branolix.RenmeRen.Lockdown.Tweak> tweaks)
        {
            try
            {
                // Items added to this list later won't appear in the view, since List<T> raises no
                // change notifications.
                this.Host.tweakList.ItemsSource = tweaks;
            }
            catch (Exception ex)
            {
                // The failure is reported with this panel and the list, then rethrown unchanged.
                ErrorReporter.Report(ex, this, tweaks);
                throw;
            }
        }
    }
}
