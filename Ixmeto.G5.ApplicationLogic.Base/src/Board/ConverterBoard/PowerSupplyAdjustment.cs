/*
 * Exposes the offset, gain and raw voltage used to adjust the supply voltage of a board's power
 * supply area, each as a value item. Three device object items are looked up for the
 * PowerSupplyAdjustment function group while the object is built. Each accessor hands its item to
 * the inherited GetValueItem. If a lookup fails, ResetObjectItems clears all three.
 */
using System;

using Ixmeto.Common.ObjectDirectory;

using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

using ValueItems = Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard {

    /// <summary>
    /// <see cref="PowerSupplyAdjustment"/> is the interface to adjust the supply voltage of the power supply area.
    /// </summary>
    public sealed class PowerSupplyAdjustment : DataMonitoring, IPowerSupplyAdjustmentMonitoring {

        #region members

        /// <summary>
        /// Items for AdjustVoltageOffset, AdjustVoltageGain and AdjustVoltageRaw. They are null
        /// before a successful lookup and after a reset.
        /// </summary>
        private IDeviceObjectItem _voltageOffsetObjectItem;
        private IDeviceObjectItem _voltageGainObjectItem;
        private IDeviceObjectItem _voltageRawValueObjectItem;
        #endregion //members

        #region constructors
        /// <summary>
        /// Takes the device type and ids directly and is reached only through the public
        /// constructor. The bool result of InitObjectItems is ignored, so a failed lookup leaves
        /// all three items null.
        /// </summary>
        private PowerSupplyAdjustment(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, 
            ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId) {
            //Doing like this through calling virtual method from constructor is done intentionally,
            //but only here because all members are private able which is save
            InitObjectItems();
        }
        #endregion //constructors

        #region constructors
        /// <summary>
        /// Reads the device type, device id and board id from the board before the base constructor
        /// runs, so a null board throws NullReferenceException here.
        /// </summary>
        public PowerSupplyAdjustment(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
            ITopConIo topConIo, IBoard board)
            : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId) {
        }
        #endregion //constructors

        #region IPowerSupplyMonitoringValueItems
        /// <summary>
        /// Each accessor passes its field as it is, so it hands a null item to GetValueItem after a
        /// reset or a failed lookup.
        /// </summary>
        public ValueItems.ValueItem GetVoltageOffsetValueItem(ValueItems.IoItemUpdateFrequencyT updateFrequency, byte callerId = 0) {
            return GetValueItem(_voltageOffsetObjectItem, updateFrequency, callerId);
        }
        public ValueItems.ValueItem GetVoltageGainValueItem(ValueItems.IoItemUpdateFrequencyT updateFrequency, byte callerId = 0) {
            return GetValueItem(_voltageGainObjectItem, updateFrequency, callerId);
        }
        public ValueItems.ValueItem GetVoltageRawValueValueItem(ValueItems.IoItemUpdateFrequencyT updateFrequency, byte callerId = 0) {
            return GetValueItem(_voltageRawValueObjectItem, updateFrequency, callerId);
        }
        #endregion //IPowerSupplyMonitoringValueItems

        #region object item handling
        /// <summary>
        /// Looks up the three items in the fixed PowerSupplyAdjustment group, with no base lookup.
        /// Only ArgumentException and ValueItemException are caught; other exceptions propagate.
        /// </summary>
        public override bool InitObjectItems() {
            DeviceObjectItemRepository doRepository = DeviceObjectItemRepository.Instance;
            EFunctionsGroups functionsGroup = EFunctionsGroups.PowerSupplyAdjustment;

            Exception exceptionFromInitialization = null;
            try {
                // Initialize object items
                _voltageOffsetObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AdjustVoltageOffset);
                _voltageGainObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AdjustVoltageGain);
                _voltageRawValueObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AdjustVoltageRaw);
            }
            catch (ArgumentException ex) {
                exceptionFromInitialization = ex;
            }
            catch (ValueItems.ValueItemException ex) {
                exceptionFromInitialization = ex;
            }
            // Example: if the gain lookup throws, the offset item is already set, and
            // ResetObjectItems clears it so no partial set remains.
            if (exceptionFromInitialization != null) {
                ResetObjectItems();
                return false;
            }

            return true;
        }
        /// <summary>
        /// Clears only this class's three fields; this override does not call the base
        /// ResetObjectItems.
        /// </summary>
        public override void ResetObjectItems() {
            _voltageOffsetObjectItem = null;
            _voltageGainObjectItem = null;
            _voltageRawValueObjectItem = null;
        }
        #endregion //object item handling
    }
}
