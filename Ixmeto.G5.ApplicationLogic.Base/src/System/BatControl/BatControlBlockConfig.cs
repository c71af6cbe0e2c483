using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Interfaces;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl
{
    /// <summary>
    /// Manages the device's list of function blocks via cursor-style items: First/Next walk
    /// existing entries, New appends one, and the per-block items act on whichever block or
    /// argument is currently selected on the device. It also exposes each item as a ValueItem for
    /// monitoring.
    /// </summary>
    public class BatControlBlockConfig : DataMonitoring, IBatControlBlockConfig, IBatControlBlockConfigMonitoring
    {
        #region private member attributes

        /// <summary>
        /// All references are null until InitObjectItems succeeds and are cleared together on any
        /// lookup failure.
        /// </summary>
        private IDeviceObjectItem _firstBlockObjectItem;
        private IDeviceObjectItem _nextBlockObjectItem;
        private IDeviceObjectItem _newBlockObjectItem;
        private IDeviceObjectItem _blockEnableObjectItem;
        private IDeviceObjectItem _blockFunctionObjectItem;
        private IDeviceObjectItem _blockFirstArgumentIdObjectItem;
        private IDeviceObjectItem _blockNextArgumentIdObjectItem;
        private IDeviceObjectItem _blockNewArgumentIdObjectItem;
        private IDeviceObjectItem _blockArgumentValueObjectItem;
        private IDeviceObjectItem _blockPhaseEndDelayObjectItem;

        #endregion private member attributes

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the BatControlBlockConfig class.
        /// </summary>
        /// <param name="topConIo">TopCon5 IO interface.</param>
        public BatControlBlockConfig(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
            : base(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
            // The returned success flag is ignored, so construction succeeds even if none of the
            // items could be resolved.
            InitObjectItems();
        }

        #endregion Constructors

        #region Initialization and Reset

        /// <summary>
        /// Fill the internal object item references with the needed object item data
        /// </summary>
        /// <returns>True if the initialization was successful</returns>
        public override bool InitObjectItems()
        {
            var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
            Exception initException = null;

            try
            {
                // Clearing first keeps a repeated call from mixing references from two runs.
                ResetObjectItems();

                // Block items live in BatteryControlConfigCollection, a different function group
                // from the battery settings class.
                EFunctionsGroups functionGroup = EFunctionsGroups.BatteryControlConfigCollection;

                // First and Next are separate items: reading First starts an iteration, and each
                // Next read moves on from the previous position, so the order of reads matters.
                _firstBlockObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigBlocksFirst);

                _nextBlockObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigBlocksNext);

                // New is a write-only trigger; the value written to it is not meaningful.
                _newBlockObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigBlocksNew);

                _blockEnableObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigBlockEnable);

                _blockFunctionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigBlockFunction);

                _blockFirstArgumentIdObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigBlockFirstArgumentId);

                _blockNextArgumentIdObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigBlockNextArgumentId);

                _blockNewArgumentIdObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigBlockNewArgumentId);

                _blockArgumentValueObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigBlockArgumentValue);

                _blockPhaseEndDelayObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigBlockPhaseEndDelay);
            }
            catch (ArgumentException exception)
            {
                // Only these two exception types are turned into a false result; others propagate.
                initException = exception;
            }
            catch (ValueItemException exception)
            {
                initException = exception;
            }

            // A single failed lookup discards all references so callers never see a
            // half-initialized set.
            if (initException != null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reset the internal object item references
        /// </summary>
        public override void ResetObjectItems()
        {
            _firstBlockObjectItem = null;
            _nextBlockObjectItem = null;
            _newBlockObjectItem = null;
            _blockEnableObjectItem = null;
            _blockFunctionObjectItem = null;
            _blockFirstArgumentIdObjectItem = null;
            _blockNextArgumentIdObjectItem = null;
            _blockNewArgumentIdObjectItem = null;
            _blockArgumentValueObjectItem = null;
            _blockPhaseEndDelayObjectItem = null;
        }

        #endregion Initialization and Reset

        #region IBatControlBlockConfig Members

        /// <summary>
        /// Get the first index of a block available in the battery simulator. This has to be used once at start of readout of block config list.
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <returns>First index of the block available in battery simulator</returns>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public short GetFirstBlock(byte callerId)
        {
            // -1 is returned if the read leaves the value unchanged, which callers can tell apart
            // from a valid non-negative index.
            short firstBlock = -1;

            this.ReadValue<short>(_firstBlockObjectItem, ref firstBlock, callerId);

            return firstBlock;
        }

        /// <summary>
        /// Get next index of a block available in the battery simulator
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <returns>Next block index list entry in battery simulator</returns>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public short GetNextBlock(byte callerId)
        {
            // Like GetFirstBlock, -1 comes back when the read does not update the value; the walk
            // depends on GetFirstBlock having been read first.
            short nextBlock = -1;

            this.ReadValue<short>(_nextBlockObjectItem, ref nextBlock, callerId);

            return nextBlock;
        }

        /// <summary>
        /// Creates a new block index list entry for the battery simulator block config entries
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void CreateNewBlockEntry(byte callerId)
        {
            // value parameter can't be empty, but doesn't make sense in this case
            this.WriteValue<short>(_newBlockObjectItem, (short)1, callerId);
        }

        /// <summary>
        /// Enables the currently selected block in battery simulator
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void EnableBlock(byte callerId)
        {
            // Enable and Disable write 1 and 0 to the same item that IsBlockEnabled reads.
            this.WriteValue<ushort>(_blockEnableObjectItem, (ushort)1, callerId);
        }

        /// <summary>
        /// Disables the currently selected block in battery simulator
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void DisableBlock(byte callerId)
        {
            this.WriteValue<ushort>(_blockEnableObjectItem, (ushort)0, callerId);
        }

        /// <summary>
        /// Gets the current enable state of  battery simulator
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public bool IsBlockEnabled(byte callerId)
        {
            ushort blockState = (ushort)0;
            this.ReadValue<ushort>(_blockEnableObjectItem, ref blockState, callerId);

            bool retVal = false;

            // Only exactly 1 counts as enabled; 0 or any other raw value reports false.
            if (blockState == (ushort)1)
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Sets the block function that should be used by the  battery simulator to attempt the phase definition (state-based arbitrary function)
        /// </summary>
        /// <param name="function">Function to be set</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetBlockFunction(BlockFunction function, byte callerId)
        {
            // The enum is narrowed to ushort, so BlockFunction values must fit in 16 bits.
            ushort blockFunction = (ushort)function;
            this.WriteValue<ushort>(_blockFunctionObjectItem, blockFunction, callerId);
        }

        /// <summary>
        /// Gets the current block function used by the  battery simulator to attempt the phase definition (state-based arbitrary function)
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public BlockFunction GetBlockFunction(byte callerId)
        {
            ushort blockFunction = 0;
            this.ReadValue<ushort>(_blockFunctionObjectItem, ref blockFunction, callerId);

            // Cast without validation; an unknown device value becomes an undeclared BlockFunction
            // value.
            return (BlockFunction)blockFunction;
        }

        /// <summary>
        /// Gets the first argument id of arguments list associated with the currently selected block and the selected block function used by the  battery simulator to attempt the phase definition (state-based arbitrary function)
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public BlockFunctionArgumentIDRead GetBlockFirstArgumentId(byte callerId)
        {
            // The -1 default passes through the cast, so a read that does not fill the value gives
            // BlockFunctionArgumentIDRead with raw value -1.
            short firstArgumentId = -1;
            this.ReadValue<short>(_blockFirstArgumentIdObjectItem, ref firstArgumentId, callerId);

            return (BlockFunctionArgumentIDRead)firstArgumentId;
        }

        /// <summary>
        /// Gets the next argument id of arguments list associated
        /// with the currently selected block and the selected block 
        /// function used by the  battery simulator to attempt the 
        /// phase definition (state-based arbitrary function)
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public BlockFunctionArgumentIDRead GetBlockNextArgumentId(byte callerId)
        {
            // Must follow GetBlockFirstArgumentId for the same block, since each read advances
            // from the previous position on the device; -1 is the unfilled default.
            short nextArgumentId = -1;
            this.ReadValue<short>(_blockNextArgumentIdObjectItem, ref nextArgumentId, callerId);

            return (BlockFunctionArgumentIDRead)nextArgumentId;
        }

        /// <summary>
        /// Sets new argument id for  battery simulator
        /// </summary>
        /// <param name="argumentId">Argument id to be set</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetBlockNewArgumentId(BlockFunctionArgumentID argumentId, byte callerId)
        {
            // Writes use BlockFunctionArgumentID while reads return BlockFunctionArgumentIDRead;
            // the value is narrowed to short, so it must fit in 16 bits.
            this.WriteValue<short>(_blockNewArgumentIdObjectItem, (short)argumentId, callerId);
        }

        /// <summary>
        /// Sets new argument value for argument associated with currently selected block and the selected block function used by the  battery simulator to attempt the phase definition (state-based arbitrary function)
        /// </summary>
        /// <param name="argumentValue">Argument value to be set</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetBlockArgumentValue(float argumentValue, byte callerId)
        {
            // The value applies to the argument currently selected on the device, so the argument
            // id must be set or walked to first.
            this.WriteValue<float>(_blockArgumentValueObjectItem, argumentValue, callerId);
        }

        /// <summary>
        /// Gets the argument value of argument associated with currently selected block and the selected block function used by the  battery simulator to attempt the phase definition (state-based arbitrary function)
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public float GetBlockArgumentValue(byte callerId)
        {
            float argumentValue = 0;
            this.ReadValue<float>(_blockArgumentValueObjectItem, ref argumentValue, callerId);

            return argumentValue;
        }

        /// <summary>
        /// Sets the required delay of the instrument to detect the end of the process. Only value between 1ms and 60 000ms (depending on used instruments) are accepted for block phase end delay. An internal default of 100ms is used of not specified or smaller than 1ms.
        /// </summary>
        /// <param name="endDelayMilliSec">endDelay in millisec</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetBlockPhaseEndDelay(ushort endDelayMilliSec, byte callerId)
        {
            // As a ushort this accepts at most 65535 ms, so it can hold the 60 000 ms upper bound
            // in the summary; values below 1 ms are passed on unchanged and any default is applied
            // by the device.
            this.WriteValue<ushort>(_blockPhaseEndDelayObjectItem, endDelayMilliSec, callerId);
        }

        /// <summary>
        /// Gets the decay delay time for which the measurement has to stay within the range to define an O.K. phase. Only value between 1000uSec (1ms) and 60 000 000uSec (60s) are accepted for phase end delay. An internal default of 1000msec (1s) is used of not specified or smaller than 1msec.
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public ushort GetBlockPhaseEndDelay(byte callerId)
        {
            // A read that does not update the value returns 0, which lies below the accepted
            // range.
            ushort blockPhaseEndDelay = 0;
            this.ReadValue<ushort>(_blockPhaseEndDelayObjectItem, ref blockPhaseEndDelay, callerId);

            return blockPhaseEndDelay;
        }

        #endregion IBatControlBlockConfig Members

        #region IBatControlBlockConfigMonitoring members

        /// <summary>
        /// The monitoring accessors hand out ValueItems for the same object items used by the
        /// direct reads and writes above, so they also become unusable when initialization fails.
        /// </summary>
        public ValueItem GetFirstBlockValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_firstBlockObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetNextBlockValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_nextBlockObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetCreateNewBlockEntryValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_newBlockObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetBlockEnableValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_blockEnableObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetBlockFunctionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_blockFunctionObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetBlockFirstArgumentIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_blockFirstArgumentIdObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetBlockNextArgumentIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_blockNextArgumentIdObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetBlockNewArgumentIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_blockNewArgumentIdObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetBlockArgumentValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_blockArgumentValueObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetBlockPhaseEndDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_blockPhaseEndDelayObjectItem, updateFrequency, callerId);
        }

        #endregion IBatControlBlockConfigMonitoring members
    }
}
