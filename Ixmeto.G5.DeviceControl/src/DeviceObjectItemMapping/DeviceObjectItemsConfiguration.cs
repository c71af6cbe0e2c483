/*
 * Wraps one device type's templates as the configuration the repository stores. The constructor
 * resolves the templates against the given object directory at once, so the configuration is ready
 * for lookups as soon as it exists.
 */
namespace Ixmeto.G5.DeviceControl.DeviceObjectItemMapping
{
    using System.Collections.Generic;
    using Ixmeto.Common;
    using Ixmeto.Common.ObjectDirectory;

    public class DeviceObjectItemsConfiguration : IDeviceObjectItemsConfiguration
    {
        public DeviceObjectItemsConfiguration(G5DeviceType deviceType, IDeviceObjectDirectory deviceObjectDirectory, IDeviceObjectItemTemplates deviceObjectItemTemplates)
        {
            this.DeviceType = deviceType;
            this.DeviceObjectItemTemplates = deviceObjectItemTemplates;
            // Resolution happens here, during construction. A null templates argument would throw
            // at this call.
            this.DeviceObjectItemTemplates.InitDeviceObjectItems(deviceObjectDirectory);
        }

        public G5DeviceType DeviceType { get; }
        /// <summary>
        /// Pure delegation: the templates decide the match, and the result can be null.
        /// </summary>
        public IDeviceObjectItem GetDeviceObjectItem(EFunctionsGroups functionsGroups, EFunctionObject functionObject)
        {
            return this.DeviceObjectItemTemplates.GetDeviceObjectItem(functionsGroups, functionObject);
        }

        public IList<IDeviceObjectItem> GetDeviceObjectItemList(EFunctionsGroups functionsGroups)
        {
            return this.DeviceObjectItemTemplates.GetDeviceObjectItemList(functionsGroups);
        }

        public IDeviceObjectItemTemplates DeviceObjectItemTemplates { get; }
    }
}
