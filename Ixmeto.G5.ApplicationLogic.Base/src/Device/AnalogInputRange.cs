/*
 * The range values skip 3 and 4, so Range3 is 5 and Range4 is 6.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public enum AnalogInputRange
    {
        Range0 = 0,
        Range1 = 1,
        Range2 = 2,
        Range3 = 5,
        Range4 = 6,
    }
}
