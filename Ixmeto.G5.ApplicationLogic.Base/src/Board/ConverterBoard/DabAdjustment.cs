/*
 * Looks up device object items from the DabAdjustment functions group for one board's device type,
 * and returns them as value items. Construction creates the six per-loop dictionaries and then
 * runs InitObjectItems. InitObjectItems resets all state, fills every dictionary for Primary and
 * Secondary through the private helper, and then looks up the five single items inside a try
 * block. An ArgumentException or ValueItemException there clears all state again and makes
 * InitObjectItems return false. Per-loop getters reject a loop that has no dictionary entry, while
 * single-item getters pass their stored field, the update frequency and the caller id straight to
 * the inherited GetValueItem.
 */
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
    /// Exposes the calibration and diagnostic values of the DAB measurement chain, looked up in the
    /// DabAdjustment functions group: offset, gain, raw and filtered values for the load voltage
    /// and for each control loop current, the filter bandwidth, and the offset and gain of the
    /// current limit comparators.
    /// </summary>
    public sealed class DabAdjustment : DataMonitoring, IDabAdjustmentMonitoring
    {
        #region DAB voltage monitoring
        /// <summary>
        /// These five single items are assigned in order inside the try block of InitObjectItems,
        /// so a failure partway leaves the later ones unassigned until ResetObjectItems sets all
        /// five to null.
        /// </summary>
        IDeviceObjectItem _dabLoadVoltageOffsetObjectItem;
        IDeviceObjectItem _dabLoadVoltageGainObjectItem;
        IDeviceObjectItem _dabLoadVoltageRawValueObjectItem;
        IDeviceObjectItem _dabLoadVoltageFilteredOutputValueObjectItem;
        /// <summary>
        /// Read through GetFilterBandWidthValueItem, but looked up as DAB_DigFilterBotSpeed rather
        /// than under a bandwidth name.
        /// </summary>
        IDeviceObjectItem _filterBandWidthObjectItem;
        #endregion

        #region DAB current monitoring
        /// <summary>
        /// Each of these dictionaries is filled for Primary and Secondary only, by the helper below.
        /// </summary>
        readonly Dictionary<ControlLoop, IDeviceObjectItem> _currentOffsetObjectItems;
        readonly Dictionary<ControlLoop, IDeviceObjectItem> _currentGainObjectItems;
        readonly Dictionary<ControlLoop, IDeviceObjectItem> _currentRawValueObjectItems;
        /// <summary>
        /// The per-loop getters check these dictionaries first and throw a ValueItemException with
        /// EAcsObjectNotExist for a loop that has no entry.
        /// </summary>
        readonly Dictionary<ControlLoop, IDeviceObjectItem> _currentFilterdOutputValueObjectItems;
        #endregion

        #region Comparator
        /// <summary>
        /// Keyed like the current dictionaries but filled with the current limit comparator
        /// objects, for example DAB_CurrentLimitComparatorOffsetV for Primary.
        /// </summary>
        readonly Dictionary<ControlLoop, IDeviceObjectItem> _comparatorOffsetObjectItems;
        readonly Dictionary<ControlLoop, IDeviceObjectItem> _comparatorGainObjectItems;
        #endregion

        #region Constructors
        /// <summary>
        /// Reachable only through the public constructor, which reads the device type, device id
        /// and board id from the board.
        /// </summary>
        private DabAdjustment(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
          : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // All six dictionaries must exist before InitObjectItems runs, because its first step,
            // ResetObjectItems, calls Clear on each of them and would throw NullReferenceException
            // on a null field.
            _currentOffsetObjectItems = new Dictionary<ControlLoop, IDeviceObjectItem>();
            _currentGainObjectItems = new Dictionary<ControlLoop, IDeviceObjectItem>();
            _currentRawValueObjectItems = new Dictionary<ControlLoop, IDeviceObjectItem>();
            _currentFilterdOutputValueObjectItems = new Dictionary<ControlLoop, IDeviceObjectItem>();
            _comparatorOffsetObjectItems = new Dictionary<ControlLoop, IDeviceObjectItem>();
            _comparatorGainObjectItems = new Dictionary<ControlLoop, IDeviceObjectItem>();

            // The bool result is ignored, so if the try block fails, the new object has empty
            // per-loop dictionaries and null single items.
            InitObjectItems();

        }
        /// <summary>
        /// A null board throws NullReferenceException while its properties are read for the chained
        /// call.
        /// </summary>
        public DabAdjustment(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
            ITopConIo topConIo, IBoard board)
            : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }
        #endregion

        #region IDabAdjustmentMonitoring

        public ValueItem GetCurrentOffsetValueItem(ControlLoop controlLoop, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            // A missing key raises ValueItemException with EAcsObjectNotExist rather than
            // KeyNotFoundException; the same check guards every per-loop getter below.
            if (!_currentOffsetObjectItems.ContainsKey(controlLoop)) throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);


            // The key is known to exist here, so the indexer cannot throw; the stored item itself
            // is what GetValueItem receives.
            return GetValueItem(_currentOffsetObjectItems[controlLoop], updateFrequency, callerId);
        }

        public ValueItem GetCurrentGainValueItem(ControlLoop controlLoop, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            if (!_currentGainObjectItems.ContainsKey(controlLoop)) throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            return GetValueItem(_currentGainObjectItems[controlLoop], updateFrequency, callerId);
        }

        public ValueItem GetCurrentRawValueValueItem(ControlLoop controlLoop, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            if (!_currentRawValueObjectItems.ContainsKey(controlLoop)) throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            return GetValueItem(_currentRawValueObjectItems[controlLoop], updateFrequency, callerId);
        }

        public ValueItem GetCurrentFilteredOutputValueValueItem(ControlLoop controlLoop, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            if (!_currentFilterdOutputValueObjectItems.ContainsKey(controlLoop)) throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            return GetValueItem(_currentFilterdOutputValueObjectItems[controlLoop], updateFrequency, callerId);
        }

        /// <summary>
        /// Single-item getters do no check of their own: they hand their field straight to
        /// GetValueItem, and that field is null after ResetObjectItems or a failed InitObjectItems.
        /// </summary>
        public ValueItem GetDabLoadVoltageOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_dabLoadVoltageOffsetObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetDabLoadVoltageGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_dabLoadVoltageGainObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetDabLoadVoltageRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_dabLoadVoltageRawValueObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetDabLoadVoltageFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_dabLoadVoltageFilteredOutputValueObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_filterBandWidthObjectItem, updateFrequency, callerId);
        }
        /// <summary>
        /// Example: after a successful InitObjectItems, ControlLoop.Primary resolves to the item
        /// found for DAB_CurrentLimitComparatorOffsetV and Secondary to
        /// DAB_CurrentLimitComparatorOffsetI, while any other loop throws.
        /// </summary>
        public ValueItem GetComparatorOffsetValueItem(ControlLoop controlLoop, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            if (!_comparatorOffsetObjectItems.ContainsKey(controlLoop)) throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            return GetValueItem(_comparatorOffsetObjectItems[controlLoop], updateFrequency, callerId);
        }

        public ValueItem GetComparatorGainValueItem(ControlLoop controlLoop, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            if (!_comparatorGainObjectItems.ContainsKey(controlLoop)) throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            return GetValueItem(_comparatorGainObjectItems[controlLoop], updateFrequency, callerId);
        }
        #endregion

        #region DataMonitoring overrides
        /// <summary>
        /// Returns true when all five single lookups succeed, and starts from a cleared state each
        /// time it runs.
        /// </summary>
        public override bool InitObjectItems()
        {
            DeviceObjectItemRepository repository = DeviceObjectItemRepository.Instance;
            EFunctionsGroups functionsGroup = EFunctionsGroups.DabAdjustment;

            // Clearing first lets InitObjectItems be called again on the same instance.
            ResetObjectItems();

            // Primary is added before Secondary, and both are added before the single items are
            // looked up, so the try block below covers only those single items.
            InitObjectItems(functionsGroup, ControlLoop.Primary);
            InitObjectItems(functionsGroup, ControlLoop.Secondary);

            // Holds the caught exception; only ArgumentException and ValueItemException are
            // caught, and any other exception type propagates to the caller.
            Exception ex = null;

            try
            {
                // Order matters on partial failure: if the DAB_VoltageGain lookup throws, the
                // offset field is already set while raw, filtered and bandwidth are not, until the
                // reset below clears them all.
                _dabLoadVoltageOffsetObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DAB_VoltageOffset);
                _dabLoadVoltageGainObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DAB_VoltageGain);
                _dabLoadVoltageRawValueObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DAB_VoltageRawValue);
                _dabLoadVoltageFilteredOutputValueObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DAB_VoltageFilteredOutputValue);
                _filterBandWidthObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DAB_DigFilterBotSpeed);
            }
            catch (ArgumentException argEx)
            {
                ex = argEx;
            }
            catch (ValueItemException valueItemEx)
            {
                ex = valueItemEx;
            }

            // On failure the per-loop entries added above are discarded too, so after a false
            // result no object item remains stored in this instance.
            if (ex != null)
            {
                ResetObjectItems();
                // The caught exception itself is dropped; only the false result reports the
                // failure.
                return false;
            }
            else return true;
        }

        /// <summary>
        /// After this, every per-loop getter throws EAcsObjectNotExist until InitObjectItems fills
        /// the dictionaries again.
        /// </summary>
        public override void ResetObjectItems()
        {
            _currentOffsetObjectItems.Clear();
            _currentGainObjectItems.Clear();
            _currentRawValueObjectItems.Clear();
            _currentFilterdOutputValueObjectItems.Clear();
            _comparatorOffsetObjectItems.Clear();
            _comparatorGainObjectItems.Clear();

            _dabLoadVoltageOffsetObjectItem = null;
            _dabLoadVoltageGainObjectItem = null;
            _dabLoadVoltageRawValueObjectItem = null;
            _dabLoadVoltageFilteredOutputValueObjectItem = null;
            _filterBandWidthObjectItem = null;
        }

        /// <summary>
        /// Adds one entry per dictionary for the given loop. Each loop fetches its own sensor
        /// offset and gain, raw value, filter output, and comparator offset and gain object. A loop
        /// other than Primary or Secondary stores null in all six dictionaries.
        /// </summary>
        private void InitObjectItems(EFunctionsGroups functionsGroup, Ixmeto.G5.Common.ControlLoop controlLoop)
        {
            DeviceObjectItemRepository repository = DeviceObjectItemRepository.Instance;
            // Each local starts as null so the Add calls below still have a value when the switch
            // matches neither case.
            IDeviceObjectItem objectItemOffset = null;
            IDeviceObjectItem objectItemGain = null;
            IDeviceObjectItem objectItemRaw = null;
            IDeviceObjectItem objectItemFilteredOutput = null;
            IDeviceObjectItem objectItemComparatorOffset = null;
            IDeviceObjectItem objectItemComparatorGain = null;

            switch (controlLoop)
            {
                case Ixmeto.G5.Common.ControlLoop.Primary:
                    // These lookups run one after another outside any try block, so a throw from
                    // one skips the Add calls below and no dictionary receives this loop.
                    objectItemOffset = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CurrentSensorOffsetCtrlV);
                    objectItemGain = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CurrentSensorGainCtrlV);
                    objectItemRaw = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DAB_CurrentValueRawCtrlLoopV);
                    objectItemFilteredOutput = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CurrentValueFilterOutputCtrlLoopV);
                    objectItemComparatorOffset = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DAB_CurrentLimitComparatorOffsetV);
                    objectItemComparatorGain = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DAB_CurrentLimitComparatorGainV);
                    break;
                case Ixmeto.G5.Common.ControlLoop.Secondary:
                    objectItemOffset = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CurrentSensorOffsetCtrlI);
                    objectItemGain = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CurrentSensorGainCtrlI);
                    objectItemRaw = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DAB_CurrentValueRawCtrlLoopI);
                    objectItemFilteredOutput = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CurrentValueFilterOutputCtrlLoopI);
                    objectItemComparatorOffset = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DAB_CurrentLimitComparatorOffsetI);
                    objectItemComparatorGain = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DAB_CurrentLimitComparatorGainI);
                    break;
            }

            // Dictionary.Add throws ArgumentException if the loop is already a key, which is why
            // InitObjectItems clears the dictionaries before calling this helper.
            _currentOffsetObjectItems.Add(controlLoop, objectItemOffset);
            _currentGainObjectItems.Add(controlLoop, objectItemGain);
            _currentRawValueObjectItems.Add(controlLoop, objectItemRaw);
            _currentFilterdOutputValueObjectItems.Add(controlLoop, objectItemFilteredOutput);

            // The comparator entries are added last, so all six dictionaries hold the same keys
            // once this method returns.
            _comparatorOffsetObjectItems.Add(controlLoop, objectItemComparatorOffset);
            _comparatorGainObjectItems.Add(controlLoop, objectItemComparatorGain);

        }
        #endregion
    }
}
