/*
 * Reads a board's 16-bit hardware identifier and hardware variant.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface IHardwareIdentification
    {
        ushort GetHardwareIdentifier(byte callerId = 0);


        ushort GetHardwareVariant(byte callerId = 0);

    }
}
