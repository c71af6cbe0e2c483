/*
 * Declares signed integer, unsigned integer and float views of a 32-bit value.
 */
namespace Ixmeto.Common.Utilities.Unions
{
    public interface IValue32Bit
    {
        int SignedInt { get; }

        uint UnsignedInt { get; }

        float Float { get; }
    }
}
