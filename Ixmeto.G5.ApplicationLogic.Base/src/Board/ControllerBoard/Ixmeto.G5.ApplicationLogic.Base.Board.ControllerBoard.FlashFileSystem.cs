/*
 * Wraps the controller board's flash file system registers: a format command, its status, and free
 * space, used space and file counts, as totals and per storage area. Each value has its own device
 * object item, looked up by InitObjectItems, which the constructor calls, and cleared by
 * ResetObjectItems. Every space and count getter goes through ReadUInt, which reads a uint through
 * the inherited ReadValue. Format only writes the command, so completion must be seen by polling
 * GetFormatCommandStatus. After ResetObjectItems, every method passes a null item to the base read
 * or write until InitObjectItems runs again.
 */
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.DeviceControl.ValueItems;

using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;


using Ixmeto.Common.Utilities.Generics;


// Do not add any other using statements! This way removing unused using statements should cause compiler errors.

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public partial interface IFlashFileSystem : IDataExchange
    {
        /// <summary>
        /// Returns true even if the device never performs the format; the outcome has to be read
        /// back through GetFormatCommandStatus.
        /// </summary>
        bool Format(byte callerId = 0);

        /// <summary>
        /// Reads the state of the last format command as a ushort and maps it onto the status enum.
        /// </summary>
        FlashFileSystemFormatCommandStatus GetFormatCommandStatus(byte callerId = 0);

        /// <summary>
        /// Totals cover the whole file system; the getters below split the same figures by storage
        /// area.
        /// </summary>
        uint GetTotalFreeSpace(byte callerId = 0);

        uint GetTotalUsedSpace(byte callerId = 0);

        /// <summary>
        /// Counts files, not bytes, but uses the same uint read path as the space getters.
        /// </summary>
        uint GetTotalNumberOfFiles(byte callerId = 0);

        /// <summary>
        /// Each storage area has a free and a used getter, and each one reads its own object item.
        /// </summary>
        uint GetFunctionGeneratorSequenceFreeSpace(byte callerId = 0);

        uint GetFunctionGeneratorSequenceUsedSpace(byte callerId = 0);

        uint GetParameterFreeSpace(byte callerId = 0);

        uint GetParameterUsedSpace(byte callerId = 0);

        uint GetCanMpFreeSpace(byte callerId = 0);

        uint GetCanMpUsedSpace(byte callerId = 0);

        uint GetLoggingFreeSpace(byte callerId = 0);

        uint GetLoggingUsedSpace(byte callerId = 0);
    }

    /// <summary>Flash file system of the controller board.</summary>
    public sealed class FlashFileSystem : DataExchange, IFlashFileSystem
    {
        /// <summary>
        /// One object item per statistic; all are resolved in InitObjectItems and cleared in
        /// ResetObjectItems.
        /// </summary>
        private IDeviceObjectItem _formatCommandObjectItem;
        /// <summary>
        /// Only read, never written, in this class; _formatCommandObjectItem is the only item this
        /// class writes.
        /// </summary>
        private IDeviceObjectItem _formatCommandStatusObjectItem;
        /// <summary>
        /// Whole-system totals, separate from the per-area items further down.
        /// </summary>
        private IDeviceObjectItem _freeSpaceObjectItem;
        private IDeviceObjectItem _usedSpaceObjectItem;
        private IDeviceObjectItem _numberOfFilesObjectItem;
        private IDeviceObjectItem _functionGeneratorSequenceFreeSpaceObjectItem;
        private IDeviceObjectItem _functionGeneratorSequenceUsedSpaceObjectItem;
        private IDeviceObjectItem _parameterFreeSpaceObjectItem;
        private IDeviceObjectItem _parameterUsedSpaceObjectItem;
        private IDeviceObjectItem _canMpFreeSpaceObjectItem;
        private IDeviceObjectItem _canMpUsedSpaceObjectItem;
        private IDeviceObjectItem _loggingFreeSpaceObjectItem;
        private IDeviceObjectItem _loggingUsedSpaceObjectItem;

        /// <summary>Initializes a new instance of the <see cref="FlashFileSystem"/> class.</summary>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The device IO.</param>
        /// <param name="board">The board.</param>
        public FlashFileSystem(IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : base(valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
            // Object items must be resolved here because every getter passes its field directly to
            // ReadUInt.
            InitObjectItems();
        }

        /// <summary>
        /// Writes 1 to the format command item to start a format; the result must be polled with
        /// GetFormatCommandStatus. Always returns true.
        /// </summary>
        public bool Format(byte callerId)
        {
            ushort command = 1;
            // Whatever WriteValue reports is not inspected, so a failed write still gives true.
            this.WriteValue<ushort>(_formatCommandObjectItem, command, callerId);
            return true;
        }

        /// <summary>
        /// A raw value outside FlashFileSystemFormatCommandStatus maps to NotExecuted.
        /// </summary>
        public FlashFileSystemFormatCommandStatus GetFormatCommandStatus(byte callerId)
        {
            // The initial 0 is what gets parsed if the read does not set the value.
            ushort value = 0;
            this.ReadValue<ushort>(_formatCommandStatusObjectItem, ref value, callerId);
            // Unlike a plain cast, an undefined raw value cannot come back as an unnamed enum
            // member.
            return EnumParser.ParseEnum<FlashFileSystemFormatCommandStatus>(value, FlashFileSystemFormatCommandStatus.NotExecuted);
        }

        public uint GetTotalFreeSpace(byte callerId)
        {
            // Returns the register value as read; no unit conversion happens here.
            return ReadUInt(_freeSpaceObjectItem, callerId);
        }

        public uint GetTotalUsedSpace(byte callerId)
        {
            return ReadUInt(_usedSpaceObjectItem, callerId);
        }

        public uint GetTotalNumberOfFiles(byte callerId)
        {
            // A board with no files and a read that leaves the value untouched both give 0.
            return ReadUInt(_numberOfFilesObjectItem, callerId);
        }

        public uint GetFunctionGeneratorSequenceFreeSpace(byte callerId)
        {
            // The function generator sequence area has its own free and used items, kept apart
            // from the totals.
            return ReadUInt(_functionGeneratorSequenceFreeSpaceObjectItem, callerId);
        }

        public uint GetFunctionGeneratorSequenceUsedSpace(byte callerId)
        {
            return ReadUInt(_functionGeneratorSequenceUsedSpaceObjectItem, callerId);
        }

        public uint GetParameterFreeSpace(byte callerId)
        {
            // Parameter storage space, read through the same helper as every other statistic.
            return ReadUInt(_parameterFreeSpaceObjectItem, callerId);
        }

        public uint GetParameterUsedSpace(byte callerId)
        {
            return ReadUInt(_parameterUsedSpaceObjectItem, callerId);
        }

        public uint GetCanMpFreeSpace(byte callerId)
        {
            // The CanMp area pair follows the same pattern as the other per-area pairs.
            return ReadUInt(_canMpFreeSpaceObjectItem, callerId);
        }

        public uint GetCanMpUsedSpace(byte callerId)
        {
            return ReadUInt(_canMpUsedSpaceObjectItem, callerId);
        }

        public uint GetLoggingFreeSpace(byte callerId)
        {
            // Logging area space; the free and used values come from two separate reads, so they
            // need not come from the same moment.
            return ReadUInt(_loggingFreeSpaceObjectItem, callerId);
        }

        public uint GetLoggingUsedSpace(byte callerId)
        {
            return ReadUInt(_loggingUsedSpaceObjectItem, callerId);
        }

        /// <summary>
        /// Every item is looked up in the FlashFileSystem group for this board's device type.
        /// </summary>
        public override bool InitObjectItems()
        {
            // The repository is a shared instance, and each lookup is keyed by this board's
            // DeviceType, so boards of different device types can get different items.
            var repository = DeviceObjectItemRepository.Instance;
            var group = EFunctionsGroups.FlashFileSystem;

            // Whatever GetDeviceObjectItem returns is stored as it is; a lookup that finds nothing
            // is not detected here.
            _formatCommandObjectItem = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.FlashFileSystemFormatCommand);
            _formatCommandStatusObjectItem = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.FlashFileSystemFormatCommandStatus);
            _freeSpaceObjectItem = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.FlashFileSystemFreeSpace);
            _usedSpaceObjectItem = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.FlashFileSystemUsedSpace);
            _numberOfFilesObjectItem = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.FlashFileSystemNumberOfFiles);
            _functionGeneratorSequenceFreeSpaceObjectItem = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.FlashFileSystemFunctionGeneratorSequenceFreeSpace);
            _functionGeneratorSequenceUsedSpaceObjectItem = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.FlashFileSystemFunctionGeneratorSequenceUsedSpace);
            _parameterFreeSpaceObjectItem = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.FlashFileSystemParameterFreeSpace);
            _parameterUsedSpaceObjectItem = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.FlashFileSystemParameterUsedSpace);
            _canMpFreeSpaceObjectItem = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.FlashFileSystemCanMpFreeSpace);
            _canMpUsedSpaceObjectItem = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.FlashFileSystemCanMpUsedSpace);
            _loggingFreeSpaceObjectItem = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.FlashFileSystemLoggingFreeSpace);
            _loggingUsedSpaceObjectItem = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.FlashFileSystemLoggingUsedSpace);
            // Returns true unconditionally, regardless of the lookups' results.
            return true;
        }

        /// <summary>
        /// The order of the nulling differs from the field order; every one of the thirteen fields
        /// must still be cleared.
        /// </summary>
        public override void ResetObjectItems()
        {
            // After this, any getter or Format passes null to ReadValue or WriteValue until
            // InitObjectItems runs again.
            _formatCommandObjectItem = null;
            _formatCommandStatusObjectItem = null;
            _numberOfFilesObjectItem = null;
            _usedSpaceObjectItem = null;
            _functionGeneratorSequenceFreeSpaceObjectItem = null;
            _freeSpaceObjectItem = null;
            _functionGeneratorSequenceUsedSpaceObjectItem = null;
            _parameterFreeSpaceObjectItem = null;
            _parameterUsedSpaceObjectItem = null;
            _canMpFreeSpaceObjectItem = null;
            _canMpUsedSpaceObjectItem = null;
            _loggingFreeSpaceObjectItem = null;
            _loggingUsedSpaceObjectItem = null;
        }

        /// <summary>
        /// Shared helper for all space and count getters; returns 0 when the read leaves the value
        /// untouched.
        /// </summary>
        private uint ReadUInt(IDeviceObjectItem deviceObjectItem, byte callerId)
        {
            // Starting at 0 means a read that leaves the value untouched cannot be told apart from
            // a real reading of 0.
            uint value = 0;
            this.ReadValue<uint>(deviceObjectItem, ref value, callerId);
            return value;
        }
    }
}
