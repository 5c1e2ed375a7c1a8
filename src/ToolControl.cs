using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

/// <summary>
/// A page of the main window. The window's lists show it by its title and icon; the page itself
/// is shown in the detail area.
/// </summary>
public class ToolControl : UserControl
{
    private string title;

    public ImageSource Icon { get; set; }

    /// <summary>
    /// The title that the lists show (see GetDisplayTitle).
    /// </summary>
    public string Title
    {
        get { return GetDisplayTitle(); }
    }

    /// <summary>
    /// The longer title, shown as the tip of the page's entry in the list.
    /// </summary>
    public string CustomTitle { get; private set; }

    public void SetTitle(string text)
    {
        title = text;
    }

    public void SetCustomTitle(string text)
    {
        CustomTitle = text;
    }

    public string GetDisplayTitle()
    {
        return title;
    }

    /// <summary>
    /// Makes the page visible before it is shown in the detail area.
    /// </summary>
    public void Activate()
    {
        Visibility = Visibility.Visible;
    }

    /// <summary>
    /// Called when the account's settings have been loaded.
    /// </summary>
    public virtual void OnRefresh()
    {
    }

    /// <summary>
    /// Called each time the page is shown.
    /// </summary>
    public virtual void OnShown()
    {
    }
}
