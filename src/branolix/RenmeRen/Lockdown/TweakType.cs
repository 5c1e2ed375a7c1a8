/*
 * Declares two enums: six tweak value kinds and three menu groups.
 */
using System;

namespace branolix.RenmeRen.Lockdown
{
    public enum TweakType { String, Bool, Int, Double, StringList, Custom };

    public enum TweakMenu { StartupShutdown, Security, ContinousOperation };
}
