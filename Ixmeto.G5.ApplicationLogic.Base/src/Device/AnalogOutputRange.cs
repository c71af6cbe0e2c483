/*
 * Lists six analog output ranges, numbered 0 to 5 with no gaps, unlike the input ranges.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public enum AnalogOutputRange
    {
        Range0 = 0,
        Range1 = 1,
        Range2 = 2,
        Range3 = 3,
        Range4 = 4,
        Range5 = 5,
    }
}
