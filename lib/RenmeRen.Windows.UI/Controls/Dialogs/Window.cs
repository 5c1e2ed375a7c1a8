using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RenmeRen.Windows.UI.Controls.Dialogs
{
    /// <summary>
    /// The maker's window: its content, an optional feedback button above it, and a busy overlay
    /// that covers it while work is running.
    /// </summary>
    public class Window : System.Windows.Window
    {
        private readonly System.Windows.Controls.Button feedbackButton = new System.Windows.Controls.Button { Content = "Feedback", HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(4) };
        private readonly TextBlock busyText = new TextBlock { Foreground = Brushes.White, FontSize = 16, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, TextWrapping = TextWrapping.Wrap };
        private readonly TextBlock busyDetail = new TextBlock { Foreground = Brushes.White, HorizontalAlignment = HorizontalAlignment.Center, TextWrapping = TextWrapping.Wrap };
        private readonly Border busyOverlay = new Border { Background = new SolidColorBrush(Color.FromArgb(160, 0, 0, 0)), Visibility = Visibility.Collapsed };

        public Window()
        {
            feedbackButton.Click += (sender, e) => OnFeedbackButtonClicked();
            busyOverlay.Child = new StackPanel { VerticalAlignment = VerticalAlignment.Center, Children = { busyText, busyDetail } };
        }

        public bool ShowFeedbackButton
        {
            get { return feedbackButton.Visibility == Visibility.Visible; }
            set { feedbackButton.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// How the window was closed when shown as a dialog.
        /// </summary>
        public new DialogResult DialogResult { get; set; }

        public string WindowTitleText
        {
            get { return Title; }
            set { Title = value; }
        }

        /// <summary>
        /// Once the XAML has set the content, it is placed under the feedback button and the
        /// busy overlay.
        /// </summary>
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            Content = new Grid { Children = { DockBesideContent(feedbackButton, Dock.Top), busyOverlay } };
        }

        /// <summary>
        /// Takes the window's content out and returns it in a panel with the element docked beside it.
        /// </summary>
        protected DockPanel DockBesideContent(UIElement element, Dock dock)
        {
            object content = Content;
            Content = null;
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(element, dock);
            panel.Children.Add(element);
            panel.Children.Add(content as UIElement ?? new ContentPresenter { Content = content });
            return panel;
        }

        protected virtual void OnFeedbackButtonClicked()
        {
        }

        public void ShowIsBusyOverlay(string text, string detail)
        {
            busyText.Text = text;
            busyDetail.Text = detail;
            busyOverlay.Visibility = Visibility.Visible;
        }

        public void HideIsBusyOverlay()
        {
            busyOverlay.Visibility = Visibility.Collapsed;
        }
    }
}
