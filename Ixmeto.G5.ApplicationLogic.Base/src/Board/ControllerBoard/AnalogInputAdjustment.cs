using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using System.Collections.Generic;


namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    /// <summary>
    /// Represents the adjustments done on analog inputs of the ControllerBoard.
    /// </summary>
    public sealed class AnalogInputAdjustment
		: ControllerBoardAdjustmentBase, IAnalogInputAdjustmentMonitoring
	{
        #region ctor

        /// <summary>
        /// Creates an instance of <see cref="AnalogInputAdjustment"/>
        /// </summary>
        /// <param name="valueItemFactory"></param>
        /// <param name="valueItemHelper"></param>
        /// <param name="topConIo"></param>
        /// <param name="board">The owner of the <see cref="AnalogInputAdjustment"/></param>
        public AnalogInputAdjustment(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : base(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
            // The result is ignored. Each input group is added even when it is empty, so a failed
            // group shows up later as EAcsObjectNotExist from the getters.
            InitObjectItems();
        }

        #endregion
        #region IAnalogInputAdjustmentMonitoring

        /// <summary>
        /// Returns the <see cref="ValueItem"/> to monitor the analog input offset adjustment.
        /// </summary>
        /// <param name="analogInput">The <see cref="AnalogInput"/>.</param>
        /// <param name="updateFrequency">Determines the rate the value shall be updated from the device.</param>
        /// <param name="callerId">The ID to acknowledge owner-ship.</param>
        /// <returns>The corresponding <see cref="ValueItem"/></returns>
        /// <exception cref="ValueItemException">If the given ID is unknown.</exception>
        public ValueItem GetOffsetValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // An input outside AnalogInput1 to AnalogInput4 throws ArgumentException here, before
            // the lookup and its ValueItemException path are reached.
            EFunctionsGroups ief = AnalogInput2ObjectGroup(analogInput);
            
            // If the group's initialization failed, the group key is present but its dictionary is
            // empty, so the second condition is the one that rejects the request.
            if (!AdjustmentObjectItems.ContainsKey(ief) || !AdjustmentObjectItems[ief].ContainsKey(EFunctionObject.AdjustmentOffset))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }
            
            return GetValueItem(AdjustmentObjectItems[ief][EFunctionObject.AdjustmentOffset], updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the <see cref="ValueItem"/> to monitor the analog input gain adjustment.
        /// </summary>
        /// <param name="analogInput">The <see cref="AnalogInput"/>.</param>
        /// <param name="updateFrequency">Determines the rate the value shall be updated from the device.</param>
        /// <param name="callerId">The ID to acknowledge owner-ship.</param>
        /// <returns>The corresponding <see cref="ValueItem"/></returns>
        /// <exception cref="ValueItemException">If the given ID is unknown.</exception>
        public ValueItem GetGainValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            EFunctionsGroups ief = AnalogInput2ObjectGroup(analogInput);
            
            if (!AdjustmentObjectItems.ContainsKey(ief) || !AdjustmentObjectItems[ief].ContainsKey(EFunctionObject.AdjustmentGain))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }
            
            return GetValueItem(AdjustmentObjectItems[ief][EFunctionObject.AdjustmentGain], updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the <see cref="ValueItem"/> to monitor the analog input raw value adjustment.
        /// </summary>
        /// <param name="analogInput">The <see cref="AnalogInput"/>.</param>
        /// <param name="updateFrequency">Determines the rate the value shall be updated from the device.</param>
        /// <param name="callerId">The ID to acknowledge owner-ship.</param>
        /// <returns>The corresponding <see cref="ValueItem"/></returns>
        /// <exception cref="ValueItemException">If the given ID is unknown.</exception>
        public ValueItem GetRawValueValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            EFunctionsGroups ief = AnalogInput2ObjectGroup(analogInput);
            
            if (!AdjustmentObjectItems.ContainsKey(ief) || !AdjustmentObjectItems[ief].ContainsKey(EFunctionObject.RawValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }
            
            return GetValueItem(AdjustmentObjectItems[ief][EFunctionObject.RawValue], updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the <see cref="ValueItem"/> to monitor the analog input adjustment output value.
        /// </summary>
        /// <param name="analogInput">The <see cref="AnalogInput"/>.</param>
        /// <param name="updateFrequency">Determines the rate the value shall be updated from the device.</param>
        /// <param name="callerId">The ID to acknowledge owner-ship.</param>
        /// <returns>The corresponding <see cref="ValueItem"/></returns>
        /// <exception cref="ValueItemException">If the given ID is unknown.</exception>
        public ValueItem GetOutputValueValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            EFunctionsGroups ief = AnalogInput2ObjectGroup(analogInput);
            
            if (!AdjustmentObjectItems.ContainsKey(ief) || !AdjustmentObjectItems[ief].ContainsKey(EFunctionObject.OutputValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }
            
            return GetValueItem(AdjustmentObjectItems[ief][EFunctionObject.OutputValue], updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the <see cref="ValueItem"/> to monitor the analog input adjustment filtered output value.
        /// </summary>
        /// <param name="analogInput">The <see cref="AnalogInput"/>.</param>
        /// <param name="updateFrequency">Determines the rate the value shall be updated from the device.</param>
        /// <param name="callerId">The ID to acknowledge owner-ship.</param>
        /// <returns>The corresponding <see cref="ValueItem"/></returns>
        /// <exception cref="ValueItemException">If the given ID is unknown.</exception>
        public ValueItem GetFilteredOutputValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            EFunctionsGroups ief = AnalogInput2ObjectGroup(analogInput);
            
            if (!AdjustmentObjectItems.ContainsKey(ief) || !AdjustmentObjectItems[ief].ContainsKey(EFunctionObject.FilteredOutputValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }
            
            return GetValueItem(AdjustmentObjectItems[ief][EFunctionObject.FilteredOutputValue], updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the <see cref="ValueItem"/> to monitor the analog input adjustment filter bandwidth.
        /// </summary>
        /// <param name="analogInput">The <see cref="AnalogInput"/>.</param>
        /// <param name="updateFrequency">Determines the rate the value shall be updated from the device.</param>
        /// <param name="callerId">The ID to acknowledge owner-ship.</param>
        /// <returns>The corresponding <see cref="ValueItem"/></returns>
        /// <exception cref="ValueItemException">If the given ID is unknown.</exception>
        public ValueItem GetFilterBandWidthValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            EFunctionsGroups ief = AnalogInput2ObjectGroup(analogInput);
            
            if (!AdjustmentObjectItems.ContainsKey(ief) || !AdjustmentObjectItems[ief].ContainsKey(EFunctionObject.FilterBandWidth))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }
            
            return GetValueItem(AdjustmentObjectItems[ief][EFunctionObject.FilterBandWidth], updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the <see cref="ValueItem"/> to monitor the analog input offset adjustment.
        /// </summary>
        /// <param name="analogInput">The <see cref="AnalogInput"/>.</param>
        /// <param name="range">The <see cref="AnalogInputRange"/>.</param>
        /// <param name="updateFrequency">Determines the rate the value shall be updated from the device.</param>
        /// <param name="callerId">The ID to acknowledge owner-ship.</param>
        /// <returns>The corresponding <see cref="ValueItem"/></returns>
        /// <exception cref="ValueItemException">If the given ID is unknown.</exception>
        public ValueItem GetOffsetValueItem(AnalogInput analogInput, AnalogInputRange range, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            EFunctionsGroups ief = AnalogInput2ObjectGroup(analogInput);
            // The range is mapped to a range-specific offset object. An unmapped range throws
            // ArgumentException from the converter rather than ValueItemException.
            EFunctionObject ifun = AnalogInputRange2AdjustmentOffsetObject(range);

            if (!AdjustmentObjectItems.ContainsKey(ief) || !AdjustmentObjectItems[ief].ContainsKey(ifun))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }
            
            return GetValueItem(AdjustmentObjectItems[ief][ifun], updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the <see cref="ValueItem"/> to monitor the analog input gain adjustment.
        /// </summary>
        /// <param name="analogInput">The <see cref="AnalogInput"/>.</param>
        /// <param name="range">The <see cref="AnalogInputRange"/>.</param>
        /// <param name="updateFrequency">Determines the rate the value shall be updated from the device.</param>
        /// <param name="callerId">The ID to acknowledge owner-ship.</param>
        /// <returns>The corresponding <see cref="ValueItem"/></returns>
        /// <exception cref="ValueItemException">If the given ID is unknown.</exception>
        public ValueItem GetGainValueItem(AnalogInput analogInput, AnalogInputRange range, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            EFunctionsGroups group = AnalogInput2ObjectGroup(analogInput);
            // This is the same pattern with the gain object. Range0 maps to AdjustmentGainIrange0
            // and so on up to Range4.
            EFunctionObject functionObject = AnalogInputRange2AdjustmentGainObject(range);
            
            if (!AdjustmentObjectItems.ContainsKey(group) || !AdjustmentObjectItems[group].ContainsKey(functionObject))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }
            
            return GetValueItem(AdjustmentObjectItems[group][functionObject], updateFrequency, callerId);
        }

        #endregion

        #region DataMonitoring

        /// <summary>
        /// Reads all configured <see cref="IDeviceObjectItem"/>.
        /// </summary>
        /// <returns>All <see cref="IDeviceObjectItem"/> are found, and therefore the class is configured and ready to work. Otherwise, false is returned and the class is still not working.</returns>
        public override bool InitObjectItems()
        {
            // The reset comes first, so the four Add calls below do not hit duplicate keys on a
            // second run. A duplicate key would throw ArgumentException out of this method,
            // because nothing here catches it.
            ResetObjectItems();

            // The groups are registered for inputs 1 to 4 to match AnalogInput2ObjectGroup. An
            // input added there also needs its group added here.
            EFunctionsGroups group = EFunctionsGroups.FunctInputsAi1;
            Dictionary<EFunctionObject, IDeviceObjectItem> objectItems = InitObjectItemGroup(group);
            AdjustmentObjectItems.Add(group, objectItems);

            group = EFunctionsGroups.FunctInputsAi2;
            objectItems = InitObjectItemGroup(group);
            AdjustmentObjectItems.Add(group, objectItems);

            group = EFunctionsGroups.FunctInputsAi3;
            objectItems = InitObjectItemGroup(group);
            AdjustmentObjectItems.Add(group, objectItems);

            group = EFunctionsGroups.FunctInputsAi4;
            objectItems = InitObjectItemGroup(group);
            AdjustmentObjectItems.Add(group, objectItems);

            // The method always returns true. A failed group is shown only by an empty dictionary,
            // never by the return value.
            return true;
        }

        protected override Dictionary<EFunctionObject, IDeviceObjectItem> InitObjectItemGroup(EFunctionsGroups functionsGroup)
        {
            DeviceObjectItemRepository r = DeviceObjectItemRepository.Instance;
            Dictionary<EFunctionObject, IDeviceObjectItem> objectItems = new Dictionary<EFunctionObject, IDeviceObjectItem>();
            Exception exception = null;

            try
            {
                // The base class supplies the group's initial entries. The additions below must
                // use keys that the base class did not add, or Add throws and the whole group is
                // cleared.
                objectItems = base.InitObjectItemGroup(functionsGroup);

                EFunctionObject functionObject = EFunctionObject.OutputValue;
                IDeviceObjectItem objectItem = r.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                objectItems.Add(functionObject, objectItem);
                
                functionObject = EFunctionObject.FilteredOutputValue;
                objectItem = r.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                objectItems.Add(functionObject, objectItem);

                functionObject = EFunctionObject.FilterBandWidth;
                objectItem = r.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                objectItems.Add(functionObject, objectItem);

                Dictionary<EFunctionObject, IDeviceObjectItem> innerAdjustmentObjectItems;
                // The loop goes over every declared AnalogInputRange value. A new enum member with
                // no case in the two converters throws ArgumentException, which empties this
                // group's dictionary.
                foreach (AnalogInputRange range in Enum.GetValues(typeof(AnalogInputRange)))
                {
                    innerAdjustmentObjectItems = InitAdjustmentObjects(functionsGroup, range);
                    foreach (var item in innerAdjustmentObjectItems)
                    {
                        // The per-range offset and gain keys are distinct for each range, so these
                        // Add calls do not collide. For five ranges, this adds ten entries to the
                        // group.
                        objectItems.Add(item.Key, item.Value);
                    }
                }
            }
            catch (ArgumentException ae)
            {
                exception = ae;
            }
            catch (ValueItemException vie)
            {
                exception = vie;
            }

            // On failure the group comes back empty rather than partly filled, which keeps the
            // getters' ContainsKey checks all or nothing for each input.
            if (exception != null)
            {
                // Clear empties the dictionary that was returned by the base call and then
                // extended here, so any other holder of that same instance is emptied too.
                objectItems.Clear();
            }

            return objectItems;
        }

        /// <summary>
        /// Reads the offset and gain ValueItems of the AnalogInputAdjustment in the given AnalogInputRange
        /// </summary>
        /// <param name="functionsGroup">The related functionsGroup</param>
        /// <param name="range">The AnalogInputRange</param>
        /// <returns>Returns a dictionary with the found EFunctionObjects and IDeviceObjectItems</returns>
        private Dictionary<EFunctionObject, IDeviceObjectItem> InitAdjustmentObjects(EFunctionsGroups functionsGroup, AnalogInputRange range)
        {
            // Both converters throw ArgumentException for an unmapped range. The caller catches it
            // and treats it as a failed group.
            EFunctionObject eoOffset = AnalogInputRange2AdjustmentOffsetObject(range);
            EFunctionObject eoGain = AnalogInputRange2AdjustmentGainObject(range);

            DeviceObjectItemRepository r = DeviceObjectItemRepository.Instance;
            Dictionary<EFunctionObject, IDeviceObjectItem>  objectItems = new Dictionary<EFunctionObject, IDeviceObjectItem>();
            // An exception partway through leaves this local dictionary unused. The caller starts
            // its own catch handling and discards the group.
            IDeviceObjectItem objectItem = r.GetDeviceObjectItem(DeviceType, functionsGroup, eoOffset);
            objectItems.Add(eoOffset, objectItem);
            objectItem = r.GetDeviceObjectItem(DeviceType, functionsGroup, eoGain);
            objectItems.Add(eoGain, objectItem);

            return objectItems;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Converts a <see cref="AnalogInput"/> to the corresponding <see cref="EFunctionsGroups"/>.
        /// </summary>
        /// <param name="analogInput">The <see cref="AnalogInput"/> to convert.</param>
        /// <returns>The corresponding <see cref="EFunctionsGroups"/>.</returns>
        /// <exception cref="ArgumentException">If the given <see cref="AnalogInput"/> cannot be mapped to a <see cref="EFunctionsGroups"/>.</exception>
        private EFunctionsGroups AnalogInput2ObjectGroup(AnalogInput analogInput)
        {
            switch (analogInput)
            {
                case AnalogInput.AnalogInput1:
                    return EFunctionsGroups.FunctInputsAi1;
                case AnalogInput.AnalogInput2:
                    return EFunctionsGroups.FunctInputsAi2;
                case AnalogInput.AnalogInput3:
                    return EFunctionsGroups.FunctInputsAi3;
                case AnalogInput.AnalogInput4:
                    return EFunctionsGroups.FunctInputsAi4;
                // The exception message is the parameter name. The getters do not wrap this, so
                // callers receive ArgumentException, not ValueItemException.
                default:
                    throw new ArgumentException("analogInput");
            }

        }

        /// <summary>
        /// Converts a <see cref="AnalogInputRange"/> to the corresponding <see cref="EFunctionObject"/> (offset adjustment).
        /// </summary>
        /// <param name="analogInputRange">The <see cref="AnalogInputRange"/> to convert.</param>
        /// <returns>The corresponding <see cref="EFunctionObject"/> (offset adjustment).</returns>
        /// <exception cref="ArgumentException">If the given <see cref="AnalogInputRange"/> cannot be mapped to a <see cref="EFunctionObject"/>.</exception>
        private EFunctionObject AnalogInputRange2AdjustmentOffsetObject(AnalogInputRange analogInputRange)
        {
            // Each range maps one to one to its own offset object. The gain converter below must
            // use the same case set, or initialization fails for every group.
            switch (analogInputRange)
            {
                case AnalogInputRange.Range0:
                    return EFunctionObject.AdjustmentOffsetIrange0;
                case AnalogInputRange.Range1:
                    return EFunctionObject.AdjustmentOffsetIrange1;
                case AnalogInputRange.Range2:
                    return EFunctionObject.AdjustmentOffsetIrange2;
                case AnalogInputRange.Range3:
                    return EFunctionObject.AdjustmentOffsetIrange3;
                case AnalogInputRange.Range4:
                    return EFunctionObject.AdjustmentOffsetIrange4;
                default:
                    throw new ArgumentException("analogInputRange");
            }
        }

        /// <summary>
        /// Converts a <see cref="AnalogInputRange"/> to the corresponding <see cref="EFunctionObject"/> (gain adjustment).
        /// </summary>
        /// <param name="analogInputRange">The <see cref="AnalogInputRange"/> to convert.</param>
        /// <returns>The corresponding <see cref="EFunctionObject"/> (gain adjustment).</returns>
        /// <exception cref="ArgumentException">If the given <see cref="AnalogInputRange"/> cannot be mapped to a <see cref="EFunctionObject"/>.</exception>
        private EFunctionObject AnalogInputRange2AdjustmentGainObject(AnalogInputRange analogInputRange)
        {
            switch (analogInputRange)
            {
                case AnalogInputRange.Range0:
                    return EFunctionObject.AdjustmentGainIrange0;
                case AnalogInputRange.Range1:
                    return EFunctionObject.AdjustmentGainIrange1;
                case AnalogInputRange.Range2:
                    return EFunctionObject.AdjustmentGainIrange2;
                case AnalogInputRange.Range3:
                    return EFunctionObject.AdjustmentGainIrange3;
                case AnalogInputRange.Range4:
                    return EFunctionObject.AdjustmentGainIrange4;
                default:
                    throw new ArgumentException("analogInputRange");
            }
        }
        #endregion
    }
}
