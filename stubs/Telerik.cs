// STAND-IN for the Telerik UI controls (commercial, not served by the package registry): the
// progress bar is WPF's own, and the Fluent theme's scroll bar mode is kept but not drawn.
namespace Telerik.Windows.Controls
{
    public class RadProgressBar : System.Windows.Controls.ProgressBar
    {
    }

    public class FluentPalette
    {
        public static FluentPalette Palette { get; } = new FluentPalette();

        public Theming.ScrollViewerScrollBarsMode ScrollBarsMode { get; set; }
    }
}

namespace Telerik.Windows.Controls.Theming
{
    public enum ScrollViewerScrollBarsMode
    {
        Auto,
        Normal,
        Compact
    }
}
