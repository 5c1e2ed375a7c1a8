namespace branolix.RenmeRen.Lockdown.Tweaks
{
    /// <summary>
    /// Constants of the older tweaks.
    /// </summary>
    internal static class Common
    {
        /// <summary>
        /// Task names are this prefix plus the user's SID.
        /// </summary>
        public const string C_PREFIX_TASK_SNMPSHUTDOWN = "MBFFLT_SNMPShutdown_Schedule_";

        public const string C_PREFIX_TASK_WOL = "MBFFLT_WoL_Schedule_";

        /// <summary>
        /// The key of a tweak's task description in the message resources: {0} is the class name.
        /// </summary>
        public const string C_MSG_RESOURCE_DESCRIPTION_TWEAK = "{0}_Description";
    }
}
