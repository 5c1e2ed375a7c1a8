/*
 * Ties a boolean setting to whether the user has a desktop wallpaper, where true means no
 * wallpaper. LoadValue reads the WallPaper string under Control Panel\Desktop and treats an empty
 * or missing value as true. For true, ValidateValue clears WallPaper and sets ThemeActive to "0"
 * under Themes; for false, it searches the Windows Web\wallpaper folder for the first img0.jpg and
 * stores that path. ApplyValue always stores that found path. The registry keys are opened from
 * the hive named by key and closed in nested finally blocks, innermost first.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.IO;
using App.ConsoleHost;

namespace branolix.RenmeRen.Lockdown.Tweaks
{
    public class TweakSetDesktopBackground : Tweak
    {

        public TweakSetDesktopBackground()
        {
            this.DefaultValue = "FALSE";
            this.Type = TweakType.Bool;
            this.Menu = TweakMenu.ContinousOperation;
            this.CurrentValue = false;
        }

        /// <summary>
        /// Value null or empty yields CurrentValue, and otherwise bool.Parse is used; the setter
        /// stores "True" or "False", compares against "FALSE" ignoring case for IsDefault, and sets
        /// IsModified when the value differs from CurrentValue.
        /// </summary>
        public override object ConvertedValue
        {
            get 
            {
                try
                {
                    
                    if (string.IsNullOrEmpty(Value))
                    {
                        return this.CurrentValue;
                        
                    }

                    return  bool.Parse(Value);
                    
                }
                catch (Exception e)
                {
                    ErrorReporter.ExceptionHandling(e, this);
                    throw;
                }
                
            }
            set 
            {
                try
                {
                    
                    Value = value.ToString();
                    IsDefault = string.Equals(Value, "FALSE", StringComparison.OrdinalIgnoreCase);
                    IsModified = !Equals(value, this.CurrentValue);
                }
                catch (Exception e)
                {
                    ErrorReporter.ExceptionHandling(e, this, value);
                    throw;
                }
            }
        }

        public override void ValidateValue(string key)
        {
            RegistryKey root = null;
            RegistryKey system = null;
            RegistryKey wallpaper = null;
            string windir = null;
            string wallpaperImage = null;
            try
            {
                // The hive key is opened with default read-only access, but each subkey below it
                // is opened with SetValue rights, which is what the writes need.
                root = RegistryRoots.UsersKey.OpenSubKey(key);

                try
                {
                    system = root.OpenSubKey("CONTROL PANEL\\DESKTOP", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.SetValue);
                    try
                    {
                        wallpaper = root.OpenSubKey("SOFTWARE\\MICROSOFT\\WINDOWS\\CURRENTVERSION\\THEMES", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.SetValue);
                        // The Themes key is written only on the true branch; choosing false
                        // restores the wallpaper path but leaves ThemeActive unchanged.
                        if ((bool)this.ConvertedValue)
                        {
                            system.SetValue("WallPaper", string.Empty, RegistryValueKind.String);
                            wallpaper.SetValue("ThemeActive", "0", RegistryValueKind.String);
                        }
                        else
                        {
                            windir = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Web\\wallpaper");
                            // The search covers all subdirectories, and FirstOrDefault takes the
                            // first match in enumeration order. If there is no match,
                            // wallpaperImage is null and SetValue throws ArgumentNullException; if
                            // the folder is missing, EnumerateFiles throws. Either exception is
                            // reported and rethrown.
                            wallpaperImage = Directory.EnumerateFiles(windir, "img0.jpg", System.IO.SearchOption.AllDirectories).FirstOrDefault();
                            system.SetValue("WallPaper", wallpaperImage, RegistryValueKind.String);
                            
                        }
                    }
                    finally
                    {
                        // Both subkeys are closed whichever branch ran, and before the outer
                        // finally closes root.
                        wallpaper?.Close();
                        system.Close();
                    }
                }
                finally
                {
                    root.Close();
                }
                
            }
            catch (Exception e)
            {
                ErrorReporter.ExceptionHandling(e, this, key, root, system, wallpaper, windir, wallpaperImage);
                throw;
            }

        }

        public override void ResetValue()
        {
            try
            {
                // IsDefault is true exactly when CurrentValue is false, that is, when a wallpaper
                // is present; nothing else is reset.
                IsDefault = ((bool)CurrentValue == false);
                
            }
            catch (Exception e)
            {
                ErrorReporter.ExceptionHandling(e, this);
                throw;
            }
        }

        public override void LoadValue(string key)
        {
            RegistryKey root = null;
            RegistryKey wallpaperKeyReg = null;
            string wallpaperImage = null;

            try
            {


                root = RegistryRoots.UsersKey.OpenSubKey(key);

                try
                {
                    wallpaperKeyReg = root.OpenSubKey("CONTROL PANEL\\DESKTOP", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);
                    // The "as string" cast gives null for a missing value or a non-string value,
                    // and both count as having no wallpaper below.
                    wallpaperImage = wallpaperKeyReg.GetValue("WallPaper") as string;
                    wallpaperKeyReg.Close();
                    // For example, WallPaper = "" or an absent value sets true, while any stored
                    // path sets false.
                    if (string.IsNullOrEmpty(wallpaperImage))
                    {
                        CurrentValue = true;
                        
                    }
                    else
                    {
                        CurrentValue = false;
                    }
                    ResetValue();
                }
                catch
                {
                    // Any failure, such as a missing Desktop key that makes wallpaperKeyReg null,
                    // is recorded as wallpaper present and default.
                    CurrentValue = false;
                    IsDefault = true; 
                }
                finally
                {
                    // root is closed null-safely because OpenSubKey(key) returns null for a
                    // missing hive, and the resulting exception is already absorbed by the inner
                    // catch.
                    root?.Close();
                }
            }
            catch (Exception e)
            {
                ErrorReporter.ExceptionHandling(e, this, key, root, wallpaperKeyReg, wallpaperImage);
                throw;
            }

        }
        /// <summary>
        /// ConvertedValue is ignored; the wallpaper is reset to the first img0.jpg found, and
        /// ThemeActive is not touched.
        /// </summary>
        public override void ApplyValue(string key)
        {
            RegistryKey root = null;
            RegistryKey system = null;
            string windir = null;
            string wallpaperImage = null;
            try
            {
                root = RegistryRoots.UsersKey.OpenSubKey(key);

                try
                {
                    system = root.OpenSubKey("CONTROL PANEL\\DESKTOP", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.SetValue);
                    windir = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Web\\wallpaper");
                    wallpaperImage = Directory.EnumerateFiles(windir, "img0.jpg", System.IO.SearchOption.AllDirectories).FirstOrDefault();
                    system.SetValue("WallPaper", wallpaperImage, RegistryValueKind.String);
                }
                finally
                {
                    // system is closed null-safely because it stays null if OpenSubKey throws or
                    // finds no Desktop key; root is closed after it.
                    system?.Close();
                    root.Close();
                }
                
            }
            catch (Exception e)
            {
                ErrorReporter.ExceptionHandling(e, this, key, root, system, windir, wallpaperImage);
                throw;
            }
        }
    }
}
