using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.DeviceControl;
using System;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.Base.Device.CanMp;

/// <summary>
/// Abstract CanMpBase class.
/// </summary>
public abstract class CanMpBase : DataExchange
{
    protected IDeviceObjectItem _interfaceStateObjectItem;
    protected IDeviceObjectItem _lastErrorObjectItem;
    protected IDeviceObjectItem _numberOfMessagesObjectItem;
    protected IDeviceObjectItem _startConfigurationRequestObjectItem;
    protected IDeviceObjectItem _finalizeConfigurationRequestObjectItem;
    protected IDeviceObjectItem _startCommunicationRequestObjectItem;
    protected IDeviceObjectItem _stopCommunicationRequestObjectItem;
    // ReSharper disable once IdentifierTypo
    protected IDeviceObjectItem _firstConfigurationEntryItem;
    protected IDeviceObjectItem _nextConfigurationEntryObjectItem;
    protected IDeviceObjectItem _resetConfigurationRequestObjectItem;
    protected IDeviceObjectItem _createOrUpdateConfigurationEntryObjectItem;
    protected IDeviceObjectItem _deleteConfigurationEntryObjectItem;
    protected IDeviceObjectItem _signalScaleFactor1ObjectItem;
    protected IDeviceObjectItem _signalScaleFactor2ObjectItem;
    protected IDeviceObjectItem _signalScaleFactor3ObjectItem;
    protected IDeviceObjectItem _baudRateObjectItem;
    protected IDeviceObjectItem _enableExtendedCanIdFrameFormatObjectItem;
    protected IDeviceObjectItem _configurationNameObjectItem;
    protected IDeviceObjectItem _configurationVersionObjectItem;
    protected IDeviceObjectItem _canIdObjectItem;
    protected IDeviceObjectItem _hasCanIdExtendedFrameFormatObjectItem;
    protected IDeviceObjectItem _sendPropertySyncIdObjectItem;
    protected IDeviceObjectItem _sendPropertySyncObjectItem;
    protected IDeviceObjectItem _sendPropertyCyclicObjectItem;
    protected IDeviceObjectItem _sendPropertyValueObjectItem;
    protected IDeviceObjectItem _dataLengthCodeObjectItem;
    protected IDeviceObjectItem _canStatusCounterObjectItem;
    protected IDeviceObjectItem _interfaceVersionObjectItem;
    protected IDeviceObjectItem _watchdogTimeoutObjectItem;
    protected IDeviceObjectItem _returnCodeObjectItem;
    protected IDeviceObjectItem _maximumNumberOfMessagesObjectItem;
    protected IDeviceObjectItem _maximumNumberOfTransmitMessagesObjectItem;
    protected IDeviceObjectItem _maximumNumberOfReceiveMessagesObjectItem;
    protected IDeviceObjectItem _watchdogRemainingTimeObjectItem;
    // signals can be empty => Dictionary
    protected Dictionary<CanMpSignalNumber, IDeviceObjectItem> _signalByteOrderObjectItems;
    protected Dictionary<CanMpSignalNumber, IDeviceObjectItem> _signalStartBitObjectItems;
    protected Dictionary<CanMpSignalNumber, IDeviceObjectItem> _signalDataTypeObjectItems;
    protected Dictionary<CanMpSignalNumber, IDeviceObjectItem> _signalScaleFactorObjectItems;
    protected Dictionary<CanMpSignalNumber, IDeviceObjectItem> _signalIdObjectItems;

