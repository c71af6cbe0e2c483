using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    /// <summary>
    /// Class for control of fan control group control, used on electro statical board
    /// </summary>
    public sealed class FanControl : DataMonitoring, IFanControl
    {
        #region Private Members
        private IDeviceObjectItem _fanInstalledObjectItem;
        #endregion

        #region CTor
        private FanControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, UInt16 deviceId, UInt16 boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The constructor resolves the FanControl group at once. A failed lookup leaves
            // _fanInstalledObjectItem null and does not throw.
            InitObjectItems();
        }

        /// <summary>
        /// Fan actual values constructior
        /// </summary>
        /// <param name="valueItemFactory">value item factory</param>
        /// <param name="valueItemHelper">value item helper</param>
        /// <param name="topConIo">top con io object</param>
        /// <param name="board">board of module</param>
        public FanControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board) : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        { }
        #endregion

        #region IFanControl Members
        /// <summary>
        /// Signals, if the optional fan is installed in the G5 System.
        /// </summary>
        /// <param name="callerId">caller identification</param>
        /// <returns>true, if the optional fan is installed in the G5 System, otherwise false</returns>
        public bool IsOptionalFanInstalled(byte callerId)
        {
            UInt16 val = 0;
            ReadValue(_fanInstalledObjectItem, ref val, callerId);
            // Any nonzero raw value counts as installed. For example, 1 and 0xFFFF both give true,
            // and only 0 gives false.
            return val != 0;
        }
        #endregion

        #region IFanControlMonitoring Members
        /// <summary>
        /// Signals, if the optional fan is installed in the G5 System (value item).
        /// </summary>
        /// <param name="updateFrequency">value item update frequency</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>optional fan installed value item</returns>
        public ValueItem GetOptionalFanInstalledValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_fanInstalledObjectItem, updateFrequency, callerId);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Initializes fan control group list of device object items
        /// </summary>
        /// <returns>true if operation is successfull, otherwise false</returns>
        public override bool InitObjectItems()
        {
            // The item is cleared before the lookup, so a failed lookup never leaves a value from
            // an earlier init.
            ResetObjectItems();

            DeviceObjectItemRepository repository = DeviceObjectItemRepository.Instance;
            EFunctionsGroups functionsGroup = EFunctionsGroups.FanControl;
            global::System.Exception exception = null;

            try
            {
                _fanInstalledObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FanControlFanInstalled);
            }
            catch (global::System.ArgumentException e)
            {
                exception = e;
            }
            catch (ValueItemException e)
            {
                exception = e;
            }

            if (null != exception)
            {
                ResetObjectItems();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resets fan control group list of device object items
        /// </summary>
        public override void ResetObjectItems()
        {
            _fanInstalledObjectItem = null;
        }
        #endregion
    }
}
