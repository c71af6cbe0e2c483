/*
 * Writes typed values or raw byte blocks to a device object addressed by device, board, index and
 * subindex, mirroring the reader. The mediator supplies the device type for RequestData, and the
 * logic system's ValueItemHelper performs the write. Any CommResultT other than ESuccess is thrown
 * as a ValueItemException carrying that result.
 */
using System;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.Api.System.Internals
{
    internal sealed class DataExchangeWriter
    {
        private readonly SystemMediator _systemMediator;

        internal DataExchangeWriter(SystemMediator systemMediator)
        {
            // Rejecting a null mediator here lets every write use it without further checks.
            _systemMediator = systemMediator ?? throw new ArgumentNullException(nameof(systemMediator));
        }

        internal void WriteValue<T>(ushort deviceId, ushort boardId, uint index, uint subIndex, T value, byte callerId) where T : IConvertible
        {
            // Same narrowing as the reader: index keeps its low 16 bits, and subIndex, deviceId
            // and boardId keep their low 8, so device 0x1FF is addressed as 0xFF.
            var request = new RequestData((ushort)_systemMediator.GetDeviceType(deviceId, boardId), (ushort)index, (byte)subIndex, (byte)deviceId, (byte)boardId);
            var valueItemHelper = _systemMediator.LogicSystem.ValueItemHelper;
            CommResultT commResult = CommResultT.Undefined;

            // The branch follows T's TypeCode, and the (type)(object)value unbox is valid because
            // that code fixes T's runtime type; an enum T takes the branch of its underlying type.
            switch (Type.GetTypeCode(typeof(T)))
            {
                case TypeCode.Int64:
                    commResult = valueItemHelper.SetInt64ValueInDevice(callerId, request, (long)(object)value);
                    break;
                case TypeCode.UInt64:
                    commResult = valueItemHelper.SetUInt64ValueInDevice(callerId, request, (ulong)(object)value);
                    break;
                case TypeCode.Int32:
                    commResult = valueItemHelper.SetInt32ValueInDevice(callerId, request, (int)(object)value);
                    break;
                case TypeCode.UInt32:
                    commResult = valueItemHelper.SetUInt32ValueInDevice(callerId, request, (uint)(object)value);
                    break;
                case TypeCode.Int16:
                    commResult = valueItemHelper.SetInt16ValueInDevice(callerId, request, (short)(object)value);
                    break;
                case TypeCode.UInt16:
                    commResult = valueItemHelper.SetUInt16ValueInDevice(callerId, request, (ushort)(object)value);
                    break;
                case TypeCode.SByte:
                    commResult = valueItemHelper.SetInt8ValueInDevice(callerId, request, (sbyte)(object)value);
                    break;
                case TypeCode.Byte:
                    commResult = valueItemHelper.SetUInt8ValueInDevice(callerId, request, (byte)(object)value);
                    break;
                case TypeCode.Single:
                    commResult = valueItemHelper.SetSingleValueInDevice(callerId, request, (float)(object)value);
                    break;
                case TypeCode.Double:
                    commResult = valueItemHelper.SetDoubleValueInDevice(callerId, request, (double)(object)value);
                    break;
                case TypeCode.String:
                    commResult = valueItemHelper.SetStringValueInDevice(callerId, request, (string)(object)value);
                    break;
                // Unlisted types such as bool or decimal reach no Set call and leave commResult at
                // Undefined.
                default:
                    break;
            }

            // Nothing is returned on success; failure is reported only through the exception.
            if (commResult != CommResultT.ESuccess)
            {
                throw new ValueItemException(
                    $"Cannot write object to Device. DeviceId: 0x{deviceId:x} | BoardId: 0x{boardId:x} | Index: 0x{index:x} | {subIndex:x}.", commResult);
            }
        }

        /// <summary>
        /// Sends the whole array as one block, passing the TopConIo transfer unit size to the
        /// helper together with it.
        /// </summary>
        internal void WriteData(ushort deviceId, ushort boardId, uint index, uint subIndex, byte[] data, byte callerId)
        {
            var request = new RequestData((ushort)_systemMediator.GetDeviceType(deviceId, boardId), (ushort)index, (byte)subIndex, (byte)deviceId, (byte)boardId);
            CommResultT commResult = _systemMediator.LogicSystem.ValueItemHelper.SetDataBlockValueInDevice(callerId, request, data, _systemMediator.LogicSystem.TopConIo.TransferUnitSize);

            if (commResult != CommResultT.ESuccess)
            {
                throw new ValueItemException(
                    $"Cannot write object to Device. DeviceId: 0x{deviceId:x} | BoardId: 0x{boardId:x} | Index: 0x{index:x} | {subIndex:x}.", commResult);
            }
        }
    }
}
