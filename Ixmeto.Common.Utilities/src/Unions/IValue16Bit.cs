/*
 * Declares signed and unsigned integer views of a 16-bit value.
 */
namespace Ixmeto.Common.Utilities.Unions
{
    public interface IValue16Bit
    {
        short SignedInt { get; }

        ushort UnsignedInt { get; }
    }
}
