/*
 * Maps a device's rating and limit objects from the OP_INFO group of the object item repository
 * and offers them two ways: one-shot typed reads (a string serial number, floats for AC input and
 * DC output limits, a uint compacted serial number) and ValueItems refreshed at a requested update
 * frequency. InitObjectItems fills the shared item fields and three Quadrant-keyed dictionaries,
 * calling ResetObjectItems first and again after a caught failure. Every getter then hands the
 * stored item to the inherited ReadValue, WriteValue or GetValueItem. The DC current and power
 * ratings exist only for Quadrant.Q1 and Quadrant.Q4; other quadrants throw ValueItemException.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using System.Collections.Generic;
using EnumCommResult = Ixmeto.Common.DeviceAccess.Communication.CommResultT;

#nullable enable

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Provides access to device ratings and limits.
    /// </summary>
    public sealed class DeviceTypePlate : DataMonitoring, IDeviceTypePlate, IDeviceTypePlateMonitoring
    {
        #region Private Fields

        /// <summary>
        /// Item for the serial number string, resolved from EFunctionObject.DeviceNumber; it is the
        /// only item here that is also written, through SetSerialNumber, and it backs the
        /// monitoring getter as well.
        /// </summary>
        private IDeviceObjectItem? _serialNumber;

        /// <summary>
        /// Each item field from here on holds one resolved object, or null before InitObjectItems
        /// succeeds or after ResetObjectItems; this one maps to ActualSupplyVoltageRmsMin.
        /// </summary>
        private IDeviceObjectItem? _acInputMinimumVoltageRms;

        private IDeviceObjectItem? _acInputNominalVoltageRms;

        private IDeviceObjectItem? _acInputMaximumVoltageRms;

        /// <summary>
        /// Resolved from ActualSupplyCurrentRmsMax; the power limit in the next field comes from
        /// ActualSupplyPowerRmsMax.
        /// </summary>
        private IDeviceObjectItem? _acInputMaximumCurrentRms;

        private IDeviceObjectItem? _acInputMaximumPowerRms;

        /// <summary>
        /// The three frequency fields map to ActualSupplyFrequencyMin, Nom and Max in that order.
        /// </summary>
        private IDeviceObjectItem? _acInputMinimumFrequency;

        private IDeviceObjectItem? _acInputNominalFrequency;

        private IDeviceObjectItem? _acInputMaximumFrequency;

        /// <summary>
        /// Resolved from NominalVoltageMax and read by GetDcOutputMaximumNominalVoltage, so the
        /// field name and the getter name put Maximum in different places.
        /// </summary>
        private IDeviceObjectItem? _dcOutputNominalVoltageMaximum;

        private IDeviceObjectItem? _dcOutputNominalVoltageMinimum;

        /// <summary>
        /// Holds at most two entries after a successful init, Q1 from NominalCurrentQI and Q4 from
        /// NominalCurrentQIV; it is readonly, so ResetObjectItems empties it with Clear instead of
        /// replacing it.
        /// </summary>
        private readonly Dictionary<Quadrant, IDeviceObjectItem> _dcOutputNominalCurrentObjectItems = new Dictionary<Quadrant, IDeviceObjectItem>();

        /// <summary>
        /// Filled like the nominal current map, Q1 from MaxCurrentQI and Q4 from MaxCurrentQIV.
        /// </summary>
        private readonly Dictionary<Quadrant, IDeviceObjectItem> _dcOutputMaximumCurrentObjectItems = new Dictionary<Quadrant, IDeviceObjectItem>();

        /// <summary>
        /// Q1 comes from NominalPowerQI and Q4 from NominalPowerQIV; a quadrant missing here makes
        /// both the one-shot and the monitoring getter throw.
        /// </summary>
        private readonly Dictionary<Quadrant, IDeviceObjectItem> _dcOutputNominalPowerObjectItems = new Dictionary<Quadrant, IDeviceObjectItem>();

        /// <summary>
        /// The internal resistance, internal conductance and load resistance fields come in max/min
        /// pairs, each resolved from the matching Max and Min function object.
        /// </summary>
        private IDeviceObjectItem? _dcOutputMaximumInternalResistance;

        private IDeviceObjectItem? _dcOutputMinimumInternalResistance;

        private IDeviceObjectItem? _dcOutputMaximumInternalConductance;

        private IDeviceObjectItem? _dcOutputMinimumInternalConductance;

        private IDeviceObjectItem? _dcOutputMaximumLoadResistance;

        private IDeviceObjectItem? _dcOutputMinimumLoadResistance;

        /// <summary>
        /// Resolved from CompactedSerialNumber and read as a uint, unlike the string held by
        /// _serialNumber.
        /// </summary>
        private IDeviceObjectItem? _compactedSerialNumber;

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Constructor of the <see cref="DeviceTypePlate"/>.
        /// </summary>
        /// <param name="valueItemFactory">TopCon5IO value items interface.</param>
        /// <param name="valueItemHelper">Helper interface for value items.</param>
        /// <param name="topConIo">Topcon5Io interface for communication.</param>
        /// <param name="deviceType">The device type.</param>
        /// <param name="deviceId">The physical device Id of the device to manage.</param>
        /// <param name="boardId">The physical board Id where the device is connected to TopCon5.</param>
        private DeviceTypePlate(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId) :
            base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // Items are resolved once at construction; the return value is not checked, so a
            // device type without these objects still yields an instance whose items are all null.
            InitObjectItems();
        }

        /// <summary>
        /// Constructor of the <see cref="DeviceTypePlate"/>.
        /// </summary>
        /// <param name="valueItemFactory">TopCon5IO value items interface.</param>
        /// <param name="valueItemHelper">Helper interface for value items.</param>
        /// <param name="topConIo">Topcon5Io interface for communication.</param>
        /// <param name="device">The G5 device to manage value items.</param>
        public DeviceTypePlate(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device) : this(valueItemFactory,
                                                                                                                                                  valueItemHelper,
                                                                                                                                                  topConIo,
                                                                                                                                                  device.G5DeviceType,
                                                                                                                                                  device.DeviceId,
                                                                                                                                                  device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

        #endregion

        #region Implementation of IDeviceTypePlate Interface

        /// <inheritdoc/>
        public string GetSerialNumber(byte callerId)
        {
            // The default stays in place if the read does not fill it, so callers can get an empty
            // string rather than an exception.
            var serialNumber = string.Empty;
            // ReadValue receives the item and the string by ref; the item may be null after a
            // failed InitObjectItems, and what ReadValue does with a null item decides whether the
            // empty default comes back.
            ReadValue(_serialNumber, ref serialNumber, callerId);

            return serialNumber;
        }

        /// <inheritdoc/>
        public bool SetSerialNumber(string serialNumber, byte callerId)
        {
            // The result is true whenever WriteValue returns normally; a failed write is visible
            // only if WriteValue throws.
            WriteValue(_serialNumber, serialNumber, callerId);
            return true;
        }

        /// <inheritdoc/>
        public float GetAcInputMinimumVoltageRmsValueItem(byte callerId)
        {
            // Zero is returned when the read leaves the value untouched, so a reading of 0 cannot
            // be told apart from one that was not filled in; the same holds for every float and
            // uint getter below.
            float value = 0.0f;
            // callerId is passed on unchanged; this getter and the scalar ones below differ only
            // in which item field they hand to ReadValue and in the default they start from.
            ReadValue(_acInputMinimumVoltageRms, ref value, callerId);

            return value;
        }

        /// <inheritdoc/>
        public float GetAcInputNominalVoltageRms(byte callerId)
        {
            float value = 0.0f;
            ReadValue(_acInputNominalVoltageRms, ref value, callerId);

            return value;
        }

        /// <inheritdoc/>
        public float GetAcInputMaximumVoltageRms(byte callerId)
        {
            float value = 0.0f;
            ReadValue(_acInputMaximumVoltageRms, ref value, callerId);

            return value;
        }

        /// <inheritdoc/>
        public float GetAcInputMaximumCurrentRms(byte callerId)
        {
            float value = 0.0f;
            ReadValue(_acInputMaximumCurrentRms, ref value, callerId);

            return value;
        }

        /// <inheritdoc/>
        public float GetAcInputMaximumPowerRms(byte callerId)
        {
            float value = 0.0f;
            ReadValue(_acInputMaximumPowerRms, ref value, callerId);

            return value;
        }

        /// <inheritdoc/>
        public float GetAcInputMinimumFrequency(byte callerId)
        {
            float value = 0.0f;
            // The frequency getters read the Min, Nom and Max objects independently; nothing here
            // checks that the three values are in order.
            ReadValue(_acInputMinimumFrequency, ref value, callerId);

            return value;
        }

        /// <inheritdoc/>
        public float GetAcInputNominalFrequency(byte callerId)
        {
            float value = 0.0f;
            ReadValue(_acInputNominalFrequency, ref value, callerId);

            return value;
        }

        /// <inheritdoc/>
        public float GetAcInputMaximumFrequency(byte callerId)
        {
            float value = 0.0f;
            ReadValue(_acInputMaximumFrequency, ref value, callerId);

            return value;
        }

        /// <inheritdoc/>
        public float GetDcOutputMaximumNominalVoltage(byte callerId)
        {
            float value = 0.0f;
            // Reads _dcOutputNominalVoltageMaximum, the NominalVoltageMax object, into the zero
            // default.
            ReadValue(_dcOutputNominalVoltageMaximum, ref value, callerId);

            return value;
        }

        /// <inheritdoc/>
        public float GetDcOutputMinimumNominalVoltage(byte callerId)
        {
            float value = 0.0f;
            ReadValue(_dcOutputNominalVoltageMinimum, ref value, callerId);

            return value;
        }

        /// <inheritdoc/>
        public float GetDcOutputNominalCurrent(Quadrant quadrant, byte callerId)
        {
            // The key check turns an unsupported quadrant into a ValueItemException with
            // ObjectNotExisting instead of a KeyNotFoundException from the indexer.
            if (!_dcOutputNominalCurrentObjectItems.ContainsKey(quadrant))
            {
                // For example, after a successful init a call with Quadrant.Q2 finds no key and
                // throws here without any device access; after a failed init the map is empty, so
                // Q1 and Q4 throw here as well.
                throw new ValueItemException("ObjectItem not supported.", EnumCommResult.EAcsObjectNotExist);
            }

            float value = 0.0f;
            // The key was just confirmed, so the indexer cannot throw KeyNotFoundException; the
            // stored item goes to ReadValue as in the scalar getters.
            ReadValue(_dcOutputNominalCurrentObjectItems[quadrant], ref value, callerId);

            return value;
        }

        /// <inheritdoc/>
        public float GetDcOutputMaximumCurrent(Quadrant quadrant, byte callerId)
        {
            // Same guard as GetDcOutputNominalCurrent, applied to the maximum current map.
            if (!_dcOutputMaximumCurrentObjectItems.ContainsKey(quadrant))
            {
                throw new ValueItemException("ObjectItem not supported.", EnumCommResult.EAcsObjectNotExist);
            }
            
            float value = 0.0f;
            ReadValue(_dcOutputMaximumCurrentObjectItems[quadrant], ref value, callerId);

            return value;
        }

        /// <inheritdoc/>
        public float GetDcOutputNominalPower(Quadrant quadrant, byte callerId)
        {
            // Only Q1 and Q4 pass this check, and only once InitObjectItems has succeeded.
            if (!_dcOutputNominalPowerObjectItems.ContainsKey(quadrant))
            {
                throw new ValueItemException("ObjectItem not supported.", EnumCommResult.EAcsObjectNotExist);
            }
            
            float value = 0.0f;
            ReadValue(_dcOutputNominalPowerObjectItems[quadrant], ref value, callerId);

            return value;


        }

        /// <inheritdoc/>
        public float GetDcOutputMaximumInternalResistance(byte callerId)
        {
            float value = 0.0f;
            ReadValue(_dcOutputMaximumInternalResistance, ref value, callerId);

            return value;
        }

        /// <inheritdoc/>
        public float GetDcOutputMinimumInternalResistance(byte callerId)
        {
            float value = 0.0f;
            ReadValue(_dcOutputMinimumInternalResistance, ref value, callerId);

            return value;
        }

        /// <inheritdoc/>
        public float GetDcOutputMaximumInternalConductance(byte callerId)
        {
            // Conductance limits are read from their own objects, not derived from the resistance
            // limits above.
            float value = 0.0f;
            ReadValue(_dcOutputMaximumInternalConductance, ref value, callerId);

            return value;
        }

        /// <inheritdoc/>
        public float GetDcOutputMinimumInternalConductance(byte callerId)
        {
            float value = 0.0f;
            ReadValue(_dcOutputMinimumInternalConductance, ref value, callerId);

            return value;
        }

        /// <inheritdoc/>
        public float GetDcOutputMaximumLoadResistance(byte callerId)
        {
            // Load resistance limits use the LoadResistanceMax and LoadResistanceMin objects,
            // separate from the internal resistance pair.
            float value = 0.0f;
            ReadValue(_dcOutputMaximumLoadResistance, ref value, callerId);

            return value;
        }

        /// <inheritdoc/>
        public float GetDcOutputMinimumLoadResistance(byte callerId)
        {
            float value = 0.0f;
            ReadValue(_dcOutputMinimumLoadResistance, ref value, callerId);

            return value;
        }

        /// <inheritdoc/>
        public uint GetCompactedSerialNumber(byte callerId)
        {
            // The compacted serial number is read as a uint, separately from the string serial
            // number.
            uint value = 0;
            ReadValue(_compactedSerialNumber, ref value, callerId);

            return value;
        }

        #endregion

        #region Implementation of IDeviceTypePlateMonitoring Interface

        /// <inheritdoc/>
        public ValueItem GetSerialNumberValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // Monitoring getters hand out a ValueItem that is refreshed at the requested frequency
            // rather than read once; a null item is passed on to GetValueItem as is.
            return GetValueItem(_serialNumber, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetAcInputMinimumVoltageRmsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // Each monitoring getter passes its item, the requested update frequency and callerId
            // straight to the inherited GetValueItem; none of them checks the item for null
            // itself.
            return GetValueItem(_acInputMinimumVoltageRms, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetAcInputNominalVoltageRmsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_acInputNominalVoltageRms, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetAcInputMaximumVoltageRmsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_acInputMaximumVoltageRms, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetAcInputMaximumCurrentRmsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_acInputMaximumCurrentRms, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetAcInputMaximumPowerRmsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_acInputMaximumPowerRms, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetAcInputMinimumFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_acInputMinimumFrequency, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetAcInputNominalFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_acInputNominalFrequency, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetAcInputMaximumFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_acInputMaximumFrequency, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDcOutputMaximumNominalVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // Uses the same NominalVoltageMax item as GetDcOutputMaximumNominalVoltage, so the
            // one-shot and monitored views refer to the same object.
            return GetValueItem(_dcOutputNominalVoltageMaximum, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDcOutputMinimumNominalVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_dcOutputNominalVoltageMinimum, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDcOutputNominalCurrentValueItem(Quadrant quadrant, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // The key is checked before indexing so that an unsupported quadrant raises the same
            // error as in the one-shot getter.
            if (!_dcOutputNominalCurrentObjectItems.ContainsKey(quadrant))
            {
                throw new ValueItemException("ObjectItem not supported.", EnumCommResult.EAcsObjectNotExist);
            }
            // No separate lookup is made; the ValueItem is built from the same dictionary entry
            // the one-shot getter reads.
            return GetValueItem(_dcOutputNominalCurrentObjectItems[quadrant], updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDcOutputMaximumCurrentValueItem(Quadrant quadrant, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if (!_dcOutputMaximumCurrentObjectItems.ContainsKey(quadrant))
            {
                // Unsupported quadrants throw before GetValueItem is called, so no ValueItem is
                // created for them.
                throw new ValueItemException("ObjectItem not supported.", EnumCommResult.EAcsObjectNotExist);
            }
            return GetValueItem(_dcOutputMaximumCurrentObjectItems[quadrant], updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDcOutputNominalPowerValueItem(Quadrant quadrant, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if (!_dcOutputNominalPowerObjectItems.ContainsKey(quadrant))
            {
                throw new ValueItemException("ObjectItem not supported.", EnumCommResult.EAcsObjectNotExist);
            }
            return GetValueItem(_dcOutputNominalPowerObjectItems[quadrant], updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDcOutputMaximumInternalResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_dcOutputMaximumInternalResistance, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDcOutputMinimumInternalResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_dcOutputMinimumInternalResistance, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDcOutputMaximumInternalConductanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_dcOutputMaximumInternalConductance, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDcOutputMinimumInternalConductanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_dcOutputMinimumInternalConductance, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDcOutputMaximumLoadResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_dcOutputMaximumLoadResistance, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDcOutputMinimumLoadResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_dcOutputMinimumLoadResistance, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetCompactedSerialNumberValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // Built from the same item as GetCompactedSerialNumber, so the monitored and one-shot
            // views of the compacted serial number match.
            return GetValueItem(_compactedSerialNumber, updateFrequency, callerId);
        }

        #endregion

        #region Protected Methods

        ///<inheritdoc cref="DataExchange.InitObjectItems"/>
        public override bool InitObjectItems()
        {
            // Object items are looked up per device type in the OP_INFO function group, so the
            // same class serves every device type the repository maps.
            var dataObjectItems = DeviceObjectItemRepository.Instance;

            // A single constant keeps all 24 lookups below in the same function group.
            const EFunctionsGroups FUNCTION_GROUP = EFunctionsGroups.OP_INFO;

            // Both caught exception types are stored here so they share one cleanup path after the
            // try block.
            Exception? ex = null;
            try
            {
                // Clearing first matters because the quadrant dictionaries use Add, which throws
                // ArgumentException on a duplicate key; without the reset a second call would fail
                // on Quadrant.Q1 and drop every item.
                ResetObjectItems();

                // DeviceType is the inherited property; every lookup pairs it with the OP_INFO
                // group and one function object.
                _serialNumber = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.DeviceNumber);
                _acInputMinimumVoltageRms = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.ActualSupplyVoltageRmsMin);
                _acInputNominalVoltageRms = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.ActualSupplyVoltageRmsNom);
                _acInputMaximumVoltageRms = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.ActualSupplyVoltageRmsMax);

                _acInputMaximumCurrentRms = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.ActualSupplyCurrentRmsMax);
                _acInputMaximumPowerRms = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.ActualSupplyPowerRmsMax);

                _acInputMinimumFrequency = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.ActualSupplyFrequencyMin);
                _acInputNominalFrequency = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.ActualSupplyFrequencyNom);
                _acInputMaximumFrequency = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.ActualSupplyFrequencyMax);

                _dcOutputNominalVoltageMaximum = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.NominalVoltageMax);
                _dcOutputNominalVoltageMinimum = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.NominalVoltageMin);

                // functionObject is reused for all six quadrant lookups; each result is added
                // before the next lookup overwrites the variable.
                var functionObject = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.NominalCurrentQI);
                _dcOutputNominalCurrentObjectItems.Add(Quadrant.Q1, functionObject);

                functionObject = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.NominalCurrentQIV);
                // Only Q1 and Q4 are added to any of the three maps: QI objects go under Q1 and
                // QIV objects under Q4.
                _dcOutputNominalCurrentObjectItems.Add(Quadrant.Q4, functionObject);

                functionObject = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.MaxCurrentQI);
                _dcOutputMaximumCurrentObjectItems.Add(Quadrant.Q1, functionObject);

                functionObject = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.MaxCurrentQIV);
                _dcOutputMaximumCurrentObjectItems.Add(Quadrant.Q4, functionObject);

                functionObject = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.NominalPowerQI);
                _dcOutputNominalPowerObjectItems.Add(Quadrant.Q1, functionObject);

                functionObject = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.NominalPowerQIV);
                _dcOutputNominalPowerObjectItems.Add(Quadrant.Q4, functionObject);

                _dcOutputMaximumInternalResistance = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.InternalResistanceMax);
                _dcOutputMinimumInternalResistance = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.InternalResistanceMin);

                _dcOutputMaximumInternalConductance = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.InternalConductanceMax);
                _dcOutputMinimumInternalConductance = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.InternalConductanceMin);

                _dcOutputMaximumLoadResistance = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.LoadResistanceMax);
                _dcOutputMinimumLoadResistance = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.LoadResistanceMin);

                // Reaching the end of the try block means all 24 lookups returned without
                // throwing.
                _compactedSerialNumber = dataObjectItems.GetDeviceObjectItem(DeviceType, FUNCTION_GROUP, EFunctionObject.CompactedSerialNumber);
            }
            catch (ArgumentException argumentException)
            {
                // Only ArgumentException and ValueItemException are turned into a false result;
                // other exception types propagate to the caller.
                ex = argumentException;
            }
            catch (ValueItemException valueItemException)
            {
                ex = valueItemException;
            }

            // Checking after the try block lets one reset serve both catch branches.
            if (ex != null)
            {
                // Resetting on failure means no partly assigned set survives: either every item is
                // mapped or none is, and the getters then work with null items.
                ResetObjectItems();
                return false;
            }

            // True says only that no lookup threw; whatever GetDeviceObjectItem returned is stored
            // as it is.
            return true;
        }

        /// <inheritdoc/>
        public override void ResetObjectItems()
        {
            // Collections are cleared rather than replaced because they are readonly; after a
            // reset every getter sees either a null item or a missing quadrant.
            _dcOutputNominalCurrentObjectItems.Clear();
            _dcOutputMaximumCurrentObjectItems.Clear();
            _dcOutputNominalPowerObjectItems.Clear();

            // All 18 scalar item fields are nulled, one line each; a new item field needs a line
            // here too, or it would keep its old item after a reset.
            _serialNumber = null;
            _acInputMinimumVoltageRms = null;
            _acInputNominalVoltageRms = null;
            _acInputMaximumVoltageRms = null;
            _acInputMaximumCurrentRms = null;
            _acInputMaximumPowerRms = null;
            _acInputMinimumFrequency = null;
            _acInputNominalFrequency = null;
            _acInputMaximumFrequency = null;
            _dcOutputNominalVoltageMaximum = null;
            _dcOutputNominalVoltageMinimum = null;
            _dcOutputMaximumInternalResistance = null;
            _dcOutputMinimumInternalResistance = null;
            _dcOutputMaximumInternalConductance = null;
            _dcOutputMinimumInternalConductance = null;
            _dcOutputMaximumLoadResistance = null;
            _dcOutputMinimumLoadResistance = null;
            _compactedSerialNumber = null;
        }
        #endregion
    }
}
