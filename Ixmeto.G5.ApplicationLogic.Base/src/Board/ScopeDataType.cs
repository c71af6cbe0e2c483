/*
 * Serializable scope value types whose codes 1, 2, 4, 8 and 16 are each a distinct single bit.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    using global::System;

    [Serializable]
    public enum ScopeDataType
    {
        UInt16 = 1,
        SInt16 = 2,
        UInt32 = 4,
        SInt32 = 8,
        Float = 0x10
    }
}
