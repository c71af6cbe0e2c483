using System;

using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceAccess.Communication;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    /// <summary>
    /// Represents the state of a converter board.
    /// </summary>
    public sealed class ConverterBoardState : State, IConverterBoardState
    {
        #region Object Item Members

        private IDeviceObjectItem _outputEnabledObjectItem;
        private IDeviceObjectItem _hasPfcObjectItem;
        private IDeviceObjectItem _hasSecondModuleObjectItem;
        private IDeviceObjectItem _initializedObjectItem;

        #endregion Object Item Members

        #region Construction and Destruction

        /// <summary>
        /// Resolves the state items at construction. A failure leaves all four items null, and it
        /// is not reported to the caller here.
        /// </summary>
        public ConverterBoardState(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : base(valueItemFactory, valueItemHelper, topConIo, board)
        {
            InitObjectItems();
        }

        #endregion Construction and Destruction

        #region Methods

        /// <summary>
        /// Determines whether the output is enabled.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the output is enabled; otherwise, <see langword="false"/>.</returns>
        public bool IsOutputEnabled(byte callerId)
        {
            // The value starts at 0, so a read that leaves it unchanged reports the output as
            // disabled.
            ushort output = 0;

            ReadValue(_outputEnabledObjectItem, ref output, callerId);

            // Only exactly 1 means enabled. The other flag readers below follow the same rule.
            return output == 1;
        }

        /// <summary>
        /// Determines whether the board has PFC.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the board has PFC; otherwise, <see langword="false"/>.</returns>
        public bool HasPfc(byte callerId)
        {
            ushort hasPfc = 0;

            ReadValue(_hasPfcObjectItem, ref hasPfc, callerId);

            return hasPfc == 1;
        }

        /// <summary>
        /// Determines whether the board has another module beside the primary one.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the board has another module beside the primary one; otherwise, <see langword="false"/>.</returns>
        public bool HasSecondModule(byte callerId)
        {
            ushort hasSecondModule = 0;

            ReadValue(_hasSecondModuleObjectItem, ref hasSecondModule, callerId);

            return hasSecondModule == 1;
        }

        /// <summary>
        /// Determines whether the board is initialized.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the board is initialized; otherwise, <see langword="false"/>.</returns>
        public bool IsInitialized(byte callerId)
        {
            ushort initialized = 0;

            ReadValue(_initializedObjectItem, ref initialized, callerId);

            return initialized == 1;
        }

        /// <summary>
        /// Gets the value item for IsOutputEnabled operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        public ValueItem GetIsOutputEnabledValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_outputEnabledObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the value item for HasPfc operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        public ValueItem GetHasPfcValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_hasPfcObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the value item for HasSecondModule operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        public ValueItem GetHasSecondModuleValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_hasSecondModuleObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the value item for IsInitialized operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        public ValueItem GetIsInitializedValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_initializedObjectItem, updateFrequency, callerId);
        }

        public override bool InitObjectItems()
        {
            DeviceObjectItemRepository dir = DeviceObjectItemRepository.Instance;
            EFunctionsGroups functionGroup = EFunctionsGroups.ConverterBoardState;

            // If the base group fails, this returns before any specific item is resolved.
            if (!InitObjectItems(functionGroup))
            {
                return false;
            }

            // Both exception types are collected into one path, so that any failed lookup resets
            // every item.
            Exception exception = null;

            try
            {
                _outputEnabledObjectItem = dir.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BoardIsOut);
                _hasPfcObjectItem = dir.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BoardHasPfc);
                _hasSecondModuleObjectItem = dir.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BoardHasSecondModule);
                _initializedObjectItem = dir.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BoardIsInitialized);
            }
            catch (ArgumentException ex)
            {
                exception = ex;
            }
            catch (ValueItemException ex)
            {
                exception = ex;
            }

            if (exception != null)
            {
                // This clears all items, including those already assigned in the try, so the
                // object is never left partly bound.
                ResetObjectItems();

                return false;
            }

            return true;
        }

        public override void ResetObjectItems()
        {
            // The base items are cleared first, then the four state items.
            base.ResetObjectItems();

            _outputEnabledObjectItem = null;
            _hasPfcObjectItem = null;
            _hasSecondModuleObjectItem = null;
            _initializedObjectItem = null;
        }

        protected override ulong GetTimeStamp(byte callerId)
        {
            #region Initializations

            ulong timeStamp = 0;

            #endregion Initializations

            // Here the read is inside the try, so the handled exceptions from ReadData itself are
            // caught too.
            try
            {
                byte[] data = ReadData(TimeStampObjectItem, 8, callerId);

                // Only a buffer of exactly 8 bytes is decoded. Anything else leaves the time stamp
                // at 0.
                if (data != null && data.Length == 8)
                {
                    timeStamp = BitConverter.ToUInt64(data, 0);
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // ArgumentOutOfRangeException must come before ArgumentException, because it is
                // the more specific type.
                Logger.LogError(ex);
            }
            catch (ArgumentException ex)
            {
                Logger.LogError(ex);
            }
            catch (ValueItemException ex) when (ex.Result == CommResultT.ETalkGeneralError)
            {
            }
            // A device error during the read is ignored and gives 0. ValueItemExceptions with any
            // other code reach the caller.
            return timeStamp;
        }

        #endregion Methods
    }
}
