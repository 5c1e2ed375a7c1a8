using System.Security.Principal;

namespace RenmeRen.Windows.Common.Helpers
{
    public static class SecurityPrincipalHelper
    {
        /// <summary>
        /// The SID of the user running this program.
        /// </summary>
        public static string GetCurrentUserId()
        {
            return WindowsIdentity.GetCurrent().User.Value;
        }

        public static bool IsAdministrator()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
