using System.Collections.Generic;

namespace RenmeRen.Common
{
    public static class ListHelper
    {
        /// <summary>
        /// Whether the list holds at least one entry.
        /// </summary>
        public static bool IsSet(List<string> list)
        {
            return list != null && list.Count > 0;
        }
    }
}
