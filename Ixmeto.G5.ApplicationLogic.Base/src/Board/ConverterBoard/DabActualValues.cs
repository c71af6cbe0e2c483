using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    /// <summary>
    /// Exposes the measured DAB currents per control loop and the DAB load voltage as value items,
    /// each looked up for this board's device type in the DabActualValues functions group.
    /// </summary>
    public sealed class DabActualValues : DataMonitoring, IDabActualValuesMonitoring
    {
        #region DAB voltage monitoring
        IDeviceObjectItem _dabLoadVoltageObjectItem;
        #endregion

        #region DAB current monitoring
        /// <summary>
        /// Holds one entry per control loop and is filled for Primary and Secondary only; any other
        /// loop is rejected by GetCurrentValueItem.
        /// </summary>
        readonly Dictionary<ControlLoop, IDeviceObjectItem> _currentObjectItems;
        #endregion

        #region Constructors
        private DabActualValues(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
          : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            _currentObjectItems = new Dictionary<ControlLoop, IDeviceObjectItem>();

            // Called from the constructor, so the object items are looked up once at construction;
            // the boolean result is dropped here, and a failed lookup leaves the items cleared.
            InitObjectItems();

        }
        public DabActualValues(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
            ITopConIo topConIo, IBoard board)
            : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }
        #endregion

        #region IDabActualValuesMonitoring

        public ValueItem GetCurrentValueItem(ControlLoop controlLoop, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            // The key check turns an unsupported loop into a ValueItemException with
            // EAcsObjectNotExist instead of a KeyNotFoundException.
            if (!_currentObjectItems.ContainsKey(controlLoop)) throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);


            return GetValueItem(_currentObjectItems[controlLoop], updateFrequency, callerId);
        }

        public ValueItem GetDabLoadVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_dabLoadVoltageObjectItem, updateFrequency, callerId);
        }
        #endregion

        #region DataMonitoring overrides
        public override bool InitObjectItems()
        {
            DeviceObjectItemRepository repository = DeviceObjectItemRepository.Instance;
            EFunctionsGroups functionsGroup = EFunctionsGroups.DabActualValues;

            // Clearing first is required because the helper below uses Dictionary.Add, which
            // throws on a duplicate key if InitObjectItems runs a second time.
            ResetObjectItems();

            // These two calls sit outside the try block, so an ArgumentException or
            // ValueItemException thrown by a lookup here leaves this method without the reset and
            // the false result below.
            InitObjectItems(functionsGroup, ControlLoop.Primary);
            InitObjectItems(functionsGroup, ControlLoop.Secondary);

            Exception ex = null;

            try
            {
                _dabLoadVoltageObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DAB_VoltageActualValue);
            }
            catch (ArgumentException argEx)
            {
                ex = argEx;
            }
            catch (ValueItemException valueItemEx)
            {
                ex = valueItemEx;
            }

            if (ex != null)
            {
                // Clearing the current entries as well keeps the object all-or-nothing, so no
                // current item stays available while the voltage item is missing.
                ResetObjectItems();
                return false;
            }
            else return true;
        }

        public override void ResetObjectItems()
        {
            _currentObjectItems.Clear();
            _dabLoadVoltageObjectItem = null;
        }

        /// <summary>
        /// Adds exactly one entry for the given loop; for a loop other than Primary or Secondary a
        /// null item is stored under that key.
        /// </summary>
        private void InitObjectItems(EFunctionsGroups functionsGroup, Ixmeto.G5.Common.ControlLoop controlLoop)
        {
            DeviceObjectItemRepository repository = DeviceObjectItemRepository.Instance;
            IDeviceObjectItem objectItem = null;

            switch (controlLoop)
            {
                case Ixmeto.G5.Common.ControlLoop.Primary:
                    objectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DAB_CurrentValueCtrlLoopV);
                    break;
                case Ixmeto.G5.Common.ControlLoop.Secondary:
                    objectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DAB_CurrentValueCtrlLoopI);
                    break;
            }
            _currentObjectItems.Add(controlLoop, objectItem);
        }
        #endregion
    }
}
