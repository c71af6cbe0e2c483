/******************************************************************************
   File        : BatControlSequenceConfig.cs
   Summary     : Application Base Logic for BAT-Control Sequence-Config.
 ******************************************************************************/

using System;

using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Interfaces;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.Common.ObjectDirectory;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl
{
    /// <summary>
    /// Wraps the battery-test sequence setup items of the local device: first sequence, name,
    /// new-sequence trigger, start mode, repetition, error code and operation state.
    /// </summary>
    public class BatControlSequenceConfig : DataMonitoring, IBatControlSequenceConfig, IBatControlSequenceConfigMonitoring
    {
        #region Class variables

        // Device object items
        private IDeviceObjectItem _firstSequenceObjectItem;
        private IDeviceObjectItem _sequenceNameObjectItem;
        private IDeviceObjectItem _newSequenceObjectItem;
        private IDeviceObjectItem _sequenceStartModeObjectItem;
        private IDeviceObjectItem _sequenceRepetitionObjectItem;
        private IDeviceObjectItem _sequenceErrorCodeObjectItem;
        private IDeviceObjectItem _sequenceOperationStateObjectItem;

        #endregion Class variables


        #region Constructor/Destructor

        public BatControlSequenceConfig(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
                                    ITopConIo topConIo, ISystem system) : base(valueItemFactory, valueItemHelper, topConIo,
                                                                               topConIo.DeviceType, TopCon5Io.LocalDeviceId,
                                                                               TopCon5Io.LocalBoardId)
        {
            // Called from the constructor, so a failed lookup leaves every item null instead of
            // throwing from construction.
            InitObjectItems();
        }

        #endregion Constructor/Destructor

        #region Methods

        public override bool InitObjectItems()
        {
            DeviceObjectItemRepository repository = DeviceObjectItemRepository.Instance;
            Exception exception = null;
            try
            {
                // Clears the fields first so a second call never keeps items from an earlier,
                // partly failed lookup.
                ResetObjectItems();
                EFunctionsGroups functionGroup = EFunctionsGroups.BatControlSequenceConfig;
                _firstSequenceObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BtConfigSeqFirst);
                _sequenceNameObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BtConfigSeqName);
                _newSequenceObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BtConfigSeqNew);
                _sequenceStartModeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BtConfigSeqStartMode);
                _sequenceRepetitionObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BtConfigSeqRepetition);
                _sequenceErrorCodeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BtConfigSeqErrorCode);
                _sequenceOperationStateObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BtConfigSeqOperationState);
            }
            catch (ArgumentException ex)
            {
                exception = ex;
            }
            catch (ValueItemException ex)
            {
                exception = ex;
            }
            // Only argument and value item exceptions are caught; any other exception thrown by
            // the repository passes through to the caller.
            if (exception != null)
            {
                // All items are cleared on failure, so the object never holds a mix of resolved
                // and unresolved items.
                ResetObjectItems();
                return false;
            }

            return true;
        }

        public override void ResetObjectItems()
        {
            _firstSequenceObjectItem = null;
            _sequenceNameObjectItem = null;
            _newSequenceObjectItem = null;
            _sequenceStartModeObjectItem = null;
            _sequenceRepetitionObjectItem = null;
            _sequenceErrorCodeObjectItem = null;
            _sequenceOperationStateObjectItem = null;
        }

        /// <summary>
        /// This method reads 'BtConfigSeqFirst' from Topcon5
        /// This variable contains the hash-value of the first sequence in the sequence buffer.
        /// </summary>
        public short GetFirstSequence(byte callerId)
        {
            // Minus one is the result whenever the read leaves the value unchanged, so callers can
            // tell it apart from a read hash.
            short value = -1;
            ReadValue(_firstSequenceObjectItem, ref value, callerId);
            return value;
        }

        /// <summary>
        /// This method writes the 'sequenceName' to Topcon5 's 'BtConfigSeqName'. 
        /// This variable is the sequence name(max. 20 chars) of a sequence
        /// or report name, respectively log name, depending on the mode.
        /// </summary>
        public void SetSequenceName(string sequenceName, byte callerId)
        {
            WriteValue(_sequenceNameObjectItem, sequenceName, callerId);
        }

        /// <summary>
        /// This method reads 'BtConfigSeqName' from Topcon5
        /// This variable is the sequence name(max. 20 chars) of a sequence or 
        /// report name, respectively log name, depending on the mode.
        /// </summary>
        public string GetSequenceName(byte callerId)
        {
            // An empty name is returned whenever the read does not fill in the value.
            string value = String.Empty;
            ReadValue(_sequenceNameObjectItem, ref value, callerId);
            return value;
        }

        /// <summary>
        /// This method writes '1' to Topcon5 's 'BtConfigSeqNew'
        /// This variable triggers the loading of the sequence identified by hash via 'BtConfigSeqFirst'.
        /// Writing this variable clears the complete sequence, name, start mode and repetition are 
        /// updated with the values stored in this sequence.
        /// </summary>
        public void SetNewSequence(byte callerId)
        {
            // The write is a trigger; the value one is sent as a short, and the device then
            // replaces name, start mode and repetition with the stored sequence values.
            WriteValue(_newSequenceObjectItem, (short)1, callerId);
        }

        /// <summary>
        /// This method writes the 'sequenceStartMode' to Topcon5 's 'BtConfigSeqStartMode'. 
        /// This variable controls the start-trigger of the sequence block.
        /// Each block can be started manual,automatic or by the digital input.
        /// </summary>
        public void SetSequenceStartMode(SequenceStartMode sequenceStartMode, byte callerId)
        {
            // The enum is sent as its ushort value, so the enum numbers must match the device
            // encoding.
            WriteValue(_sequenceStartModeObjectItem, (ushort)sequenceStartMode, callerId);
        }

        /// <summary>
        /// This method reads 'BtConfigSeqStartMode' from Topcon5
        /// This variable controls the start-triggers of the sequence block.
        /// Each block can be started manual, automatic or by the digital input.
        /// </summary>
        public SequenceStartMode GetSequenceStartMode(byte callerId)
        {
            // Ninety-nine is the result when the read leaves the value unchanged; the cast does
            // not check it, so callers may get a value that is not a named start mode.
            ushort value = 99;
            ReadValue(_sequenceStartModeObjectItem, ref value, callerId);
            return (SequenceStartMode)value;
        }

        
        /// <summary>
        /// This method writes the 'sequenceRepetition' to Topcon5 's 'BtConfigSeqRepetition'. 
        /// This variable defines how often the sequence shall be run.
        /// </summary>
        public void SetSequenceRepetition(ushort repetition, byte callerId)
        {
            WriteValue(_sequenceRepetitionObjectItem, repetition, callerId);
        }

        /// <summary>
        /// This method reads 'BtConfigSeqRepetition' from Topcon5
        /// This variable defines how often the sequence shall be run.
        /// </summary>
        public ushort GetSequenceRepetition(byte callerId)
        {
            // Zero is the result when the read leaves the value unchanged, so it cannot be told
            // apart from a stored repetition of zero.
            ushort value = 0;
            ReadValue(_sequenceRepetitionObjectItem, ref value, callerId);
            return value;
        }

        /// <summary>
        /// This method reads the 'sequenceErrorCode' from Topcon5 's 'BtConfigSeqErrorCode'. 
        /// This variable contains the error code of the last sequence eror.
        /// </summary>
        public ushort GetSequenceErrorCode(byte callerId)
        {
            ushort value = 0;
            ReadValue(_sequenceErrorCodeObjectItem, ref value, callerId);
            return value;
        }

        /// <summary>
        /// This method reads 'BtConfigSeqOperationState' from Topcon5.
        /// This variable indicates the operation state of the sequence configuration.
        /// </summary>
        public SequenceOperationState GetSequenceOperationState(byte callerId)
        {
            // The raw ushort is cast to the enum without a range check.
            ushort value = 0;
            ReadValue(_sequenceOperationStateObjectItem, ref value, callerId);
            return (SequenceOperationState)value;
        }

        /// <summary>
        /// This method writes 'BtConfigSeqOperationState' to Topcon5.
        /// This variable indicates the operation state of the sequence configuration.
        /// </summary>
        public void SetSequenceOperationState(SequenceOperationState state, byte callerId)
        {
            WriteValue(_sequenceOperationStateObjectItem, (ushort)state, callerId);
        }

        /// <summary>
        /// The value item accessors below pass the stored object item as is, so after a failed init
        /// they pass null.
        /// </summary>
        public ValueItem GetFirstSequenceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_firstSequenceObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSequenceNameValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_sequenceNameObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetNewSequenceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_newSequenceObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSequenceStartModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_sequenceStartModeObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSequenceRepetitionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_sequenceRepetitionObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSequenceErrorCodeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_sequenceErrorCodeObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSequenceOperationStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_sequenceOperationStateObjectItem, updateFrequency, callerId);
        }

        #endregion Methods
    }
}
