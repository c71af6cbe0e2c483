/*
 * Provides a base for controller-board adjustment classes that keeps device object items grouped
 * first by function group and then by function object. Derived classes must implement
 * InitObjectItems. They can use InitObjectItemGroup to build one group's item map and then store
 * it in AdjustmentObjectItems. ResetObjectItems empties every group map and then the outer map.
 */
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public abstract class ControllerBoardAdjustmentBase : DataMonitoring
    {
        /// <summary>
        /// Two-level lookup from function group to a map of function object to device object item.
        /// The field is readonly, so this one instance is kept for the object's lifetime and is
        /// only cleared.
        /// </summary>
        protected readonly Dictionary<EFunctionsGroups, Dictionary<EFunctionObject, IDeviceObjectItem>> AdjustmentObjectItems;

        protected ControllerBoardAdjustmentBase(ValueItemFactoryBase valueItemFactory,
                                                IValueItemHelper valueItemHelper,
                                                ITopConIo topConIo,
                                                G5DeviceType deviceType,
                                                ushort deviceId,
                                                ushort boardId) :
            base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            AdjustmentObjectItems = new Dictionary<EFunctionsGroups, Dictionary<EFunctionObject, IDeviceObjectItem>>();
        }

        /// <summary>
        /// Re-declared as abstract so that each concrete adjustment class must supply its own item
        /// setup.
        /// </summary>
        public abstract override bool InitObjectItems();

        public override void ResetObjectItems()
        {
            // Inner maps are cleared before the outer one, so any caller still holding a group map
            // returned by InitObjectItemGroup also sees that map emptied.
            foreach (var adjustmentGroup in AdjustmentObjectItems)
            {
                adjustmentGroup.Value.Clear();
            }

            AdjustmentObjectItems.Clear();
        }

        protected virtual Dictionary<EFunctionObject, IDeviceObjectItem> InitObjectItemGroup(EFunctionsGroups functionsGroup)
        {
            // The local has the same name as the repository type, so the fully qualified name is
            // needed here to reach the singleton.
            var DeviceObjectItemRepository = Ixmeto.G5.DeviceControl.DeviceObjectItemMapping.DeviceObjectItemRepository.Instance;
            var deviceObjectItemsAvailabilityGroupDictionary = new Dictionary<EFunctionObject, IDeviceObjectItem>();

            Exception ex = null;

            try
            {
                // Each lookup uses the board's DeviceType together with the given group. The three
                // function objects are distinct, so Add cannot hit a duplicate key.
                var functionObject = EFunctionObject.ChannelTaCalMultiplier;
                var objectItem = DeviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
                                                                                functionsGroup,
                                                                                functionObject);
                deviceObjectItemsAvailabilityGroupDictionary.Add(functionObject, objectItem);

                functionObject = EFunctionObject.ChannelTbCalMultiplier;
                objectItem = DeviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
                                                                            functionsGroup,
                                                                            functionObject);
                deviceObjectItemsAvailabilityGroupDictionary.Add(functionObject, objectItem);

                functionObject = EFunctionObject.ChannelAcquisitionFlags;
                objectItem = DeviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
                                                                                functionsGroup,
                                                                                functionObject);
                deviceObjectItemsAvailabilityGroupDictionary.Add(functionObject, objectItem);
            }
            catch (ArgumentException e)
            {
                ex = e;
            }
            catch (ValueItemException e)
            {
                ex = e;
            }

            // Setup is all-or-nothing: if any of the three lookups failed, items already added are
            // dropped and an empty map is returned. Exception types other than the two caught
            // above reach the caller.
            if (ex != null)
            {
                deviceObjectItemsAvailabilityGroupDictionary.Clear();
            }

            return deviceObjectItemsAvailabilityGroupDictionary;
        }
    }
}
