/*
 * Describes a typed device parameter, addressed by device type, index and sub-index, with an
 * access type and a settable value.
 */
using Ixmeto.Common.ObjectDirectory;
using System;
using System.Numerics;

namespace Ixmeto.G5.DeviceControl
{
    public interface IDeviceParameter<T>
    {
        ushort DeviceType { get; }
        uint Index { get; }
        uint SubIndex { get; }
        AccessType AccessType { get; }
        T Value { get; set; }
    }
}
