/*
 * Holds one typed parameter value addressed by device type, index and subindex, together with its
 * access type. The addressing fields are fixed at construction, while Value stays settable.
 */
using System;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.ObjectDirectory;

namespace Ixmeto.G5.DeviceControl
{
    public sealed class DeviceParameter<T> : IDeviceParameter<T>
    {
        /// <summary>
        /// Every other constructor chains down to this one. Without an explicit value, Value is
        /// default(T), for example 0 for int or null for a reference type.
        /// </summary>
        public DeviceParameter(ushort deviceType, uint index, uint subIndex, AccessType accessType)
        {
            DeviceType = deviceType;
            Index = index;
            SubIndex = subIndex;
            AccessType = accessType;
            Value = default;
        }

        /// <summary>
        /// Constructors that take no access type use ReadWrite.
        /// </summary>
        public DeviceParameter(ushort deviceType, uint index, uint subIndex) : this(deviceType, index, subIndex, AccessType.ReadWrite)
        { 
        }

        public DeviceParameter(ushort deviceType, uint index, uint subIndex, AccessType accessType, T value) 
            : this(deviceType, index, subIndex, accessType)
        {
            Value = value;
        }

        public DeviceParameter(ushort deviceType, uint index, uint subIndex, T value)
            : this(deviceType, index, subIndex, AccessType.ReadWrite, value)
        {
        }

        /// <summary>
        /// Copies all five members. A reference-type Value ends up shared between the copy and the
        /// source.
        /// </summary>
        public DeviceParameter(IDeviceParameter<T> parameter) : this(parameter.DeviceType, parameter.Index, parameter.SubIndex, 
                                                                                          parameter.AccessType, parameter.Value)
        {
        }

        public ushort DeviceType { get; }
        
        public uint Index { get; }

        public uint SubIndex { get; }

        public AccessType AccessType { get; }

        public T Value { get; set; }
    }
}
