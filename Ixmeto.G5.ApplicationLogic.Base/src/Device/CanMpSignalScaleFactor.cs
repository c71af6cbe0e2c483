/*
 * The fixed factors take 0 to 6, and 7 to 12 have no name. Custom3, Custom2 and Custom1 take 13,
 * 14 and 15, so their names run opposite to their values.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public enum CanMpSignalScaleFactor
    {
        ScaleFactor_1 = 0,
        ScaleFactor_01 = 1,
        ScaleFactor_001 = 2,
        ScaleFactor_0001 = 3,
        ScaleFactor_10 = 4,
        ScaleFactor_100 = 5,
        ScaleFactor_1000 = 6,
        ScaleFactor_Custom3 = 13,
        ScaleFactor_Custom2 = 14,
        ScaleFactor_Custom1 = 15,
    }
}
