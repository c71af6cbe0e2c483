/*
 * Four signal slots with zero-based values, so Signal_1 is 0.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public enum CanMpSignalNumber
    {
        Signal_1 = 0,
        Signal_2 = 1,
        Signal_3 = 2,
        Signal_4 = 3,
    }
}
