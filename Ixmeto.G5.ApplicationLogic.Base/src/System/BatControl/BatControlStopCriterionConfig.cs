/******************************************************************************
   File        : BatControlStopCriterionConfig.cs
   Summary     : Application Base Logic for BAT-Control Stop Criterion Config.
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
    /// Wraps the stop criterion items: walking the stored criteria with first and next, adding
    /// criteria to new or and and groups, and the compare criterion, operator, value and group
    /// number.
    /// </summary>
    public class BatControlStopCriterionConfig : DataMonitoring, IBatControlStopCriterionConfig, IBatControlStopCriterionConfigMonitoring
    {
        #region Class variables

        // Device object items
        private IDeviceObjectItem _firstStopCriterionObjectItem;
        private IDeviceObjectItem _nextStopCriterionObjectItem;
        private IDeviceObjectItem _newOrStopCriterionObjectItem;
        private IDeviceObjectItem _newAndStopCriterionObjectItem;
        private IDeviceObjectItem _stopCriterionCompareCriterionObjectItem;
        private IDeviceObjectItem _stopCriterionCompareOperatorObjectItem;
        private IDeviceObjectItem _stopCriterionCompareValueObjectItem;
        private IDeviceObjectItem _stopCriterionLogicGroupNumberObjectItem;
        #endregion Class variables
    
        #region Constructor/Destructor

        public BatControlStopCriterionConfig(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
                                    ITopConIo topConIo, ISystem system) : base(valueItemFactory, valueItemHelper, topConIo,
                                                                               topConIo.DeviceType, TopCon5Io.LocalDeviceId,
                                                                               TopCon5Io.LocalBoardId)
        {
            // Init result is ignored here; on failure every item stays null.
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
                ResetObjectItems();
                // This group name is spelled as the mapping enum defines it and must stay so to
                // resolve.
                EFunctionsGroups functionGroup = EFunctionsGroups.BatControlStopCreiterionConfig;
                _firstStopCriterionObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BtConfigStopCritFirst);
                _nextStopCriterionObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BtConfigStopCritNext);
                _newOrStopCriterionObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BtConfigStopCritNewOr);
                _newAndStopCriterionObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BtConfigStopCritNewAnd);
                _stopCriterionCompareCriterionObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BtConfigStopCritCompCrit);
                _stopCriterionCompareOperatorObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BtConfigStopCritCompOp);
                _stopCriterionCompareValueObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BtConfigStopCritCompValue);
                _stopCriterionLogicGroupNumberObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BtConfigStopCritLogGroupNr);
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
                // Clears all eight items so no partial set survives a failed lookup.
                ResetObjectItems();
                return false;
            }

            return true;
        }

        public override void ResetObjectItems()
        {
            _firstStopCriterionObjectItem = null;
            _nextStopCriterionObjectItem = null;
            _newOrStopCriterionObjectItem = null;
            _newAndStopCriterionObjectItem = null;
            _stopCriterionCompareCriterionObjectItem = null;
            _stopCriterionCompareOperatorObjectItem = null;
            _stopCriterionCompareValueObjectItem = null;
            _stopCriterionLogicGroupNumberObjectItem = null;
        }

        /// <summary>
        /// This method reads 'BtConfigStopCritFirst' from Topcon5.
        /// This variable contains the hash-value of the first stop criterion of the first logic group. 
        /// The variable is valid during the stop criterion sequence.
        /// </summary>
        public CompareCriterionRead GetFirstStopCriterion(byte callerId)
        {
            // The short is read as signed, so minus one stays when the read leaves it unchanged;
            // the enum cast does not check the range.
            short value = -1;
            ReadValue(_firstStopCriterionObjectItem, ref value, callerId);
            return (CompareCriterionRead)value;
        }

        /// <summary>
        /// This method reads 'BtConfigStopCritNext' from Topcon5.
        /// This variable contains the hash-value of the next stop criterion of the same logic group. 
        /// The variable is valid during the stop criterion sequence.
        /// </summary>
        public CompareCriterionRead GetNextStopCriterion(byte callerId)
        {
            short value = -1;
            ReadValue(_nextStopCriterionObjectItem, ref value, callerId);
            return (CompareCriterionRead)value;
        }

        /// <summary>
        /// This method writes '1' to Topcon5 's 'BtConfigStopCritNewOr'
        /// This variable stores the stop criterion to a new 'or' logic group.
        /// </summary>
        public void SetNewOrStopCriterion(byte callerId)
        {
            // Writing one is a trigger; each call starts a new or group, so calling it twice makes
            // two groups.
            WriteValue(_newOrStopCriterionObjectItem, (short)1, callerId);
        }

        /// <summary>
        /// This method writes '1' to Topcon5 's 'BtConfigStopCritNewAnd'
        /// This variable stores the stop criterion to a new 'and' logic group.
        /// </summary>
        public void SetNewAndStopCriterion(byte callerId)
        {
            // Same trigger as the or variant, but for an and group; the value one is sent as a
            // short.
            WriteValue(_newAndStopCriterionObjectItem, (short)1, callerId);
        }

        /// <summary>
        /// This method reads 'BtConfigStopCritCompCrit' from Topcon5.
        /// This variable contains the compare criterion to be evaluated against the compare value.
        /// </summary>
        public CompareCriterion GetStopCriterionCompareCriterion(byte callerId)
        {
            ushort value = 0;
            ReadValue(_stopCriterionCompareCriterionObjectItem, ref value, callerId);
            // The ushort is cast to the enum without a range check.
            return (CompareCriterion)value;
        }

        /// <summary>
        /// This method writes the 'stopCriterionCompareCriterion' to Topcon5 's 'BtConfigStopCritCompCrit'. 
        /// This variable contains the compare criterion to be evaluated against the compare value.
        /// </summary>
        public void SetStopCriterionCompareCriterion(CompareCriterion compareCriterion, byte callerId)
        {
            WriteValue(_stopCriterionCompareCriterionObjectItem, (ushort)compareCriterion, callerId);
        }

        /// <summary>
        /// This method reads 'BtConfigStopCritCompOp' from Topcon5.
        /// This variable contains the compare operator between the compare criterion and the compare value.
        /// </summary>
        public CompareOperator GetStopCriterionCompareOperator(byte callerId)
        {
            ushort value = 0;
            ReadValue(_stopCriterionCompareOperatorObjectItem, ref value, callerId);
            return (CompareOperator)value;
        }

        /// <summary>
        /// This method writes the 'stopCriterionCompareOperator' to Topcon5 's 'BtConfigStopCritCompOp'. 
        /// This variable contains the compare operator between the compare criterion and the compare value.
        /// </summary>
        public void SetStopCriterionCompareOperator(CompareOperator compareOperator, byte callerId)
        {
            WriteValue(_stopCriterionCompareOperatorObjectItem, (ushort)compareOperator, callerId);
        }

        /// <summary>
        /// This method reads 'BtConfigStopCritCompValue' from Topcon5.
        /// This variable contains the compare value to evaluate the compare criterion against.
        /// </summary>
        public float GetStopCriterionCompareValue(byte callerId)
        {
            // The compare value is a float, so it carries the unit of whichever criterion is
            // chosen.
            float value = 0;
            ReadValue(_stopCriterionCompareValueObjectItem, ref value, callerId);
            return value;
        }

        /// <summary>
        /// This method writes the 'stopCriterionCompareValue' to Topcon5 's 'BtConfigStopCritCompValue'. 
        /// This variable contains the compare value to evaluate the compare criterion against.
        /// </summary>
        public void SetStopCriterionCompareValue(float compareValue, byte callerId)
        {
            WriteValue(_stopCriterionCompareValueObjectItem, compareValue, callerId);
        }

        /// <summary>
        /// This method reads 'BtConfigStopCritLogGroupNr' from Topcon5.
        /// This variable contains the current group number. 
        /// Only valid during the stopcriterion sequence set by BtRunSeqState = 0.
        /// </summary>
        public ushort GetStopCriterionLogicGroupNumber(byte callerId)
        {
            // Zero is the result when the read leaves the value unchanged, and it cannot be told
            // apart from group zero.
            ushort value = 0;
            ReadValue(_stopCriterionLogicGroupNumberObjectItem, ref value, callerId);
            return value;
        }       

        public ValueItem GetFirstStopCriterionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_firstStopCriterionObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetNextStopCriterionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_nextStopCriterionObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetNewOrStopCriterionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_newOrStopCriterionObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetNewAndStopCriterionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_newAndStopCriterionObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetStopCriterionCompareCriterionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_stopCriterionCompareCriterionObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetStopCriterionCompareOperatorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_stopCriterionCompareOperatorObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetStopCriterionCompareValue_ValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_stopCriterionCompareValueObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetStopCriterionLogicGroupNumberValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_stopCriterionLogicGroupNumberObjectItem, updateFrequency, callerId);
        }        
        #endregion Methods
    }
}
