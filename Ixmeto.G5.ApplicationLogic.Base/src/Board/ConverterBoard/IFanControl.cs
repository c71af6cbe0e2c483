/*
 * Reports whether the optional fan is installed.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    public interface IFanControl
    {
        bool IsOptionalFanInstalled(byte callerId = 0);
    }
}
