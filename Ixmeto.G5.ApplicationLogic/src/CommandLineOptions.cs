/*
 * Maps start-up arguments, parsed by the CommandLine library from the Option attributes below,
 * onto raw properties and exposes typed views of them through ICommandLineOptions. The three
 * switches are kept as strings. Each counts as enabled for any text other than "false" in any
 * letter case, so "no", "0" or an empty value still enable it. The port is parsed only when it is
 * read and becomes null when it is empty or not an unsigned number. The retry count is passed
 * through unchanged.
 */
using CommandLine;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// Options handled at application start.
    /// </summary>
    public class CommandLineOptions : ICommandLineOptions
    {
        #region Properties

        /// <inheritdoc />
        public bool DoConnectionMonitoring => (string.Compare(ConnectionMonitoring, false.ToString(),
                                                   System.StringComparison.InvariantCultureIgnoreCase) != 0);

        /// <inheritdoc />
        public bool DoConnectionAbortOnError => (string.Compare(ConnectionAbortOnError, false.ToString(),
                                                     System.StringComparison.InvariantCultureIgnoreCase) != 0);

        /// <inheritdoc />
        public ushort NumberOfCommandRetries => CommandRetries;

        /// <inheritdoc />
        public bool SplashScreenEnabled => (string.Compare(SplashScreen, false.ToString(),
                                                System.StringComparison.InvariantCultureIgnoreCase) != 0);

        /// <inheritdoc />
        public System.Nullable<uint> DestinationEthernetPort
        {
            get
            {
                // Example: "502" gives 502, while the empty default, "abc" or "-1" fail to parse
                // and fall through to null.
                if (uint.TryParse(Port, out uint port))
                {
                    return port;
                }

                // Null tells callers that no usable port was given on the command line.
                return null;
            }
        }

        #endregion

        #region Commandline Options

        /// <summary>Enable/disable connection monitoring.</summary>
        [Option('m', "ConnectionMonitoring",
            Required = false,
            Default = "true",
            HelpText = "Value: true|false. Enable/disable connection monitoring.")]
        public string ConnectionMonitoring { get; set; } = true.ToString();

        /// <summary>Enable/disable connection abort on error.</summary>
        [Option('a', "ConnectionAbortOnError",
            Required = false,
            Default = "true",
            HelpText = "Value: true|false. Enable/disable connection abort on error.")]
        public string ConnectionAbortOnError { get; set; } = true.ToString();

        /// <summary>Destination Ethernet port.</summary>
        [Option('p', "Port",
            Required = false,
            Default = "",
            HelpText = "Destination Ethernet port.")]
        public string Port { get; set; } = "";

        /// <summary>Number of retries for each command. Integer greater zero.</summary>
        [Option('r', "CommandRetries",
            Required = false,
            Default = (ushort)1,
            HelpText = "Number of retries for each command.")]
        public ushort CommandRetries { get; set; } = 1;

        /// <summary>Enable/disable splash screen.</summary>
        [Option('s', "SplashScreen",
            Required = false,
            Default = "true",
            HelpText = "Value: true|false. Enable/disable splash screen.")]
        public string SplashScreen { get; set; } = true.ToString();

        #endregion
    }
}
