/*
 * Adds an information-only entry to the startup and shutdown group. Its link opens the additional
 * information text in an HTML viewer, and RunHyperlink is its only override.
 */
using System;
using App.Launcher;
using RenmeRen.Windows.Lockdown.Tweaks;
using RenmeRen.Data;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
    [Scope(TweakScope.LocalMachine)]
    [Index(190)]
    [Group("Startup Shutdown")]
    [AdditionalInformation("RenmeRen.Windows.Lockdown.Resources.Tweaks.strUEFIInfo_AdditionalInformation")]
    [HyperlinkText("RenmeRen.Windows.Lockdown.Resources.Tweaks.strUEFIInfo_HyperlinkText")]
    [Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strUEFIInfo_Description")]
    [Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strUEFIInfo_Name", true)]
    public class TweakUEFIInfo : Tweak
    {
        #region Interface : Constructor

        public TweakUEFIInfo() : base()
        {
        }

        #endregion

        #region Interface : Methods : Run hyperlink

        /// <summary>
        /// Passes the AdditionalInformation text itself, not a link address, to the viewer and
        /// shows it with ShowDialog.
        /// </summary>
        public override void RunHyperlink()
        {
            HtmlViewerWindow dialog = new HtmlViewerWindow(AdditionalInformation);
            dialog.ShowDialog();
        }

        #endregion
    }
}
