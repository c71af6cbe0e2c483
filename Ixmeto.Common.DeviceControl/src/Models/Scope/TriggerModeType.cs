/*
 * Scope trigger modes: immediate, positive, negative or both edges, or none.
 */
namespace Ixmeto.Common.DeviceControl.Models.Scope
{
    [System.Serializable()]
    public enum TriggerModeType
    {
        Immediately,
        PositiveEdge,
        NegativeEdge, 
        BothEdges, 
        None
    }
}
