/*
 * Enable, disable and query trio for manual control, extended by the PFC and DAB manual
 * interfaces.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    public interface IModuleManualControl
    {
        bool EnableManualControl(byte callerId=0);
        bool DisableManualControl(byte callerId=0);
        bool IsManualControlEnabled(byte callerId=0);
    }
}
