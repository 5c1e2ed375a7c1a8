/*
 * Clears or restores the selected user's desktop wallpaper in the registry from one boolean
 * setting. LoadCurrentValue treats an empty or missing WallPaper value as the tweak being on and
 * writes that to both setting copies. Apply either blanks the wallpaper and sets the theme, or
 * points WallPaper at the first Windows img0 image it finds.
 */
using System;
using System.IO;
using System.Linq;
using RenmeRen.Windows.Lockdown.Tweaks;
using RenmeRen.Globalization;
using RenmeRen.Data;
using RenmeRen.Windows.Common.Helpers;
using RenmeRen.Windows.Lockdown;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
    [Scope(TweakScope.User)]
    [Index(130)]
    [Group("Continous Operation")]
    [Description("RenmeRen.Windows.Lockdown.Resources.Tweaks.strSetDesktopBackground_Description")]
    [Name("RenmeRen.Windows.Lockdown.Resources.Tweaks.strSetDesktopBackground_Name", true)]
    public class TweakSetDesktopBackground : Tweak
    {
        #region Interface : Constructor

        public TweakSetDesktopBackground() : base()
        {
        }

        #endregion

        #region Interface : Methods : Load current value

        public override void LoadCurrentValue()
        {
            // The as cast turns a missing or non-string value into null.
            String wallpaper = Registry.GetValue(Registry.SelectedUser, @"Control Panel\Desktop", @"WallPaper") as String;
            // On means no wallpaper image is set, so an empty value and a missing one both read as
            // on.
            if (String.IsNullOrEmpty(wallpaper) == true)
            {
                Settings.UserSettings[@"MBFFLT_Continuous_Operation.SetDesktopBackground_Enabled"].SetValue(true);
                Settings.InitialUserSettings[@"MBFFLT_Continuous_Operation.SetDesktopBackground_Enabled"].SetValue(true);
            }
            else
            {
                Settings.UserSettings[@"MBFFLT_Continuous_Operation.SetDesktopBackground_Enabled"].SetValue(false);
                Settings.InitialUserSettings[@"MBFFLT_Continuous_Operation.SetDesktopBackground_Enabled"].SetValue(false);
            }
        }

        #endregion

        #region Interface : Methods : Apply

        public override void Apply()
        {
            if (Settings.UserSettings[@"MBFFLT_Continuous_Operation.SetDesktopBackground_Enabled"].GetValue<Boolean>(false) == true)
            {
                // Blanks WallPaper and points CurrentTheme at the aero theme file, written as the
                // text shown with %SystemRoot% in it.
                Registry.SetValue(Registry.SelectedUser, @"Control Panel\Desktop", @"WallPaper", String.Empty, Microsoft.Win32.RegistryValueKind.String);
                Registry.SetValue(Registry.SelectedUser, @"Software\Microsoft\Windows\CurrentVersion\Themes", "CurrentTheme", @"%SystemRoot%\resources\Themes\aero.theme", Microsoft.Win32.RegistryValueKind.String);
            }
            else
            {
                // The search is recursive under the Windows Web\Wallpaper folder and takes the
                // first file named img0 with any extension; in this branch the theme value is left
                // as it is.
                String file = Directory.EnumerateFiles(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), @"Web\Wallpaper"), @"img0.*", SearchOption.AllDirectories).FirstOrDefault();
                Registry.SetValue(Registry.SelectedUser, @"Control Panel\Desktop", @"WallPaper", file, Microsoft.Win32.RegistryValueKind.String);
           }
        }

        #endregion
    }
}
