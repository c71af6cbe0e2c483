/*
 * Declares a factory that hands out value items for 16-, 32- and 64-bit, block and string data,
 * each keyed by request data and a DeviceIoSink target.
 */
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.DeviceControl.ValueItems
{
    public interface IRealValueItemFactory
    {
        RealValueUpdater ValueItemUpdater { get; set; }
        ValueItem Get16BitValueItem(IRequestData requestData, DeviceIoSink target);
        ValueItem Get32BitValueItem(IRequestData requestData, DeviceIoSink target);
        ValueItem Get64BitValueItem(IRequestData requestData, DeviceIoSink target);
        ValueItem GetBlockValueItem(IRequestData requestData, DeviceIoSink target);
        ValueItem GetStringValueItem(IRequestData requestData, DeviceIoSink target);
        /// <summary>
        /// Unsubscribing uses the same request data and target pair as the getters.
        /// </summary>
        bool UnsubscribeValueItem(IRequestData requestData, DeviceIoSink target);
        /// <summary>
        /// Assigns a communication channel to the given target.
        /// </summary>
        void SetDeviceCommChannelForTarget(IDeviceCommunication commChannel, DeviceIoSink target);
        void Release();
    }
}
