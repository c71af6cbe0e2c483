/*
 * Sets out the connection to a G5 device. A caller connects over a device communication,
 * optionally choosing monitoring, abort on error and a command retry count, then disconnects, and
 * the connection reports changes through an event. Reads and writes act either on parameters,
 * addressed by index and sub-index, or on variables, addressed by address and offset. Each call
 * also takes a device id and a board id, plus a caller id that defaults to 0. Typed overloads
 * restrict T to IConvertible, while the byte-array overloads take a timeout that defaults to 100.
 * The interface also carries the inherited heartbeat check.
 */
using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceAccess.Communication;
using System;

namespace Ixmeto.G5.DeviceControl
{
    public interface ITopConIo : IDeviceConnectionMonitoring
    {
        bool Connect(IDeviceCommunication deviceCommunication);
        bool Connect(IDeviceCommunication deviceCommunication, bool activateMonitoring);
        bool Connect(IDeviceCommunication deviceCommunication, bool activateMonitoring, bool abortOnError);
        bool Connect(IDeviceCommunication deviceCommunication, bool activateMonitoring, bool abortOnError, ushort numberOfCommandRetries);
        bool Disconnect();
        bool IsConnected { get; }

        event ConnectionChangedDelegate OnConnectionChanged;

        bool StartCommunication();
        bool StopCommunication();

        CommunicationParameterBase GetConnectionConfig();

        short DeviceTypeNumber { get; }
        G5DeviceType DeviceType { get; }
        T ReadParameter<T>(IDeviceParameter<T> deviceParameter, ushort deviceId, ushort boardId, byte callerId = 0) where T : IConvertible;
        T WriteParameter<T>(IDeviceParameter<T> deviceParameter, ushort deviceId, ushort boardId, byte callerId = 0) where T : IConvertible;
        /// <summary>
        /// The block read takes dataSize because, unlike the typed reads, a byte array gives no
        /// fixed length to fetch.
        /// </summary>
        byte[] ReadParameter(IDeviceParameter<byte[]> deviceParameter, ushort deviceId, ushort boardId, uint dataSize, int timeout = 100, byte callerId = 0);
        byte[] WriteParameter(IDeviceParameter<byte[]> deviceParameter, ushort deviceId, ushort boardId, int timeout = 100, byte callerId = 0);

        T ReadVariable<T>(IDeviceVariable<T> deviceVariable, ushort deviceId, ushort boardId, byte callerId = 0) where T : IConvertible;
        T WriteVariable<T>(IDeviceVariable<T> deviceVariable, ushort deviceId, ushort boardId, byte callerId = 0) where T : IConvertible;
        byte[] ReadVariable(IDeviceVariable<byte[]> deviceVariable, ushort deviceId, ushort boardId, uint dataSize, int timeout = 100, byte callerId = 0);
        byte[] WriteVariable(IDeviceVariable<byte[]> deviceVariable, ushort deviceId, ushort boardId, int timeout = 100, byte callerId = 0);
        ushort TransferUnitSize { get; }

        void SuspendAutoUpdate();
        void ResumeAutoUpdate();
    }
}
