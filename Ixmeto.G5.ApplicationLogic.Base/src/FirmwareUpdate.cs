/*
 * Wraps a device's firmware-download entries as typed calls and as monitorable value items, on top
 * of DataMonitoring. A derived class implements InitObjectItems() and can use the protected
 * InitObjectItems(functionsGroup) to resolve the seven FwDownloadData items from a group of its
 * choosing. Until that succeeds the item fields are null. The public methods set the data length
 * and command, send data through WriteData with a 10000 ms timeout, and read buffer size, progress
 * and state, either directly or as ValueItem objects at a chosen update frequency. The firmware
 * type is read and written only through the protected generic enum helpers.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>
    /// Generic class providing the firmware update interface
    /// </summary>
    public abstract class FirmwareUpdate : DataMonitoring, IFirmwareUpdate, IFirmwareUpdateMonitoring
    {
        #region Private fields

        /// <summary>
        /// Default timeout specified in [ms] used to send a chunk of the firmware
        /// </summary>
        private const int Timeout = 10000;

        /// <summary>
        /// These seven handles are resolved together by InitObjectItems(EFunctionsGroups) and
        /// nulled together by ResetObjectItems. _firmwareTypeObjectItem is used only by
        /// GetFirmwareType and SetFirmwareType.
        /// </summary>
        private IDeviceObjectItem _firmwareTypeObjectItem;
        private IDeviceObjectItem _dataLengthObjectItem;
        private IDeviceObjectItem _commandObjectItem;
        private IDeviceObjectItem _writeDataObjectItem;
        private IDeviceObjectItem _dataBufferSizeObjectItem;
        private IDeviceObjectItem _progressObjectItem;
        private IDeviceObjectItem _stateObjectItem;

        #endregion

        #region Abstract methods

        /// <inheritdoc />
        public abstract override bool InitObjectItems();

        #endregion

        #region Constructor

        /// <summary>
        /// Basic constructor
        /// </summary>
        protected FirmwareUpdate(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
        }

        /// <summary>
        /// This constructor can be utilized for the device- and board-specific parameter sets (Board)
        /// </summary>
        /// <param name="valueItemFactory"></param>
        /// <param name="valueItemHelper"></param>
        /// <param name="topConIo"></param>
        /// <param name="board"></param>
        public FirmwareUpdate(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        { }

        /// <summary>
        /// This constructor can be utilized for the standard parameter set (System)
        /// </summary>
        /// <param name="valueItemFactory"></param>
        /// <param name="valueItemHelper"></param>
        /// <param name="topConIo"></param>
        /// <param name="system"></param>
        public FirmwareUpdate(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
            : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        { }

        #endregion

        #region Methods

        #region Public methods

        /// <inheritdoc />
        public uint GetDataLength(byte callerId)
        {
            uint value = 0;
            ReadValue(_dataLengthObjectItem, ref value, callerId);
            return value;
        }

        /// <inheritdoc />
        public bool SetDataLength(uint length, byte callerId)
        {
            WriteValue(_dataLengthObjectItem, length, callerId);
            return true;
        }

        /// <inheritdoc />
        public bool SetCommand(FirmwareCommand command, byte callerId)
        {
            // The enum is cast to its numeric value and written as a 16-bit word, so the
            // FirmwareCommand member values decide what the device receives.
            WriteValue(_commandObjectItem, (ushort)command, callerId);
            return true;
        }

        /// <inheritdoc />
        public bool WriteData(byte[] data, byte callerId = 0)
        {
            // Hands the whole array to the base class's WriteData overload in one call, with the
            // 10000 ms Timeout constant.
            return WriteData(_writeDataObjectItem, data, Timeout, callerId);
        }

        /// <inheritdoc />
        public uint GetDataBufferSize(byte callerId)
        {
            uint value = 0;
            ReadValue(_dataBufferSizeObjectItem, ref value, callerId);
            return value;
        }

        /// <inheritdoc />
        public ushort GetProgress(byte callerId)
        {
            ushort value = 0;
            ReadValue(_progressObjectItem, ref value, callerId);
            return value;
        }

        /// <inheritdoc />
        public FirmwareUpdateState GetState(byte callerId)
        {
            ushort value = 0;
            ReadValue(_stateObjectItem, ref value, callerId);

            // A state number with no FirmwareUpdateState member falls back to Ready.
            return EnumParser.ParseEnum(value, FirmwareUpdateState.Ready);
        }



        /// <inheritdoc />
        public ValueItem GetDataLengthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            // Returns a base-class ValueItem for the data-length entry at the requested update
            // frequency. The other Get...ValueItem methods do the same for their own entries.
            return GetValueItem(_dataLengthObjectItem, updateFrequency, callerId);
        }

        /// <inheritdoc />
        public ValueItem GetCommandValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_commandObjectItem, updateFrequency, callerId);
        }

        /// <inheritdoc />
        public ValueItem GetWriteDataValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_writeDataObjectItem, updateFrequency, callerId);
        }

        /// <inheritdoc />
        public ValueItem GetDataBufferSizeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_dataBufferSizeObjectItem, updateFrequency, callerId);
        }

        /// <inheritdoc />
        public ValueItem GetProgressValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_progressObjectItem, updateFrequency, callerId);
        }

        /// <inheritdoc />
        public ValueItem GetStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_stateObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Clears all seven handles, including the firmware-type item;
        /// InitObjectItems(EFunctionsGroups) calls it after a caught lookup failure.
        /// </summary>
        public override void ResetObjectItems()
        {
            _firmwareTypeObjectItem = null;
            _dataLengthObjectItem = null;
            _commandObjectItem = null;
            _writeDataObjectItem = null;
            _dataBufferSizeObjectItem = null;
            _progressObjectItem = null;
            _stateObjectItem = null;
        }

        #endregion

        #region Protected methods

        /// <inheritdoc />
        protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            // The functions group comes from the caller, so different derived classes can map the
            // same seven FwDownloadData objects from different groups.
            var objectDirectory = DeviceObjectItemRepository.Instance;
            Exception exception = null;

            // Lookups stop at the first ArgumentException or ValueItemException. The reset below
            // then undoes any earlier assignments, and false is returned.
            try
            {
                _firmwareTypeObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FwDownloadData_TargetType);
                _dataLengthObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FwDownloadData_WriteDataLength);
                _commandObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FwDownloadData_Cmd);
                _writeDataObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FwDownloadData_WriteData);
                _dataBufferSizeObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FwDownloadData_TargetBufferSize);
                _progressObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FwDownloadData_ProgressInPercent);
                _stateObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FwDownloadData_State);
            }
            catch (ArgumentException ex)
            {
                exception = ex;
            }
            catch (ValueItemException ex)
            {
                exception = ex;
            }

            if (exception != null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the current firmware type
        /// </summary>
        /// <typeparam name="TEnum">An enum describing the firmware types</typeparam>
        /// <param name="callerId">High-level identifier of the caller of this function</param>
        /// <returns>Current firmware type</returns>
        protected TEnum GetFirmwareType<TEnum>(byte callerId) where TEnum : struct
        {
            ushort value = 0;
            ReadValue(_firmwareTypeObjectItem, ref value, callerId);

            TEnum retVal;
            // The ushort is widened to int for TryParseEnum. A number with no TEnum member throws
            // NotSupportedException instead of falling back, unlike GetState.
            if (!EnumParser.TryParseEnum((int)value, out retVal))
            {
                throw new NotSupportedException();
            }

            return retVal;
        }

        /// <summary>
        /// Sets the firmware type
        /// </summary>
        /// <typeparam name="TEnum">An enum describing the firmware types</typeparam>
        /// <param name="firmwareType">The firmware type</param>
        /// <param name="callerId">High-level identifier of the caller of this function</param>
        /// <returns>True indicates a succeeded operation; otherwise not</returns>
        protected bool SetFirmwareType<TEnum>(TEnum firmwareType, byte callerId) where TEnum : struct
        {
            // The struct constraint also admits non-enum value types, so this runtime check
            // rejects them with ArgumentException before anything is written.
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("Parameter firmwareType must be an enumerated type");
            }

            // The value round-trips through its name: ToString, then Enum.Parse back to an Enum,
            // then Convert.ToUInt16 to the number, so a member with value 3 is written as 3. A
            // value outside 0 to 65535 makes Convert.ToUInt16 throw OverflowException.
            ushort value = Convert.ToUInt16(Enum.Parse(typeof(TEnum), firmwareType.ToString()) as Enum);
            WriteValue(_firmwareTypeObjectItem, value, callerId);
            // Always returns true; the outcome of WriteValue is not reflected in the result.
            return true;
        }

        #endregion

        #endregion
    }
}
