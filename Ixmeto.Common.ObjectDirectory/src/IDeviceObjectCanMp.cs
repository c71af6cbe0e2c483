namespace Ixmeto.Common.ObjectDirectory
{
    /// <summary>
    /// Transmit and receive signal data carried by an object; null identifiers mean none is
    /// assigned.
    /// </summary>
    public interface IDeviceObjectCanMp
    {
        /// <summary>
        /// Gets or sets the transmit signal identifier.
        /// </summary>
        /// <value>
        /// The transmit signal identifier.
        /// </value>
        uint? TransmitSignalId { get; set; }

        /// <summary>
        /// Gets or sets the name of the transmit signal.
        /// </summary>
        /// <value>
        /// The name of the transmit signal.
        /// </value>
        string TransmitSignalName { get; set; }

        /// <summary>
        /// Gets or sets the receive signal identifier.
        /// </summary>
        /// <value>
        /// The receive signal identifier.
        /// </value>
        uint? ReceiveSignalId { get; set; }

        /// <summary>
        /// Gets or sets the name of the receive signal.
        /// </summary>
        /// <value>
        /// The name of the receive signal.
        /// </value>
        string ReceiveSignalName { get; set; }
    }
}
