/*
 * Base set of a float maximum, minimum and reference per module, extended by PFC and DAB control.
 * callerId has no default here, so callers must pass it.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    public interface IModuleControl
    {
        float GetControlMaximum(byte callerId);
        bool SetControlMaximum(float value, byte callerId);
        float GetControlMinimum(byte callerId);
        bool SetControlMinimum(float value, byte callerId);
        float GetControlReference(byte callerId);
        bool SetControlReference(float value, byte callerId);
    }
}
