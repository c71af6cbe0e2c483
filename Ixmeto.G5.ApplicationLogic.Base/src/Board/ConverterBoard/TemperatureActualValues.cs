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
    /// Represents the temperature actual values.
    /// </summary>
    public sealed class TemperatureActualValues
        : DataMonitoring, ITemperatureActualValuesMonitoring


    {
        #region Fields (PFC Temperature)

        /// <summary>
        /// Keyed by phase. The collection is filled only by InitObjectItems and stays empty when
        /// any lookup there fails, so the getters below then throw for every phase.
        /// </summary>
        readonly Dictionary<TriplePhase, IDeviceObjectItem> _pfcTemperatureObjectItems;

        #endregion

        #region Fields (DAB Temperature)

        /// <summary>
        /// Nested by control loop and then by phase. A loop key is present only when both of its
        /// phases were resolved, because each inner dictionary is added after it is filled.
        /// </summary>
        readonly Dictionary<ControlLoop, Dictionary<DoublePhase, IDeviceObjectItem>> _dabTemperatureObjectItems;

        #endregion

        #region Fields (Buck Temperature)

        /// <summary>
        /// Both entries come from a single buck object group. The object named for the right phase
        /// is stored under DoublePhase.PhaseB, so callers have to ask for PhaseB to reach it.
        /// </summary>
        readonly Dictionary<DoublePhase, IDeviceObjectItem> _buckTemperatureObjectItems;

        #endregion

        #region Fields

        /// <summary>
        /// Set by InitObjectItems and put back to null by ResetObjectItems. If initialization
        /// failed, these fields hold null and the getters pass that null on to GetValueItem.
        /// </summary>
        IDeviceObjectItem _pcbTemperatureObjectItem = null;
        IDeviceObjectItem _ambientTemperatureObjectItem = null;
        IDeviceObjectItem _magneticsTemperatureObjectItem = null;
        IDeviceObjectItem _dabMagneticsPrimaryTemperatureObjectItem = null;

        #endregion

        #region ctor

        private TemperatureActualValues(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The collections must exist before InitObjectItems runs on the next line, because
            // ResetObjectItems, its first step, iterates and clears them.
            _pfcTemperatureObjectItems = new Dictionary<TriplePhase, IDeviceObjectItem>();
            _dabTemperatureObjectItems = new Dictionary<ControlLoop, Dictionary<DoublePhase, IDeviceObjectItem>>();
            _buckTemperatureObjectItems = new Dictionary<DoublePhase, IDeviceObjectItem>();
            // The constructor ignores the result. A type missing any temperature object still
            // constructs, but it ends up with empty collections and null items.
            InitObjectItems();
        }

        /// <summary>
        /// Creates an instance of <see cref="TemperatureActualValues"/>.
        /// </summary>
        /// <param name="valueItemFactory"></param>
        /// <param name="valueItemHelper"></param>
        /// <param name="topConIo"></param>
        /// <param name="board">The owner of the <see cref="TemperatureActualValues"/></param>
        public TemperatureActualValues(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        #endregion

        #region ITemperatureActualValuesMonitoring

        #region PFC Temperatures

        /// <summary>
        /// Returns the <see cref="ValueItem"/> to monitor the PFC temperature.
        /// </summary>
        /// <param name="phase">The <see cref="TriplePhase"/> to monitor the temperature.</param>
        /// <param name="updateFrequency">Determines the rate the value shall be updated from the device.</param>
        /// <param name="callerId">The ID to acknowledge owner-ship.</param>
        /// <returns>The corresponding <see cref="ValueItem"/></returns>
        /// <exception cref="ValueItemException">If the given ID is unknown.</exception>
        public ValueItem GetPfcTemperatureValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            // An unknown phase is reported as a ValueItemException with EAcsObjectNotExist rather
            // than the KeyNotFoundException the indexer would throw. This also covers the case
            // where initialization failed.
            if (!_pfcTemperatureObjectItems.ContainsKey(phase))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(_pfcTemperatureObjectItems[phase], updateFrequency, callerId);
        }

        #endregion

        #region DAB Temperatures

        /// <summary>
        /// Returns the <see cref="ValueItem"/> to monitor the DAB temperature.
        /// </summary>
        /// <param name="controlLoop">The <see cref="ControlLoop"/> of the DAB.</param>
        /// <param name="phase">The <see cref="DoublePhase"/> to monitor the temperature.</param>
        /// <param name="updateFrequency">Determines the rate the value shall be updated from the device.</param>
        /// <param name="callerId">The ID to acknowledge owner-ship.</param>
        /// <returns>The corresponding <see cref="ValueItem"/></returns>
        /// <exception cref="ValueItemException">If the given ID is unknown.</exception>
        public ValueItem GetDabTemperatureValueItem(ControlLoop controlLoop, DoublePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            // Both levels are checked, so a missing loop and a missing phase within a loop both
            // lead to the same EAcsObjectNotExist error.
            if (!_dabTemperatureObjectItems.ContainsKey(controlLoop) || !_dabTemperatureObjectItems[controlLoop].ContainsKey(phase))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(_dabTemperatureObjectItems[controlLoop][phase], updateFrequency, callerId);
        }

        #endregion

        #region Buck Temperatures

        /// <summary>
        /// Returns the <see cref="ValueItem"/> to monitor the Buck temperature.
        /// </summary>
        /// <param name="phase">The <see cref="DoublePhase"/> to monitor the temperature.</param>
        /// <param name="updateFrequency">Determines the rate the value shall be updated from the device.</param>
        /// <param name="callerId">The ID to acknowledge owner-ship.</param>
        /// <returns>The corresponding <see cref="ValueItem"/></returns>
        /// <exception cref="ValueItemException">If the given ID is unknown.</exception>
        public ValueItem GetBuckTemperatureValueItem(DoublePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            // DoublePhase.PhaseA and DoublePhase.PhaseB are the only keys this method fills.
            if (!_buckTemperatureObjectItems.ContainsKey(phase))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }
            return GetValueItem(_buckTemperatureObjectItems[phase], updateFrequency, callerId);
        }
        #endregion

        #region Further Temperatures

        /// <summary>
        /// Returns the <see cref="ValueItem"/> to monitor the PCB temperature.
        /// </summary>
        /// <param name="updateFrequency">Determines the rate the value shall be updated from the device.</param>
        /// <param name="callerId">The ID to acknowledge owner-ship.</param>
        /// <returns>The corresponding <see cref="ValueItem"/></returns>
        public ValueItem GetPcbTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            // There is no presence check here, unlike the keyed getters. When initialization
            // failed, the null item goes straight to GetValueItem.
            return GetValueItem(_pcbTemperatureObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the <see cref="ValueItem"/> to monitor the ambient temperature.
        /// </summary>
        /// <param name="updateFrequency">Determines the rate the value shall be updated from the device.</param>
        /// <param name="callerId">The ID to acknowledge owner-ship.</param>
        /// <returns>The corresponding <see cref="ValueItem"/></returns>
        public ValueItem GetAmbientTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_ambientTemperatureObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the <see cref="ValueItem"/> to monitor the magnetics temperature.
        /// </summary>
        /// <param name="updateFrequency">Determines the rate the value shall be updated from the device.</param>
        /// <param name="callerId">The ID to acknowledge owner-ship.</param>
        /// <returns>The corresponding <see cref="ValueItem"/></returns>
        public ValueItem GetMagneticsTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_magneticsTemperatureObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the <see cref="ValueItem"/> to monitor the DAB magnetics primary temperature.
        /// </summary>
        /// <param name="updateFrequency">Determines the rate the value shall be updated from the device.</param>
        /// <param name="callerId">The ID to acknowledge owner-ship.</param>
        /// <returns>The corresponding <see cref="ValueItem"/></returns>
        public ValueItem GetDabMagneticsPrimaryTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_dabMagneticsPrimaryTemperatureObjectItem, updateFrequency, callerId);
        }
        #endregion

        /// <summary>
        /// Reads all configured <see cref="IDeviceObjectItem"/>.
        /// </summary>
        /// <returns>All <see cref="IDeviceObjectItem"/> are found, and therefore the class is configured and ready to work. Otherwise, false is returned and the class is still not working.</returns>
        public override bool InitObjectItems()
        {
            // Clearing first makes the method rerunnable. Without it, the Add calls would throw
            // ArgumentException on duplicate keys, and that would be caught as a lookup failure
            // and turned into a false result.
            ResetObjectItems();

            DeviceObjectItemRepository r = DeviceObjectItemRepository.Instance;
            EFunctionsGroups functionsGroup = EFunctionsGroups.MeasurementsTemp;

            Exception exception = null;

            // Lookups run in a fixed order. The first one that fails stops the rest, and the catch
            // handling below then discards whatever was already stored.
            try
            {
                // PFC
                IDeviceObjectItem objectItem = r.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.TempMeasPfcPhaseU);
                _pfcTemperatureObjectItems.Add(TriplePhase.L1, objectItem);
                objectItem = r.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.TempMeasPfcPhaseV);
                _pfcTemperatureObjectItems.Add(TriplePhase.L2, objectItem);
                objectItem = r.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.TempMeasPfcPhaseW);
                _pfcTemperatureObjectItems.Add(TriplePhase.L3, objectItem);

                // DAB
                Dictionary<DoublePhase, IDeviceObjectItem> dictionary = new Dictionary<DoublePhase, IDeviceObjectItem>();
                objectItem = r.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.TempMeasDabAPhaseL);
                dictionary.Add(DoublePhase.PhaseA, objectItem);
                objectItem = r.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.TempMeasDabAPhaseT);
                dictionary.Add(DoublePhase.PhaseB, objectItem);
                _dabTemperatureObjectItems.Add(ControlLoop.Primary, dictionary);
                dictionary = new Dictionary<DoublePhase, IDeviceObjectItem>();
                objectItem = r.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.TempMeasDabBPhaseL);
                dictionary.Add(DoublePhase.PhaseA, objectItem);
                objectItem = r.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.TempMeasDabBPhaseT);
                dictionary.Add(DoublePhase.PhaseB, objectItem);
                _dabTemperatureObjectItems.Add(ControlLoop.Secondary, dictionary);

                // Buck
                objectItem = r.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.TempMeasDiscBBuckPhaseL);
                _buckTemperatureObjectItems.Add(DoublePhase.PhaseA, objectItem);
                objectItem = r.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.TempMeasDiscBBuckPhaseR);
                // The object named for the right-hand buck phase is mapped to DoublePhase.PhaseB,
                // matching how the getter is queried.
                _buckTemperatureObjectItems.Add(DoublePhase.PhaseB, objectItem);

                // Further Temperatures
                _pcbTemperatureObjectItem = r.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.TempMeasMeasPcb);
                _ambientTemperatureObjectItem = r.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.TempMeasMeasAmbient);
                _magneticsTemperatureObjectItem = r.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.TempMeasMagnetics);
                _dabMagneticsPrimaryTemperatureObjectItem = r.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.TempMeasDabMagneticsPrim);

            }
            catch (ArgumentException ae)
            {
                exception = ae;
            }
            catch (ValueItemException vie)
            {
                exception = vie;
            }

            // The state is all or nothing. A partial fill is cleared, so callers never see some
            // temperatures available and others missing.
            if (exception != null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }


        /// <summary>
        /// Resets the object items for this board.
        /// </summary>
        public override void ResetObjectItems()
        {

            // clear configuration

            foreach (var item in this._dabTemperatureObjectItems)
            {
                item.Value.Clear();
            }

            _pfcTemperatureObjectItems.Clear();
            _dabTemperatureObjectItems.Clear();
            _buckTemperatureObjectItems.Clear();

            _pcbTemperatureObjectItem = null;
            _ambientTemperatureObjectItem = null;
            _magneticsTemperatureObjectItem = null;
            _dabMagneticsPrimaryTemperatureObjectItem = null;
        }
        #endregion
    }
}
