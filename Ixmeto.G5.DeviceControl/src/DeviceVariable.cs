/*
 * Holds one typed value addressed by device type, address and offset. Only Value can change after
 * construction.
 */
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.ObjectDirectory;
// ReSharper disable ArrangeAccessorOwnerBody

namespace Ixmeto.G5.DeviceControl
{
    public class DeviceVariable<T> : IDeviceVariable<T>
    {
        public DeviceVariable(ushort deviceType, uint address, uint offset)
        {
            DeviceType = deviceType;
            Address = address;
            Offset = offset;
            Value = default;
        }

        public DeviceVariable(ushort deviceType, uint address, uint offset, T value)
            : this(deviceType, address, offset)
        {
            Value = value;
        }

        /// <summary>
        /// Copies all four members from another variable. When constructed without a value
        /// argument, Value starts as default(T).
        /// </summary>
        public DeviceVariable(IDeviceVariable<T> variable): this(variable.DeviceType, variable.Address, variable.Offset, variable.Value)
        {
        }
        
        public ushort DeviceType { get; }

        public uint Address { get; }

        public uint Offset { get; }

        public T Value { get; set; }
    }
}
