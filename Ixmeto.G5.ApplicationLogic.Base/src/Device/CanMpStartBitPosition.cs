/*
 * The values are bit offsets. Little-endian offsets are multiples of 16 starting at 0, and each
 * big-endian offset is 8 higher, from 8 to 56.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public enum CanMpStartBitPosition
    {
        LittelEndian_0 = 0,
        LittelEndian_16 = 16,
        LittelEndian_32 = 32,
        LittelEndian_48 = 48,
        BigEndian_8 = 8,
        BigEndian_24 = 24,
        BigEndian_40 = 40,
        BigEndian_56 = 56,
    }
}
