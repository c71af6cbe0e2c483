/*
 * Each instance ties one function group and function object to an object-directory index and
 * subindex, and later carries the device object item found at that address.
 */
namespace Ixmeto.G5.DeviceControl.DeviceObjectItemMapping
{
    using Ixmeto.Common.ObjectDirectory;

    public class DeviceObjectItemMapper
    {
        public DeviceObjectItemMapper(EFunctionsGroups deviceObjectGroup, EFunctionObject deviceObjectGroupName, ushort deviceObjectIndex, ushort deviceObjectSubIndex)
        {
            this.FunctionsGroups = deviceObjectGroup;
            this.FunctionObject = deviceObjectGroupName;
            this.Index = deviceObjectIndex;
            // Only the low 8 bits of the subindex are kept, so 300 (0x12C) is stored as 44 (0x2C).
            this.SubIndex = (byte)deviceObjectSubIndex;
        }

        public EFunctionsGroups FunctionsGroups { get; }
        public EFunctionObject FunctionObject { get; }
        /// <summary>
        /// Null until the owning templates run InitDeviceObjectItems; that call sets it from the
        /// board's object directory.
        /// </summary>
        public IDeviceObjectItem DeviceObjectItem { get; set; }
        public ushort Index { get; }
        public byte SubIndex { get; }
    }
}
