namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
    using Ixmeto.G5.Common;

    /// <summary>
    /// Interface for querying information about the device.
    /// </summary>
    public interface IDeviceOverview : ICompositionOverview
    {
        /// <summary>
        /// Extends the composition overview with the local target id of the device.
        /// </summary>
        ITargetId GetLocalTargetId(byte callerId = 0);
    }
}
