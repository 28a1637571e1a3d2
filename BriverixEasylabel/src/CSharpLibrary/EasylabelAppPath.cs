/*
 * Reads the Path value of the App Paths registry key for easy.exe, using the Wow6432Node view on
 * 64-bit systems.
 */
using Microsoft.Win32;
using Briverix.Easylabel.OSVersion;

namespace Briverix.Easylabel.CSharpLibrary
{
    public class EasylabelAppPath
    {
        public static string AppPath()
        {
            RunningOSVersion osVersion = new RunningOSVersion();
            // Registry.GetValue gives "" when the key lacks Path and null when the key itself is
            // missing.
            if (osVersion.OSIs64Bit)
                return (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\App Paths\easy.exe", "Path", "");
            else return (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\App Paths\easy.exe", "Path", "");
        }
    }
}
