/*
 * Exposes a board's flash memory through device object items. Each public method is one ReadValue
 * or WriteValue, or one block transfer, against an item that InitObjectItems(EFunctionsGroups)
 * looks up in DeviceObjectItemRepository for the board's device type. The items must be looked up
 * before any other call. ResetObjectItems sets them all back to null, and a failed lookup does the
 * same. Erase and programming follow one scheme: writing 1 starts the operation, 2 clears an
 * error, and reading the same item gives its state. Enum reads pass a fallback to EnumParser for
 * values outside the enum.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;



namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    /// <summary>
    /// Subclasses supply the parameterless InitObjectItems. The device type and ids go to
    /// DataExchange, whose ReadValue, WriteValue and block ReadData/WriteData do every transfer
    /// made here.
    /// </summary>
    public abstract class FlashAccess : DataExchange, IFlashAccess, ITopCon5FlashAccess
    {
        /// <summary>
        /// Only the block ReadData and WriteData calls get this timeout; the single-value reads and
        /// writes take none.
        /// </summary>
        private const int Timeout = 10000;
        /// <summary>
        /// Each item field stays null until InitObjectItems(EFunctionsGroups) fills it and goes
        /// back to null in ResetObjectItems. When adding an item, keep the field list, the reset
        /// list and the lookup list in step.
        /// </summary>
        private IDeviceObjectItem _flashFormatObjectItem = null;
        private IDeviceObjectItem _flashSizeObjectItem = null;
        private IDeviceObjectItem _blockSizeObjectItem = null;
        private IDeviceObjectItem _pageSizeObjectItem = null;
        private IDeviceObjectItem _startAddressObjectItem = null;
        private IDeviceObjectItem _eraseDataObjectItem = null;
        private IDeviceObjectItem _readDataObjectItem = null;
        private IDeviceObjectItem _writeStateObjectItem = null;
        private IDeviceObjectItem _resetPagePointerObjectItem = null;
        private IDeviceObjectItem _writeDataObjectItem = null;
        private IDeviceObjectItem _writeBufferSizeObjectItem = null;
        private IDeviceObjectItem _bootLoaderAddressObjectItem = null;
        private IDeviceObjectItem _bootLoaderValidationObjectItem = null;
        private IDeviceObjectItem _factoryFirmwareAddressObjectItem = null;
        private IDeviceObjectItem _firmwareAddressObjectItem = null;
        private IDeviceObjectItem _interfaceVersionObjectItem = null;
        private IDeviceObjectItem _commandObjectItem = null;
        private IDeviceObjectItem _flashStateObjectItem = null;
        private IDeviceObjectItem _readDataSizeObjectItem = null;
        private IDeviceObjectItem _returnCodeObjectItem = null;


        public abstract override bool InitObjectItems();


        /// <summary>
        /// Takes the device type and ids explicitly; the public constructor below reads them from
        /// an IBoard and chains here.
        /// </summary>
        protected FlashAccess(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
        }

        public FlashAccess(IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : this(valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        public uint GetFlashInterfaceVersion(byte callerId = 0)
        {
            uint version = 0;
            ReadValue(_interfaceVersionObjectItem, ref version, callerId);
            return version;
        }

        /// <summary>
        /// Always returns true, like the other writes of this class.
        /// </summary>
        public bool SetCommand(FlashCommand command, byte callerId = 0)
        {
            // The enum is narrowed to ushort, so the command item carries a 16-bit value.
            WriteValue(_commandObjectItem, (ushort)command, callerId);
            return true;
        }

        public FlashState GetFlashState(byte callerId = 0)
        {
            ushort state = 0;
            ReadValue(_flashStateObjectItem, ref state, callerId);
            // An unknown state value reads as Error.
            return EnumParser.ParseEnum(state, FlashState.Error);
        }

        public bool SetReadDataSize(uint dataSize, byte callerId = 0)
        {
            WriteValue(_readDataSizeObjectItem, dataSize, callerId);
            return true;
        }

        public FlashReturnCode GetReturnCode(byte callerId = 0)
        {
            ushort returnCode = 0;
            ReadValue(_returnCodeObjectItem, ref returnCode, callerId);
            // An unknown code reads as a general error, never as done.
            return EnumParser.ParseEnum(returnCode, FlashReturnCode.FlacReturnError);
        }

        public FlashFormat GetFlashFormat(byte callerId = 0)
        {
            // 0x0001 is the value the ref starts with, and X16 is the fallback ParseEnum uses for
            // a value that is not a FlashFormat member.
            ushort flashFormat = 0x0001;
            ReadValue(_flashFormatObjectItem, ref flashFormat, callerId);
            return EnumParser.ParseEnum(flashFormat, FlashFormat.X16);
        }

        public uint GetPageSize(byte callerId = 0)
        {
            uint pageSize = 0;
            ReadValue(_pageSizeObjectItem, ref pageSize, callerId);
            return pageSize;
        }

        public uint GetBlockSize(byte callerId = 0)
        {
            uint blockSize = 0;
            ReadValue(_blockSizeObjectItem, ref blockSize, callerId);
            return blockSize;
        }

        public uint GetFlashSize(byte callerId = 0)
        {
            uint flashSize = 0;
            ReadValue(_flashSizeObjectItem, ref flashSize, callerId);
            return flashSize;
        }

        /// <summary>
        /// The same start address item is written here and read back by GetStartAddress.
        /// </summary>
        public bool SetStartAddress(uint address, byte callerId = 0)
        {
            WriteValue(_startAddressObjectItem, address, callerId);
            return true;
        }

        public uint GetStartAddress(byte callerId = 0)
        {
            uint address = 0;
            ReadValue(_startAddressObjectItem, ref address, callerId);
            return address;
        }

        public bool WriteData(byte[] data, uint dataSize, byte callerId = 0)
        {
            // Sends the whole array as one block through DataExchange.WriteData on the write-data
            // item, using the class Timeout.
            return WriteData(_writeDataObjectItem, data, Timeout, callerId);
        }

        public byte[] ReadData(uint dataSize, byte callerId = 0)
        {
            // Asks DataExchange for dataSize bytes from the read-data item. SetReadDataSize writes
            // a size to the device through a separate item.
            return ReadData(_readDataObjectItem, dataSize, Timeout, callerId);
        }

        public bool ResetDataBuffer(byte callerId = 0)
        {
            // 1 is the only value this class ever writes to the reset page pointer item.
            WriteValue(_resetPagePointerObjectItem, (ushort)0x0001, callerId);
            return true;
        }

        public uint GetDataBufferSize(byte callerId = 0)
        {
            uint bufferSize = 0x0000;
            ReadValue(_writeBufferSizeObjectItem, ref bufferSize, callerId);
            return bufferSize;
        }

        public bool EraseData(byte callerId = 0)
        {
            // Writing 1 to the erase item starts an erase. ResetEraseError writes 2 to the same
            // item and GetFlashEraseState reads it, so all three share one item.
            WriteValue(_eraseDataObjectItem, (ushort)0x0001, callerId);
            return true;
        }

        public FlashOperationState GetFlashEraseState(byte callerId = 0)
        {
            ushort state = 0;
            ReadValue(_eraseDataObjectItem, ref state, callerId);
            // Idle is the fallback for a value that is not a FlashOperationState member, so an
            // unknown erase state does not read as an error.
            return EnumParser.ParseEnum(state, FlashOperationState.Idle);
        }

        public bool ResetEraseError(byte callerId = 0)
        {
            WriteValue(_eraseDataObjectItem, (ushort)0x0002, callerId);
            return true;
        }

        public bool StartProgramming(byte callerId = 0)
        {
            // Uses the same scheme as erase, on the write state item: 1 starts programming,
            // ResetWriteError writes 2, and GetFlashWriteState reads the state with Idle as
            // fallback.
            WriteValue(_writeStateObjectItem, (ushort)0x0001, callerId);
            return true;
        }

        public FlashOperationState GetFlashWriteState(byte callerId = 0)
        {
            ushort state = 0;
            ReadValue(_writeStateObjectItem, ref state, callerId);
            return EnumParser.ParseEnum(state, FlashOperationState.Idle);
        }

        public bool ResetWriteError(byte callerId = 0)
        {
            WriteValue(_writeStateObjectItem, (ushort)0x0002, callerId);
            return true;
        }

        public uint GetBootLoaderAddress(byte callerId = 0)
        {
            uint address = 0;
            ReadValue(_bootLoaderAddressObjectItem, ref address, callerId);
            return address;
        }

        public uint GetFactoryFirmwareAddress(byte callerId = 0)
        {
            uint address = 0;
            ReadValue(_factoryFirmwareAddressObjectItem, ref address, callerId);
            return address;
        }

        public uint GetFirmwareAddress(byte callerId = 0)
        {
            uint address = 0;
            ReadValue(_firmwareAddressObjectItem, ref address, callerId);
            return address;
        }

        public bool ValidateBootLoader(byte callerId = 0)
        {
            ushort validation = 0x0000;
            ReadValue(_bootLoaderValidationObjectItem, ref validation, callerId);
            // Only an exact 0x0001 counts as valid; 0x0000, 0x0002 or any other value gives false.
            return validation == 0x0001;
        }

        /// <summary>
        /// Clears every item field. Later calls then hand null items to DataExchange until the
        /// items are looked up again.
        /// </summary>
        public override void ResetObjectItems()
        {
            _flashFormatObjectItem = null;
            _flashSizeObjectItem = null;
            _blockSizeObjectItem = null;
            _pageSizeObjectItem = null;
            _startAddressObjectItem = null;
            _eraseDataObjectItem = null;
            _readDataObjectItem = null;
            _writeStateObjectItem = null;
            _resetPagePointerObjectItem = null;
            _writeDataObjectItem = null;
            _bootLoaderAddressObjectItem = null;
            _bootLoaderValidationObjectItem = null;
            _factoryFirmwareAddressObjectItem = null;
            _firmwareAddressObjectItem = null;
            _writeBufferSizeObjectItem = null;
            _interfaceVersionObjectItem = null;
            _commandObjectItem = null;
            _flashStateObjectItem = null;
            _readDataSizeObjectItem = null;
            _returnCodeObjectItem = null;
        }

        /// <summary>
        /// Looks up all twenty items for the board's DeviceType within functionsGroup, all or
        /// nothing. An ArgumentException or ValueItemException from any lookup clears every field
        /// through ResetObjectItems and returns false, so no half-filled set survives. Exceptions
        /// of other types are not caught and propagate.
        /// </summary>
        protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            DeviceObjectItemRepository repository = DeviceObjectItemRepository.Instance;
            Exception exception = null;

            try
            {
                _flashFormatObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FlashFormatId);
                _flashSizeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FlashSize);
                _blockSizeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.BlockSize);
                _pageSizeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.PageSize);
                _startAddressObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FlashAddress);
                _eraseDataObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FlashErase);
                _readDataObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FlashReadData);
                _writeStateObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FlashWriteState);
                _resetPagePointerObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FlashResetWritePagePointer);
                _writeDataObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FlashWriteData);
                _bootLoaderAddressObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.BootLoaderAddress);
                _bootLoaderValidationObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.BootLoaderValidation);
                _factoryFirmwareAddressObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FactoryFirmwareAddress);
                _firmwareAddressObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FirmwareAddress);
                _writeBufferSizeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.WriteBufferSize);
                _interfaceVersionObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FlashInterfaceVersion);
                _commandObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FlashCommand);
                _flashStateObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FlashState);
                _readDataSizeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FlashReadDataSize);
                _returnCodeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FlashReturnCode);
            }
            catch (ArgumentException ae)
            {
                exception = ae;
            }
            catch (ValueItemException ve)
            {
                exception = ve;
            }
            // The caught exception serves only as a failure marker; it is neither logged nor
            // rethrown.
            if (exception != null)
            {
                ResetObjectItems();
                return false;
            }
            return true;
        }
    }
}
