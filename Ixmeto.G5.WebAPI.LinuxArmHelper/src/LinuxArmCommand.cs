/*
 * Starts a program directly, without a shell, and returns its standard output; success means exit
 * code 0 within the time limit.
 */
using System.Diagnostics;

namespace Ixmeto.G5.WebAPI.LinuxArmHelper
{
    /// <summary>
    /// Runs a program of the HMI module's Linux and returns its exit code and standard output.
    /// </summary>
    internal static class LinuxArmCommand
    {
        public static (bool success, string output) Run(string fileName, string arguments, int timeoutMs = 10000)
        {
            ProcessStartInfo psi = new ProcessStartInfo(fileName, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using Process process = Process.Start(psi);
            // Process.Start may return null; exceptions from starting the program reach the
            // caller.
            if (process == null)
            {
                return (false, string.Empty);
            }
            string output = process.StandardOutput.ReadToEnd();
            if (!process.WaitForExit(timeoutMs))
            {
                // A process still running at the limit is killed and reported as failed, together
                // with the output already read.
                process.Kill();
                return (false, output);
            }
            return (process.ExitCode == 0, output);
        }
    }
}
