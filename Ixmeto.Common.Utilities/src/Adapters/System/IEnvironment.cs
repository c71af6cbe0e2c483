/*
 * Puts the static System.Environment members behind an interface, so callers can read process
 * bitness, the working directory and special folder paths, or end the process, through a
 * replaceable instance.
 */
using System;

namespace Ixmeto.Common.Utilities.Adapters.System
{
    public interface IEnvironment
    {
        bool Is64BitProcess { get; }
        string CurrentDirectory { get; }
        void Exit(int exitCode);
        string GetFolderPath(Environment.SpecialFolder specialFolder);
    }

    public class EnvironmentAdapter : IEnvironment
    {
        public bool Is64BitProcess => Environment.Is64BitProcess;
        public string CurrentDirectory => Environment.CurrentDirectory;

        /// <summary>
        /// Forwards to Environment.Exit, which ends the process, so no code after this call runs.
        /// </summary>
        public void Exit(int exitCode)
        {
            Environment.Exit(exitCode);
        }

        public string GetFolderPath(Environment.SpecialFolder specialFolder)
        {
            return Environment.GetFolderPath(specialFolder);
        }
    }
}
