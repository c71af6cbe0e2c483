namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    using global::System;
    using global::System.Collections.Generic;
    using Ixmeto.Common.DeviceAccess;
    using Ixmeto.Common.DeviceControl.ValueItems;
    using Ixmeto.Common.ObjectDirectory;
    using Ixmeto.G5.Common;
    using Ixmeto.G5.DeviceControl;
    using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
    using Ixmeto.G5.DeviceControl.ValueItems;

    /// <summary>
    ///     The PFC actual values monitoring.
    /// </summary>
    public sealed class PfcActualValues : DataMonitoring, IPfcActualValuesMonitoring
    {
        #region Fields

        private IDeviceObjectItem _networkFrequencyObjectItem;

        private IDeviceObjectItem _dcBusVoltageObjectItem;

        private IDeviceObjectItem _networkCurrentRmsObjectItem;

        private IDeviceObjectItem _networkVoltageRmsObjectItem;

        private IDeviceObjectItem _omegaGridObjectItem;

        /// <summary>
        /// The four per-phase maps are keyed by L1, L2 and L3. They are readonly, so
        /// re-initialisation clears and refills them rather than replacing them.
        /// </summary>
        private readonly Dictionary<TriplePhase, IDeviceObjectItem> _voltageObjectItems;

        private readonly Dictionary<TriplePhase, IDeviceObjectItem> _voltageRmsObjectItems;

        private readonly Dictionary<TriplePhase, IDeviceObjectItem> _currentObjectItems;

        private readonly Dictionary<TriplePhase, IDeviceObjectItem> _currentRmsObjectItems;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="PfcActualValues" /> class.
        /// </summary>
        /// <param name="valueItemFactory">The object item value factory.</param>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The topcom interface.</param>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="boardId">The board identifier</param>
        private PfcActualValues(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            G5DeviceType deviceType, ushort deviceId, ushort boardId
        )
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The dictionaries must exist before InitObjectItems runs on the next line, because
            // that call clears them and adds to them.
            _voltageObjectItems = new Dictionary<TriplePhase, IDeviceObjectItem>();
            _voltageRmsObjectItems = new Dictionary<TriplePhase, IDeviceObjectItem>();
            _currentObjectItems = new Dictionary<TriplePhase, IDeviceObjectItem>();
            _currentRmsObjectItems = new Dictionary<TriplePhase, IDeviceObjectItem>();

            // The object items are resolved during construction. Because the class is sealed, the
            // override called here is always the one in this class.
            InitObjectItems();
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="PfcActualValues" /> class.
        /// </summary>
        /// <param name="valueItemFactory">The object item value factory.</param>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The topcom interface.</param>
        /// <param name="board">The board.</param>
        public PfcActualValues(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
            ITopConIo topConIo, IBoard board)
            : this(
                valueItemFactory,
                valueItemHelper,
                topConIo,
                board.G5DeviceType,
                board.DeviceId,
                board.BoardId)
        {
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Get the voltage value item.
        /// </summary>
        /// <param name="phase">The phase.</param>
        /// <param name="updateFrequency">The object item monitoring update time.</param>
        /// <param name="callerId">The callers identifier.</param>
        /// <returns>The voltage object item.</returns>
        /// <exception cref="ValueItemException">
        ///     ObjectItem not supported.
        /// </exception>
        public ValueItem GetVoltageValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency,
            byte callerId = 0)
        {
            // This guard turns an unknown phase into a ValueItemException with EAcsObjectNotExist,
            // instead of a KeyNotFoundException from the indexer.
            if (!_voltageObjectItems.ContainsKey(phase))
            {
                throw new ValueItemException(
                    "ObjectItem not supported.",
                    Ixmeto.Common.DeviceAccess.Communication.CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(_voltageObjectItems[phase], updateFrequency, callerId);
        }

        /// <summary>
        ///     Get the current value item.
        /// </summary>
        /// <param name="phase">The phase.</param>
        /// <param name="updateFrequency">The object item monitoring update time.</param>
        /// <param name="callerId">The callers identifier.</param>
        /// <returns>The current object item.</returns>
        /// <exception cref="ValueItemException">
        ///     ObjectItem not supported.
        /// </exception>
        public ValueItem GetCurrentValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency,
            byte callerId = 0)
        {
            // Same guard as for voltage: a missing phase is reported as EAcsObjectNotExist.
            if (!_currentObjectItems.ContainsKey(phase))
            {
                throw new ValueItemException(
                    "ObjectItem not supported.",
                    Ixmeto.Common.DeviceAccess.Communication.CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(_currentObjectItems[phase], updateFrequency, callerId);
        }

        /// <summary>
        ///     Get the voltage RMS value item.
        /// </summary>
        /// <param name="phase">The phase.</param>
        /// <param name="updateFrequency">The object item monitoring update time.</param>
        /// <param name="callerId">The callers identifier.</param>
        /// <returns>The voltage RMS object item.</returns>
        /// <exception cref="ValueItemException">
        ///     ObjectItem not supported.
        /// </exception>
        public ValueItem GetVoltageRmsValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency,
            byte callerId = 0)
        {
            // Same guard as for voltage: a missing phase is reported as EAcsObjectNotExist.
            if (!_voltageRmsObjectItems.ContainsKey(phase))
            {
                throw new ValueItemException(
                    "ObjectItem not supported.",
                    Ixmeto.Common.DeviceAccess.Communication.CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(_voltageRmsObjectItems[phase], updateFrequency, callerId);
        }

        /// <summary>
        ///     Get the current RMS value item.
        /// </summary>
        /// <param name="phase">The phase.</param>
        /// <param name="updateFrequency">The object item monitoring update time.</param>
        /// <param name="callerId">The callers identifier.</param>
        /// <returns>The current RMS object item.</returns>
        /// <exception cref="ValueItemException">
        ///     ObjectItem not supported.
        /// </exception>
        public ValueItem GetCurrentRmsValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency,
            byte callerId = 0)
        {
            // Same guard as for voltage: a missing phase is reported as EAcsObjectNotExist.
            if (!_currentRmsObjectItems.ContainsKey(phase))
            {
                throw new ValueItemException(
                    "ObjectItem not supported.",
                    Ixmeto.Common.DeviceAccess.Communication.CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(_currentRmsObjectItems[phase], updateFrequency, callerId);
        }

        /// <summary>
        ///     Get the network voltage RMS value item.
        /// </summary>
        /// <param name="updateFrequency">The object item monitoring update time.</param>
        /// <param name="callerId">The callers identifier.</param>
        /// <returns>The voltage RMS object item.</returns>
        public ValueItem GetNetworkVoltageRmsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_networkVoltageRmsObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        ///     Get the network current RMS value item.
        /// </summary>
        /// <param name="updateFrequency">The object item monitoring update time.</param>
        /// <param name="callerId">The callers identifier.</param>
        /// <returns>The current RMS object item.</returns>
        public ValueItem GetNetworkCurrentRmsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_networkCurrentRmsObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        ///     Get the network frequency value item.
        /// </summary>
        /// <param name="updateFrequency">The object item monitoring update time.</param>
        /// <param name="callerId">The callers identifier.</param>
        /// <returns>The network frequency object item.</returns>
        public ValueItem GetNetworkFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_networkFrequencyObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        ///     Get the DC-Bus voltage value item.
        /// </summary>
        /// <param name="updateFrequency">The object item monitoring update time.</param>
        /// <param name="callerId">The callers identifier.</param>
        /// <returns>The DC-Bus voltage object item.</returns>
        public ValueItem GetDcBusVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0
        )
        {
            return GetValueItem(_dcBusVoltageObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        ///     Get the synchronous frequency value item.
        /// </summary>
        /// <param name="updateFrequency">The object item monitoring update time.</param>
        /// <param name="callerId">The callers identifier.</param>
        /// <returns>The synchronous frequency object item.</returns>
        public ValueItem GetOmegaGridValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            // Exposes the item looked up as EFunctionObject.OmegaGrid in the PfcActualValues
            // group.
            return GetValueItem(_omegaGridObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Initializes the object items.
        /// </summary>
        /// <returns>Returns true on success; false otherwise</returns>
        public override bool InitObjectItems()
        {
            var objectItemRepository = DeviceObjectItemRepository.Instance;

            var functionsGroup = EFunctionsGroups.PfcActualValues;

            // The reset must come before the per-phase calls. Dictionary.Add throws
            // ArgumentException for a key that already exists, so re-initialising without clearing
            // would fail on L1.
            ResetObjectItems();

            // The per-phase lookups run outside the try block below, so an exception they throw
            // reaches the caller rather than producing a false return.
            InitObjectItems(functionsGroup, TriplePhase.L1);
            InitObjectItems(functionsGroup, TriplePhase.L2);
            InitObjectItems(functionsGroup, TriplePhase.L3);

            Exception exception = null;
            try
            {
                // The scalar items are looked up in order: frequency, DC bus, current RMS, voltage
                // RMS, omega grid. A throw partway through leaves the earlier fields assigned
                // until the cleanup below.
                _networkFrequencyObjectItem =
                    objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionsGroup,
                        EFunctionObject.NetworkFrequency);
                _dcBusVoltageObjectItem =
                    objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionsGroup,
                        EFunctionObject.DcBusVoltage);
                _networkCurrentRmsObjectItem =
                    objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionsGroup,
                        EFunctionObject.NetworkCurrentRms);
                _networkVoltageRmsObjectItem =
                    objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionsGroup,
                        EFunctionObject.NetworkVoltageRms);
                _omegaGridObjectItem =
                    objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionsGroup,
                        EFunctionObject.OmegaGrid);
            }
            catch (ArgumentException ex)
            {
                exception = ex;
            }
            catch (ValueItemException ex)
            {
                exception = ex;
            }

            // On failure, the four items listed below are nulled. The per-phase dictionaries keep
            // the entries already added above.
            if (exception != null)
            {
                _networkFrequencyObjectItem = null;
                _dcBusVoltageObjectItem = null;
                _networkCurrentRmsObjectItem = null;
                _networkVoltageRmsObjectItem = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resets all <see cref="IDeviceObjectItem"/>s used by the board.
        /// </summary>
        public override void ResetObjectItems()
        {
            // Clear empties the readonly dictionaries in place, so the same instances are refilled
            // by the next initialisation.
            _voltageObjectItems.Clear();
            _voltageRmsObjectItems.Clear();
            _currentObjectItems.Clear();
            _currentRmsObjectItems.Clear();
            _networkFrequencyObjectItem = null;
            _dcBusVoltageObjectItem = null;
            _networkCurrentRmsObjectItem = null;
            _networkVoltageRmsObjectItem = null;
            _omegaGridObjectItem = null;
        }
        #endregion

        #region Methods

        /// <summary>
        ///     Initializes the object items.
        /// </summary>
        /// <param name="functionsGroup">The object function group.</param>
        /// <param name="phase">The phase.</param>
        private void InitObjectItems(EFunctionsGroups functionsGroup, TriplePhase phase)
        {
            // Each phase performs four repository lookups. Any exception from them propagates out
            // of this method.
            var objectItemRepository = DeviceObjectItemRepository.Instance;

            IDeviceObjectItem voltageObjectItem = null;
            IDeviceObjectItem voltageRmsObjectItem = null;
            IDeviceObjectItem currentObjectItem = null;
            IDeviceObjectItem currentRmsObjectItem = null;
            // A phase other than L1, L2 or L3 matches no case. All four items then stay null, and
            // those nulls are still added under that key.
            switch (phase)
            {
                case TriplePhase.L1:
                    voltageObjectItem =
                        objectItemRepository.GetDeviceObjectItem(
                            DeviceType,
                            functionsGroup,
                            EFunctionObject.VoltageL1);
                    voltageRmsObjectItem =
                        objectItemRepository.GetDeviceObjectItem(
                            DeviceType,
                            functionsGroup,
                            EFunctionObject.VoltageL1Rms);
                    currentObjectItem =
                        objectItemRepository.GetDeviceObjectItem(
                            DeviceType,
                            functionsGroup,
                            EFunctionObject.CurrentL1);
                    currentRmsObjectItem =
                        objectItemRepository.GetDeviceObjectItem(
                            DeviceType,
                            functionsGroup,
                            EFunctionObject.CurrentL1Rms);
                    break;

                case TriplePhase.L2:
                    voltageObjectItem =
                        objectItemRepository.GetDeviceObjectItem(
                            DeviceType,
                            functionsGroup,
                            EFunctionObject.VoltageL2);
                    voltageRmsObjectItem =
                        objectItemRepository.GetDeviceObjectItem(
                            DeviceType,
                            functionsGroup,
                            EFunctionObject.VoltageL2Rms);
                    currentObjectItem =
                        objectItemRepository.GetDeviceObjectItem(
                            DeviceType,
                            functionsGroup,
                            EFunctionObject.CurrentL2);
                    currentRmsObjectItem =
                        objectItemRepository.GetDeviceObjectItem(
                            DeviceType,
                            functionsGroup,
                            EFunctionObject.CurrentL2Rms);
                    break;

                case TriplePhase.L3:
                    voltageObjectItem =
                        objectItemRepository.GetDeviceObjectItem(
                            DeviceType,
                            functionsGroup,
                            EFunctionObject.VoltageL3);
                    voltageRmsObjectItem =
                        objectItemRepository.GetDeviceObjectItem(
                            DeviceType,
                            functionsGroup,
                            EFunctionObject.VoltageL3Rms);
                    currentObjectItem =
                        objectItemRepository.GetDeviceObjectItem(
                            DeviceType,
                            functionsGroup,
                            EFunctionObject.CurrentL3);
                    currentRmsObjectItem =
                        objectItemRepository.GetDeviceObjectItem(
                            DeviceType,
                            functionsGroup,
                            EFunctionObject.CurrentL3Rms);
                    break;
            }

            // Add throws for a phase that is already present. This is safe here only because
            // InitObjectItems() clears the maps first and passes each phase once.
            _voltageObjectItems.Add(phase, voltageObjectItem);
            _voltageRmsObjectItems.Add(phase, voltageRmsObjectItem);
            _currentObjectItems.Add(phase, currentObjectItem);
            _currentRmsObjectItems.Add(phase, currentRmsObjectItem);
        }

        #endregion
    }
}
