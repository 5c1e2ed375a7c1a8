using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;

/// <summary>
/// Starting programs, and where the RenmeRen player is installed.
/// </summary>
public static class ShellHelper
{
    /// <summary>
    /// The full path of the RenmeRen player, which is installed beside this program, or an
    /// empty string when it is not there.
    /// </summary>
    public static string GetInstallDirectory()
    {
        string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), RenmeRen.SharedResources.Consts.Player.FILENAME_EXE);
        return File.Exists(path) ? path : string.Empty;
    }

    /// <summary>
    /// Whether two paths or account names name the same thing, ignoring case.
    /// </summary>
    public static bool PathsMatch(string first, string second)
    {
        return string.Equals(first?.TrimEnd('\\'), second?.TrimEnd('\\'), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Starts a program or opens a document; a failure is shown to the owner window. A 32-bit
    /// process on 64-bit Windows can turn off the file-system redirection, so that System32
    /// tools are found.
    /// </summary>
    public static void LaunchProcess(Window owner, string path, string arguments, bool disableWow64FsRedirection)
    {
        bool redirect = disableWow64FsRedirection && Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess;
        IntPtr oldValue = IntPtr.Zero;
        try
        {
            if (redirect)
            {
                Wow64DisableWow64FsRedirection(out oldValue);
            }
            Process.Start(new ProcessStartInfo(Environment.ExpandEnvironmentVariables(path), arguments) { UseShellExecute = true });
        }
        catch (Exception ex)
        {
            RenmeRen.Windows.UI.Controls.Dialogs.MessageBox.Error(owner, ex.Message, true);
        }
        finally
        {
            if (redirect)
            {
                Wow64RevertWow64FsRedirection(oldValue);
            }
        }
    }

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern bool Wow64DisableWow64FsRedirection(out IntPtr oldValue);

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern bool Wow64RevertWow64FsRedirection(IntPtr oldValue);
}
