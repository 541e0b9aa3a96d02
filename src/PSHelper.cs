/*
 * Reads the PowerShell engine version string from the local machine registry and maps it to an
 * enum value.
 */
using Microsoft.Win32;

namespace RalleNix.PortablePS
{
    public enum InstalledPowerShellVersion { NOTINSTALLED, V1, V2 }

    public static class PSHelper
    {
        public static InstalledPowerShellVersion GetInstalledVersion()
        {
            string version = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\PowerShell\1\PowerShellEngine", "PowerShellVersion", null) as string;
            if (version == null) return InstalledPowerShellVersion.NOTINSTALLED;
            // Any string not starting with "1.", such as "3.0", is reported as V2.
            return version.StartsWith("1.") ? InstalledPowerShellVersion.V1 : InstalledPowerShellVersion.V2;
        }
    }
}
