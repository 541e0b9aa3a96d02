// Stand-in for the shells ppsx.exe and pps.exe that the launcher starts, not a shell: prints
// the file it was started as, each argument in brackets and DEVPATH, then exits.
using System;
using System.IO;

internal class Stub
{
    static void Main(string[] args)
    {
        Console.WriteLine(Path.GetFileName(Environment.GetCommandLineArgs()[0]) + " [" + string.Join("] [", args) + "] DEVPATH=" + Environment.GetEnvironmentVariable("DEVPATH"));
    }
}
