/*
 * WPF code-behind that loads the control's XAML and lets a caller show a list of Tweak items in
 * the tweakList element under Host.
 */
namespace App.ConsoleHost
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Collections.Generic;

    /// <summary>
    /// Interaction logic for TweakListControl.xaml
    /// </summary>
    public partial class TweakListControl : UserControl
    {
        public TweakListControl()
        {
            // This must run before SetTweaks, because it creates the XAML elements that SetTweaks
            // reaches through Host.
            this.InitializeComponent();
        }
        public void SetTweaks(List<branolix.RenmeRen.Lockdown.Tweak> tweaks)
        {
            try
            {
                this.Host.tweakList.ItemsSource = tweaks;
            }
            catch (Exception ex)
            {
                ErrorReporter.Report(ex, this, tweaks);
                // A bare throw, after reporting, keeps the original exception and stack trace for
                // the caller.
                throw;
            }
        }
    }
}
