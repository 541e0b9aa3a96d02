using System;
using System.IO;
using Microsoft.Win32;
using RalleNix.PortablePS;
using Xunit;

public class LauncherTests
{
    const string EngineKey = @"SOFTWARE\Microsoft\PowerShell\1\PowerShellEngine";

    static LauncherTests()
    {
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
    }

    static void SetVersion(string version)
    {
        Registry.LocalMachine.DeleteSubKeyTree(EngineKey, false);
        if (version != null) using (RegistryKey key = Registry.LocalMachine.CreateSubKey(EngineKey)) key.SetValue("PowerShellVersion", version);
    }

    [Theory]
    [InlineData(null, InstalledPowerShellVersion.NOTINSTALLED)]
    [InlineData("1.0", InstalledPowerShellVersion.V1)]
    [InlineData("2.0", InstalledPowerShellVersion.V2)]
    public void ReadsInstalledVersionFromRegistry(string version, InstalledPowerShellVersion expected)
    {
        SetVersion(version);
        Assert.Equal(expected, PSHelper.GetInstalledVersion());
    }
}
