/*
 * Reads the controller board's flash layout addresses and reads or switches the file-system
 * write-access flag, using four device object items from the ControllerBoardFlashAccess group. The
 * public constructor takes the board data from an IBoard and chains to the private one, which
 * calls InitObjectItems. That runs the base setup, then resolves the four items, and resets
 * everything if a lookup fails. Getters and setters use the cached items through ReadValue and
 * WriteValue, so setup must succeed before they are called.
 */
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public sealed class ControllerBoardFlashAccess : FlashAccess, IControllerBoardFlashAccess
    {
        /// <summary>
        /// Cached items for the three flash addresses and the write-access flag; null after
        /// ResetObjectItems or a failed setup.
        /// </summary>
        private IDeviceObjectItem _factoryFpgaDesignAddressObjectItem;
        private IDeviceObjectItem _fpgaDesignAddressObjectItem;
        private IDeviceObjectItem _fileSystemAddressObjectItem;
        private IDeviceObjectItem _fileSystemWriteAccessObjectItem;

        private ControllerBoardFlashAccess(IValueItemHelper valueItemHelper,
                                           ITopConIo topConIo,
                                           G5DeviceType deviceType,
                                           ushort deviceId,
                                           ushort boardId) :
            base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        public ControllerBoardFlashAccess(IValueItemHelper valueItemHelper,
                                          ITopConIo topConIo,
                                          IBoard board) :
            this(valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        /// <summary>
        /// callerId defaults to 0 on every public member of this class.
        /// </summary>
        public uint GetFactoryFpgaDesignAddress(byte callerId = 0)
        {
            // The value starts at 0, so 0 is returned if ReadValue does not assign it.
            uint address = 0;
            ReadValue(_factoryFpgaDesignAddressObjectItem, ref address,callerId);
            return address;
        }

        public uint GetFpgaDesignAddress(byte callerId = 0)
        {
            uint address = 0;
            ReadValue(_fpgaDesignAddressObjectItem, ref address, callerId);
            return address;
        }

        public uint GetFileSystemAddress(byte callerId = 0)
        {
            uint address = 0;
            ReadValue(_fileSystemAddressObjectItem, ref address, callerId);
            return address;
        }

        public bool IsFileSystemWriteAccessEnabled(byte callerId = 0)
        {
            ushort writeAccess = 0;
            ReadValue(_fileSystemWriteAccessObjectItem, ref writeAccess, callerId);
            // The flag is read as a ushort, and only exactly 1 counts as enabled; 0 or any other
            // value, such as 2, gives false.
            return writeAccess == 1;
        }

        public bool EnableFileSystemWriteAccess(byte callerId = 0)
        {
            // Both public switches go through SetFileSystemAccess, which writes 1 or 0.
            return SetFileSystemAccess(true, callerId);
        }

        public bool DisableFileSystemWriteAccess(byte callerId = 0)
        {
            return SetFileSystemAccess(false, callerId);
        }

        public override bool InitObjectItems()
        {
            return InitObjectItems(EFunctionsGroups.ControllerBoardFlashAccess);
        }

        public override void ResetObjectItems()
        {
            // The base reset runs first and the local items are cleared after it; the
            // failed-lookup path below relies on this to undo everything.
            base.ResetObjectItems();

            _factoryFpgaDesignAddressObjectItem = null;
            _fpgaDesignAddressObjectItem = null;
            _fileSystemAddressObjectItem = null;
            _fileSystemWriteAccessObjectItem = null;
        }

        protected override bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            // No local lookups are attempted if the base setup for the group fails.
            if (!base.InitObjectItems(functionsGroup))
            {
                return false;
            }

            var DeviceObjectItemRepository = Ixmeto.G5.DeviceControl.DeviceObjectItemMapping.DeviceObjectItemRepository.Instance;

            Exception ex = null;

            try
            {
                _factoryFpgaDesignAddressObjectItem = DeviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionsGroup,
                    EFunctionObject.FactoryFpgaDesignFlashAddress);

                _fpgaDesignAddressObjectItem = DeviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionsGroup,
                    EFunctionObject.FpgaDesignFlashAddress);

                _fileSystemAddressObjectItem = DeviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionsGroup,
                    EFunctionObject.FileSystemFlashAddress);

                _fileSystemWriteAccessObjectItem = DeviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionsGroup,
                    EFunctionObject.FileSystemFlashAccess);
            }
            catch (ArgumentException e)
            {
                ex = e;
            }
            catch (ValueItemException e)
            {
                ex = e;
            }

            // An ArgumentException or ValueItemException from any of the four lookups resets both
            // base and local items and reports false; other exceptions propagate.
            if (ex != null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }

        private bool SetFileSystemAccess(bool enable, byte callerId = 0)
        {
            // Maps true to 1 and false to 0, the same encoding that IsFileSystemWriteAccessEnabled
            // checks.
            ushort writeAccess = (ushort)(enable ? 1 : 0);
            WriteValue(_fileSystemWriteAccessObjectItem,
                       writeAccess,
                       callerId);

            // True whenever WriteValue returns without throwing; this method does not read back or
            // check the flag it wrote.
            return true;
        }
    }
}
