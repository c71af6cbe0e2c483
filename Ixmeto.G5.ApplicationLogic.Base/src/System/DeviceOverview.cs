using System;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    #region Class DeviceOverview

    /// <summary>
    /// Class DeviceOverview for Gen5 control.
    /// </summary>
    public sealed class DeviceOverview : CompositionOverview, IDeviceOverview, IDeviceOverviewMonitoring
    {
        #region Private fields

        /// <summary>
        /// Object item of local target id
        /// </summary>
        private IDeviceObjectItem _localTargetIdObjectItem;
        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="valueItemFactory">Valueitem factory.</param>
        /// <param name="valueItemHelper">Value item helper.</param>
        /// <param name="topConIo">TopConIo of device.</param>
        /// <param name="system">Parent system.</param>
        public DeviceOverview(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
            : base(valueItemFactory, valueItemHelper, topConIo, system)
        {
            // Init result is ignored; on failure the fields, including the base class items, are
            // left reset to null.
            InitObjectItems();
        }
        #endregion

        #region IDeviceOverview implementation

        /// <summary>
        /// Get local target id of composition control.
        /// </summary>
        /// <param name="callerId">Caller id, default 0.</param>
        /// <returns>Local target id.</returns>
        public ITargetId GetLocalTargetId(byte callerId = 0)
        {
            // Zero becomes the target id if the read does not assign a value.
            ushort targetId = 0;
            ReadValue(_localTargetIdObjectItem, ref targetId, callerId);
            return new TargetId(targetId);
        }
        #endregion

        #region IDeviceOverviewMonitoring implementation

        /// <summary>
        /// Gets value item of local target id of composition control.
        /// </summary>
        /// <param name="updateFrequency">Update frequency of Io item.</param>
        /// <param name="callerId">Caller id, default 0.</param>
        /// <returns>Value item of local target id.</returns>
        public ValueItem GetLocalTargetIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_localTargetIdObjectItem, updateFrequency, callerId);
        }
        #endregion

        #region IDataMonitoring implementation

        /// <summary>
        /// Init all object items.
        /// </summary>
        /// <returns>True is success.</returns>
        public override bool InitObjectItems()
        {
            // The device functions group is passed to the base, so both the base items and the
            // local target id come from the same group.
            return InitObjectItems(EFunctionsGroups.Device);
        }

        /// <summary>
        /// Reset all object items
        /// </summary>
        public override void ResetObjectItems()
        {
            // The base items are cleared first so that a reset after a failed init also drops what
            // the base resolved.
            base.ResetObjectItems();
            _localTargetIdObjectItem = null;
        }

        /// <summary>
        /// Init all object items.
        /// </summary>
        /// <returns>True is success.</returns>
        protected override bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            // If the base fails, nothing is looked up here and the local item keeps its prior
            // value.
            if (!base.InitObjectItems(functionsGroup))
            {
                return false;
            }

            var repository = DeviceObjectItemRepository.Instance;
            Exception exception = null;
            try
            {
                // The composition id object supplies the local target id.
                _localTargetIdObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CompositionId);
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
                // A failure here also clears the base items via the override, so the whole
                // overview ends up uninitialised.
                ResetObjectItems();
                return false;
            }
            return true;
        }
        #endregion
    }
    #endregion
}
