/*
 * Declares a per-device-type set of object item templates: items are filled from an object
 * directory, then looked up singly by function group and object, or listed per group.
 */
using System.Collections.Generic;
using Ixmeto.Common.ObjectDirectory;

namespace Ixmeto.G5.DeviceControl.DeviceObjectItemMapping
{
    public interface IDeviceObjectItemTemplates
    {
        G5DeviceType DeviceType { get; }
        IList<DeviceObjectItemMapper> TemplateList { get; }
        void InitDeviceObjectItems(IDeviceObjectDirectory deviceObjectDirectory);
        IDeviceObjectItem GetDeviceObjectItem(EFunctionsGroups functionsGroups, EFunctionObject functionObject);
        IList<IDeviceObjectItem> GetDeviceObjectItemList(EFunctionsGroups functionsGroups);
    }
}