    /// <summary>
    /// Constructor for the CanMp Datalink-Ports.
    /// </summary>
    /// <param name="valueItemHelper">ValueItemHelper</param>
    /// <param name="topConIo">TopConIo</param>
    /// <param name="device">device holding the Object Dictionary (OD)</param>
    public CanMpBase(IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
        : this(valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ??
            TopCon5Io.LocalBoardId) { }

    private CanMpBase(
        IValueItemHelper valueItemHelper,
        ITopConIo topConIo,
        G5DeviceType deviceType,
        ushort deviceId,
        ushort boardId)
        : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
    {
        // Signal items are kept per signal number so a signal whose objects could not be resolved
        // has no entry at all; the signal accessors test ContainsKey and throw EAcsObjectNotExist
        // instead of passing a null item to ReadValue or WriteValue.
        _signalByteOrderObjectItems = new Dictionary<CanMpSignalNumber, IDeviceObjectItem>();
        _signalStartBitObjectItems = new Dictionary<CanMpSignalNumber, IDeviceObjectItem>();
        _signalDataTypeObjectItems = new Dictionary<CanMpSignalNumber, IDeviceObjectItem>();
        _signalScaleFactorObjectItems = new Dictionary<CanMpSignalNumber, IDeviceObjectItem>();
        _signalIdObjectItems = new Dictionary<CanMpSignalNumber, IDeviceObjectItem>();

        // The constructor calls the virtual InitObjectItems, so an override runs before a derived
        // class's own constructor body; the five signal dictionaries must already exist here
        // because InitSignalObjects adds to them.
        InitObjectItems();
    }

    #region ##### CanMpDataLink interface methods #####

    /// <summary>
    /// Retrieves the interface state of the CanMp-function.
    /// </summary>
    /// <returns>Interface state of the CanMp-function.</returns>
    public virtual CanMpInterfaceState GetInterfaceState(byte callerId)
    {
        byte interfaceStateValue = 0;
        ReadValue(_interfaceStateObjectItem, ref interfaceStateValue, callerId);

        // The read starts at 0 so a read that leaves the value untouched gives state 0; any number
        // that is not a defined state is mapped to NotInitialized.
        return EnumParser.ParseEnum(interfaceStateValue, CanMpInterfaceState.NotInitialized);
    }

    /// <summary>
    /// Retrieves the last error of the CanMp configuration.
    /// </summary>
    /// <returns>The last configuration error of the CanMp-function.</returns>
    /// <remarks>
    /// Hint: Invalid/not initialized CANmp-function have no error entry in the error control.<br />
    ///       Therefore, the CANmp-function returns always no error!<br />
    ///       Check the interface state before calling this method.
    /// </remarks>
    public virtual CanMpConfigurationError GetLastConfigurationError(byte callerId)
    {
        ushort errorValue = 0;
        ReadValue(_lastErrorObjectItem, ref errorValue, callerId);

        // An undefined error number is reported as InvalidCanConfiguration rather than passed
        // through, so callers never see an unnamed error value.
        return EnumParser.ParseEnum(errorValue, CanMpConfigurationError.InvalidCanConfiguration);
    }

    /// <summary>
    /// Retrieves the number of CAN messages in the CAN configuration.
    /// </summary>
    public virtual ushort GetNumberOfMessages(byte callerId)
    {
        ushort numberOfMessages = 0;
        ReadValue(_numberOfMessagesObjectItem, ref numberOfMessages, callerId);
        
        return numberOfMessages;
    }

    /// <summary>
    /// Commands the request to start the configuration (first setup-step).
    /// </summary>
    /// <remarks>Hint: Delete old entry before setting a new CAN message configuration entry!</remarks>
    public virtual void StartConfigurationRequest(byte callerId)
    {
        // Each request is a single write of 1 to a command object; the outcome of the request is
        // read afterwards through GetRequestReturnCode.
        WriteValue(_startConfigurationRequestObjectItem, (ushort)1, callerId);
    }

    /// <summary>
    /// Commands the request to finalize the configuration (last setup-step).
    /// </summary>
    public virtual void FinalizeConfigurationRequest(byte callerId)
    {
        WriteValue(_finalizeConfigurationRequestObjectItem, (ushort)1, callerId);
    }

    /// <summary>
    /// Commands the request to start the CAN communication.
    /// </summary>
    public virtual void StartCommunicationRequest(byte callerId)
    {
        WriteValue(_startCommunicationRequestObjectItem, (ushort)1, callerId);
    }

    /// <summary>
    /// Commands the request to stop CAN communication.
    /// </summary>
    public virtual void StopCommunicationRequest(byte callerId)
    {
        WriteValue(_stopCommunicationRequestObjectItem, (ushort)1, callerId);
    }

    /// <summary>
    /// Commands a request to reset the CAN message configuration.
    /// </summary>
    public virtual void ResetConfigurationRequest(byte callerId)
    {
        WriteValue(_resetConfigurationRequestObjectItem, (ushort)1, callerId);
    }

    /// <summary>
    /// Commands the request to read the first CAN message from the CAN configuration.
    /// </summary>
    public virtual void GetFirstMessage(byte callerId)
    {
        // After this request the per-message objects such as CAN-ID, send properties, DLC and
        // signal layout refer to the first stored message.
        WriteValue(_firstConfigurationEntryItem, (ushort)1, callerId);
    }

    /// <summary>
    /// Commands the request to read the next CAN message from the CAN configuration.
    /// </summary>
    public virtual void GetNextMessage(byte callerId)
    {
        // Moves the current message to the next entry; callers walk the configuration with
        // GetFirstMessage followed by repeated GetNextMessage.
        WriteValue(_nextConfigurationEntryObjectItem, (ushort)1, callerId);
    }

    /// <summary>
    /// Commands the request to create a new CAN message configuration entry.
    /// </summary>
    public virtual void CreateOrUpdateMessage(byte callerId)
    {
        // Stores the currently written CAN-ID, send properties, DLC and signal values as one
        // entry; those values must be written before this request.
        WriteValue(_createOrUpdateConfigurationEntryObjectItem, (ushort)1, callerId);
    }

    /// <summary>
    /// Commands the request to delete one CAN message from the CAN configuration.
    /// </summary>
    public virtual void DeleteMessage(byte callerId)
    {
        // Deletes the message that is current at the time of the request, as selected by the
        // first/next entry requests.
        WriteValue(_deleteConfigurationEntryObjectItem, (ushort)1, callerId);
    }

    /// <summary>
    /// Retrieves the signal 1 scale factor, for a float signals bit length.
    /// </summary>
    public virtual float GetSignalScaleFactor1(byte callerId)
    {
        float value = 0f;

        // The float is read as-is; 0 is returned if the read leaves the value untouched.
        ReadValue(_signalScaleFactor1ObjectItem, ref value, callerId);

        return value;
    }

    /// <summary>
    /// Sets the signal 1 scale factor, for a float signals bit length.
    /// </summary>
    public virtual void SetSignalScaleFactor1(float scaleFactor, byte callerId)
    {
        WriteValue(_signalScaleFactor1ObjectItem, scaleFactor, callerId);
    }

    /// <summary>
    /// Retrieves the signal 2 scale factor, for a float signals bit length.
    /// </summary>
    public virtual float GetSignalScaleFactor2(byte callerId)
    {
        float value = 0f;

        ReadValue(_signalScaleFactor2ObjectItem, ref value, callerId);

        return value;
    }

    /// <summary>
    /// Sets the signal 2 scale factor, for a float signals bit length.
    /// </summary>
    public virtual void SetSignalScaleFactor2(float scaleFactor, byte callerId)
    {
        WriteValue(_signalScaleFactor2ObjectItem, scaleFactor, callerId);
    }

    /// <summary>
    /// Retrieves the signal 3 scale factor, for a float signals bit length.
    /// </summary>
    public virtual float GetSignalScaleFactor3(byte callerId)
    {
        float value = 0f;

        ReadValue(_signalScaleFactor3ObjectItem, ref value, callerId);

        return value;
    }

    /// <summary>
    /// Sets the signal 3 scale factor, for a float signals bit length.
    /// </summary>
    public virtual void SetSignalScaleFactor3(float scaleFactor, byte callerId)
    {
        WriteValue(_signalScaleFactor3ObjectItem, scaleFactor, callerId);
    }

    /// <summary>
    /// Retrieves the current CAN bus baud rate.
    /// </summary>
    public virtual CanBaudRate GetCanBaudRate(byte callerId)
    {
        // The local starts at the 1000000 baud value and undefined numbers also map to it, so both
        // an untouched read and an unknown rate report 1 Mbit/s.
        uint baudRateValue = (uint)CanBaudRate.BaudRate_1000000;
        ReadValue(_baudRateObjectItem, ref baudRateValue, callerId);

        // The raw uint is cast to int before parsing; a value above int.MaxValue becomes negative
        // and falls to the 1 Mbit/s default.
        return EnumParser.ParseEnum((int)baudRateValue, CanBaudRate.BaudRate_1000000);
    }

    /// <summary>
    /// Sets the CAN bus baud rate.
    /// </summary>
    public virtual void SetCanBaudRate(CanBaudRate baudRate, byte callerId)
    {
        // The enum value is written as the raw number, so the numeric values of CanBaudRate must
        // equal the device's baud-rate encoding.
        WriteValue(_baudRateObjectItem, (uint)baudRate, callerId);
    }

    /// <summary>
    /// Enables extended CAN frame format (29 bit CAN-ID).
    /// </summary>
    public virtual void EnableExtendedCanIdFrameFormat(byte callerId)
    {
        EnableExtendedFrameFormat(true, callerId);
    }

    /// <summary>
    /// Disables extended CAN frame format (11 bit CAN-ID).
    /// </summary>
    public virtual void DisableExtendedCanIdFrameFormat(byte callerId)
    {
        EnableExtendedFrameFormat(false, callerId);
    }

    /// <summary>
    /// Checks if the extended CAN frame format (29 bit CAN-ID) is enabled.
    /// </summary>
    public virtual bool IsExtendedCanIdFrameFormatEnabled(byte callerId)
    {
        ushort extFrameFormatValue = 0;
        ReadValue(_enableExtendedCanIdFrameFormatObjectItem, ref extFrameFormatValue, callerId);

        // Any non-zero value counts as enabled, not only 1; for example 2 reads as true.
        return extFrameFormatValue > 0;
    }

    /// <summary>
    /// Retrieves the CAN configuration name.
    /// </summary>
    public virtual string GetConfigurationName(byte callerId)
    {
        string configurationName = string.Empty;

        ReadValue(_configurationNameObjectItem, ref configurationName, callerId);

        return configurationName;
    }

    /// <summary>
    /// Sets the CAN configuration name.
    /// </summary>
    public virtual void SetConfigurationName(string name, byte callerId)
    {
        // The name is written without a length or null check; limits are left to WriteValue and
        // the device.
        WriteValue(_configurationNameObjectItem, name, callerId);
    }

    /// <summary>
    /// Retrieves the current CAN configuration version.
    /// </summary>
    /// <returns>The CAN configuration version.</returns>
    /// <remarks>
    /// Hint: The CAN configuration version is not a software version.<br />
    ///       It is only a simple number that must be change if the configuration was changed<br />
    ///       to prevent the connected CAN peer to use the old CAN configuration.
    /// </remarks>
    public virtual ushort GetConfigurationVersion(byte callerId)
    {
        ushort version = 0;
        ReadValue(_configurationVersionObjectItem, ref version, callerId);

        return version;
    }

    /// <summary>
    /// Retrieves the current CAN-ID of the (sending) CANmp host.
    /// </summary>
    public virtual uint GetCanId(byte callerId)
    {
        uint canId = 0;
        ReadValue(_canIdObjectItem, ref canId, callerId);

        return canId;
    }

    /// <summary>
    /// Sets the CAN-ID of the CANmp host.
    /// </summary>
    public virtual void SetCanId(uint id, byte callerId)
    {
        // The value is written as given; whether it fits 11 or 29 bits is not checked here.
        WriteValue(_canIdObjectItem, id, callerId);
    }

    /// <summary>
    /// Checks if the CAN-ID has a extended CAN frame format (29 bit CAN-ID).
    /// </summary>
    public virtual bool GetHasCanIdExtendedFrameFormat(byte callerId)
    {
        ushort extFrameFormatValue = 0;
        ReadValue(_hasCanIdExtendedFrameFormatObjectItem, ref extFrameFormatValue, callerId);

        return extFrameFormatValue > 0;
    }

    /// <summary>
    /// Sets if the CAN-ID has a extended CAN frame format (29 bit CAN-ID).
    /// </summary>
    public virtual void SetHasCanIdExtendedFrameFormat(bool hasExtendedFrameFormat, byte callerId)
    {
        // Booleans are written as ushort 1 or 0 because the device object holds a 16-bit number.
        ushort extFrameFormatValue = (ushort)(hasExtendedFrameFormat ? 1u : 0u);
        WriteValue(_hasCanIdExtendedFrameFormatObjectItem, extFrameFormatValue, callerId);
    }

    /// <summary>
    /// Retrieves the current CAN-ID's message send properties.
    /// </summary>
    /// <returns>The current CAN-ID's send properties.</returns>
    /// <remarks>
    /// Hint: Only works for Transmit CAN-IDs.<br />
    ///       The CANmp-function only sends a CAN message after a request or sync signalling.<br />
    ///       One CAN-ID cannot have both send properties together!
    /// </remarks>
    public virtual ICanMpSendProperties GetSendProperties(byte callerId)
    {
        // Three separate reads, so a change on the device between them can yield a combination
        // that SetSendProperties would reject.
        bool isSyncId = IsSendPropertySyncId(callerId);
        bool isSync = IsSendPropertySync(callerId);
        bool isCyclic = IsSendPropertyCyclic(callerId);

        // ReSharper disable once UseObjectOrCollectionInitializer
        var sendProperties = new CanMpSendProperties(isSyncId, isSync, isCyclic);

        return sendProperties;
    }

    /// <summary>
    /// Sets the current CAN-ID's message send properties.
    /// </summary>
    /// <remarks>
    /// Hint: The CANmp-function only sends a CAN message after a request or sync signalling.<br />
    ///       One CAN-ID cannot have both send properties together!
    /// </remarks>
    public virtual void SetSendProperties(ICanMpSendProperties sendProperties, byte callerId)
    {
        // ValidateSendProperties also rejects null, but the explicit check here gives an
        // ArgumentNullException rather than an ArgumentException.
        if (sendProperties == null)
        {
            throw new ArgumentNullException(nameof(sendProperties));
        }
        if (!ValidateSendProperties(sendProperties))
        {
            throw new ArgumentException(
                $"Invalid CANmp send properties: IsSyncId: {sendProperties.IsSyncId} |" +
                                             $"\r\n                                                                      IsSync: {sendProperties.IsSync} |" +
                                             $"\r\n                                                                      IsCyclic: {sendProperties.IsCyclic}",
                nameof(sendProperties));
        }

        // All three flags are cleared before one is set, so the device never holds two send
        // properties at the same time even briefly; a set-then-clear order would pass through a
        // state with two flags enabled, for example switching from Cyclic to Sync.
        EnableSendPropertySyncId(false, callerId);
        EnableSendPropertySync(false, callerId);
        EnableSendPropertyCyclic(false, callerId);

        if (sendProperties.IsSyncId)
        {
            EnableSendPropertySyncId(true, callerId);
        }
        if (sendProperties.IsSync)
        {
            EnableSendPropertySync(true, callerId);
        }
        if (sendProperties.IsCyclic)
        {
            EnableSendPropertyCyclic(true, callerId);
        }
    }

    /// <summary>
    /// Retrieves the CAN-ID send property value.
    /// </summary>
    /// <returns>The CAN-ID send property value.</returns>
    /// <remarks>
    /// Hint: The CANmp-function only sends a CAN message after a request or sync signalling.<br />
    ///       If Sync Id or Sync send property is enabled and the property value is not zero,<br />
    ///       the CANmp-function waits for the message number = Sync Id.<br />
    ///       After the message number is received, it waits for the property value, before sending the response message.<br />
    ///       If the Cyclic send property is enabled, the value is treated as ms-cycle-time for sending this message.
    /// </remarks>
    public virtual ushort GetSendPropertyValue(byte callerId)
    {
        // How this value is used depends on which send property is enabled, so it should be
        // written together with SetSendProperties.
        ushort sendPropertyValue = 0;
        ReadValue(_sendPropertyValueObjectItem, ref sendPropertyValue, callerId);

        return sendPropertyValue;
    }

    /// <summary>
    /// Sets the CAN-ID send property value.
    /// </summary>
    /// <remarks>
    /// Hint: The CANmp-function only sends a CAN message after a request or sync signalling.<br />
    ///       If Sync Id or Sync send property is enabled and the property value is not zero,<br />
    ///       the CANmp-function waits for the message number = Sync Id.<br />
    ///       After the message number is received, it waits for the property value, before sending the response message.<br />
    ///       If the Cyclic send property is enabled, the value is treated as ms-cycle-time for sending this message.
    /// </remarks>
    public virtual void SetSendPropertyValue(ushort value, byte callerId)
    {
        WriteValue(_sendPropertyValueObjectItem, value, callerId);
    }

    /// <summary>
    /// Retrieves the CAN-ID message CAN DLC (Data Length Code).
    /// </summary>
    /// <remarks>Hint: Only works for Transmit CAN-IDs.</remarks>
    public virtual ushort GetDataLengthCode(byte callerId)
    {
        ushort dataLenghtCode = 0;
        ReadValue(_dataLengthCodeObjectItem, ref dataLenghtCode, callerId);

        return dataLenghtCode;
    }

    /// <summary>
    /// Sets the CAN-ID message CAN DLC (Data Length Code).
    /// </summary>
    /// <remarks>Hint: Only works for Transmit CAN-IDs.</remarks>
    public virtual void SetDataLengthCode(ushort dataLenghtCode, byte callerId)
    {
        // The value is written without a range check.
        WriteValue(_dataLengthCodeObjectItem, dataLenghtCode, callerId);
    }

    /// <summary>
    /// Retrieves the specific signals byte order.
    /// </summary>
    public virtual ByteOrder GetSignalByteOrder(CanMpSignalNumber signalNumber, byte callerId)
    {
        if (!_signalByteOrderObjectItems.ContainsKey(signalNumber))
        {
            throw new ValueItemException("ObjectItem not supported.", Ixmeto.Common.DeviceAccess.Communication.CommResultT.EAcsObjectNotExist);
        }

        ushort signalByteOrder = 0;
        ReadValue(_signalByteOrderObjectItems[signalNumber], ref signalByteOrder, callerId);
        
        // Undefined byte-order numbers are reported as LittleEndian.
        return EnumParser.ParseEnum(signalByteOrder, ByteOrder.LittleEndian);
    }

    /// <summary>
    /// Sets the specific signals byte order.
    /// </summary>
    public virtual void SetSignalByteOrder(CanMpSignalNumber signalNumber, ByteOrder byteOrder, byte callerId)
    {
        if (!_signalByteOrderObjectItems.ContainsKey(signalNumber))
        {
            throw new ValueItemException("ObjectItem not supported.", Ixmeto.Common.DeviceAccess.Communication.CommResultT.EAcsObjectNotExist);
        }

        // The enum is cast to ushort and written unchanged, so ByteOrder's numeric values must
        // match the device encoding; the same holds for start bit, data type and scale factor
        // below.
        WriteValue(_signalByteOrderObjectItems[signalNumber], (ushort)byteOrder, callerId);
    }

    /// <summary>
    /// Retrieves the specific signals start bit position.
    /// </summary>
    public virtual CanMpStartBitPosition GetSignalStartBit(CanMpSignalNumber signalNumber, byte callerId)
    {
        if (!_signalStartBitObjectItems.ContainsKey(signalNumber))
        {
            throw new ValueItemException("ObjectItem not supported.", Ixmeto.Common.DeviceAccess.Communication.CommResultT.EAcsObjectNotExist);
        }

        ushort signalStartBit = 0;
        ReadValue(_signalStartBitObjectItems[signalNumber], ref signalStartBit, callerId);

        // Undefined start-bit numbers are reported as LittelEndian_0.
        return EnumParser.ParseEnum(signalStartBit, CanMpStartBitPosition.LittelEndian_0);
    }

    /// <summary>
    /// Sets the specific signals start bit position.
    /// </summary>
    public virtual void SetSignalStartBit(CanMpSignalNumber signalNumber, CanMpStartBitPosition startBit, byte callerId)
    {
        if (!_signalStartBitObjectItems.ContainsKey(signalNumber))
        {
            throw new ValueItemException("ObjectItem not supported.", Ixmeto.Common.DeviceAccess.Communication.CommResultT.EAcsObjectNotExist);
        }

        WriteValue(_signalStartBitObjectItems[signalNumber], (ushort)startBit, callerId);
    }

    /// <summary>
    /// Retrieves the specific signals data-type.
    /// </summary>
    public virtual CanMpSignalDataType GetSignalDataType(CanMpSignalNumber signalNumber, byte callerId)
    {
        if (!_signalDataTypeObjectItems.ContainsKey(signalNumber))
        {
            throw new ValueItemException("ObjectItem not supported.", Ixmeto.Common.DeviceAccess.Communication.CommResultT.EAcsObjectNotExist);
        }

        ushort dataType = 0;
        ReadValue(_signalDataTypeObjectItems[signalNumber], ref dataType, callerId);

        // Undefined data-type numbers are reported as UInt16.
        return EnumParser.ParseEnum(dataType, CanMpSignalDataType.UInt16);
    }

    /// <summary>
    /// Sets the specific signals data-type.
    /// </summary>
    public virtual void SetSignalDataType(CanMpSignalNumber signalNumber, CanMpSignalDataType dataType, byte callerId)
    {
        if (!_signalDataTypeObjectItems.ContainsKey(signalNumber))
        {
            throw new ValueItemException("ObjectItem not supported.", Ixmeto.Common.DeviceAccess.Communication.CommResultT.EAcsObjectNotExist);
        }

        WriteValue(_signalDataTypeObjectItems[signalNumber], (ushort)dataType, callerId);
    }

    /// <summary>
    /// Retrieves the specific signals scale factor.
    /// </summary>
    /// <remarks>
    /// Hint: This is a "simple" scale factor as ^10.<br />
    ///       It only covers limited integer signals => does not cover the full exponent range of the float type<br />
    ///       => Use this to make a 16 bit signal a 32 bit signal.
    /// </remarks>
    public virtual CanMpSignalScaleFactor GetSignalScaleFactor(CanMpSignalNumber signalNumber, byte callerId)
    {
        if (!_signalScaleFactorObjectItems.ContainsKey(signalNumber))
        {
            throw new ValueItemException("ObjectItem not supported.", Ixmeto.Common.DeviceAccess.Communication.CommResultT.EAcsObjectNotExist);
        }

        ushort scaleFactor = 0;
        ReadValue(_signalScaleFactorObjectItems[signalNumber], ref scaleFactor, callerId);
        
        // Undefined scale-factor numbers are reported as ScaleFactor_1.
        return EnumParser.ParseEnum(scaleFactor, CanMpSignalScaleFactor.ScaleFactor_1);
    }

    /// <summary>
    /// Sets the specific signals scale factor.
    /// </summary>
    /// <remarks>
    /// Hint: This is a "simple" scale factor as ^10.<br />
    ///       It only covers limited integer signals => does not cover the full exponent range of the float type<br />
    ///       => Use this to make a 16 bit signal a 32 bit signal.
    /// </remarks>
    public virtual void SetSignalScaleFactor(CanMpSignalNumber signalNumber, CanMpSignalScaleFactor scaleFactor, byte callerId)
    {
        if (!_signalScaleFactorObjectItems.ContainsKey(signalNumber))
        {
            throw new ValueItemException("ObjectItem not supported.", Ixmeto.Common.DeviceAccess.Communication.CommResultT.EAcsObjectNotExist);
        }

        WriteValue(_signalScaleFactorObjectItems[signalNumber], (ushort)scaleFactor, callerId);
    }

    /// <summary>
    /// Retrieves the specific signals signal ID (object index).
    /// </summary>
    public virtual ushort GetSignalId(CanMpSignalNumber signalNumber, byte callerId)
    {
        if (!_signalIdObjectItems.ContainsKey(signalNumber))
        {
            throw new ValueItemException("ObjectItem not supported.", Ixmeto.Common.DeviceAccess.Communication.CommResultT.EAcsObjectNotExist);
        }

        ushort signalId = 0;
        ReadValue(_signalIdObjectItems[signalNumber], ref signalId, callerId);

        return signalId;
    }

    /// <summary>
    /// Sets the specific signals signal ID (object index).
    /// </summary>
    public virtual void SetSignalId(CanMpSignalNumber signalNumber, ushort signalId, byte callerId)
    {
        if (!_signalIdObjectItems.ContainsKey(signalNumber))
        {
            throw new ValueItemException("ObjectItem not supported.", Ixmeto.Common.DeviceAccess.Communication.CommResultT.EAcsObjectNotExist);
        }

        WriteValue(_signalIdObjectItems[signalNumber], signalId, callerId);
    }

    /// <summary>
    /// Retrieves the CanMp-function interface version.
    /// </summary>
    /// <returns>CanMp interface version.</returns>
    /// <remarks>Hint: Invalid/not initialized CANmp-function returns 0.0.0</remarks>
    public virtual Version GetInterfaceVersion(byte callerId)
    {
        // Reading the version is delegated to the base class.
        return ReadVersion(_interfaceVersionObjectItem, callerId);
    }

    /// <summary>
    /// Retrieves the CanMp-function interface timeout.
    /// </summary>
    /// <returns>CanMp interface timeout.</returns>
    public virtual ushort GetWatchdogTimeout(byte callerId)
    {
        ushort timeout = 0;
        ReadValue(_watchdogTimeoutObjectItem, ref timeout, callerId);
        return timeout;
    }

    /// <summary>
    /// Sets the CanMp-function interface timeout.
    /// </summary>
    public virtual void SetWatchdogTimeout(ushort timeout, byte callerId)
    {
        // The timeout is written without a range check; 0 is passed on like any other value.
        WriteValue(_watchdogTimeoutObjectItem, timeout, callerId);
    }

    /// <summary>
    /// Retrieves the last host request return code.
    /// </summary>
    public virtual CanMpRequestReturnCode GetRequestReturnCode(byte callerId)
    {
        int returnCode = 0;
        ReadValue(_returnCodeObjectItem, ref returnCode, callerId);

        // The return code is read as a signed int; any number that is not a defined code,
        // including an untouched 0 if 0 is undefined, is reported as UnknownError.
        return EnumParser.ParseEnum(returnCode, CanMpRequestReturnCode.UnknownError);
    }

    /// <summary>
    /// Retrieves the CanMp-function interface's maximum number of CAN message.
    /// </summary>
    /// <returns>CanMp interface's maximum number of CAN message.</returns>
    public virtual ushort GetMaximumNumberOfMessages(byte callerId)
    {
        ushort numberOfMessages = 0;
        ReadValue(_maximumNumberOfMessagesObjectItem, ref numberOfMessages, callerId);

        return numberOfMessages;
    }

    /// <summary>
    /// Retrieves the CanMp-function interface's maximum number of transmit messages.
    /// </summary>
    /// <returns>CanMp interface's maximum number of transmit messages.</returns>
    public virtual ushort GetMaximumNumberOfTransmitMessages(byte callerId)
    {
        ushort numberOfMessages = 0;
        ReadValue(_maximumNumberOfTransmitMessagesObjectItem, ref numberOfMessages, callerId);

        return numberOfMessages;
    }

    /// <summary>
    /// Retrieves the CanMp-function interface's maximum number of receive (request) messages.
    /// </summary>
    /// <returns>CanMp interface's maximum number of receive (request) messages.</returns>
    public virtual ushort GetMaximumNumberOfReceiveMessages(byte callerId)
    {
        ushort numberOfMessages = 0;
        ReadValue(_maximumNumberOfReceiveMessagesObjectItem, ref numberOfMessages, callerId);

        return numberOfMessages;
    }

    /// <summary>
    /// Retrieves the CanMp-function interface's watchdog remaining time.
    /// </summary>
    /// <returns>CanMp interface's watchdog remaining time.</returns>
    public virtual ushort GetWatchdogRemainingTime(byte callerId)
    {
        ushort remainingTime = 0;
        ReadValue(_watchdogRemainingTimeObjectItem, ref remainingTime, callerId);

        return remainingTime;
    }

    #endregion

    #region ##### Base Class methods #####

    /// <summary>
    /// Initializes the value item object repository for the derived class.
    /// </summary>
    /// <returns>True if all objects are available, else false.</returns>
    public override bool InitObjectItems()
    {
        // Resolve access via function.
        DeviceObjectItemRepository repositoryInstance = DeviceObjectItemRepository.Instance;
        var functionGroup = EFunctionsGroups.CanMp;
        Exception exc = null;
        try
        {
            // We need to initialize each object item to have
            // a value item object. Uninitialized value objects
            // can be set to default.
            ResetObjectItems();

            // Initialize the signal objects.
            InitSignalObjects(repositoryInstance, functionGroup, CanMpSignalNumber.Signal_1);
            InitSignalObjects(repositoryInstance, functionGroup, CanMpSignalNumber.Signal_2);
            InitSignalObjects(repositoryInstance, functionGroup, CanMpSignalNumber.Signal_3);
            InitSignalObjects(repositoryInstance, functionGroup, CanMpSignalNumber.Signal_4);

            // Retrieve object items.
            _interfaceStateObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.State);

            _lastErrorObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.LastError);

            _numberOfMessagesObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.NumberOfMessages);

