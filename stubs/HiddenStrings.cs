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
