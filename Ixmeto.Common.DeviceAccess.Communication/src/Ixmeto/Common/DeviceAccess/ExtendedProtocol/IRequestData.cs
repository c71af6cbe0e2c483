namespace Ixmeto.Common.DeviceAccess.ExtendedProtocol
{

    /// <summary>
    /// Interface for sending request data.
    /// </summary>
    public interface IRequestData
    {
        /// <summary>
        /// <br>Data type: 16 bit unsigned</br>
        /// The type of the device.
        /// </summary>
        ushort DeviceType { get; }

        /// <summary>
        /// <br>Data type: 16 bit unsigned</br>
        /// The index of the object in the object list.
        /// </summary>
        ushort Index { get; }

        /// <summary>
        /// <br>Data type: 8 bit unsigned</br>
        /// The subindex of the object in the object list.
        /// </summary>
        byte SubIndex { get; }

        /// <summary>
        /// Provides properties to identify a specific SUB or device.
        /// </summary>
        TargetId TargetId { get; }

        /// <summary>
        /// <br>Data type: 64 bit unsigned</br>
        /// The secret shared key for a encrypted communication.
        /// </summary>
        /// <returns>The secret shared key for a encrypted communication</returns>
        ulong Key();
    }
}
