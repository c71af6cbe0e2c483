/*
 * Reads a device's composition overview, which is its number of components and the target id of
 * each one, through three object items from the shared device object item repository. Each
 * constructor resolves a device type, device id and board id and passes them to the private
 * constructor and the DataMonitoring base. Subclasses must implement InitObjectItems and can use
 * the protected overload that takes a functions group to look up all three items. GetTargetIds
 * first reads the component count, then the first-target item once, then the next-target item for
 * each remaining component.
 */
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.Base
{
    public abstract class CompositionOverview : DataMonitoring, ICompositionOverview, ICompositionOverviewMonitoring
    {
        /// <summary>
        /// Holds null until the protected InitObjectItems overload succeeds, and again after
        /// ResetObjectItems or a failed lookup; the three fields are always set or cleared
        /// together.
        /// </summary>
        private IDeviceObjectItem _numberOfComponentsObjectItem;
        private IDeviceObjectItem _firstTargetIdObjectItem;
        private IDeviceObjectItem _nextTargetIdObjectItem;

        #region member functions
        /// <summary>
        /// Every public constructor chains into this one, so device type, device id and board id
        /// reach the base class only through here.
        /// </summary>
        private CompositionOverview(ValueItemFactoryBase valueItemFactory,
                                          IValueItemHelper valueItemHelper,
                                          ITopConIo topConIo,
                                          G5DeviceType deviceType,
                                          UInt16 deviceId,
                                          UInt16 boardId) :
            base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId) { }

        /// <summary>
        /// Derived classes must provide this; the three object items are assigned only in the
        /// protected overload, so the read methods below depend on it having run.
        /// </summary>
        public abstract override bool InitObjectItems();

        private ITargetId GetFirstTargetId(byte callerId = 0)
        {
            // Starts at 0 so that a read that leaves the ref argument unchanged yields target id
            // 0.
            UInt16 firstTargetId = 0;
            ReadValue<UInt16>(_firstTargetIdObjectItem, ref firstTargetId, callerId);
            return new TargetId(firstTargetId);
        }

        private ITargetId GetNextTargetId(byte callerId = 0)
        {
            UInt16 nextTargetId = 0;
            ReadValue<UInt16>(_nextTargetIdObjectItem, ref nextTargetId, callerId);
            return new TargetId(nextTargetId);
        }

        #endregion member functions

        #region member functions
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="valueItemFactory">Factory для создания value item</param>
        /// <param name="valueItemHelper">Хелперы для создания value item</param>
        /// <param name="topConIo">TopCon IO, через который происходит доступ к устройству</param>
        /// <param name="system">система, с которой ассоциирован данный composition overview класс</param>
        public CompositionOverview(ValueItemFactoryBase valueItemFactory,
                                          IValueItemHelper valueItemHelper,
                                          ITopConIo topConIo,
                                          ISystem system)
            : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId) { }

        /// <summary>
        /// Uses the controller board's id, or the local board id when GetControllerBoard returns
        /// null.
        /// </summary>
        public CompositionOverview(ValueItemFactoryBase valueItemFactory,
                                          IValueItemHelper valueItemHelper,
                                          ITopConIo topConIo,
                                          Device.IDevice device)
            : this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId) { }

        /// <summary>
        /// Takes all three addressing values directly from the board.
        /// </summary>
        public CompositionOverview(ValueItemFactoryBase valueItemFactory,
                                  IValueItemHelper valueItemHelper,
                                  ITopConIo topConIo,
                                  Board.IBoard board)
            : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId) { }

        /// <summary>
        /// This function returns the number of components
        /// </summary>
        /// <param name="callerId">id of the caller</param>
        /// <returns>number of components or 0 when an error occurred (eg communication error)</returns>
        public UInt16 GetNumberOfComponents(byte callerId = 0)
        {
            // Starts at 0, which is the documented result on error, for example a communication
            // failure that leaves the ref argument unchanged.
            UInt16 numberOfComponents = 0;
            ReadValue<UInt16>(_numberOfComponentsObjectItem, ref numberOfComponents, callerId);
            return numberOfComponents;
        }

        /// <summary>
        /// This function returns a list of target ids
        /// </summary>
        /// <returns>list of target ids; the list is empty when there are no components</returns>
        public IList<ITargetId> GetTargetIds(byte callerId = 0)
        {
            List<ITargetId> targetIds = new List<ITargetId>();
            // A count of 0 stops the method before any target id is read, so it returns an empty
            // list.
            UInt16 targetNumber = GetNumberOfComponents(callerId);
            if (0 == targetNumber)
                return targetIds;

            ITargetId _targetId = GetFirstTargetId(callerId);
            if (null == _targetId)
                return targetIds;

            targetIds.Add(_targetId);
            // Starts at 1 because the first-target read already supplied the first id. For
            // example, with 3 components there is one first-target read and two next-target reads,
            // which gives a list of three ids.
            for (int i = 1; i < targetNumber; ++i)
            {
                _targetId = GetNextTargetId(callerId);
                if (null == _targetId)
                    break;
                targetIds.Add(_targetId);
            }

            return targetIds;
        }

        /// <summary>
        /// This function returns a value item for the number of components
        /// </summary>
        /// <param name="callerId">id of the caller</param>
        /// <param name="updateFrequency">Update frequency of <code>ValueItem</code></param>
        /// <returns>value item with number of components</returns>
        public ValueItem GetNumberOfComponentsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            // Returns a value item bound to the same number-of-components object item, refreshed
            // at the given update frequency.
            return GetValueItem(_numberOfComponentsObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// After this call, reads go through null object items until InitObjectItems runs again.
        /// </summary>
        public override void ResetObjectItems()
        {
            _numberOfComponentsObjectItem = null;
            _firstTargetIdObjectItem = null;
            _nextTargetIdObjectItem = null;
        }

        protected virtual bool InitObjectItems(EFunctionsGroups objectGroup)
        {
            DeviceObjectItemRepository deviceObjectItemRepository = DeviceObjectItemRepository.Instance;

            Exception exception = null;
            // Only ArgumentException and ValueItemException from the lookups are caught here; any
            // other exception propagates to the caller.
            try
            {
                // initialize ObjectItems
                _numberOfComponentsObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, objectGroup, EFunctionObject.CompOverviewNumberOfComponents);
                _firstTargetIdObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, objectGroup, EFunctionObject.CompOverviewFirstTargetId);
                _nextTargetIdObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, objectGroup, EFunctionObject.CompOverviewNextTargetId);
            }
            catch (ArgumentException e)
            {
                exception = e;
            }
            catch (ValueItemException e)
            {
                exception = e;
            }

            // If a lookup failed, all three fields are cleared, including any that were already
            // assigned. For example, when the next-target lookup throws, the component-count and
            // first-target items are nulled too and the method returns false.
            if (null != exception)
            {
                _numberOfComponentsObjectItem = null;
                _firstTargetIdObjectItem = null;
                _nextTargetIdObjectItem = null;
                return false;
            }

            return true;
        }
        #endregion member functions
    }
}
