// STAND-IN for the program's hidden strings. The code hides many of its own strings and
// resource names behind numbered look-ups and accessors with scrambled names. They are not
// decoded here: every id and member answers null. A job that needs one of them is blocked by it.

public static class StringLookup
{
    public static string GetString(int id)
    {
        return null;
    }
}

namespace App.ConsoleHost
{
    public static class StringTable
    {
        public static string ReadString(int id)
        {
            return null;
        }
    }
}

namespace App.Launcher
{
    /// <summary>
    /// The hidden members of classes that also have readable ones.
    /// </summary>
    public static class HiddenMembers
    {
        public static string so() => null;

        public static string se() => null;

        public static string yt() => null;

        public static string yk() => null;
    }

    public static class LocalizedResources
    {
        public static string GetLocalizedText01() => null;

        public static string GetLocalizedText02() => null;

        public static string GetLocalizedText03() => null;

        public static string GetLocalizedText04() => null;

        public static string GetLocalizedText05() => null;

        public static string GetLocalizedText06() => null;

        public static string GetLocalizedText08() => null;

        public static string GetLocalizedText09() => null;

        public static string GetLocalizedText10() => null;

        public static string GetLocalizedText11() => null;

        public static string GetLocalizedText12() => null;

        public static string GetLocalizedText13() => null;

        public static string GetLocalizedText14() => null;

        public static string GetLocalizedText15() => null;

        public static string GetLocalizedText16() => null;

        public static string GetLocalizedText17() => null;

        public static string GetLocalizedText18() => null;

        public static string GetLocalizedText19() => null;

        public static string GetLocalizedText20() => null;

        public static string GetLocalizedText21() => null;

        public static string GetLocalizedText22() => null;
    }

    public static class DisplayText
    {
        public static string vi() => null;

        public static string vj() => null;

        public static string vk() => null;

        public static string vo() => null;

        public static string vu() => null;

        public static string vx() => null;

        public static string wc() => null;

        public static string wd() => null;

        public static string wi() => null;
    }

    public static class LockdownText
    {
        public static string wp() => null;

        public static string wq() => null;

        public static string wu() => null;

        public static string ww() => null;

        public static string wx() => null;

        public static string xa() => null;

        public static string xc() => null;

        public static string xf() => null;

        public static string xg() => null;

        public static string xh() => null;

        public static string xj() => null;

        public static string xk() => null;

        public static string xl() => null;

        public static string xm() => null;
    }
}
