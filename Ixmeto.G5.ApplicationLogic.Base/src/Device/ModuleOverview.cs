/*
 * Exposes the Module function group of a G5 device: the composition items handled by the
 * CompositionOverview base plus a count of detected components. Initialization is layered. The
 * public InitObjectItems selects EFunctionsGroups.Module, and the protected overload lets the base
 * resolve its items for that group before resolving the component-count item. The count can be
 * read once or obtained as a ValueItem requested with an update frequency.
 */
using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Class that represents the group "ModuleOverview" of the G5 <see cref="IDevice"/> that implements the interface <see cref="IModuleOverview"/>.
    /// </summary>
    public sealed class ModuleOverview : CompositionOverview, IModuleOverview
    {
        /// <summary>
        /// Null until InitObjectItems succeeds for the Module group, and set back to null when its
        /// own lookup fails.
        /// </summary>
        private IDeviceObjectItem _numberOfDetectedComponentsObjectItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleOverview"/> class.
        /// </summary>
        /// <param name="valueItemFactory"></param>
        /// <param name="valueItemHelper"></param>
        /// <param name="topConIo"></param>
        /// <param name="device"></param>
        public ModuleOverview(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device) : base(valueItemFactory, valueItemHelper, topConIo, device)
        {
            InitObjectItems();
        }

        /// <inheritdoc/>
        public UInt16 GetNumberDetectedComponents(Byte callerId)
        {
            // 0 is the value returned if ReadValue leaves the reference untouched.
            UInt16 numberOfDetectedComponents = 0;
            ReadValue(_numberOfDetectedComponentsObjectItem, ref numberOfDetectedComponents, callerId);
            return numberOfDetectedComponents;
        }

        /// <inheritdoc/>
        public ValueItem GetNumberDetectedComponentsValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
        {
            return GetValueItem(_numberOfDetectedComponentsObjectItem, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public override Boolean InitObjectItems()
        {
            return InitObjectItems(EFunctionsGroups.Module);
        }

        /// <inheritdoc/>
        public override void ResetObjectItems()
        {
            // Chains to the base so its composition items are cleared too; this is also the
            // cleanup used when the protected InitObjectItems fails.
            base.ResetObjectItems();
            _numberOfDetectedComponentsObjectItem = null;
        }

        /// <inheritdoc/>
        protected override Boolean InitObjectItems(EFunctionsGroups functionsGroup)
        {
            // Base items are resolved first; if that fails, the method returns false before the
            // count item is looked up.
            if (!base.InitObjectItems(functionsGroup))
            {
                return false;
            }

            DeviceObjectItemRepository objectItemRepository = DeviceObjectItemRepository.Instance;
            Exception exception = null;

            try
            {
                _numberOfDetectedComponentsObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Module_NumberOfDetectedComponents);
            }
            catch (ArgumentException ex) { exception = ex; }
            catch (ValueItemException ex) { exception = ex; }

            if (exception != null)
            {
                // Virtual dispatch runs this class's ResetObjectItems, so the base items resolved
                // above are cleared along with the count item.
                ResetObjectItems();
                return false;
            }
            return true;
        }
    }
}
