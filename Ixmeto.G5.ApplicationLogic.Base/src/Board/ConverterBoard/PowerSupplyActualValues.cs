/*
 * Exposes the 24-volt supply voltage of a board's power supply area as a value item. A single
 * device object item is looked up for the PowerSupply function group while the object is built.
 * GetPowerSupply24VoltageValueItem passes that item to the inherited GetValueItem.
 */
using System;

using Ixmeto.Common.ObjectDirectory;

using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

using ValueItems = Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard {

    /// <summary>
    /// <see cref="PowerSupplyActualValues"/> is the interface to the supply voltage actual value of the power supply area.
    /// </summary>
    public sealed class PowerSupplyActualValues : DataMonitoring, IPowerSupplyActualValuesMonitoring {

        #region members

        /// <summary>
        /// Holds the Supply24Volt item; it is null before a successful lookup and after
        /// ResetObjectItems.
        /// </summary>
        private IDeviceObjectItem _supply24VoltObjectItem;
        #endregion //members

        #region constructors
        /// <summary>
        /// Takes the device type and ids directly and is reached only through the public
        /// constructor below. The bool result of InitObjectItems is ignored.
        /// </summary>
        private PowerSupplyActualValues(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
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
        /// runs. A null board therefore throws NullReferenceException here.
        /// </summary>
        public PowerSupplyActualValues(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
            ITopConIo topConIo, IBoard board)
            : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId) {
        }
        #endregion //constructors

        #region IPowerSupplyMonitoringValueItems
        public ValueItems.ValueItem GetPowerSupply24VoltageValueItem(ValueItems.IoItemUpdateFrequencyT updateFrequency, byte callerId = 0) {
            return GetValueItem(_supply24VoltObjectItem, updateFrequency, callerId);
        }
        #endregion //IPowerSupplyMonitoringValueItems

        #region object item handling
        /// <summary>
        /// Looks up only the Supply24Volt item in the fixed PowerSupply group, with no base lookup.
        /// On a caught exception it returns false; the single assignment never completes, so the
        /// field keeps its previous value, which is null on the first call.
        /// </summary>
        public override bool InitObjectItems() {
            DeviceObjectItemRepository doRepository = DeviceObjectItemRepository.Instance;
            EFunctionsGroups functionsGroup = EFunctionsGroups.PowerSupply;

            Exception exceptionFromInitialization = null;
            try {
                // Initialize object items
                _supply24VoltObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Supply24Volt);
            }
            catch (ArgumentException ex) {
                exceptionFromInitialization = ex;
            }
            catch (ValueItems.ValueItemException ex) {
                exceptionFromInitialization = ex;
            }
            if (exceptionFromInitialization != null) {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Clears only this class's field; this override does not call the base ResetObjectItems.
        /// </summary>
        public override void ResetObjectItems() {
            _supply24VoltObjectItem = null;
        }
        #endregion //object item handling
    }
}
