using System.Collections.Generic;
using App.Launcher;
using RenmeRen.Windows.Lockdown.Tweaks;

/// <summary>
/// Holds the main window and its pages: creates the pages, puts them into the window's lists
/// and shows them.
/// </summary>
public static class MainDialogController
{
    private static readonly List<ToolControl> pages = new List<ToolControl>();

    public static MainWindow MainWindow { get; private set; }

    /// <summary>
    /// The page shown before an account is chosen.
    /// </summary>
    public static AboutWindow UserAccountsPage { get; private set; }

    /// <summary>
    /// The page that applies the settings.
    /// </summary>
    public static LockdownWindow SystemToolsPage { get; private set; }

    public static SystemInfoWindow SystemInfoPage { get; private set; }

    /// <summary>
    /// Runs from the main window's constructor, before the window inserts its three tweak lists
    /// at positions 1 to 3 of the primary list.
    /// </summary>
    public static void Initialize(MainWindow window)
    {
        MainWindow = window;
        if (Tweak.AvailableTweaks.Count == 0)
        {
            Tweak.Initialize();
        }
        UserAccountsPage = new AboutWindow();
        SystemToolsPage = new LockdownWindow();
        SystemInfoPage = new SystemInfoWindow();
        ToolControl systemTools = new SystemToolsWindow();
        pages.AddRange(new ToolControl[] { UserAccountsPage, SystemToolsPage, systemTools, SystemInfoPage });
        window.PrimaryList.Items.Add(UserAccountsPage);
        window.PrimaryList.Items.Add(SystemToolsPage);
        window.SecondaryList.Items.Add(systemTools);
        window.SecondaryList.Items.Add(SystemInfoPage);
    }

    public static void ShowPage(ToolControl page)
    {
        MainWindow.ShowItem(page);
        page.OnShown();
    }

    public static void RefreshPages()
    {
        foreach (ToolControl page in pages)
        {
            page.OnRefresh();
        }
    }
}
