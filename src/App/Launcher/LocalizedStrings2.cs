namespace App.Launcher
{
    /// <summary>
    /// The readable texts of LocalizedStrings2, from Texts.resx; the class's own resources have
    /// a hidden base name.
    /// </summary>
    public sealed partial class LocalizedStrings2
    {
        public static string so() => HiddenMembers.so();

        public static string se() => HiddenMembers.se();

        /// <summary>
        /// The same rule as InfoFormatter applies: the resource key is the member's name.
        /// </summary>
        public static string AutoLoginMissingUserError() => Texts.Get(nameof(AutoLoginMissingUserError));

        public static string GetCompanyPrefix() => Texts.Get(nameof(GetCompanyPrefix));

        public static string GetProductSuffix() => Texts.Get(nameof(GetProductSuffix));

        public static string GetProductName() => Texts.Get(nameof(GetProductName));

        public static string AutoStartValidateRenmerenMustNotBeShell() => Texts.Get(nameof(AutoStartValidateRenmerenMustNotBeShell));

        public static string AutoStartValidateRenmerenNotInstalled() => Texts.Get(nameof(AutoStartValidateRenmerenNotInstalled));

        public static string GetHibernateTaskDescription() => Texts.Get(nameof(GetHibernateTaskDescription));

        public static string RestartTaskTitle() => Texts.Get(nameof(RestartTaskTitle));

        public static string ShutdownTaskTitle() => Texts.Get(nameof(ShutdownTaskTitle));

        public static string ScheduledTaskDescription() => Texts.Get(nameof(ScheduledTaskDescription));

        public static string ShellNotSpecifiedMessage() => Texts.Get(nameof(ShellNotSpecifiedMessage));

        public static string ShellConflictsWithAutoStartMessage() => Texts.Get(nameof(ShellConflictsWithAutoStartMessage));

        public static string ShellNotFoundMessage() => Texts.Get(nameof(ShellNotFoundMessage));

        public static string GetUserSettingsText() => Texts.Get(nameof(GetUserSettingsText));

        public static string GetComputerSettingsText() => Texts.Get(nameof(GetComputerSettingsText));

        public static string GetAutoLoginSettingsText() => Texts.Get(nameof(GetAutoLoginSettingsText));

        public static string GetErrorListText() => Texts.Get(nameof(GetErrorListText));
    }

    /// <summary>
    /// The program's readable texts (Texts.resx).
    /// </summary>
    internal static class Texts
    {
        /// <summary>
        /// The base name must be the namespace plus the resx file name. If it does not match, every
        /// Get throws MissingManifestResourceException.
        /// </summary>
        private static readonly System.Resources.ResourceManager ResourceManager = new System.Resources.ResourceManager("App.Launcher.Texts", typeof(Texts).Assembly);

        public static string Get(string name)
        {
            // Looks up the current UI culture, falls back to the neutral resources, and returns
            // null for an unknown name.
            return ResourceManager.GetString(name);
        }
    }
}