            _startConfigurationRequestObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.configStart);

            _finalizeConfigurationRequestObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.configFinalize);

            _startCommunicationRequestObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.commStart);

            _stopCommunicationRequestObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.commStop);

            _resetConfigurationRequestObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.configReset);

            _firstConfigurationEntryItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.configFirstEntry);

            _nextConfigurationEntryObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.configNextEntry);

            _createOrUpdateConfigurationEntryObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.configCreateOrUpdateEntry);

            _deleteConfigurationEntryObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.configDeleteCurrentEntry);

            _signalScaleFactor1ObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.configSignal1ScaleFactor);

            _signalScaleFactor2ObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.configSignal2ScaleFactor);

            _signalScaleFactor3ObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.configSignal3ScaleFactor);

            _baudRateObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.configBaudRate);

            _enableExtendedCanIdFrameFormatObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.configEnableExtIdFrameFormat);

            _configurationNameObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.configName);

            _configurationVersionObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.configVersion);

            _canIdObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.la_CanId);

            _hasCanIdExtendedFrameFormatObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.la_hasCanIdExtFrameFormat);

            _sendPropertySyncIdObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.la_sendPropertySyncId);

            _sendPropertySyncObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.la_sendPropertySync);

            _sendPropertyCyclicObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.la_sendPropertyCyclic);

            _sendPropertyValueObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.la_sendPropertyValue);

            _dataLengthCodeObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.la_dlc);

            _canStatusCounterObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.CanStatusCounter);

            _interfaceVersionObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.InterfaceVersion);

            _watchdogTimeoutObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.InterfaceTimeout);

            _returnCodeObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.ReturnCode);

            _maximumNumberOfMessagesObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.NumberOfMaxMessages);

            _maximumNumberOfTransmitMessagesObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.NumberOfMaxTransmitMessages);

            _maximumNumberOfReceiveMessagesObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.NumberOfMaxReceiveMessages);

            _watchdogRemainingTimeObjectItem = repositoryInstance.GetDeviceObjectItem(
                DeviceType,
                functionGroup,
                EFunctionObject.InterfaceRemainingTimeCounter);
        }
        catch (ArgumentException e)
        {
            exc = e;
        }
        catch (ValueItemException e)
        {
            // Object not supported or transaction error.
            exc = e;
        }

        if (exc != null)
        {
            // Something is wrong, reset all objects.
            ResetObjectItems();
            return false;
        }

        return true;
    }
    
    // Helper to avoid duplicate code.
    private bool InitSignalObjects(
        DeviceObjectItemRepository objectItemRepository,
        EFunctionsGroups functionGroup,
        CanMpSignalNumber signalNumber)
    {
        IDeviceObjectItem signalByteOrderObjectItem = null;
        IDeviceObjectItem signalStartBitObjectItem = null;
        IDeviceObjectItem signalDataTypeObjectItem = null;
        IDeviceObjectItem signalScaleFactorObjectItem = null;
        IDeviceObjectItem signalIdObjectItem = null;

        Exception exc = null;
        try
        {
            switch (signalNumber)
            {
                case CanMpSignalNumber.Signal_1:

                    signalByteOrderObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal1ByteOrder);

                    signalStartBitObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal1StartBitPosition);

                    signalDataTypeObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal1DataType);

                    signalScaleFactorObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal1ScaleFactor);

                    signalIdObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal1Id);

                    break;

                case CanMpSignalNumber.Signal_2:

                    signalByteOrderObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal2ByteOrder);

                    signalStartBitObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal2StartBitPosition);

                    signalDataTypeObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal2DataType);

                    signalScaleFactorObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal2ScaleFactor);

                    signalIdObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal2Id);

                    break;

                case CanMpSignalNumber.Signal_3:

                    signalByteOrderObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal3ByteOrder);

                    signalStartBitObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal3StartBitPosition);

                    signalDataTypeObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal3DataType);

                    signalScaleFactorObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal3ScaleFactor);

                    signalIdObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal3Id);

                    break;

                case CanMpSignalNumber.Signal_4:

                    signalByteOrderObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal4ByteOrder);

                    signalStartBitObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal4StartBitPosition);

                    signalDataTypeObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal4DataType);

                    signalScaleFactorObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal4ScaleFactor);

                    signalIdObjectItem = objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionGroup,
                        EFunctionObject.config1Signal4Id);

                    break;
            }

            // Add object items to their Dictionarys:
            _signalByteOrderObjectItems.Add(signalNumber, signalByteOrderObjectItem);
            _signalStartBitObjectItems.Add(signalNumber, signalStartBitObjectItem);
            _signalDataTypeObjectItems.Add(signalNumber, signalDataTypeObjectItem);
            _signalScaleFactorObjectItems.Add(signalNumber, signalScaleFactorObjectItem);
            _signalIdObjectItems.Add(signalNumber, signalIdObjectItem);
        }
        catch (ArgumentException e)
        {
            exc = e;
        }
        catch (ValueItemException e)
        {
            // Object not supported or transaction error.
            exc = e;
        }

        if (exc != null)
        {
            // Something is wrong, remove this signal's objects only.
            _signalByteOrderObjectItems.Remove(signalNumber);
            _signalStartBitObjectItems.Remove(signalNumber);
            _signalDataTypeObjectItems.Remove(signalNumber);
            _signalScaleFactorObjectItems.Remove(signalNumber);
            _signalIdObjectItems.Remove(signalNumber);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Resets object item pointer to null.
    /// </summary>
    public override void ResetObjectItems()
    {
        // Signal dictionaries are cleared rather than replaced, so the instances created in the
        // constructor stay the same for the object's whole life.
        ResetSignalObjects();

        _interfaceStateObjectItem = null;
        _lastErrorObjectItem = null;
        _numberOfMessagesObjectItem = null;
        _startConfigurationRequestObjectItem = null;
        _finalizeConfigurationRequestObjectItem = null;
        _startCommunicationRequestObjectItem = null;
        _stopCommunicationRequestObjectItem = null;
        _resetConfigurationRequestObjectItem = null;

        // ReSharper disable once IdentifierTypo
        _firstConfigurationEntryItem = null;

        _nextConfigurationEntryObjectItem = null;
        _createOrUpdateConfigurationEntryObjectItem = null;
        _deleteConfigurationEntryObjectItem = null;
        _signalScaleFactor1ObjectItem = null;
        _signalScaleFactor2ObjectItem = null;
        _signalScaleFactor3ObjectItem = null;
        _baudRateObjectItem = null;
        _enableExtendedCanIdFrameFormatObjectItem = null;
        _configurationNameObjectItem = null;
        _configurationVersionObjectItem = null;
        _canIdObjectItem = null;
        _hasCanIdExtendedFrameFormatObjectItem = null;
        _sendPropertySyncIdObjectItem = null;
        _sendPropertySyncObjectItem = null;
        _sendPropertyCyclicObjectItem = null;
        _sendPropertyValueObjectItem = null;
        _dataLengthCodeObjectItem = null;
        _canStatusCounterObjectItem = null;
        _interfaceVersionObjectItem = null;
        _watchdogTimeoutObjectItem = null;
        _returnCodeObjectItem = null;
        _maximumNumberOfMessagesObjectItem = null;
        _maximumNumberOfTransmitMessagesObjectItem = null;
        _maximumNumberOfReceiveMessagesObjectItem = null;
        _watchdogRemainingTimeObjectItem = null;
    }

    private void ResetSignalObjects()
    {
        _signalByteOrderObjectItems.Clear();
        _signalStartBitObjectItems.Clear();
        _signalDataTypeObjectItems.Clear();
        _signalScaleFactorObjectItems.Clear();
        _signalIdObjectItems.Clear();
    }

    #endregion

    #region ##### Private methods #####

    private void EnableExtendedFrameFormat(bool enable, byte callerId)
    {
        // Written as ushort 1 or 0; reads treat any non-zero value as enabled.
        ushort extFrameFormatValue = (ushort)(enable ? 1u : 0u);
        WriteValue(_enableExtendedCanIdFrameFormatObjectItem, extFrameFormatValue, callerId);
    }

    private bool IsSendPropertySyncId(byte callerId)
    {
        ushort sendPropertyValue = 0;
        ReadValue(_sendPropertySyncIdObjectItem, ref sendPropertyValue, callerId);

        // Any non-zero value means the property is enabled, as in the other two helpers below.
        return (sendPropertyValue > 0);
    }

    private bool IsSendPropertySync(byte callerId)
    {
        ushort sendPropertyValue = 0;
        ReadValue(_sendPropertySyncObjectItem, ref sendPropertyValue, callerId);

        return (sendPropertyValue > 0);
    }

    private bool IsSendPropertyCyclic(byte callerId)
    {
        ushort sendPropertyValue = 0;
        ReadValue(_sendPropertyCyclicObjectItem, ref sendPropertyValue, callerId);

        return (sendPropertyValue > 0);
    }

    /// <summary>
    /// The three Enable helpers each write a single flag with no check of the others; only
    /// SetSendProperties keeps them mutually exclusive.
    /// </summary>
    private void EnableSendPropertySyncId(bool enable, byte callerId)
    {
        ushort sendPropertyValue = (ushort)(enable ? 1u : 0u);
        WriteValue(_sendPropertySyncIdObjectItem, sendPropertyValue, callerId);
    }

    private void EnableSendPropertySync(bool enable, byte callerId)
    {
        ushort sendPropertyValue = (ushort)(enable ? 1u : 0u);
        WriteValue(_sendPropertySyncObjectItem, sendPropertyValue, callerId);
    }

    private void EnableSendPropertyCyclic(bool enable, byte callerId)
    {
        ushort sendPropertyValue = (ushort)(enable ? 1u : 0u);
        WriteValue(_sendPropertyCyclicObjectItem, sendPropertyValue, callerId);
    }

    /// <summary>
    /// Returns false instead of throwing, so callers decide which exception to raise.
    /// </summary>
    private bool ValidateSendProperties(ICanMpSendProperties sendProperties)
    {
        if (sendProperties == null)
        {
            return false;
        }

        // Only one send property can be activated!
        if ((sendProperties.IsSyncId && sendProperties.IsSync) ||
            (sendProperties.IsSyncId && sendProperties.IsCyclic) ||
            (sendProperties.IsSync && sendProperties.IsCyclic))
        {
            return false;
        }

        return true;
    }

    #endregion
}
