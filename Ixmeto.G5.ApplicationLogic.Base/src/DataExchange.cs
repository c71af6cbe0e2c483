/*
 * Abstract base that reads and writes single typed values and raw byte blocks on one device
 * object, addressed by the object's group index and object index plus the device and board id
 * fixed at construction. Each operation first checks TopConIo.IsConnected and, when disconnected,
 * returns without touching the device. Otherwise it builds a RequestData and hands it to the
 * IValueItemHelper. Any result other than Ok becomes a ValueItemException, and when the helper
 * classifies the result as a connection problem the error is logged and TopConIo is disconnected
 * before the throw. ReadVersion builds on ReadValue, and derived classes supply InitObjectItems
 * and ResetObjectItems.
 */
using System;
using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base;

public abstract class DataExchange : IDataExchange
{
    /// <summary>
    /// Non-null after construction; it changes only through the test-only ValueItemHelper property.
    /// </summary>
    private IValueItemHelper _valueItemHelper;
    protected readonly ITopConIo TopConIo;
    protected readonly G5DeviceType DeviceType;

    /// <summary>
    /// Each RequestData receives these cast to byte, so only values up to 255 pass unchanged.
    /// </summary>
    protected readonly ushort DeviceId;
    protected readonly ushort BoardId;

    /// <summary>
    /// Creates the instance of class <see cref="DataExchange"/> for the local device and board.
    /// </summary>
    /// <param name="valueItemHelper"></param>
    /// <param name="topConIo"></param>
    /// <param name="deviceType"></param>
    protected DataExchange(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType)
        : this(valueItemHelper, topConIo, deviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
    { }

    /// <summary>
    /// Shared assembly logger, used here only to record errors that lead to a disconnect.
    /// </summary>
    protected readonly ILogging Logger = TopControl5ApplicationLogicLogging.Instance.AssemblyLogger;

    /// <summary>
    /// Stores the addressing fields used by every request; a null valueItemHelper throws
    /// ArgumentNullException, the other arguments are stored as given.
    /// </summary>
    protected DataExchange(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
    {
        TopConIo = topConIo;
        DeviceType = deviceType;
        DeviceId = deviceId;
        BoardId = boardId;

        _valueItemHelper = valueItemHelper ?? throw new ArgumentNullException(nameof(valueItemHelper));
    }

    /// <summary>
    /// Lets a test swap the helper after construction; the setter stores null without a check.
    /// </summary>
    [Obsolete("Unit test only")]
    internal IValueItemHelper ValueItemHelper
    {
        get => _valueItemHelper;
        set => _valueItemHelper = value;
    }

    /// <summary>
    /// Reads current value from the device oject specified in the <paramref name="deviceObjectItem"/> parameter.
    /// The type of the passed initialized <paramref name="value"/> selects how the data is read.
    /// When the datatype of the <paramref name="value"/> is not supported, a <see cref="ValueItemException"/> is thrown.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="callerId"></param>
    /// <param name="deviceObjectItem">Contains memory location in the device where to read data from.
    ///     Access right of required by the object item has to have read access.</param>
    /// <param name="value">Receive buffer for data. Expected datatype.</param>
    public void ReadValue<T>(IDeviceObjectItem deviceObjectItem, ref T value, byte callerId)
    {
        // When disconnected the method returns quietly and the ref value keeps whatever the caller
        // passed in.
        if (!this.TopConIo.IsConnected)
        {
            return;
        }

        // Checked only after the connection test, so a null value while disconnected does not
        // throw; a value is needed because its runtime type picks the read below.
        if (value == null) throw new ArgumentNullException(nameof(value));

        if (deviceObjectItem == null)
            throw new ValueItemException("ObjectItem not supported: deviceObjectItem.", CommResultT.EAcsObjectNotExist);

        RequestData requestData = new RequestData(
            deviceObjectItem.DeviceType,
            deviceObjectItem.ObjectGroupIndex,
            deviceObjectItem.ObjectIndex,
            (byte)this.DeviceId,
            (byte)this.BoardId);
        // Stays EGeneralError when no case matches, so an unsupported type (bool,
        // decimal, char and so on) ends in the ValueItemException below instead of passing
        // silently.
        CommResultT resultT = CommResultT.EGeneralError;
        // Dispatches on the runtime type of value, not on T: with T = object holding a boxed int,
        // the Int32 branch runs and (T)(object)valueInt32 assigns the boxed result back.
        switch (Type.GetTypeCode(value.GetType()))
        {
            case TypeCode.Int64:
                long valueInt64;
                resultT = this._valueItemHelper.GetInt64ValueFromDevice(callerId, requestData, out valueInt64);
                // The ref value is replaced only on Ok; on any other result it keeps its input and
                // the exception below follows.
                if (resultT == CommResultT.Ok) value = (T)(object)valueInt64;
                break;

            case TypeCode.UInt64:
                ulong valueUInt64;
                resultT = this._valueItemHelper.GetUInt64ValueFromDevice(callerId, requestData, out valueUInt64);
                if (resultT == CommResultT.Ok) value = (T)(object)valueUInt64;
                break;

            case TypeCode.Int32:
                int valueInt32;
                resultT = this._valueItemHelper.GetInt32ValueFromDevice(callerId, requestData, out valueInt32);
                if (resultT == CommResultT.Ok) value = (T)(object)valueInt32;
                break;

            case TypeCode.UInt32:
                uint valueUInt32;
                resultT = this._valueItemHelper.GetUInt32ValueFromDevice(callerId, requestData, out valueUInt32);
                if (resultT == CommResultT.Ok) value = (T)(object)valueUInt32;
                break;

            case TypeCode.Int16:
                short valueInt16;
                resultT = this._valueItemHelper.GetInt16ValueFromDevice(callerId, requestData, out valueInt16);
                if (resultT == CommResultT.Ok) value = (T)(object)valueInt16;
                break;

            case TypeCode.UInt16:
                ushort valueUInt16;
                resultT = this._valueItemHelper.GetUInt16ValueFromDevice(callerId, requestData, out valueUInt16);
                if (resultT == CommResultT.Ok) value = (T)(object)valueUInt16;
                break;

            case TypeCode.SByte:
                sbyte valueInt8;
                resultT = this._valueItemHelper.GetInt8ValueFromDevice(callerId, requestData, out valueInt8);
                if (resultT == CommResultT.Ok) value = (T)(object)valueInt8;
                break;

            case TypeCode.Byte:
                byte valueUInt8;
                resultT = this._valueItemHelper.GetUInt8ValueFromDevice(callerId, requestData, out valueUInt8);
                if (resultT == CommResultT.Ok) value = (T)(object)valueUInt8;
                break;

            case TypeCode.Single:
                float valueSingle;
                resultT = this._valueItemHelper.GetSingleValueFromDevice(callerId, requestData, out valueSingle);
                if (resultT == CommResultT.Ok) value = (T)(object)valueSingle;
                break;

            case TypeCode.Double:
                double valueDouble;
                resultT = this._valueItemHelper.GetDoubleValueFromDevice(callerId, requestData, out valueDouble);
                if (resultT == CommResultT.Ok) value = (T)(object)valueDouble;
                break;

            case TypeCode.String:
                string valueString;
                resultT = this._valueItemHelper.GetStringValueFromDevice(callerId, requestData, out valueString);
                if (resultT == CommResultT.Ok) value = (T)(object)valueString;
                break;
        }

        // Every non-Ok result throws; only results the helper reports as connection problems also
        // log and disconnect first.
        if (resultT != CommResultT.Ok)
        {
            if (this._valueItemHelper.IsValueItemErrorConnectionProblem(resultT))
            {
                this.Logger.LogError($"DataExchange.ReadValue error {resultT} - disconnect");
                this.TopConIo?.Disconnect();
            }
            // Ids and indexes are printed in lowercase hex, e.g. a DeviceId of 18 appears as 0x12.
            throw new ValueItemException($"Cannot read value from device. DeviceId: 0x{DeviceId:x} | BoardId: 0x{BoardId:x} | Index: 0x{deviceObjectItem.ObjectGroupIndex:x} | SubIndex: 0x{deviceObjectItem.ObjectIndex:x}.", resultT);
        }
    }

    /// <summary>
    /// Writes the value specified by <paramref name="value"/> to the device object specified by <paramref name="deviceObjectItem"/>.
    /// If the access type of <paramref name="deviceObjectItem"/> is Read or Write, the verification of the written value will not be performed.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="callerId"></param>
    /// <param name="deviceObjectItem">Contains memory location in the device where to write the value.</param>
    /// <param name="value"></param>
    public void WriteValue<T>(IDeviceObjectItem deviceObjectItem, T value, byte callerId)
    {
        // Checked here because AccessType is read before delegating; the called overload repeats
        // the check.
        if (deviceObjectItem == null)
            throw new ValueItemException("ObjectItem not supported: deviceObjectItem.", CommResultT.EAcsObjectNotExist);

        // Only ReadWrite items are read back after writing; any other access type writes
        // without verification.
        bool verifyWrite = deviceObjectItem.AccessType == AccessType.ReadWrite;

        // The delegated overload still returns without writing when disconnected.
        WriteValue(deviceObjectItem, value, verifyWrite, callerId);
    }

    /// <summary>
    /// Writes the value specified by <paramref name="value"/> to the device object specified by <paramref name="deviceObjectItem"/>.
    /// The value written to the device is verified if <paramref name="verifyWrite"/> parameter is true.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="callerId"></param>
    /// <param name="deviceObjectItem">Contains memory location in the device where to write the value.</param>
    /// <param name="value"></param>
    /// <param name="verifyWrite">When set to true the verification is performed.</param>
    public void WriteValue<T>(IDeviceObjectItem deviceObjectItem, T value, bool verifyWrite, byte callerId)
    {
        // When disconnected nothing is written and no error is raised.
        if (!this.TopConIo.IsConnected)
        {
            return;
        }

        // A null value, including a null string, throws because its runtime type is needed for the
        // dispatch below.
        if (value == null) throw new ArgumentNullException(nameof(value));

        if (deviceObjectItem == null)
            throw new ValueItemException("ObjectItem not supported: deviceObjectItem.", CommResultT.EAcsObjectNotExist);

        RequestData requestData = new RequestData(
            deviceObjectItem.DeviceType,
            deviceObjectItem.ObjectGroupIndex,
            deviceObjectItem.ObjectIndex,
            (byte)this.DeviceId,
            (byte)this.BoardId);
        // An unmatched runtime type leaves this at EGeneralError and ends in the
        // exception below.
        CommResultT resultT = CommResultT.EGeneralError;
        // As in ReadValue, the runtime type selects the setter, so a boxed value passed as object
        // works.
        switch (Type.GetTypeCode(value.GetType()))
        {
            case TypeCode.Int64:
                // Unboxing requires the exact type; the type code guarantees it matches.
                long valueInt64 = (long)(object)value;
                resultT = this._valueItemHelper.SetInt64ValueInDevice(callerId, requestData, valueInt64, verifyWrite);
                break;

            case TypeCode.UInt64:
                ulong valueUInt64 = (ulong)(object)value;
                resultT = this._valueItemHelper.SetUInt64ValueInDevice(callerId, requestData, valueUInt64, verifyWrite);
                break;

            case TypeCode.Int32:
                int valueInt32 = (int)(object)value;
                resultT = this._valueItemHelper.SetInt32ValueInDevice(callerId, requestData, valueInt32, verifyWrite);
                break;

            case TypeCode.UInt32:
                uint valueUInt32 = (uint)(object)value;
                resultT = this._valueItemHelper.SetUInt32ValueInDevice(callerId, requestData, valueUInt32, verifyWrite);
                break;

            case TypeCode.Int16:
                short valueInt16 = (short)(object)value;
                resultT = this._valueItemHelper.SetInt16ValueInDevice(callerId, requestData, valueInt16, verifyWrite);
                break;

            case TypeCode.UInt16:
                ushort valueUInt16 = (ushort)(object)value;
                resultT = this._valueItemHelper.SetUInt16ValueInDevice(callerId, requestData, valueUInt16, verifyWrite);
                break;

            case TypeCode.SByte:
                sbyte valueInt8 = (sbyte)(object)value;
                resultT = this._valueItemHelper.SetInt8ValueInDevice(callerId, requestData, valueInt8, verifyWrite);
                break;

            case TypeCode.Byte:
                byte valueUInt8 = (byte)(object)value;
                resultT = this._valueItemHelper.SetUInt8ValueInDevice(callerId, requestData, valueUInt8, verifyWrite);
                break;

            case TypeCode.Single:
                float valueSingle = (float)(object)value;
                resultT = this._valueItemHelper.SetSingleValueInDevice(callerId, requestData, valueSingle, verifyWrite);
                break;

            case TypeCode.Double:
                double valueDouble = (double)(object)value;
                resultT = this._valueItemHelper.SetDoubleValueInDevice(callerId, requestData, valueDouble, verifyWrite);
                break;

            case TypeCode.String:
                string valueString = (string)(object)value;
                resultT = this._valueItemHelper.SetStringValueInDevice(callerId, requestData, valueString, verifyWrite);
                break;
        }

        // Same rule as in ReadValue: connection-class errors log and disconnect, then every
        // failure throws.
        if (resultT != CommResultT.Ok)
        {
            if (this._valueItemHelper.IsValueItemErrorConnectionProblem(resultT))
            {
                this.Logger.LogError($"DataExchange.WriteValue error {resultT} - disconnect");
                this.TopConIo?.Disconnect();
            }
            throw new ValueItemException($"Cannot write value to device. DeviceId: 0x{DeviceId:x} | BoardId: 0x{BoardId:x} | Index: 0x{deviceObjectItem.ObjectGroupIndex:x} | SubIndex: 0x{deviceObjectItem.ObjectIndex:x}.", resultT);
        }
    }

    /// <summary>
    /// Passes a timeout of 0 to the overload below.
    /// </summary>
    public byte[] ReadData(IDeviceObjectItem deviceObjectItem, uint dataSize, byte callerId = 0)
    {
        return ReadData(deviceObjectItem, dataSize, 0, callerId);
    }

    /// <summary>
    /// Returns null only when disconnected; any failed read throws instead of returning null.
    /// </summary>
    public byte[] ReadData(IDeviceObjectItem deviceObjectItem, uint dataSize, int timeout, byte callerId = 0)
    {
        if (!this.TopConIo.IsConnected)
        {
            return null;
        }

        if (deviceObjectItem == null)
            throw new ValueItemException("ObjectItem not supported: deviceObjectItem.", CommResultT.EAcsObjectNotExist);

        RequestData requestData = new RequestData(
            deviceObjectItem.DeviceType,
            deviceObjectItem.ObjectGroupIndex,
            deviceObjectItem.ObjectIndex,
            (byte)this.DeviceId,
            (byte)this.BoardId);
        // The requested size, the connection's TransferUnitSize and the timeout all go to the
        // helper, which fills result.
        CommResultT resultT =
            this._valueItemHelper.GetDataBlockValueFromDevice(callerId, requestData, out byte[] result, dataSize, TopConIo.TransferUnitSize, timeout);
        if (resultT != CommResultT.Ok)
        {
            if (this._valueItemHelper.IsValueItemErrorConnectionProblem(resultT))
            {
                this.Logger.LogError($"DataExchange.ReadData error {resultT} - disconnect");
                this.TopConIo?.Disconnect();
            }
            throw new ValueItemException($"Cannot read data from device. DeviceId: 0x{DeviceId:x} | BoardId: 0x{BoardId:x} | Index: 0x{deviceObjectItem.ObjectGroupIndex:x} | SubIndex: 0x{deviceObjectItem.ObjectIndex:x}.", resultT);
        }
        // Reached only on Ok, so result is what the helper returned for a successful read.
        return result;
    }

    /// <summary>
    /// Passes a timeout of 0 to the overload below.
    /// </summary>
    public bool WriteData(IDeviceObjectItem deviceObjectItem, byte[] data, byte callerId = 0)
    {
        return WriteData(deviceObjectItem, data, 0, callerId);
    }

    /// <summary>
    /// Returns false only when disconnected; success returns true and every failure throws, so
    /// false never signals a failed write.
    /// </summary>
    public bool WriteData(IDeviceObjectItem deviceObjectItem, byte[] data, int timeout, byte callerId = 0)
    {
        if (!this.TopConIo.IsConnected)
        {
            return false;
        }

        // Checked after the connection test, so null data while disconnected returns false instead
        // of throwing.
        if (data == null) throw new ArgumentNullException(nameof(data));

        if (deviceObjectItem == null)
            throw new ValueItemException("ObjectItem not supported: deviceObjectItem.", CommResultT.EAcsObjectNotExist);

        RequestData requestData = new RequestData(
            deviceObjectItem.DeviceType,
            deviceObjectItem.ObjectGroupIndex,
            deviceObjectItem.ObjectIndex,
            (byte)this.DeviceId,
            (byte)this.BoardId);
        CommResultT resultT =
            this._valueItemHelper.SetDataBlockValueInDevice(callerId, requestData, data, TopConIo.TransferUnitSize, timeout);
        if (resultT != CommResultT.Ok)
        {
            if (this._valueItemHelper.IsValueItemErrorConnectionProblem(resultT))
            {
                this.Logger.LogError($"DataExchange.WriteData error {resultT} - disconnect");
                this.TopConIo?.Disconnect();
            }
            throw new ValueItemException($"Cannot write data to device. DeviceId: 0x{DeviceId:x} | BoardId: 0x{BoardId:x} | Index: 0x{deviceObjectItem.ObjectGroupIndex:x} | SubIndex: 0x{deviceObjectItem.ObjectIndex:x}.", resultT);
        }

        return true;
    }

    /// <summary>
    /// Chooses the raw type to read from the item's declared DataType and converts it with
    /// VersionConverter; a null item throws ArgumentNullException.
    /// </summary>
    protected Version ReadVersion(IDeviceObjectItem versionObjectItem, byte callerId = 0)
    {
        if (versionObjectItem == null)
        {
            throw new ArgumentNullException(nameof(versionObjectItem));
        }

        var versionDataType = versionObjectItem.DataType;
        switch (versionDataType)
        {
            case DataType.UInt16:
                // The zero both selects the UInt16 branch in ReadValue and is what gets converted
                // if ReadValue returns early while disconnected.
                ushort rawShortVersion = 0;
                ReadValue(versionObjectItem, ref rawShortVersion, callerId);

                return VersionConverter.ConvertToVersion(rawShortVersion);

            case DataType.UInt32:
                uint rawVersion = 0;
                ReadValue(versionObjectItem, ref rawVersion, callerId);

                return VersionConverter.ConvertToVersion(rawVersion);

            case DataType.Ascii:
                // Must be non-null because ReadValue rejects a null value; empty is converted if
                // the connection is down.
                string rawStringVersion = string.Empty;
                ReadValue(versionObjectItem, ref rawStringVersion, callerId);

                return VersionConverter.ConvertToVersion(rawStringVersion);

            default:
                // Any other declared type throws NotSupportedException rather than
                // ValueItemException.
                throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Implemented by derived classes; the bool result is theirs to define.
    /// </summary>
    public abstract bool InitObjectItems();

    public abstract void ResetObjectItems();
}
