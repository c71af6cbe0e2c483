/*
 * Reads single typed values or raw byte blocks from a device object addressed by device, board,
 * index and subindex, going through the shared SystemMediator. Each read first asks the mediator
 * for the device type of the device and board pair and packs it with the address into a
 * RequestData. It then calls the logic system's ValueItemHelper and turns any non-success
 * CommResultT into a ValueItemException.
 */
using System;
using System.Linq;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.Api.System.Internals
{
    internal sealed class DataExchangeReader
    {
        private readonly SystemMediator _systemMediator;

        /// <summary>
        /// Null mediator throws at construction, so later reads can dereference it without checks.
        /// </summary>
        internal DataExchangeReader(SystemMediator systemMediator)
        {
            _systemMediator = systemMediator ?? throw new ArgumentNullException(nameof(systemMediator));
        }

        /// <summary>
        /// Picks the helper method from T's TypeCode; T is the type the caller expects the device
        /// object to hold, and callerId is forwarded unchanged to the helper.
        /// </summary>
        internal T ReadValue<T>(ushort deviceId, ushort boardId, uint index, uint subIndex, byte callerId) where T : IConvertible
        {
            // Only the low bits survive the casts: index keeps 16 bits, and subIndex, deviceId and
            // boardId keep 8, so index 0x12345 is requested as 0x2345 while the exception message
            // still prints the uncast values.
            var request = new RequestData((ushort)_systemMediator.GetDeviceType(deviceId, boardId), (ushort)index, (byte)subIndex, (byte)deviceId, (byte)boardId);
            var valueItemHelper = _systemMediator.LogicSystem.ValueItemHelper;
            CommResultT commResult = CommResultT.Undefined;
            T value = default(T);

            // An enum T reports the TypeCode of its underlying type, so an int-based enum takes
            // the Int32 branch and its unboxing cast below succeeds.
            switch (Type.GetTypeCode(typeof(T)))
            {
                case TypeCode.Int64:
                    long tempInt64;
                    commResult = valueItemHelper.GetInt64ValueFromDevice(callerId, request, out tempInt64);
                    // Boxing to object and unboxing to T is allowed here because the matched
                    // TypeCode guarantees T is long or an enum over long.
                    value = (T)(object)tempInt64;
                    break;
                case TypeCode.UInt64:
                    ulong tempUInt64;
                    commResult = valueItemHelper.GetUInt64ValueFromDevice(callerId, request, out tempUInt64);
                    value = (T)(object)tempUInt64;
                    break;
                case TypeCode.Int32:
                    int tempInt32;
                    commResult = valueItemHelper.GetInt32ValueFromDevice(callerId, request, out tempInt32);
                    value = (T)(object)tempInt32;
                    break;
                case TypeCode.UInt32:
                    uint tempUInt32;
                    commResult = valueItemHelper.GetUInt32ValueFromDevice(callerId, request, out tempUInt32);
                    value = (T)(object)tempUInt32;
                    break;
                case TypeCode.Int16:
                    short tempInt16;
                    commResult = valueItemHelper.GetInt16ValueFromDevice(callerId, request, out tempInt16);
                    value = (T)(object)tempInt16;
                    break;
                case TypeCode.UInt16:
                    ushort tempUInt16;
                    commResult = valueItemHelper.GetUInt16ValueFromDevice(callerId, request, out tempUInt16);
                    value = (T)(object)tempUInt16;
                    break;
                case TypeCode.SByte:
                    sbyte tempSByte;
                    commResult = valueItemHelper.GetInt8ValueFromDevice(callerId, request, out tempSByte);
                    value = (T)(object)tempSByte;
                    break;
                case TypeCode.Byte:
                    byte tempByte;
                    commResult = valueItemHelper.GetUInt8ValueFromDevice(callerId, request, out tempByte);
                    value = (T)(object)tempByte;
                    break;
                case TypeCode.Single:
                    float tempSingle;
                    commResult = valueItemHelper.GetSingleValueFromDevice(callerId, request, out tempSingle);
                    value = (T)(object)tempSingle;
                    break;
                case TypeCode.Double:
                    double tempDouble;
                    commResult = valueItemHelper.GetDoubleValueFromDevice(callerId, request, out tempDouble);
                    value = (T)(object)tempDouble;
                    break;
                case TypeCode.String:
                    string tempString;
                    commResult = valueItemHelper.GetStringValueFromDevice(callerId, request, out tempString);
                    value = (T)(object)tempString;
                    break;
                // Types with no case, such as bool, char or decimal, make no device call and leave
                // commResult at Undefined and value at default(T).
                default:
                    break;
            }

            // Any result other than ESuccess throws, so a value is returned only after the helper
            // reported success.
            if (commResult != CommResultT.ESuccess)
            {
                throw new ValueItemException(
                    $"Cannot read object from Device. DeviceId: 0x{deviceId:x} | BoardId: 0x{boardId:x} | Index: 0x{index:x} | {subIndex:x}.", commResult);
            }

            return value;
        }

        /// <summary>
        /// Reads dataSize bytes as one block; the transfer unit size taken from the logic system's
        /// TopConIo is handed to the helper along with it, and the filled array comes back through
        /// the out parameter.
        /// </summary>
        internal byte[] ReadData(ushort deviceId, ushort boardId, uint index, uint subIndex, uint dataSize, byte callerId)
        {
            var request = new RequestData((ushort)_systemMediator.GetDeviceType(deviceId, boardId), (ushort)index, (byte)subIndex, (byte)deviceId, (byte)boardId);
            CommResultT commResult;
            byte[] data;

            commResult = _systemMediator.LogicSystem.ValueItemHelper.GetDataBlockValueFromDevice(callerId, request, out data, dataSize, _systemMediator.LogicSystem.TopConIo.TransferUnitSize);

            if (commResult != CommResultT.ESuccess)
            {
                throw new ValueItemException(
                    $"Cannot read object from Device. DeviceId: 0x{deviceId:x} | BoardId: 0x{boardId:x} | Index: 0x{index:x} | {subIndex:x}.", commResult);
            }

            return data;
        }
    }
}
