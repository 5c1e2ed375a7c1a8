using System;
using System.Linq;
using Microsoft.Win32;
using RenmeRen.Data;
using RenmeRen.Windows.Interop;
using RenmeRen.Settings;
using RenmeRen.Windows.Common.Helpers;
using Registry = RenmeRen.Windows.Common.Helpers.Registry;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
    /// <summary>
    /// Defines options for accessing drives in explorer.
    /// NOTE: The RenmeRen tweaks have precedence over the RenmeRen user settings.
    /// TIP: Set "Scope" to "TweakScope.LocalMAchine" to enforce that changes apply to all users.
    /// </summary>
    [GroupAttribute("Security")]
    [NameAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDeactivateDrive_Name", true)]
    [DescriptionAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDeactivateDrive_Description")]
    [IndexAttribute(200)]
    [Scope(TweakScope.User)]
    public class TweakDeactivateDrive : Tweak
    {
        #region Constructor

        /// <summary>
        /// Class constructor.
        /// </summary>
        public TweakDeactivateDrive()
        {
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Loads the currently applied tweak value (workaround).
        /// </summary>
        public override void LoadCurrentValue()
        {
            int? noDrives = (int?)Registry.GetValue(Registry.SelectedUser, @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoDrives");
            int? noViewOnDrive = (int?)Registry.GetValue(Registry.SelectedUser, @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoViewOnDrive");
            
            // A missing or zero value in both places means no drive is hidden.
            if ((noDrives == null || noDrives == 0) && 
                (noViewOnDrive == null || noViewOnDrive == 0))
            {
                Settings.UserSettings["Drives"].SetValue(new OptionList());
                Settings.InitialUserSettings["Drives"].SetValue(new OptionList());
                return;
            }

            // The union of both masks is taken: NoDrives 4 (C) and NoViewOnDrive 8 (D) give 12, so
            // C and D are loaded.
            int drives = (noDrives ?? 0) | (noViewOnDrive ?? 0);

            OptionList drivesList = NumberToDriveChars(drives);

            Settings.UserSettings["Drives"].SetValue(drivesList);
            Settings.InitialUserSettings["Drives"].SetValue(drivesList.ToList());
        }

        /// <summary>
        /// Applies the Tweak.
        /// </summary>
        /// <remarks>The tweak is completly independent from other tweaks.
        /// Values of other tweaks are not taken into account.</remarks>
        public override void Apply()
        {
            OptionList drives = Settings.UserSettings["Drives"].GetValue<OptionList>(null);
            // An empty or missing list deletes both values instead of writing 0.
            if(drives != null && drives.Count > 0)
            {
                // Both values receive the same mask, so hidden and blocked drives always match.
                int value = DriveCharsToNumber(drives);
                Registry.SetValue(Registry.SelectedUser, @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoDrives", value, RegistryValueKind.DWord);
                Registry.SetValue(Registry.SelectedUser, @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoViewOnDrive", value, RegistryValueKind.DWord);
            }
            else
            {
                Registry.DeleteValue(Registry.SelectedUser, @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoDrives");
                Registry.DeleteValue(Registry.SelectedUser, @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoViewOnDrive");
            }
        }

        #endregion

        #region Private methods

        private int DriveCharsToNumber(OptionList drives)
        {
            int number = 0;
            string driveChars = "abcdefghijklmnopqrstuvwxyz";
            foreach (string dc in drives)
            {
                // Bit 0 is A and bit 25 is Z: {"C","E"} gives 4 + 16 = 20. Letters must be unique,
                // because "C","C" adds up to 8, which reads back as D.
                number += (int)Math.Pow(2, driveChars.IndexOf(dc.ToLower()));
            }
            return number;
        }

        private OptionList NumberToDriveChars(int number)
        {
            OptionList drives = new OptionList();
            // 67108863 is 2^26 - 1, all 26 drive bits. A value above that, or a negative one,
            // yields an empty list.
            if (number < 0 || number > 67108863) return drives;

            string driveChars = "abcdefghijklmnopqrstuvwxyz";
            for (int i = 0; i < driveChars.Length; i++)
            {
                int value = (int)Math.Pow(2, i);
                // Letters come back upper-case; DriveCharsToNumber lower-cases its input, so the
                // round trip still matches.
                if ((number & value) == value)
                    drives.Add(driveChars[i].ToString().ToUpper());
            }
            return drives;
        }

        #endregion
    }
}
