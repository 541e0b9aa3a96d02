/*
 * Tests version detection against a scratch registry, then runs the launcher as a child process
 * and checks which shell it starts, the quoted arguments, DEVPATH, and the error report when it
 * sits alone in an empty directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using RalleNix.PortablePS;
using Xunit;

public class LauncherTests
{
    const string EngineKey = @"SOFTWARE\Microsoft\PowerShell\1\PowerShellEngine";
    static readonly string Launcher = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LaunchPortPS.exe");

    static LauncherTests()
    {
        // Under Mono, registry writes go to this fresh temporary directory, set once before any
        // test runs.
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
    }

    static void SetVersion(string version)
    {
        // Passing false means an absent key raises no error; a null version leaves the key gone,
        // which reads as NOTINSTALLED.
        Registry.LocalMachine.DeleteSubKeyTree(EngineKey, false);
        if (version != null) using (RegistryKey key = Registry.LocalMachine.CreateSubKey(EngineKey)) key.SetValue("PowerShellVersion", version);
    }

    static string Launch(string launcher)
    {
        Process proc = Process.Start(new ProcessStartInfo(launcher, "-File \"my script.ps1\"") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
        // Closing stdin means a wait for a key press reaches end of input instead of blocking the
        // test.
        proc.StandardInput.Close();
        return proc.StandardOutput.ReadToEnd();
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

    [Theory]
    [InlineData(null, "pps.exe", false)]
    [InlineData("2.0", "ppsx.exe", true)]
    public void StartsShellWithArguments(string version, string shell, bool devpath)
    {
        SetVersion(version);
        // The quoted argument must arrive as one bracketed item, and DEVPATH is empty for pps.exe.
        Assert.Contains(shell + " [-File] [my script.ps1] DEVPATH=" + (devpath ? Path.GetDirectoryName(Launcher) : "") + "\n", Launch(Launcher));
    }

    [Fact]
    public void ReportsMissingShell()
    {
        string alone = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName + "/LaunchPortPS.exe";
        File.Copy(Launcher, alone);
        string output = Launch(alone);
        Assert.Contains("Exception Occurred in Launcher", output);
        Assert.Contains("Press any key to exit", output);
    }
}
