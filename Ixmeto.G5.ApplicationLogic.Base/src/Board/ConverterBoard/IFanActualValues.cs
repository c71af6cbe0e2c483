/*
 * Reads the speed of the Fan the caller selects, as a float.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    public interface IFanActualValues
    {
        float GetFansSpeed(Fan fan, byte callerId=0);
    }
}
