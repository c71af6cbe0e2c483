/*
 * Declares a per-device-type configuration that holds a template set and offers the same lookups:
 * one item by function group and object, or a group's item list.
 */
using System.Collections.Generic;
using Ixmeto.Common.ObjectDirectory;

namespace Ixmeto.G5.DeviceControl.DeviceObjectItemMapping
{
    public interface IDeviceObjectItemsConfiguration
    {
        G5DeviceType DeviceType { get; }
        IDeviceObjectItemTemplates DeviceObjectItemTemplates { get; }
        IDeviceObjectItem GetDeviceObjectItem(EFunctionsGroups functionsGroups, EFunctionObject functionObject);
        IList<IDeviceObjectItem> GetDeviceObjectItemList(EFunctionsGroups functionsGroups);
    }
}
