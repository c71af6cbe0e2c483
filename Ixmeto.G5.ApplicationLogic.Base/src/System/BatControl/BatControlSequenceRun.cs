/******************************************************************************
   File        : BatControlSequenceRun.cs
   Summary     : Application Base Logic for BAT-Control Sequence Run.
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
    /// Wraps four device object items of the BatControlSequenceRun function group: run state, run
    /// command, repetition counter and active block id. Typed getters read them through
    /// DataMonitoring's ReadValue and the command setter writes through WriteValue. The ValueItem
    /// getters hand out items for monitoring at a requested update frequency.
    /// </summary>
    public class BatControlSequenceRun : DataMonitoring, IBatControlSequenceRun, IBatControlSequenceRunMonitoring
    {
        #region Class variables

        // Device object items
        private IDeviceObjectItem _sequenceRunStateObjectItem;
        /// <summary>
        /// All four fields are null before InitObjectItems succeeds and after any failed attempt.
        /// </summary>
        private IDeviceObjectItem _sequenceRunCommandObjectItem;
        private IDeviceObjectItem _sequenceRunRepetitionNrObjectItem;
        private IDeviceObjectItem _sequenceRunActiveBlockIdObjectItem;

        #endregion Class variables


        #region Constructor/Destructor

        /// <summary>
        /// The base receives the connection's device type together with the local device and board
        /// ids, which address every item below.
        /// </summary>
        public BatControlSequenceRun(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
                                    ITopConIo topConIo, ISystem system) : base(valueItemFactory, valueItemHelper, topConIo,
                                                                               topConIo.DeviceType, TopCon5Io.LocalDeviceId,
                                                                               TopCon5Io.LocalBoardId)
        {
            // Binds the items at construction; the result is not checked, so on failure all four
            // fields stay null.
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
                // Clears the fields before the lookup, so a repeated init never mixes items from
                // an earlier binding with new ones.
                ResetObjectItems();
                EFunctionsGroups functionGroup = EFunctionsGroups.BatControlSequenceRun;
                // Each lookup uses device type, function group and object id; a throw stops the
                // block at that point.
                _sequenceRunStateObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BtRunSeqState);
                _sequenceRunCommandObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BtRunSeqCommand);
                _sequenceRunRepetitionNrObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BtRunSeqRepeNumber);
                _sequenceRunActiveBlockIdObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BtRunSeqActiveBlockId);
            }
            catch (ArgumentException ex)
            {
                // ArgumentException and ValueItemException both end in a false return; other
                // exception types propagate to the caller.
                exception = ex;
            }
            catch (ValueItemException ex)
            {
                exception = ex;
            }
            if (exception != null)
            {
                // Undoes assignments made before the throw; for example, if the third lookup
                // fails, the first two items would otherwise stay bound.
                ResetObjectItems();
                return false;
            }

            return true;
        }

        public override void ResetObjectItems()
        {
            // Only these four fields are cleared; this class does not call a base reset.
            _sequenceRunStateObjectItem = null;
            _sequenceRunCommandObjectItem = null;
            _sequenceRunRepetitionNrObjectItem = null;
            _sequenceRunActiveBlockIdObjectItem = null;
        }

        /// <summary>
        /// This method reads 'BtRunSeqState' from Topcon5.
        /// This variable indicates the current state of the current sequence.
        /// </summary>
        public SequenceState GetSequenceRunState(byte callerId)
        {
            // 99 is kept if the read does not overwrite the value, and it is cast to SequenceState
            // whether or not the enum defines it.
            ushort value = 99;
            ReadValue(_sequenceRunStateObjectItem, ref value, callerId);
            return (SequenceState)value;
        }

        /// <summary>
        /// This method writes the 'sequenceCommand' to Topcon5 's 'BtRunSeqCommand'. 
        /// This variable controls the sequence.
        /// </summary>
        public void SetSequenceRunCommand(SequenceCommand command, byte callerId)
        {
            // The command enum is sent as its ushort value.
            WriteValue(_sequenceRunCommandObjectItem, (ushort)command, callerId);
        }

        /// <summary>
        /// This method reads 'BtRunSeqRepeNumber' from Topcon5.
        /// This variable contains the number of repetition counter.
        /// </summary>
        public ushort GetSequenceRunRepetitionNr(byte callerId)
        {
            // Zero is returned if the read does not overwrite the value, so a zero count cannot be
            // told apart from an unchanged value by this method alone.
            ushort value = 0;
            ReadValue(_sequenceRunRepetitionNrObjectItem, ref value, callerId);
            return value;
        }

        /// <summary>
        /// This method reads 'BtRunSeqActiveBlockId' from Topcon5.
        /// This variable contains the currently active block number.
        /// </summary>
        public short GetSequenceRunActiveBlockId(byte callerId)
        {
            // Read as a signed short, unlike the ushort state and counter items.
            short value = 0;
            ReadValue(_sequenceRunActiveBlockIdObjectItem, ref value, callerId);
            return value;
        }       

        /// <summary>
        /// Returns the base's ValueItem for the run state item at the requested update frequency;
        /// the three methods below do the same for their items.
        /// </summary>
        public ValueItem GetSequenceRunStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_sequenceRunStateObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSequenceRunCommandValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_sequenceRunCommandObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// The method name drops "Nr" but returns the repetition number item.
        /// </summary>
        public ValueItem GetSequenceRunRepetitionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_sequenceRunRepetitionNrObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSequenceRunActiveBlockIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_sequenceRunActiveBlockIdObjectItem, updateFrequency, callerId);
        }

        #endregion Methods
    }
}
