/*
 * Selects a byte order. LittleEndian is 0, so it is the default value of this type.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public enum ByteOrder
    {
        LittleEndian = 0,
        BigEndian = 1,
    }
}
