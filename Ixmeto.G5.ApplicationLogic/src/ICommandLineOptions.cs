namespace Ixmeto.G5.ApplicationLogic
{
    /// <inheritdoc cref="CommandLineOptions" />
    public interface ICommandLineOptions
    {
        /// <summary>
        /// If set the connection to the device is started in connection monitoring mode
        /// </summary>
        bool DoConnectionMonitoring { get; }

        /// <summary>
        /// Shall the connection to the device be canneled on connection error
        /// </summary>
        /// <remarks>
        /// Has currently no effect
        /// </remarks>
        bool DoConnectionAbortOnError { get; }

        /// <summary>
        /// The number of retries on sent commands to the device
        /// </summary>
        /// <remarks>
        /// Has currently no effect
        /// </remarks>
        ushort NumberOfCommandRetries { get; }

        /// <summary>
        /// Used to connect to specific tcp sockets
        /// </summary>
        /// <remarks>
        /// Hiding field for communication board shared memory address 'XntAddr"
        /// </remarks>
        uint? DestinationEthernetPort { get; }

        /// <summary>
        /// If <see langword="false"/> no splash screen is shown
        /// </summary>
        /// <remarks>
        /// Also no splash screen pane is shown behind dialog windows
        /// </remarks>
        bool SplashScreenEnabled { get; }
    }
}
