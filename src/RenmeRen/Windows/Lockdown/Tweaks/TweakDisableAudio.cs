using RenmeRen.Data;
using RenmeRen.Windows.Common.Audio;
using RenmeRen.Windows.Interop;

namespace RenmeRen.Windows.Lockdown.Tweaks
{
    /// <summary>
    /// Defines options for enabling or disabling audio.
    /// NOTE: The RenmeRen tweaks have precedence over the RenmeRen user settings.
    /// TIP: Set "Scope" to "TweakScope.LocalMachine" to enforce that changes apply to all users.
    /// </summary>
    [Scope(TweakScope.LocalMachine)]
    [NameAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableAudio_Name", true)]
    [GroupAttribute("Continous Operation")]
    [DescriptionAttribute("RenmeRen.Windows.Lockdown.Resources.Tweaks.strDisableAudio_Description")]
    [IndexAttribute(290)]
    public class TweakDisableAudio : Tweak
    {
        #region Variables

        /// <summary>
        /// A single VolumeControl shared by all instances. It is created by the first constructor
        /// call, and VolCtrl stays null until one instance exists.
        /// </summary>
        private static VolumeControl volCtrl = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Class constructor.
        /// </summary>
        public TweakDisableAudio()
        {
            if(volCtrl == null)
            {
                volCtrl = new VolumeControl();
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the audio volume.
        /// </summary>
        /// <value>The audio volume.</value>
        public static VolumeControl VolCtrl
        {
            get { return TweakDisableAudio.volCtrl; }
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Loads the currently applied tweak value (workaround).
        /// </summary>
        public override void LoadCurrentValue()
        {
            // The live mute state is read rather than a stored setting, so muting done outside
            // this tweak shows up here too.
            Settings.UserSettings["Disable"].SetValue(VolCtrl.Mute);
            Settings.InitialUserSettings["Disable"].SetValue(VolCtrl.Mute);
        }

        /// <summary>
        /// Applies the Tweak.
        /// </summary>
        /// <remarks>The tweak is completly independent from other tweaks.
        /// Values of other tweaks are not taken into account.</remarks>
        public override void Apply()
        {
            bool disableAudio = Settings.UserSettings["Disable"].GetValue(false);
            // Off unmutes actively; it does not leave the current state as it was.
            VolCtrl.Mute = disableAudio;
        }

        #endregion
    }
}
