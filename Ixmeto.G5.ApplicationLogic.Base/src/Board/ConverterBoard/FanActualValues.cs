using System;
using System.Collections.Generic;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    /// <summary>
    /// Class for control of fan actual values group control, used on electro statical board
    /// </summary>
    public sealed class FanActualValues : DataMonitoring, IFanActualValues
    {
        #region Private Members
        /// <summary>
        /// Maps each supported fan to its speed item. A fan is supported only if it has an entry
        /// here.
        /// </summary>
        private readonly Dictionary<Fan, IDeviceObjectItem> _fanObjectItems;
        #endregion

        #region CTor
        private FanActualValues(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, UInt16 deviceId, UInt16 boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The dictionary must exist before InitObjectItems runs, because InitObjectItems
            // clears it and adds to it.
            _fanObjectItems = new Dictionary<Fan, IDeviceObjectItem>();
            InitObjectItems();
        }

        /// <summary>
        /// Fan actual values constructior
        /// </summary>
        /// <param name="valueItemFactory">value item factory</param>
        /// <param name="valueItemHelper">value item helper</param>
        /// <param name="topConIo">top con io object</param>
        /// <param name="board">board of module</param>
        public FanActualValues(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        { }
        #endregion

        #region IFanActualValues Members
        /// <summary>
        /// Gets the speed of given fan
        /// </summary>
        /// <param name="fan">fan object</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>fan speed</returns>
        public float GetFansSpeed(Fan fan, byte callerId = 0)
        {
            // This check turns an unsupported or uninitialised fan into a ValueItemException
            // instead of a KeyNotFoundException from the indexer. After a failed init the
            // dictionary is empty, so every fan throws here.
            if (!_fanObjectItems.ContainsKey(fan))
            {
                throw new ValueItemException("ObjectItem not supported.", Ixmeto.Common.DeviceAccess.Communication.CommResultT.EAcsObjectNotExist);
            }

            float val = 0.0f;
            ReadValue(_fanObjectItems[fan], ref val, callerId);
            return val;
        }
        #endregion

        #region IFanActualValuesMonitoring Members
        /// <summary>
        /// Gets the speed of given fan value item
        /// </summary>
        /// <param name="fan">fan object</param>
        /// <param name="updateFrequency">value item update frequency</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>fan speed value item</returns>
        public ValueItem GetFansSpeedValueItem(Fan fan, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            // This uses the same guard as GetFansSpeed, so monitoring and direct reads fail in the
            // same way for an unknown fan.
            if (!_fanObjectItems.ContainsKey(fan))
            {
                throw new ValueItemException("ObjectItem not supported.", Ixmeto.Common.DeviceAccess.Communication.CommResultT.EAcsObjectNotExist);
            }
            return GetValueItem(_fanObjectItems[fan], updateFrequency, callerId);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Initializes fan actual values group list of device object items
        /// </summary>
        /// <returns>true if operation is successfull, otherwise false</returns>
        public override bool InitObjectItems()
        {
            // Clearing first is required. Dictionary.Add throws ArgumentException on a duplicate
            // key, so a second init without this would fail at Fan1.
            ResetObjectItems();

            DeviceObjectItemRepository repository = DeviceObjectItemRepository.Instance;
            EFunctionsGroups functionsGroup = EFunctionsGroups.FanActualValues;
            global::System.Exception exception = null;

            // Fans are added one by one. If a lookup throws partway through, the entries already
            // added are removed by the reset below.
            try
            {
                IDeviceObjectItem fan1ObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FanActualValueFan1);
                _fanObjectItems.Add(Fan.Fan1, fan1ObjectItem);

                IDeviceObjectItem fan2ObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FanActualValueFan2);
                _fanObjectItems.Add(Fan.Fan2, fan2ObjectItem);

                IDeviceObjectItem fan3ObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FanActualValueFan3);
                _fanObjectItems.Add(Fan.Fan3, fan3ObjectItem);

                IDeviceObjectItem fan4ObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FanActualValueFan4);
                _fanObjectItems.Add(Fan.Fan4, fan4ObjectItem);

                IDeviceObjectItem fan5ObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FanActualValueFan5);
                _fanObjectItems.Add(Fan.Fan5, fan5ObjectItem);
            }
            catch (global::System.ArgumentException e)
            {
                exception = e;
            }
            catch (ValueItemException e)
            {
                exception = e;
            }

            // On failure the map is empty rather than partial, so either all five fans are
            // available or none are.
            if (null != exception)
            {
                ResetObjectItems();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resets fan actual values group list of device object items
        /// </summary>
        public override void ResetObjectItems()
        {
            _fanObjectItems.Clear();
        }
        #endregion
    }
}
