namespace branolix.RenmeRen.Lockdown.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Tweaks {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Tweaks() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("branolix.RenmeRen.Lockdown.Resources.Tweaks", typeof(Tweaks).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string strTweakAutoLoginOpenWindowsUserManagement {
            get {
                return ResourceManager.GetString("strTweakAutoLoginOpenWindowsUserManagement", resourceCulture);
            }
        }
        
        internal static string strTweakAutoLoginWithoutPassword {
            get {
                return ResourceManager.GetString("strTweakAutoLoginWithoutPassword", resourceCulture);
            }
        }
        
        internal static string strTweakAutoLoginWithoutPassword_Help {
            get {
                return ResourceManager.GetString("strTweakAutoLoginWithoutPassword_Help", resourceCulture);
            }
        }
        
        internal static string strTweakAutoLoginWithoutPassword_Password {
            get {
                return ResourceManager.GetString("strTweakAutoLoginWithoutPassword_Password", resourceCulture);
            }
        }
        
        internal static string strTweakAutoLoginWithoutPassword_Username {
            get {
                return ResourceManager.GetString("strTweakAutoLoginWithoutPassword_Username", resourceCulture);
            }
        }
        
        internal static string strTweakAutoStart {
            get {
                return ResourceManager.GetString("strTweakAutoStart", resourceCulture);
            }
        }
        
        internal static string strTweakAutoStart_Custom {
            get {
                return ResourceManager.GetString("strTweakAutoStart_Custom", resourceCulture);
            }
        }
        
        internal static string strTweakAutoStart_CustomPath {
            get {
                return ResourceManager.GetString("strTweakAutoStart_CustomPath", resourceCulture);
            }
        }

        internal static string strTweakAutoStart_DialogTitle {
            get {
                return ResourceManager.GetString("strTweakAutoStart_DialogTitle", resourceCulture);
            }
        }

        internal static string strTweakAutoStart_Disabled {
            get {
                return ResourceManager.GetString("strTweakAutoStart_Disabled", resourceCulture);
            }
        }

        internal static string strTweakAutoStart_FFPD {
            get {
                return ResourceManager.GetString("strTweakAutoStart_FFPD", resourceCulture);
            }
        }

        internal static string strTweakAutoStart_FFPDPathNotFound {
            get {
                return ResourceManager.GetString("strTweakAutoStart_FFPDPathNotFound", resourceCulture);
            }
        }

        internal static string strTweakAutoStart_FFTK {
            get {
                return ResourceManager.GetString("strTweakAutoStart_FFTK", resourceCulture);
            }
        }

        internal static string strTweakAutoStart_FFTKPathNotFound {
            get {
                return ResourceManager.GetString("strTweakAutoStart_FFTKPathNotFound", resourceCulture);
            }
        }

        internal static string strTweakAutoStart_Help {
            get {
                return ResourceManager.GetString("strTweakAutoStart_Help", resourceCulture);
            }
        }
        
        internal static string strTweakBootToDesktop {
            get {
                return ResourceManager.GetString("strTweakBootToDesktop", resourceCulture);
            }
        }
        
        internal static string strTweakBootToDesktop_Help {
            get {
                return ResourceManager.GetString("strTweakBootToDesktop_Help", resourceCulture);
            }
        }
        
        internal static string strTweakDisableAudio {
            get {
                return ResourceManager.GetString("strTweakDisableAudio", resourceCulture);
            }
        }
        
        internal static string strTweakDisableAudio_Help {
            get {
                return ResourceManager.GetString("strTweakDisableAudio_Help", resourceCulture);
            }
        }
        
        internal static string strTweakDisableAutoRun {
            get {
                return ResourceManager.GetString("strTweakDisableAutoRun", resourceCulture);
            }
        }
        
        internal static string strTweakDisableAutoRun_Help {
            get {
                return ResourceManager.GetString("strTweakDisableAutoRun_Help", resourceCulture);
            }
        }
        
        internal static string strTweakDisableChangePassword {
            get {
                return ResourceManager.GetString("strTweakDisableChangePassword", resourceCulture);
            }
        }
        
        internal static string strTweakDisableChangePassword_Help {
            get {
                return ResourceManager.GetString("strTweakDisableChangePassword_Help", resourceCulture);
            }
        }
        
        internal static string strTweakDisableErrorReporting {
            get {
                return ResourceManager.GetString("strTweakDisableErrorReporting", resourceCulture);
            }
        }
        
        internal static string strTweakDisableErrorReporting_Help {
            get {
                return ResourceManager.GetString("strTweakDisableErrorReporting_Help", resourceCulture);
            }
        }
        
        internal static string strTweakDisableLockWorkstation {
            get {
                return ResourceManager.GetString("strTweakDisableLockWorkstation", resourceCulture);
            }
        }
        
        internal static string strTweakDisableLockWorkstation_Help {
            get {
                return ResourceManager.GetString("strTweakDisableLockWorkstation_Help", resourceCulture);
            }
        }
        
        internal static string strTweakDisableMonitorStandby {
            get {
                return ResourceManager.GetString("strTweakDisableMonitorStandby", resourceCulture);
            }
        }
        
        internal static string strTweakDisableMonitorStandby_Help {
            get {
                return ResourceManager.GetString("strTweakDisableMonitorStandby_Help", resourceCulture);
            }
        }
        
        internal static string strTweakDisableScreensaver {
            get {
                return ResourceManager.GetString("strTweakDisableScreensaver", resourceCulture);
            }
        }
        
        internal static string strTweakDisableScreensaver_Help {
            get {
                return ResourceManager.GetString("strTweakDisableScreensaver_Help", resourceCulture);
            }
        }
        
        internal static string strTweakDisableSoundScheme {
            get {
                return ResourceManager.GetString("strTweakDisableSoundScheme", resourceCulture);
            }
        }
        
        internal static string strTweakDisableSoundScheme_Help {
            get {
                return ResourceManager.GetString("strTweakDisableSoundScheme_Help", resourceCulture);
            }
        }
        
        internal static string strTweakDisableTaskManager {
            get {
                return ResourceManager.GetString("strTweakDisableTaskManager", resourceCulture);
            }
        }
        
        internal static string strTweakDisableTaskManager_Help {
            get {
                return ResourceManager.GetString("strTweakDisableTaskManager_Help", resourceCulture);
            }
        }
        
        internal static string strTweakDisableWindowsKey {
            get {
                return ResourceManager.GetString("strTweakDisableWindowsKey", resourceCulture);
            }
        }
        
        internal static string strTweakDisableWindowsKey_Help {
            get {
                return ResourceManager.GetString("strTweakDisableWindowsKey_Help", resourceCulture);
            }
        }
        
        internal static string strTweakDisableWindowsUpdate {
            get {
                return ResourceManager.GetString("strTweakDisableWindowsUpdate", resourceCulture);
            }
        }
        
        internal static string strTweakDisableWindowsUpdate_Help {
            get {
                return ResourceManager.GetString("strTweakDisableWindowsUpdate_Help", resourceCulture);
            }
        }
        
        internal static string strTweakDisableWPFHardwareAcceleration {
            get {
                return ResourceManager.GetString("strTweakDisableWPFHardwareAcceleration", resourceCulture);
            }
        }
        
        internal static string strTweakDisableWPFHardwareAcceleration_Help {
            get {
                return ResourceManager.GetString("strTweakDisableWPFHardwareAcceleration_Help", resourceCulture);
            }
        }
        
        internal static string strTweakEnableWindowsFirewall {
            get {
                return ResourceManager.GetString("strTweakEnableWindowsFirewall", resourceCulture);
            }
        }
        
        internal static string strTweakEnableWindowsFirewall_Help {
            get {
                return ResourceManager.GetString("strTweakEnableWindowsFirewall_Help", resourceCulture);
            }
        }
        
        internal static string strTweakHibernateTask {
            get {
                return ResourceManager.GetString("strTweakHibernateTask", resourceCulture);
            }
        }
        
        internal static string strTweakHibernateTask_Help {
            get {
                return ResourceManager.GetString("strTweakHibernateTask_Help", resourceCulture);
            }
        }
        
        internal static string strTweakHideFastUserSwitching {
            get {
                return ResourceManager.GetString("strTweakHideFastUserSwitching", resourceCulture);
            }
        }
        
        internal static string strTweakHideFastUserSwitching_Help {
            get {
                return ResourceManager.GetString("strTweakHideFastUserSwitching_Help", resourceCulture);
            }
        }
        
        internal static string strTweakNoClose {
            get {
                return ResourceManager.GetString("strTweakNoClose", resourceCulture);
            }
        }
        
        internal static string strTweakNoClose_Help {
            get {
                return ResourceManager.GetString("strTweakNoClose_Help", resourceCulture);
            }
        }
        
        internal static string strTweakNoLogOff {
            get {
                return ResourceManager.GetString("strTweakNoLogOff", resourceCulture);
            }
        }
        
        internal static string strTweakNoLogOff_Help {
            get {
                return ResourceManager.GetString("strTweakNoLogOff_Help", resourceCulture);
            }
        }
        
        internal static string strTweakNoTrayItemsDisplay {
            get {
                return ResourceManager.GetString("strTweakNoTrayItemsDisplay", resourceCulture);
            }
        }
        
        internal static string strTweakNoTrayItemsDisplay_Help {
            get {
                return ResourceManager.GetString("strTweakNoTrayItemsDisplay_Help", resourceCulture);
            }
        }
        
        internal static string strTweakRestartTask {
            get {
                return ResourceManager.GetString("strTweakRestartTask", resourceCulture);
            }
        }
        
        internal static string strTweakRestartTask_Help {
            get {
                return ResourceManager.GetString("strTweakRestartTask_Help", resourceCulture);
            }
        }
        
        internal static string strTweakSetDesktopBackground {
            get {
                return ResourceManager.GetString("strTweakSetDesktopBackground", resourceCulture);
            }
        }
        
        internal static string strTweakSetDesktopBackground_Help {
            get {
                return ResourceManager.GetString("strTweakSetDesktopBackground_Help", resourceCulture);
            }
        }
        
        internal static string strTweakSetHighPerformancePowerPlan {
            get {
                return ResourceManager.GetString("strTweakSetHighPerformancePowerPlan", resourceCulture);
            }
        }
        
        internal static string strTweakSetHighPerformancePowerPlan_Help {
            get {
                return ResourceManager.GetString("strTweakSetHighPerformancePowerPlan_Help", resourceCulture);
            }
        }
        
        internal static string strTweakShutdownTask {
            get {
                return ResourceManager.GetString("strTweakShutdownTask", resourceCulture);
            }
        }
        
        internal static string strTweakShutdownTask_Help {
            get {
                return ResourceManager.GetString("strTweakShutdownTask_Help", resourceCulture);
            }
        }
        
        internal static string strTweakWindowsShell {
            get {
                return ResourceManager.GetString("strTweakWindowsShell", resourceCulture);
            }
        }
        
        internal static string strTweakWindowsShell_Default {
            get {
                return ResourceManager.GetString("strTweakWindowsShell_Default", resourceCulture);
            }
        }
        
        internal static string strTweakWindowsShell_DialogFilter {
            get {
                return ResourceManager.GetString("strTweakWindowsShell_DialogFilter", resourceCulture);
            }
        }
        
        internal static string strTweakWindowsShell_DialogTitle {
            get {
                return ResourceManager.GetString("strTweakWindowsShell_DialogTitle", resourceCulture);
            }
        }
        
        internal static string strTweakWindowsShell_Help {
            get {
                return ResourceManager.GetString("strTweakWindowsShell_Help", resourceCulture);
            }
        }
    }
}
