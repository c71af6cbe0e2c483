/*
 * Describes a typed device variable, located by device type, address and offset, with a settable
 * value.
 */
using System.Numerics;

namespace Ixmeto.G5.DeviceControl
{
    public interface IDeviceVariable<T>
    {
        ushort DeviceType { get; }
        uint Address { get; }
        uint Offset { get; }
        T Value { get; set; }
    }
}
