using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;


namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    /// <summary>
    /// Class for Analog Output Adjustment.
    /// </summary>
    public sealed class AnalogOutputAdjustment : ControllerBoardAdjustmentBase, IAnalogOutputAdjustmentMonitoring
    {
        /// <summary>
        /// Constructor for a new Analog Output Adjustment.
        /// </summary>
        /// <param name="valueItemFactory">The ValueItemFactory</param>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The top con io.</param>
        /// <param name="board">The Board for the Analog Output Adjustment.</param>
        public AnalogOutputAdjustment(ValueItemFactoryBase valueItemFactory,
                                      IValueItemHelper valueItemHelper,
                                      ITopConIo topConIo,
                                      IBoard board) :
                                      base(valueItemFactory, 
                                           valueItemHelper,
                                           topConIo, 
                                           board.G5DeviceType,
                                           board.DeviceId, 
                                           board.BoardId)
        {
            // The constructor fills the adjustment lookup for all four analog outputs at once, so
            // the getters below only read it and never load an item lazily.
            InitObjectItems();
        }

        /// <summary>
        /// Provides a value item for the AOut offset.
        /// </summary>
        /// <param name="analogOutput">The analog output.</param>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Value item for the AOut offset.</returns>
        public Ixmeto.Common.DeviceControl.ValueItems.ValueItem GetOffsetValueItem(AnalogOutput analogOutput,
                                                                            IoItemUpdateFrequencyT updateFrequency,
                                                                            byte callerId)
        {
            // An undefined AnalogOutput value throws ArgumentException here, before the lookup, so
            // callers see that instead of the ValueItemException below.
            EFunctionsGroups functionsGroupType = AnalogOutput2ObjectGroup(analogOutput);
            // Both levels are checked because a group can exist but be empty when its
            // initialization failed, and a bare indexer would then throw KeyNotFoundException
            // instead of the documented ValueItemException.
            if (!AdjustmentObjectItems.ContainsKey(functionsGroupType) ||
                !AdjustmentObjectItems[functionsGroupType].ContainsKey(EFunctionObject.ContentAnalogOutputOffset))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }
            return GetValueItem(AdjustmentObjectItems[functionsGroupType][EFunctionObject.ContentAnalogOutputOffset],
                                    updateFrequency,
                                    callerId);
        }

        /// <summary>
        /// Provides a value item for the AOut gain.
        /// </summary>
        /// <param name="analogOutput">The analog output.</param>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Value item for the AOut gain.</returns>
        public Ixmeto.Common.DeviceControl.ValueItems.ValueItem GetGainValueItem(AnalogOutput analogOutput,
                                                            IoItemUpdateFrequencyT updateFrequency,
                                                            byte callerId)
        {
            // The same two-level check as for the offset; an output whose group failed to load
            // reports "not supported" rather than a missing key.
            EFunctionsGroups functionsGroupType = AnalogOutput2ObjectGroup(analogOutput);
            if (!AdjustmentObjectItems.ContainsKey(functionsGroupType) ||
                !AdjustmentObjectItems[functionsGroupType].ContainsKey(EFunctionObject.ContentAnalogOutputGain))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }
            return GetValueItem(AdjustmentObjectItems[functionsGroupType][EFunctionObject.ContentAnalogOutputGain],
                                    updateFrequency,
                                    callerId);
        }

        /// <summary>
        /// Provides a value item for the AOut raw value.
        /// </summary>
        /// <param name="analogOutput">The analog output.</param>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Value item for the AOut raw value.</returns>
        public Ixmeto.Common.DeviceControl.ValueItems.ValueItem GetRawValueValueItem(AnalogOutput analogOutput,
                                                                            IoItemUpdateFrequencyT updateFrequency,
                                                                            byte callerId)
        {
            // The raw value item comes from the base class part of the group, so it is present
            // only if base.InitObjectItemGroup supplied it for this device type.
            EFunctionsGroups functionsGroupType = AnalogOutput2ObjectGroup(analogOutput);
            if (!AdjustmentObjectItems.ContainsKey(functionsGroupType) ||
                !AdjustmentObjectItems[functionsGroupType].ContainsKey(EFunctionObject.ContentAnalogOutputRawValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }
            return GetValueItem(AdjustmentObjectItems[functionsGroupType][EFunctionObject.ContentAnalogOutputRawValue],
                                    updateFrequency,
                                    callerId);
        }

        /// <summary>
        /// Provides a value item for the AOut reference value.
        /// </summary>
        /// <param name="analogOutput">The analog output.</param>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Value item for the AOut reference value.</returns>
        public Ixmeto.Common.DeviceControl.ValueItems.ValueItem GetReferenceValueValueItem(AnalogOutput analogOutput,
                                                                    IoItemUpdateFrequencyT updateFrequency,
                                                                    byte callerId)
        {
            // The reference value item is added by this class during group initialization, so it
            // exists exactly when that group loaded without error.
            EFunctionsGroups functionsGroupType = AnalogOutput2ObjectGroup(analogOutput);
            if (!AdjustmentObjectItems.ContainsKey(functionsGroupType) ||
                !AdjustmentObjectItems[functionsGroupType].ContainsKey(EFunctionObject.ContentAnalogOutputReferenceValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }
            return GetValueItem(AdjustmentObjectItems[functionsGroupType][EFunctionObject.ContentAnalogOutputReferenceValue],
                                    updateFrequency,
                                    callerId);
        }

        /// <summary>
        /// Provides a value item for the offset of the Analog Output for the given range and analog output.
        /// </summary>
        /// <param name="analogOutput">The analog output.</param>
        /// <param name="range">The range.</param>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Value item for the value of the AnalogOutput with the specified AnalogOutputRange.</returns>
        public Ixmeto.Common.DeviceControl.ValueItems.ValueItem GetOffsetValueItem(AnalogOutput analogOutput,
                                                               AnalogOutputRange range,
                                                               IoItemUpdateFrequencyT updateFrequency,
                                                               byte callerId)
        {
            // Both mappings run before the lookup, so an undefined output or range throws
            // ArgumentException rather than ValueItemException.
            EFunctionsGroups functionsGroupType = AnalogOutput2ObjectGroup(analogOutput);
            EFunctionObject functionObject = AnalogOutputRange2AdjustmentOffsetObject(range);
            // Each group holds one offset and one gain entry per AnalogOutputRange value, six of
            // each for Range0 to Range5, so any defined range is found unless the whole group was
            // cleared.
            if (!AdjustmentObjectItems.ContainsKey(functionsGroupType) ||
                !AdjustmentObjectItems[functionsGroupType].ContainsKey(functionObject))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }
            return GetValueItem(AdjustmentObjectItems[functionsGroupType][functionObject],
                                    updateFrequency,
                                    callerId);
        }

        /// <summary>
        /// Provides a value item for the gain of the Analog Output for the given range and analog output.
        /// </summary>
        /// <param name="analogOutput">The analog output.</param>
        /// <param name="range">The range.</param>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Value item for the gain of the AnalogOutput with the specified AnalogOutputRange.</returns>
        public Ixmeto.Common.DeviceControl.ValueItems.ValueItem GetGainValueItem(AnalogOutput analogOutput,
                                                               AnalogOutputRange range,
                                                               IoItemUpdateFrequencyT updateFrequency,
                                                               byte callerId)
        {
            // The gain counterpart of the ranged offset getter; the same range enum selects among
            // the six per-range gain entries.
            EFunctionsGroups functionsGroupType = AnalogOutput2ObjectGroup(analogOutput);
            EFunctionObject functionObject = AnalogOutputRange2AdjustmentGainObject(range);
            if (!AdjustmentObjectItems.ContainsKey(functionsGroupType) ||
                !AdjustmentObjectItems[functionsGroupType].ContainsKey(functionObject))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }
            return GetValueItem(AdjustmentObjectItems[functionsGroupType][functionObject],
                                    updateFrequency,
                                    callerId);
        }

        /// <summary>
        /// Initializes the object items for value item creation.
        /// </summary>
        /// <returns>'true' if the operation succeeded, else 'false'.</returns>
        public override bool InitObjectItems()
        {
            // The groups are added with Add, which throws on a duplicate key, so the dictionary
            // must be emptied first if this is called again after construction.
            ResetObjectItems();
            EFunctionsGroups functionsGroupType = EFunctionsGroups.StGrAnalogOutput1;
            // A failing group is still stored, as an empty dictionary, so all four keys always
            // exist and a failure shows only as a missing function object in the getters.
            var objects = InitObjectItemGroup(functionsGroupType);
            AdjustmentObjectItems.Add(functionsGroupType, objects);

            functionsGroupType = EFunctionsGroups.StGrAnalogOutput2;
            objects = InitObjectItemGroup(functionsGroupType);
            AdjustmentObjectItems.Add(functionsGroupType, objects);

            functionsGroupType = EFunctionsGroups.StGrAnalogOutput3;
            objects = InitObjectItemGroup(functionsGroupType);
            AdjustmentObjectItems.Add(functionsGroupType, objects);

            functionsGroupType = EFunctionsGroups.StGrAnalogOutput4;
            objects = InitObjectItemGroup(functionsGroupType);
            AdjustmentObjectItems.Add(functionsGroupType, objects);

            // Always true, even when every group came back empty; a failure can only be seen
            // through the getters.
            return true;
        }

        /// <summary>
        /// Initializes a single object item group.
        /// </summary>
        /// <param name="functionsGroup">The functions group.</param>
        /// <returns>Dictionary of the function object enum and device object items, empty if the operation fails.</returns>
        protected override global::System.Collections.Generic.Dictionary<EFunctionObject, Ixmeto.Common.ObjectDirectory.IDeviceObjectItem> InitObjectItemGroup(EFunctionsGroups functionsGroup)
        {
            // The repository is a singleton shared across boards, so this method only reads from
            // it and keeps its results in a new dictionary per group.
            DeviceObjectItemRepository objectItemsRepository = DeviceObjectItemRepository.Instance;
            var objectItemGroup = new global::System.Collections.Generic.Dictionary<EFunctionObject, Ixmeto.Common.ObjectDirectory.IDeviceObjectItem>();
            // The first ArgumentException or ValueItemException from any step ends the loading and
            // is kept only to decide whether the partial result must be discarded.
            Exception initObjectItemsGroupException = null;
            try
            {
                // The base group is taken over as the starting dictionary, so the entries added
                // below must not share a key with those the base class already supplies.
                objectItemGroup = base.InitObjectItemGroup(functionsGroup);

                EFunctionObject functionObject = EFunctionObject.ContentAnalogOutputReferenceValue;
                Ixmeto.Common.ObjectDirectory.IDeviceObjectItem objectItem = objectItemsRepository.GetDeviceObjectItem(DeviceType,
                                                                                                                 functionsGroup,
                                                                                                                 functionObject);
                // Add throws ArgumentException when the key is already present, which the catch
                // below treats like a lookup failure and empties the whole group.
                objectItemGroup.Add(functionObject, objectItem);
                // Every value of AnalogOutputRange is loaded, so adding a range member also
                // requires a case in both mapping switches; otherwise ArgumentException clears the
                // whole group.
                foreach (AnalogOutputRange analogOutputRange in Enum.GetValues(typeof(AnalogOutputRange)))
                {
                    foreach (var item in InitAdjustmentObjects(functionsGroup, analogOutputRange))
                    {
                        // A duplicate key from a range that maps to an existing function object
                        // also throws here and empties the group.
                        objectItemGroup.Add(item.Key, item.Value);
                    }
                }
            }
            catch (ArgumentException argumentException)
            {
                initObjectItemsGroupException = argumentException;
            }
            catch (ValueItemException valueItemException)
            {
                initObjectItemsGroupException = valueItemException;
            }
            if (initObjectItemsGroupException != null)
            {
                // The group is emptied rather than left partly filled, so the getters never find
                // some range entries of an output while others are missing.
                objectItemGroup.Clear();
            }
            return objectItemGroup;
        }

        /// <summary>
        /// Initializes the offset and gain adjustment object items for the given range.
        /// </summary>
        /// <param name="functionsGroup">The functions group.</param>
        /// <param name="range">The range.</param>
        /// <returns>Dictionary of the function object enum and device object items.</returns>
        private global::System.Collections.Generic.Dictionary<EFunctionObject, Ixmeto.Common.ObjectDirectory.IDeviceObjectItem> InitAdjustmentObjects(EFunctionsGroups functionsGroup, AnalogOutputRange range)
        {
            // Both mappings run before any repository access, so an unmapped range fails without
            // partial work.
            EFunctionObject offsetFunctionObject = AnalogOutputRange2AdjustmentOffsetObject(range);
            EFunctionObject gainFunctionObject = AnalogOutputRange2AdjustmentGainObject(range);
            DeviceObjectItemRepository objectItemsRepository = DeviceObjectItemRepository.Instance;
            var objectItemGroup = new global::System.Collections.Generic.Dictionary<EFunctionObject, Ixmeto.Common.ObjectDirectory.IDeviceObjectItem>();
            Ixmeto.Common.ObjectDirectory.IDeviceObjectItem objectItem = objectItemsRepository.GetDeviceObjectItem(DeviceType,
                                                                                                             functionsGroup,
                                                                                                             offsetFunctionObject);
            // The offset entry is added before the gain lookup, but a gain failure propagates and
            // the caller discards the whole group, so a lone offset entry is never kept.
            objectItemGroup.Add(offsetFunctionObject, objectItem);

            objectItem = objectItemsRepository.GetDeviceObjectItem(DeviceType,
                                                                   functionsGroup,
                                                                   gainFunctionObject);
            objectItemGroup.Add(gainFunctionObject, objectItem);
            return objectItemGroup;
        }

        /// <summary>
        /// Gets the corresponding object group for the given analog output.
        /// </summary>
        /// <param name="analogOutput">The analog output.</param>
        /// <returns>EFunctionGroups corresponding to the given analog output. </returns>
        /// <exception cref="ArgumentException"></exception>
        private EFunctionsGroups AnalogOutput2ObjectGroup(AnalogOutput analogOutput)
        {
            switch (analogOutput)
            {
                case AnalogOutput.AnalogOutput1:
                    return EFunctionsGroups.StGrAnalogOutput1;
                case AnalogOutput.AnalogOutput2:
                    return EFunctionsGroups.StGrAnalogOutput2;
                case AnalogOutput.AnalogOutput3:
                    return EFunctionsGroups.StGrAnalogOutput3;
                case AnalogOutput.AnalogOutput4:
                    return EFunctionsGroups.StGrAnalogOutput4;
                default:
                    // Only the four defined outputs are accepted; any other value, such as a cast
                    // integer, ends here.
                    throw new ArgumentException(nameof(analogOutput));
            }
        }

        /// <summary>
        /// Gets the Function Object for the AOut offset of the Analog Output for the given analog Output range.
        /// </summary>
        /// <param name="analogOutputRange">The range.</param>
        /// <returns>Function Object for the value of the AnalogOutput with the specified AnalogOutputRange.</returns>
        /// <exception cref="ArgumentException"></exception>
        private EFunctionObject AnalogOutputRange2AdjustmentOffsetObject(AnalogOutputRange analogOutputRange)
        {
            switch (analogOutputRange)
            {
                case AnalogOutputRange.Range0:
                    return EFunctionObject.ContentAnalogOutputOffsetRange0;
                case AnalogOutputRange.Range1:
                    return EFunctionObject.ContentAnalogOutputOffsetRange1;
                case AnalogOutputRange.Range2:
                    return EFunctionObject.ContentAnalogOutputOffsetRange2;
                case AnalogOutputRange.Range3:
                    return EFunctionObject.ContentAnalogOutputOffsetRange3;
                case AnalogOutputRange.Range4:
                    return EFunctionObject.ContentAnalogOutputOffsetRange4;
                case AnalogOutputRange.Range5:
                    return EFunctionObject.ContentAnalogOutputOffsetRange5;
                default:
                    // Must stay in step with AnalogOutputRange, because InitObjectItemGroup
                    // enumerates every member of that enum.
                    throw new ArgumentException(nameof(analogOutputRange));
            }
        }

        /// <summary>
        /// Gets the Function Object for the AOut gain of the Analog Output for the given analog Output range.
        /// </summary>
        /// <param name="analogOutputRange">The range.</param>
        /// <returns>Function Object for the value of the AnalogOutput with the specified AnalogOutputRange.</returns>
        /// <exception cref="ArgumentException"></exception>
        private EFunctionObject AnalogOutputRange2AdjustmentGainObject(AnalogOutputRange analogOutputRange)
        {
            switch (analogOutputRange)
            {
                case AnalogOutputRange.Range0:
                    return EFunctionObject.ContentAnalogOutputGainRange0;
                case AnalogOutputRange.Range1:
                    return EFunctionObject.ContentAnalogOutputGainRange1;
                case AnalogOutputRange.Range2:
                    return EFunctionObject.ContentAnalogOutputGainRange2;
                case AnalogOutputRange.Range3:
                    return EFunctionObject.ContentAnalogOutputGainRange3;
                case AnalogOutputRange.Range4:
                    return EFunctionObject.ContentAnalogOutputGainRange4;
                case AnalogOutputRange.Range5:
                    return EFunctionObject.ContentAnalogOutputGainRange5;
                default:
                    // Kept in step with the offset mapping; a range known to one and not the other
                    // makes InitObjectItemGroup clear the group.
                    throw new ArgumentException(nameof(analogOutputRange));
            }
        }
    }
}
