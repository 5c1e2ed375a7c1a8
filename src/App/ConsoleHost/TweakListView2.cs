/*
 * A WPF user control that shows a list of tweaks by setting it as the items source of the
 * tweakList inside its ListContainer element.
 */
namespace App.ConsoleHost {
    
    /// <summary>
    /// Interaction logic for TweakListView2.xaml
    /// </summary>
    public partial class TweakListView2 : System.Windows.Controls.UserControl {

        public TweakListView2() {
            this.InitializeComponent();
        }
        
        public void BindTweaks(global::System.Collections.Generic.List<global::branolix.RenmeRen.Lockdown.Tweak> tweaks)
        {
            try {
                this.ListContainer.tweakList.ItemsSource = tweaks;
            } catch (System.Exception ex) {
                // Passes the exception, this control and the list to ErrorReporter.Report before
                // rethrowing.
                ErrorReporter.Report(ex, this, tweaks);
                // A bare throw keeps the original stack trace, so the caller still sees the
                // failure.
                throw;
            }
        }
    }
}
