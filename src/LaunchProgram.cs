/*
 * Starts one of two executables in its own directory, passing on its arguments, and waits for it
 * to exit. It rejoins the arguments, notes whether they ask for XML input format, finds its own
 * directory from the assembly location and asks PSHelper whether PowerShell is installed. If it
 * is, it runs ppsx.exe with DEVPATH set to that directory; otherwise it runs pps.exe. Any
 * exception is printed, and the console then waits for Enter.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using RalleNix.PortablePS;

namespace LaunchPortPS
{
    internal class LaunchProgram
    {
        public static bool isxmloutput = false;

        static void Main(string[] args)
        {
            try
            {
                Console.Title = "Portable PowerShell (C)2008-2011 RalleNix LLC";
                string strCommandLineArgs = "";

                foreach (String argument in args)
                {
                    // Arguments are rejoined with single spaces; one that contains a space goes in
                    // double quotes, so it reaches the child whole. The trailing space
                    // is harmless.
                    strCommandLineArgs += (argument.Contains(" ") ? "\"" + argument + "\"" : argument) + " ";
                }

                // The search ignores case and needs exactly one space; the arguments
                // {"-inputFormat", "xml"} join to "-inputFormat xml ", which matches.
                if (strCommandLineArgs.IndexOf("-inputFormat xml", 0, StringComparison.OrdinalIgnoreCase) >= 0) isxmloutput = true;
                string strExecutableLocation = string.Empty;
                Assembly assembly = Assembly.GetAssembly(typeof(LaunchProgram));
                if (assembly != null)
                {
                    strExecutableLocation = assembly.Location;
                }

                string strDirectory = Path.GetDirectoryName(strExecutableLocation);

                InstalledPowerShellVersion PSInstallVersion = PSHelper.GetInstalledVersion();
                bool PSFound = PSInstallVersion != InstalledPowerShellVersion.NOTINSTALLED;
                ProcessStartInfo psi = null;
                if (PSFound)
                {
                    psi = new ProcessStartInfo(strDirectory + "\\ppsx.exe", strCommandLineArgs);
                    // DEVPATH goes only into the child's environment, not the launcher's.
                    psi.EnvironmentVariables["DEVPATH"] = strDirectory;
                }
                else psi = new ProcessStartInfo(strDirectory + "\\pps.exe", strCommandLineArgs);
                
                // Must be false, or the EnvironmentVariables change is not applied when the
                // process starts.
                psi.UseShellExecute = false;
                Process proc = Process.Start(psi);
                // Waiting keeps the launcher alive until the child ends.
                proc.WaitForExit();
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception Occurred in Launcher :" + e.ToString());
                Console.WriteLine("Press any key to exit");
                Console.ReadLine();
            }
        }


    }
}
