/*
 * Describes one directory entry, addressed by a byte ObjectIndex, with its data type,
 * representation, range, default value, unit, access rights and memory type. Settings tied to a
 * particular interface sit in read-only sub-objects (CanMp, EtherCat, Scpi, ActiveInterface and
 * Extension) rather than on the entry itself.
 */
namespace Ixmeto.Common.ObjectDirectory
{
    public  interface IDeviceObject : IDescription
    {
        byte ObjectIndex { get; set; }
        DataType DataType { get; set; }
        DataRepresentation DataRepresentation { get; set; }
        string DataRange { get; set; }
        ulong MaximumDataLength { get; set; }
        string DefaultValue { get; set; }
        string UnitOfMeasure { get; set; }
        AccessType AccessType { get; set; }
        AccessLevel ReadAccessLevel { get; set; }
        AccessLevel WriteAccessLevel { get; set; }
        MemoryType MemoryType { get; set; }
        IDeviceObjectExtension DeviceObjectExtension { get; }
        IDeviceObjectCanMp DeviceObjectCanMp { get; }
        IDeviceObjectEtherCat DeviceObjectEtherCat { get; }
        IDeviceObjectActiveInterface DeviceObjectActiveInterface { get; }
        IDeviceObjectScpi DeviceObjectScpi { get; }

        string Identifier { get; }
    }
}
