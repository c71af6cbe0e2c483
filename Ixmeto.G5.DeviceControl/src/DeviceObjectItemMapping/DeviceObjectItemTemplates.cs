/*
 * Holds one device type's list of index/subindex mappers, resolves each one to an object item from
 * that board's object directory, and answers lookups by group and object. Call
 * InitDeviceObjectItems before any lookup: until then every mapper's item is null.
 */
namespace Ixmeto.G5.DeviceControl.DeviceObjectItemMapping
{
    using System.Collections.Generic;
    using Ixmeto.Common;
    using Ixmeto.Common.ObjectDirectory;

    public class DeviceObjectItemTemplates : IDeviceObjectItemTemplates
    {
        public DeviceObjectItemTemplates(IList<DeviceObjectItemMapper> templateList, G5DeviceType deviceType)
        {
            this.DeviceType = deviceType;
            this.TemplateList = templateList;
        }

        public G5DeviceType DeviceType { get; }
        public void InitDeviceObjectItems(IDeviceObjectDirectory deviceObjectDirectory)
        {
            // The device type's numeric value is used directly as the board id when asking the
            // directory for the board.
            IDeviceBoard deviceBoard = deviceObjectDirectory.GetDeviceBoard((ushort)DeviceType);
            // If the directory has no such board, nothing is resolved, every mapper keeps a null
            // item, and later lookups return null or lists of nulls.
            if (deviceBoard != null)
            {
                foreach (DeviceObjectItemMapper template in this.TemplateList)
                {
                    template.DeviceObjectItem = DeviceObjectItemFactory.GetDeviceObjectItem(deviceBoard, (uint)template.Index, (uint)template.SubIndex);
                }
            }
        }

        public IDeviceObjectItem GetDeviceObjectItem(EFunctionsGroups functionsGroups, EFunctionObject functionObject)
        {
            foreach (DeviceObjectItemMapper item in this.TemplateList)
            {
                // A linear scan in list order, so when two mappers share a group and object, the
                // first one's item is returned.
                if (item.FunctionsGroups == functionsGroups && item.FunctionObject == functionObject)
                {
                    return item.DeviceObjectItem;
                }
            }

            return null;
        }

        public IList<IDeviceObjectItem> GetDeviceObjectItemList(EFunctionsGroups functionsGroups)
        {
            // A new list is built on each call. It keeps template order and can contain nulls for
            // unresolved mappers.
            IList<IDeviceObjectItem> deviceObjectItems = new List<IDeviceObjectItem>();
            foreach (DeviceObjectItemMapper item in this.TemplateList)
            {
                if (item.FunctionsGroups == functionsGroups)
                {
                    deviceObjectItems.Add(item.DeviceObjectItem);
                }
            }

            return deviceObjectItems;
        }

        public IList<DeviceObjectItemMapper> TemplateList { get; }
    }
}
