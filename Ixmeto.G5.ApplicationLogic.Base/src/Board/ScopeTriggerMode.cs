/*
 * Serializable trigger modes: Immediately (0), three edge modes 1 to 3, and None as 4.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    using global::System;

    [Serializable]
    public enum ScopeTriggerMode
        {
        Immediately = 0,
        PositiveEdge = 1,
        NegativeEdge = 2,
        BothEdges = 3,
        None = 4
    }
}
