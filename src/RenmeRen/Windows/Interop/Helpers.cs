using System.Runtime.InteropServices;

namespace RenmeRen.Windows.Interop
{
    public static class Helpers
    {
        private const int SM_MAXIMUMTOUCHES = 95;

        /// <summary>
        /// How many touch points the screens take at once; 0 without touch input.
        /// </summary>
        public static int GetMaxTouchPoints()
        {
            return GetSystemMetrics(SM_MAXIMUMTOUCHES);
        }

        [DllImport("user32.dll")]
        private static extern int GetSystemMetrics(int index);
    }
}
