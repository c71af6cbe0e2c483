/*
 * Drives the solar array simulation of the local board through device object items looked up for
 * the sas group. InitObjectItems is called from the constructor and resolves twenty-one items into
 * fields, clearing them all again if a lookup fails with an ArgumentException or
 * ValueItemException. The public methods pass those fields, with the caller id, to the inherited
 * ReadValue, WriteValue, ReadData and WriteData. Irradiance and temperature references and their
 * ramp times are written and read as floats, while actual values, remaining ramp times and maximum
 * power point figures are only read. Each of the two lookup tables is spread over three device
 * objects of 128 floats, which the private helpers join into tuples and split back apart.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Implements the SAS functionality.
    /// </summary>
    public sealed class SolarArraySimulation : DataExchange, ISolarArraySimulation
    {
        /// <summary>
        /// Runs the inherited setup with the device identity before resolving items, so DeviceType
        /// is available to InitObjectItems.
        /// </summary>
        private SolarArraySimulation(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The bool result is dropped. After a failed lookup every item field is null, and the
            // lookup-table methods then throw ArgumentNullException.
            InitObjectItems();
        }

        /// <summary>
        /// Initialization via board only.
        /// </summary>
        public SolarArraySimulation(IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
            : this(valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        { }

        #region Public methods

        /// <see cref="ISolarArraySimulation.GetIrradianceReference"/>
        public float GetIrradianceReference(byte callerId)
        {
            // Starts at zero and is filled via the ref argument; every float getter below uses the
            // same pattern.
            float irradiance = 0.0f;
            ReadValue(_irradianceReferenceObjectItem, ref irradiance, callerId);
            return irradiance;
        }

        /// <see cref="ISolarArraySimulation.SetIrradianceReference"/>
        public bool SetIrradianceReference(float irradiance, byte callerId)
        {
            WriteValue(_irradianceReferenceObjectItem, irradiance, callerId);
            // True only means WriteValue returned without throwing; no device status comes back.
            // Every setter in this class, including SetLookupTable, returns true on the same
            // terms.
            return true;
        }

        /// <see cref="ISolarArraySimulation.GetIrradianceRampTimeReference"/>
        public float GetIrradianceRampTimeReference(byte callerId)
        {
            // The ramp time reference is its own device object, written independently of the
            // irradiance reference it belongs to.
            float rampTime = 0.0f;
            ReadValue(_irradianceRampTimeReferenceObjectItem, ref rampTime, callerId);
            return rampTime;
        }

        /// <see cref="ISolarArraySimulation.SetIrradianceRampTimeReference"/>
        public bool SetIrradianceRampTimeReference(float rampTime, byte callerId)
        {
            WriteValue(_irradianceRampTimeReferenceObjectItem, rampTime, callerId);
            return true;
        }

        /// <see cref="ISolarArraySimulation.GetTemperatureReference"/>
        public float GetTemperatureReference(byte callerId)
        {
            float temperature = 0.0f;
            ReadValue(_temperatureReferenceObjectItem, ref temperature, callerId);
            return temperature;
        }

        /// <see cref="ISolarArraySimulation.SetTemperatureReference"/>
        public bool SetTemperatureReference(float temperature, byte callerId)
        {
            WriteValue(_temperatureReferenceObjectItem, temperature, callerId);
            return true;
        }

        /// <see cref="ISolarArraySimulation.GetTemperatureRampTimeReference"/>
        public float GetTemperatureRampTimeReference(byte callerId)
        {
            float rampTime = 0.0f;
            ReadValue(_temperatureRampTimeReferenceObjectItem, ref rampTime, callerId);
            return rampTime;
        }

        /// <see cref="ISolarArraySimulation.SetTemperatureRampTimeReference"/>
        public bool SetTemperatureRampTimeReference(float rampTime, byte callerId)
        {
            WriteValue(_temperatureRampTimeReferenceObjectItem, rampTime, callerId);
            return true;
        }

        /// <see cref="ISolarArraySimulation.GetActualIrradiance"/>
        public float GetActualIrradiance(byte callerId)
        {
            // Actual irradiance and the remaining ramp time are read-only counterparts to the
            // references above; this class writes neither.
            float irradiance = 0.0f;
            ReadValue(_actualIrradianceObjectItem, ref irradiance, callerId);
            return irradiance;
        }

        /// <see cref="ISolarArraySimulation.GetRemainingIrradianceRampTime"/>
        public float GetRemainingIrradianceRampTime(byte callerId)
        {
            float rampTime = 0.0f;
            ReadValue(_remainingIrradianceRampTimeObjectItem, ref rampTime, callerId);
            return rampTime;
        }

        /// <see cref="ISolarArraySimulation.GetActualTemperature"/>
        public float GetActualTemperature(byte callerId)
        {
            float temperature = 0.0f;
            ReadValue(_actualTemperatureObjectItem, ref temperature, callerId);
            return temperature;
        }

        /// <see cref="ISolarArraySimulation.GetRemainingTemperatureRampTime"/>
        public float GetRemainingTemperatureRampTime(byte callerId)
        {
            float rampTime = 0.0f;
            ReadValue(_remainingTemperatureRampTimeObjectItem, ref rampTime, callerId);
            return rampTime;
        }

        /// <see cref="ISolarArraySimulation.GetVoltageMaximumPowerPoint"/>
        public float GetVoltageMaximumPowerPoint(byte callerId)
        {
            // Each maximum power point figure (voltage, current, power) is its own device object
            // and its own read.
            float voltage = 0.0f;
            ReadValue(_voltageMppObjectItem, ref voltage, callerId);
            return voltage;
        }

        /// <see cref="ISolarArraySimulation.GetCurrentMaximumPowerPoint"/>
        public float GetCurrentMaximumPowerPoint(byte callerId)
        {
            float current = 0.0f;
            ReadValue(_currentMppObjectItem, ref current, callerId);
            return current;
        }

        /// <see cref="ISolarArraySimulation.GetPowerMaximumPowerPoint"/>
        public float GetPowerMaximumPowerPoint(byte callerId)
        {
            float power = 0.0f;
            ReadValue(_powerMppObjectItem, ref power, callerId);
            return power;
        }

        /// <see cref="ISolarArraySimulation.IsSimulationCurveLoaded"/>
        public bool IsSimulationCurveLoaded(byte callerId)
        {
            ushort loaded = 0;
            ReadValue(_simulationCurveLoadedObjectItem, ref loaded, callerId);
            // Any non-zero reading counts as loaded.
            return loaded != 0;
        }

        /// <see cref="ISolarArraySimulation.GetLookupTableStatus"/>
        public bool GetLookupTableStatus(byte callerId)
        {
            ushort isValid = 0;
            // A single validity flag serves both the irradiance and the temperature table;
            // non-zero means valid.
            ReadValue(_isLutValidObjectItem, ref isValid, callerId);
            return isValid != 0;
        }

        /// <see cref="ISolarArraySimulation.SetLookupTableStatus"/>
        public bool SetLookupTableStatus(bool valid, byte callerId)
        {
            // Encodes the bool as ushort 1 or 0, the encoding GetLookupTableStatus tests for
            // non-zero. Writing a table does not touch this flag, so callers set it separately.
            ushort isValid = valid ? (ushort)1 : (ushort)0;
            WriteValue(_isLutValidObjectItem, isValid, callerId);
            return true;
        }

        /// <see cref="ISolarArraySimulation.IsSimulationReady"/>
        public bool IsSimulationReady(byte callerId)
        {
            ushort ready = 0;
            // Reads the item resolved from EFunctionObject.sasCurveLoadMPP; non-zero means ready.
            ReadValue(_simulationReadyObjectItem, ref ready, callerId);
            return ready != 0;
        }

        /// <see cref="ISolarArraySimulation.GetIrradianceLookupTable"/>
        public IList<Tuple<float, float, float>> GetIrradianceLookupTable(byte callerId)
        {
            // The irradiance table's entry values, voltage scales and current scales sit in three
            // device objects, passed in that order to the shared helper.
            return GetLookupTable(_irradianceLutValuesObjectItem, _irradianceLutVoltageScaleObjectItem, _irradianceLutCurrentScaleObjectItem, callerId);
        }

        /// <see cref="ISolarArraySimulation.SetIrradianceLookupTable"/>
        public bool SetIrradianceLookupTable(IList<Tuple<float, float, float>> lookupTable, byte callerId)
        {
            // Same helper as the temperature table; only the three object items differ.
            return SetLookupTable(lookupTable, _irradianceLutValuesObjectItem, _irradianceLutVoltageScaleObjectItem, _irradianceLutCurrentScaleObjectItem, callerId);
        }

        /// <see cref="ISolarArraySimulation.GetTemperatureLookupTable"/>
        public IList<Tuple<float, float, float>> GetTemperatureLookupTable(byte callerId)
        {
            return GetLookupTable(_temperatureLutValuesObjectItem, _temperatureLutVoltageScaleObjectItem, _temperatureLutCurrentScaleObjectItem, callerId);
        }

        /// <see cref="ISolarArraySimulation.SetTemperatureLookupTable"/>
        public bool SetTemperatureLookupTable(IList<Tuple<float, float, float>> lookupTable, byte callerId)
        {
            return SetLookupTable(lookupTable, _temperatureLutValuesObjectItem, _temperatureLutVoltageScaleObjectItem, _temperatureLutCurrentScaleObjectItem, callerId);
        }

        /// <see cref="ISolarArraySimulation.GetActiveRamps"/>
        public SolarArraySimulationRamp GetActiveRamps(byte callerId)
        {
            ushort activeRamps = 0;
            ReadValue(_activeRampsObjectItem, ref activeRamps, callerId);

            // Keeps the reading only if it holds no bits outside Irradiance and Temperature,
            // because masking with their union then leaves it unchanged. If one unknown bit is
            // set, masking removes it, the comparison fails and None is returned, even when a
            // known ramp bit is set as well.
            if ((activeRamps & (ushort)(SolarArraySimulationRamp.Irradiance | SolarArraySimulationRamp.Temperature)) != activeRamps)
            {
                // Values out of range, means no ramp active.
                return SolarArraySimulationRamp.None;
            }

            // The value now contains only known bits, so the cast yields Irradiance, Temperature,
            // both combined, or zero when neither bit is set.
            return (SolarArraySimulationRamp)activeRamps;
        }

        #endregion

        #region Overrides

        /// <inheritdoc cref="DataExchange.InitObjectItems" />
        [SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "Flags object creation as failed.")]
        public override bool InitObjectItems()
        {
            // Every lookup below pairs this group and the base's DeviceType with one
            // EFunctionObject key.
            const EFunctionsGroups group = EFunctionsGroups.sas;
            DeviceObjectItemRepository deviceObjectItemRepository = DeviceObjectItemRepository.Instance;

            Exception initFailed = null;
            try
            {
                // Reset all object items, so they can be set again
                ResetObjectItems();

                // Any lookup may throw. If, say, the tenth fails, nine fields are already set, and
                // the failure branch below clears them.
                _irradianceReferenceObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.sasIrradianceRef);
                _irradianceRampTimeReferenceObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.sasIrradianceRampTimeRef);
                _temperatureReferenceObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.sasTemperatureRef);
                _temperatureRampTimeReferenceObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.sasTemperatureRampTimeRef);
                _actualIrradianceObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.sasIrradiance);
                _remainingIrradianceRampTimeObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.sasIrradianceRampTime);
                _actualTemperatureObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.sasTemperature);
                _remainingTemperatureRampTimeObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.sasTemperatureRampTime);
                _voltageMppObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.sasMppVolt);
                _currentMppObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.sasMppCurr);
                _powerMppObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.SasMppPower);
                _simulationReadyObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.sasCurveLoadMPP);
                _isLutValidObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.sasLutValid);
                _simulationCurveLoadedObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.simulationCurveLoaded);
                _irradianceLutValuesObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.irradianceLut);
                _irradianceLutVoltageScaleObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.irradianceLutVoltageScale);
                _irradianceLutCurrentScaleObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.irradianceLutCurrentScale);
                _temperatureLutValuesObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.temperatureLut);
                _temperatureLutVoltageScaleObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.temperatureLutVoltageScale);
                _temperatureLutCurrentScaleObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.temperatureLutCurrentScale);
                _activeRampsObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.SasActiveRamps);
            }
            catch (Exception e) when (e is ArgumentException || e is ValueItemException)
            {
                // The filter catches only ArgumentException and ValueItemException. Other
                // exceptions leave the method with the fields assigned so far.
                initFailed = e;
            }

            if (initFailed != null)
            {
                // Ensures a false return always comes with every item field null.
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <inheritdoc cref="DataExchange.ResetObjectItems" />
        public override void ResetObjectItems()
        {
            // Nulls all twenty-one handles. A new item field needs a line here and a lookup above,
            // or it keeps its old handle across a reset.
            _irradianceReferenceObjectItem = null;
            _irradianceRampTimeReferenceObjectItem = null;
            _temperatureReferenceObjectItem = null;
            _temperatureRampTimeReferenceObjectItem = null;
            _actualIrradianceObjectItem = null;
            _remainingIrradianceRampTimeObjectItem = null;
            _actualTemperatureObjectItem = null;
            _remainingTemperatureRampTimeObjectItem = null;
            _voltageMppObjectItem = null;
            _currentMppObjectItem = null;
            _powerMppObjectItem = null;
            _simulationReadyObjectItem = null;
            _isLutValidObjectItem = null;
            _simulationCurveLoadedObjectItem = null;
            _irradianceLutValuesObjectItem = null;
            _irradianceLutVoltageScaleObjectItem = null;
            _irradianceLutCurrentScaleObjectItem = null;
            _temperatureLutValuesObjectItem = null;
            _temperatureLutVoltageScaleObjectItem = null;
            _temperatureLutCurrentScaleObjectItem = null;
            _activeRampsObjectItem = null;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Reads three parallel float arrays from the device and pairs them by index into tuples of
        /// value, voltage scale and current scale.
        /// </summary>
        private IList<Tuple<float, float, float>> GetLookupTable(IDeviceObjectItem valueLut, IDeviceObjectItem voltageScaleLut, IDeviceObjectItem currentScaleLut, byte callerId)
        {
            // The handles are null before a successful InitObjectItems and after a reset, so these
            // checks turn a missing lookup into ArgumentNullException naming the parameter.
            if (valueLut == null)
            {
                throw new ArgumentNullException(nameof(valueLut));
            }

            if (voltageScaleLut == null)
            {
                throw new ArgumentNullException(nameof(voltageScaleLut));
            }

            if (currentScaleLut == null)
            {
                throw new ArgumentNullException(nameof(currentScaleLut));
            }

            // Returned empty if any read comes back at the wrong length, so callers get either all
            // 128 entries or none.
            List<Tuple<float, float, float>> lookupTable = new();

            // Each read requests LookupTableDataSize bytes: 128 floats of 4 bytes, 512 in all.
            byte[] lutData = ReadData(valueLut, LookupTableDataSize, callerId);
            byte[] lutVoltageScaleData = ReadData(voltageScaleLut, LookupTableDataSize, callerId);
            byte[] lutCurrentScaleData = ReadData(currentScaleLut, LookupTableDataSize, callerId);

            // A length other than 512 in any one buffer discards all three, because entries are
            // matched by position across them.
            if (lutData.Length != LookupTableDataSize || lutVoltageScaleData.Length != LookupTableDataSize || lutCurrentScaleData.Length != LookupTableDataSize)
            {
                return lookupTable;
            }

            // Walks the three buffers in step. startIdx takes 0, 4, …, 508, giving 128 entries;
            // entry 3, for example, reads bytes 12 to 15 of each buffer.
            const int stepsize = sizeof(float);
            for (int startIdx = 0; startIdx < LookupTableDataSize; startIdx += stepsize)
            {
                // BitConverter uses the byte order of the machine running this code, the same
                // order BitConverter.GetBytes uses in SetLookupTable, so a table written and read
                // back through this class keeps its values.
                float output = BitConverter.ToSingle(lutData, startIdx);
                float voltageScale = BitConverter.ToSingle(lutVoltageScaleData, startIdx);
                float currentScale = BitConverter.ToSingle(lutCurrentScaleData, startIdx);

                // Item1 is the value from the values object, Item2 the voltage scale and Item3 the
                // current scale; SetLookupTable expects the same layout.
                Tuple<float, float, float> tuple = new(output, voltageScale, currentScale);
                lookupTable.Add(tuple);
            }

            return lookupTable;
        }

        /// <summary>
        /// Splits each tuple across three byte buffers and writes each buffer to its device object,
        /// the inverse of GetLookupTable.
        /// </summary>
        private bool SetLookupTable(IList<Tuple<float, float, float>> lookupTable, IDeviceObjectItem valueLut, IDeviceObjectItem voltageScaleLut, IDeviceObjectItem currentScaleLut, byte callerId)
        {
            // All argument checks run before any buffer is built or written, so a rejected call
            // issues no write.
            if (lookupTable == null)
            {
                throw new ArgumentNullException(nameof(lookupTable));
            }

            if (valueLut == null)
            {
                throw new ArgumentNullException(nameof(valueLut));
            }

            if (voltageScaleLut == null)
            {
                throw new ArgumentNullException(nameof(voltageScaleLut));
            }

            if (currentScaleLut == null)
            {
                throw new ArgumentNullException(nameof(currentScaleLut));
            }

            // Exactly 128 entries are required, so each buffer below comes out at 512 bytes, the
            // size GetLookupTable reads back and accepts.
            if (lookupTable.Count != LookupTableSize)
            {
                throw new ArgumentException($"Wrong number of entries in the lookup table. It must contain {LookupTableSize} elements.", nameof(lookupTable));
            }

            // Capacity is preset to the final 512 bytes per buffer.
            List<byte> valueData = new(LookupTableDataSize);
            List<byte> valueVoltageScaleData = new(LookupTableDataSize);
            List<byte> valueCurrentScaleData = new(LookupTableDataSize);

            // Each tuple appends 4 bytes to each buffer, sending Item1, Item2 and Item3 to the
            // three parallel streams in list order.
            foreach (Tuple<float, float, float> tuple in lookupTable)
            {
                valueData.AddRange(BitConverter.GetBytes(tuple.Item1));
                valueVoltageScaleData.AddRange(BitConverter.GetBytes(tuple.Item2));
                valueCurrentScaleData.AddRange(BitConverter.GetBytes(tuple.Item3));
            }

            // Three separate writes, in the order values, voltage scale, current scale. If a later
            // one throws, the earlier ones have already been issued.
            WriteData(valueLut, valueData.ToArray(), callerId);
            WriteData(voltageScaleLut, valueVoltageScaleData.ToArray(), callerId);
            WriteData(currentScaleLut, valueCurrentScaleData.ToArray(), callerId);

            return true;
        }
        #endregion

        #region Members

        /// <summary>
        /// Handles resolved by InitObjectItems, one per EFunctionObject key of the sas group; they
        /// are null until the lookups succeed and after any reset. Each lookup table uses three of
        /// them: values, voltage scale and current scale.
        /// </summary>
        private IDeviceObjectItem _irradianceReferenceObjectItem;
        private IDeviceObjectItem _irradianceRampTimeReferenceObjectItem;
        private IDeviceObjectItem _temperatureReferenceObjectItem;
        private IDeviceObjectItem _temperatureRampTimeReferenceObjectItem;
        private IDeviceObjectItem _actualIrradianceObjectItem;
        private IDeviceObjectItem _remainingIrradianceRampTimeObjectItem;
        private IDeviceObjectItem _actualTemperatureObjectItem;
        private IDeviceObjectItem _remainingTemperatureRampTimeObjectItem;
        private IDeviceObjectItem _voltageMppObjectItem;
        private IDeviceObjectItem _currentMppObjectItem;
        private IDeviceObjectItem _powerMppObjectItem;
        private IDeviceObjectItem _simulationReadyObjectItem;
        private IDeviceObjectItem _isLutValidObjectItem;
        private IDeviceObjectItem _simulationCurveLoadedObjectItem;
        private IDeviceObjectItem _irradianceLutValuesObjectItem;
        private IDeviceObjectItem _irradianceLutVoltageScaleObjectItem;
        private IDeviceObjectItem _irradianceLutCurrentScaleObjectItem;
        private IDeviceObjectItem _temperatureLutValuesObjectItem;
        private IDeviceObjectItem _temperatureLutVoltageScaleObjectItem;
        private IDeviceObjectItem _temperatureLutCurrentScaleObjectItem;
        private IDeviceObjectItem _activeRampsObjectItem;

        /// <summary>
        /// Entries per lookup table. LookupTableDataSize derives the byte count, 128 × 4 = 512,
        /// used for the reads, the length check and the buffer capacity.
        /// </summary>
        private const int LookupTableSize = 128;
        private const int LookupTableDataSize = LookupTableSize * sizeof(float);
        #endregion
    }
}
