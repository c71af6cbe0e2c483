using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device;

/// <summary>
/// Implementation of the <see cref="IUserLevelManagement"/>.
/// </summary>
public sealed class UserLevelManagement : DataMonitoring, IUserLevelManagement, IUserLevelManagementMonitoring
{
    /// <summary>
    /// Object directory items of the user level function group; null until InitObjectItems succeeds
    /// and after ResetObjectItems.
    /// </summary>
    private IDeviceObjectItem? _randomNumberObjectItem;
    private IDeviceObjectItem? _changeUserCodeObjectItem;
    private IDeviceObjectItem? _resetUserLevelObjectItem;
    private IDeviceObjectItem? _activeUserLevelObjectItem;

    private UserLevelManagement(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
        ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
        : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
    {
        InitObjectItems();
    }

    /// <summary>
    /// Falls back to the local board id when the device has no controller board.
    /// </summary>
    public UserLevelManagement(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
        ITopConIo topConIo, IDevice device)
        : this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
    {
    }

    /// <summary>
    /// Gets the activation code.
    /// </summary>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The activation code.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the read data buffer.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public uint GetActivationCode(byte callerId)
    {
        // The activation code is the device's random number, read as unsigned 32 bits; the caller
        // uses it when building the encrypted access code.
        uint randomNumber = 0;

        ReadValue(_randomNumberObjectItem!, ref randomNumber, callerId);

        return randomNumber;
    }

    /// <summary>
    /// Sets the user level.
    /// </summary>
    /// <param name="encryptionCallback">The encryption callback.</param>
    /// <param name="userLevelType">The user level type which should be switched to.</param>
    /// <param name="accessCode">The access code.</param>
    /// <param name="timeout">The timeout in seconds.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// <c>true</c> if the data has been written successfully; <c>false</c> otherwise.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the data buffer to be written.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public bool SetUserLevel(Func<ulong, ulong> encryptionCallback, UserLevelType userLevelType, uint accessCode, ushort timeout, byte callerId)
    {
        // Eight-byte payload matching the unsigned 64-bit change user code entry.
        var data = new byte[8];

        // The callback is checked before any bytes are built so a missing encryptor fails before
        // anything is written.
        Check.IsNull(encryptionCallback);

        // Rejects casts of undefined numbers into UserLevelType, since only the low byte of the
        // value is sent.
        if (!Enum.IsDefined(typeof(UserLevelType), userLevelType))
        {
            throw new ArgumentException("Invalid enumeration value.", nameof(userLevelType));
        }

        // Only one byte is sent for the level, so the UserLevelType values must fit in 0 to 255.
        var ul = (byte)userLevelType;
        // BitConverter uses the machine byte order; on little-endian hosts the timeout occupies
        // bytes 1 and 2 low byte first, e.g. 300 seconds gives 0x2C, 0x01.
        var timeArray = BitConverter.GetBytes(timeout);
        var accessCodeArray = BitConverter.GetBytes(accessCode);

        data[0] = ul;
        data[1] = timeArray[0];
        data[2] = timeArray[1];
        // Byte 3 is padding and is always zero.
        data[3] = 0x00;
        data[4] = accessCodeArray[0];
        data[5] = accessCodeArray[1];
        data[6] = accessCodeArray[2];
        data[7] = accessCodeArray[3];

        // Packing and unpacking with the same BitConverter byte order makes t hold the eight bytes
        // exactly as laid out above, e.g. level 2, timeout 300, code 0x12345678 gives
        // 0x123456780001_2C02.
        var t = BitConverter.ToUInt64(data, 0);

        // Only the encrypted value is written; the plain access code never reaches the device.
        var newUserValue = encryptionCallback(t);
        var dataArray = BitConverter.GetBytes(newUserValue);

        // Sent as raw bytes, in host byte order, to the 64-bit entry.
        WriteData(_changeUserCodeObjectItem!, dataArray, callerId);

        return true;
    }

    /// <summary>
    /// Resets the user level.
    /// </summary>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// <c>true</c> if the data has been written successfully; <c>false</c> otherwise.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the data buffer to be written.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public bool Reset(byte callerId)
    {
        // Writing 1 to the reset entry triggers the reset; the value is sent as 16 bits to match
        // the entry's type.
        WriteValue(_resetUserLevelObjectItem!, (ushort)1, callerId);

        return true;
    }

    /// <summary>
    /// Gets the active user level type.
    /// </summary>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The activation user level type.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the read data buffer.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public UserLevelType GetActiveUserLevelType(byte callerId)
    {
        // Starts at Undefined so an unchanged buffer still maps to a defined level.
        ushort userLevel = (ushort)UserLevelType.Undefined;

        ReadValue(_activeUserLevelObjectItem!, ref userLevel, callerId);

        // Unknown numbers from the device map to Undefined instead of throwing.
        return EnumParser.ParseEnum(userLevel, UserLevelType.Undefined);
    }

    /// <summary>
    /// Gets the active user level type value item.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The activation user level type value item.
    /// </returns>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public ValueItem GetActiveUserLevelTypeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
        return GetValueItem(_activeUserLevelObjectItem!, updateFrequency, callerId);
    }

    /// <summary>
    /// Initializes the object items.
    /// </summary>
    /// <returns>
    /// true if the object items has been initialized successfully; false otherwise.
    /// </returns>
    public override bool InitObjectItems()
    {
        var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
        var functionsGroup = EFunctionsGroups.eFg_User_Level;
        Exception? ex = null;

        try
        {
            _randomNumberObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_ActivationCode_V0_U32);
            _changeUserCodeObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_ChangeUserCode_V0_U64);
            _resetUserLevelObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_ResetUserLevel_V0_U16);
            _activeUserLevelObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_User_Level_V0_U16);
        }
        catch (ArgumentException e)
        {
            ex = e;
        }
        catch (ValueItemException e)
        {
            ex = e;
        }

        if (ex != null)
        {
            ResetObjectItems();

            return false;
        }

        return true;
    }

    /// <summary>
    /// Resets the object items.
    /// </summary>
    public override void ResetObjectItems()
    {
        _randomNumberObjectItem = null;
        _changeUserCodeObjectItem = null;
        _resetUserLevelObjectItem = null;
        _activeUserLevelObjectItem = null;
    }
}
