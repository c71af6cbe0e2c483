/*
 * Provides value items for the PFC adjustment data of one board: offset, gain, raw value and
 * filtered output for the voltage and current of each of the phases L1 to L3, plus the DC load
 * voltage set and the filter bandwidth. The constructor creates the per-phase dictionaries and
 * then calls InitObjectItems. That method clears everything, fills the dictionaries phase by phase
 * through the private overload, and then looks up the single DC load and bandwidth items. If one
 * of those single lookups fails, it clears everything again and returns false. The getters only
 * read this shared state and pass the stored object item, together with the caller's update
 * frequency and caller id, to the base class's GetValueItem.
 */
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl;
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
    public sealed class PfcAdjustment : DataMonitoring, IPfcAdjustmentMonitoring
    {
        #region private data

        #region AC Voltage & Current


        /// <summary>
        /// The five single items are null until InitObjectItems has looked them up, and become null
        /// again after ResetObjectItems or a failed init. Their getters pass the field on
        /// unchecked, unlike the per-phase getters.
        /// </summary>
        private IDeviceObjectItem _dcLoadVoltageOffsetObjectItem;
        private IDeviceObjectItem _dcLoadVoltageGainObjectItem;
        private IDeviceObjectItem _dcLoadVoltageRawValueObjectItem;
        private IDeviceObjectItem _dcLoadVoltageFilteredOutputValueObjectItem;
        private IDeviceObjectItem _filterBandWidthObjectItem;

        /// <summary>
        /// Each dictionary is keyed by phase and filled by the private InitObjectItems overload,
        /// with one entry per phase for L1 to L3. The dictionaries are readonly and are only
        /// cleared, never replaced, so they must exist before InitObjectItems first runs.
        /// </summary>
        private readonly Dictionary<TriplePhase, IDeviceObjectItem> _voltageOffsetObjectItems;
        private readonly Dictionary<TriplePhase, IDeviceObjectItem> _voltageGainObjectItems;
        private readonly Dictionary<TriplePhase, IDeviceObjectItem> _voltageRawValueObjectItems;
        private readonly Dictionary<TriplePhase, IDeviceObjectItem> _voltageFilteredOutputValueObjectItems;

        private readonly Dictionary<TriplePhase, IDeviceObjectItem> _currentOffsetObjectItems;
        private readonly Dictionary<TriplePhase, IDeviceObjectItem> _currentGainObjectItems;
        private readonly Dictionary<TriplePhase, IDeviceObjectItem> _currentRawValueObjectItems;
        private readonly Dictionary<TriplePhase, IDeviceObjectItem> _currentFilteredOutputValueObjectItems;
        #endregion  

        #endregion private data

        #region constructor / destructor
        /// <summary>
        /// Each dictionary must be created before InitObjectItems is called, because that method
        /// calls ResetObjectItems, which clears the dictionaries, and the per-phase overload then
        /// adds to them. Swapping the order would make the first Clear or Add fail on a null
        /// dictionary.
        /// </summary>
        private PfcAdjustment(
            Ixmeto.G5.DeviceControl.ValueItems.ValueItemFactoryBase valueItemFactory,
            Ixmeto.G5.DeviceControl.ValueItems.IValueItemHelper valueItemHelper,
            G5.DeviceControl.ITopConIo topConIo,
            G5DeviceType deviceType,
            UInt16 deviceId,
            UInt16 boardId
            )
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            _voltageOffsetObjectItems = new Dictionary<TriplePhase, IDeviceObjectItem>();
            _voltageGainObjectItems = new Dictionary<TriplePhase, IDeviceObjectItem>();
            _voltageRawValueObjectItems = new Dictionary<TriplePhase, IDeviceObjectItem>();
            _voltageFilteredOutputValueObjectItems = new Dictionary<TriplePhase, IDeviceObjectItem>();

            _currentOffsetObjectItems = new Dictionary<TriplePhase, IDeviceObjectItem>();
            _currentGainObjectItems = new Dictionary<TriplePhase, IDeviceObjectItem>();
            _currentRawValueObjectItems = new Dictionary<TriplePhase, IDeviceObjectItem>();
            _currentFilteredOutputValueObjectItems = new Dictionary<TriplePhase, IDeviceObjectItem>();

            // The bool result is ignored here, so a failed DC lookup still yields a constructed
            // object whose dictionaries and single items are all empty or null.
            InitObjectItems();
        }

        /// <summary>
        /// Takes the device type, device id and board id from the board and forwards them to the
        /// private constructor, which does the actual setup.
        /// </summary>
        public PfcAdjustment(
            Ixmeto.G5.DeviceControl.ValueItems.ValueItemFactoryBase valueItemFactory,
            Ixmeto.G5.DeviceControl.ValueItems.IValueItemHelper valueItemHelper,
            G5.DeviceControl.ITopConIo topConIo,
            IBoard board
            )
            : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }
        #endregion constructor / destructor

        #region public members

        #region AC Voltage & Current

        /// <summary>
        /// A phase with no entry in the dictionary throws ValueItemException with EAcsObjectNotExist
        /// instead of KeyNotFoundException. An entry always exists for L1 to L3 once
        /// InitObjectItems has run through them.
        /// </summary>
        public ValueItem GetVoltageOffsetValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, Byte callerId = 0)
        {
            if (!_voltageOffsetObjectItems.ContainsKey(phase))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            return GetValueItem(_voltageOffsetObjectItems[phase], updateFrequency, callerId);
        }

        /// <summary>
        /// Same rule as the voltage offset getter: a phase missing from the dictionary throws
        /// EAcsObjectNotExist.
        /// </summary>
        public ValueItem GetVoltageGainValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, Byte callerId = 0)
        {
            if (!_voltageGainObjectItems.ContainsKey(phase))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            return GetValueItem(_voltageGainObjectItems[phase],updateFrequency ,callerId);
        }

        /// <summary>
        /// Same rule as the voltage offset getter: a phase missing from the dictionary throws
        /// EAcsObjectNotExist.
        /// </summary>
        public ValueItem GetVoltageRawValueValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, Byte callerId = 0)
        {
            if (!_voltageRawValueObjectItems.ContainsKey(phase))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            return GetValueItem(_voltageRawValueObjectItems[phase], updateFrequency, callerId);
        }

        /// <summary>
        /// Same rule as the voltage offset getter: a phase missing from the dictionary throws
        /// EAcsObjectNotExist.
        /// </summary>
        public ValueItem GetVoltageFilteredOutputValueValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, Byte callerId = 0)
        {
            if (!_voltageFilteredOutputValueObjectItems.ContainsKey(phase))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            return GetValueItem(_voltageFilteredOutputValueObjectItems[phase], updateFrequency, callerId);
        }

        /// <summary>
        /// Follows the same guard as the voltage getters: a phase with no dictionary entry throws
        /// ValueItemException with EAcsObjectNotExist before the dictionary is indexed.
        /// </summary>
        public ValueItem GetCurrentOffsetValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, Byte callerId = 0)
        {
            if (!_currentOffsetObjectItems.ContainsKey(phase))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            return GetValueItem(_currentOffsetObjectItems[phase], updateFrequency, callerId);
        }

        public ValueItem GetCurrentGainValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, Byte callerId = 0)
        {
            if (!_currentGainObjectItems.ContainsKey(phase))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            return GetValueItem(_currentGainObjectItems[phase], updateFrequency, callerId);
        }

        public ValueItem GetCurrentRawValueValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, Byte callerId = 0)
        {
            if (!_currentRawValueObjectItems.ContainsKey(phase))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            return GetValueItem(_currentRawValueObjectItems[phase], updateFrequency, callerId);
        }

        public ValueItem GetCurrentFilteredOutputValueValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, Byte callerId = 0)
        {
            if (!_currentFilteredOutputValueObjectItems.ContainsKey(phase))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            return GetValueItem(_currentFilteredOutputValueObjectItems[phase], updateFrequency, callerId);
        }

        #region DcLoadVoltage

        /// <summary>
        /// Unlike the per-phase getters there is no existence check, so after a failed or reset
        /// init the null field is handed straight to GetValueItem.
        /// </summary>
        public ValueItem GetDcLoadVoltageOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId = 0)
        {
            return GetValueItem(_dcLoadVoltageOffsetObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetDcLoadVoltageGainValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId = 0)
        {
            return GetValueItem(_dcLoadVoltageGainObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetDcLoadVoltageRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId = 0)
        {
            return GetValueItem(_dcLoadVoltageRawValueObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetDcLoadVoltageFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId = 0)
        {
            return GetValueItem(_dcLoadVoltageFilteredOutputValueObjectItem, updateFrequency, callerId);
        }

        #endregion DcLoadVoltage

        #region FilterBandwidth

        /// <summary>
        /// Reads the single bandwidth item looked up in the DC load block of InitObjectItems, so it
        /// is null whenever that block has failed.
        /// </summary>
        public ValueItem GetFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId = 0)
        {
            return GetValueItem(_filterBandWidthObjectItem, updateFrequency, callerId);
        }
        #endregion FilterBandwidth

        #endregion AC Voltage & Current

        #endregion public members

        #region base class implementation
        public override Boolean InitObjectItems()
        {
            // Every lookup in this method and in the per-phase overload uses this same
            // PfcAdjustment function group.
            const EFunctionsGroups fg = EFunctionsGroups.PfcAdjustment;

            DeviceObjectItemRepository deviceObjectItemRepository = DeviceObjectItemRepository.Instance;

            // clear all object items
            ResetObjectItems();


            // get object items
            InitObjectItems(fg, TriplePhase.L1);
            // The per-phase calls run before and outside the try block below, so an exception from
            // one of their lookups leaves this method instead of becoming a false return. Phases
            // filled before that exception keep their entries.
            InitObjectItems(fg, TriplePhase.L2);
            InitObjectItems(fg, TriplePhase.L3);
           
            #region DC Load Voltage

            // A caught exception is held rather than rethrown, so that any failing lookup in the
            // block leads to the same reset-and-false path.
            Exception exception = null;

            try
            {
                // The five lookups run in order. If, for example, the gain lookup throws, the
                // offset field already holds an item. The reset below then nulls it again, so a
                // partial set never stays visible.
                _dcLoadVoltageOffsetObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, fg, EFunctionObject.IDC_ADJ_OFFSET_VDCLOAD);
                _dcLoadVoltageGainObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, fg, EFunctionObject.IDC_ADJ_GAIN_VDCLOAD);
                _dcLoadVoltageRawValueObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, fg, EFunctionObject.IDC_ADJ_RAW_VALUE_VDCLOAD);
                _dcLoadVoltageFilteredOutputValueObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, fg, EFunctionObject.IDC_ADJ_FLTD_OUTP_VDCLOAD);
                _filterBandWidthObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, fg, EFunctionObject.IDC_ADJ_FILTERBANDWIDTH);
            }
            catch (ArgumentException ae)
            {
                // Only ArgumentException and ValueItemException are turned into a false result.
                // Any other exception type passes through to the caller.
                exception = ae;
            }
            catch (ValueItemException ve)
            {
                exception = ve;
            }

            if (exception != null)
            {
                // This reset also clears the three phases that were just filled. After a false
                // return, every per-phase getter therefore throws EAcsObjectNotExist, and every
                // single item is null.
                ResetObjectItems();
                return false;
            }
            #endregion DC Load Voltage

            // True is reached only when all three phase fills and all five single lookups have
            // completed without an exception.
            return true;
        }

        /// <summary>
        /// Leaves every dictionary empty and every single item null. After this, the per-phase
        /// getters throw EAcsObjectNotExist.
        /// </summary>
        public override void ResetObjectItems()
        {
            _voltageOffsetObjectItems.Clear();
            _voltageGainObjectItems.Clear();
            _voltageRawValueObjectItems.Clear();
            _voltageFilteredOutputValueObjectItems.Clear();

            _currentOffsetObjectItems.Clear();
            _currentGainObjectItems.Clear();
            _currentRawValueObjectItems.Clear();
            _currentFilteredOutputValueObjectItems.Clear();

            _dcLoadVoltageOffsetObjectItem = null;
            _dcLoadVoltageGainObjectItem = null;
            _dcLoadVoltageRawValueObjectItem = null;
            _dcLoadVoltageFilteredOutputValueObjectItem = null;
            _filterBandWidthObjectItem = null;
        }
        #endregion base class implementation

        #region private members
        /// <summary>
        /// Looks up the eight items of one phase and adds them to the dictionaries under that
        /// phase. A TriplePhase value other than the three handled cases adds null items under that
        /// key, so the getter's EAcsObjectNotExist check would not catch it.
        /// </summary>
        private void InitObjectItems(EFunctionsGroups functionsGroup, TriplePhase phase)
        {
            // Gets the same repository singleton as the public InitObjectItems, so both overloads
            // resolve items against one source.
            DeviceObjectItemRepository deviceObjectItemRepository = DeviceObjectItemRepository.Instance;

            // The locals start as null, which is what gets stored for a phase that matches none of
            // the switch cases.
            IDeviceObjectItem            offsetObjectItem = null,
                                        gainObjectItem = null,
                                        rawValueObjectItem = null,
                                        filteredOutputValueObjectItem = null;
            IDeviceObjectItem currentOffsetObjectItem = null,
                                        currentGainObjectItem = null,
                                        currentRawValueObjectItem = null,
                                        currentFilteredOutputValueObjectItem = null;

           
            // Each case looks up four voltage items and four current items, addressed by that
            // phase's function object ids. All eight lookups finish before anything is added, so a
            // throw inside a case adds nothing for that phase.
            switch (phase)
            {
                case TriplePhase.L1:
                    {
                        offsetObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_OFF_VLN1);
                        gainObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_GAIN_VLN1);
                        rawValueObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_RAW_VALUE_VLN1);
                        filteredOutputValueObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_FLTD_OUTP_VLN1);

                        currentOffsetObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_OFF_IL1);
                        currentGainObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_GAIN_IL1);
                        currentRawValueObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_RAW_VALUE_IL1);
                        currentFilteredOutputValueObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_FLTD_OUTP_IL1);
                    }
                    break;
                case TriplePhase.L2:
                    {
                        offsetObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_OFF_VLN2);
                        gainObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_GAIN_VLN2);
                        rawValueObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_RAW_VALUE_VLN2);
                        filteredOutputValueObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_FLTD_OUTP_VLN2);

                        currentOffsetObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_OFF_IL2);
                        currentGainObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_GAIN_IL2);
                        currentRawValueObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_RAW_VALUE_IL2);
                        currentFilteredOutputValueObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_FLTD_OUTP_IL2);
                    }
                    break;
                case TriplePhase.L3:
                    {
                        offsetObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_OFF_VLN3);
                        gainObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_GAIN_VLN3);
                        rawValueObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_RAW_VALUE_VLN3);
                        filteredOutputValueObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_FLTD_OUTP_VLN3);

                        currentOffsetObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_OFF_IL3);
                        currentGainObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_GAIN_IL3);
                        currentRawValueObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_RAW_VALUE_IL3);
                        currentFilteredOutputValueObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IDC_ADJ_FLTD_OUTP_IL3);
                    }
                    break;

            }

            // Dictionary.Add throws ArgumentException for a key that is already present. Calling
            // this overload twice for one phase without a ResetObjectItems in between would
            // therefore fail here, after the lookups have already run.
            _voltageOffsetObjectItems.Add(phase, offsetObjectItem);
            _voltageGainObjectItems.Add(phase, gainObjectItem);
            _voltageRawValueObjectItems.Add(phase, rawValueObjectItem);
            _voltageFilteredOutputValueObjectItems.Add(phase, filteredOutputValueObjectItem);

            // The current dictionaries are filled in the same call as the voltage ones, so for any
            // phase either all eight dictionaries hold an entry or none do.
            _currentOffsetObjectItems.Add(phase, currentOffsetObjectItem);
            _currentGainObjectItems.Add(phase, currentGainObjectItem);
            _currentRawValueObjectItems.Add(phase, currentRawValueObjectItem);
            _currentFilteredOutputValueObjectItems.Add(phase, currentFilteredOutputValueObjectItem);
        }
        #endregion private members
    }
}
