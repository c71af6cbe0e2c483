/*
 * Adds PFC controller parameters chosen by ControllerParameter and a maximum control slope to
 * module control. This is a subset of what IDabControl adds.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IPfcControl : IModuleControl
{
    float GetControlParameter(ControllerParameter parameter, byte callerId = 0);
    bool SetControlParameter(ControllerParameter parameter, float value, byte callerId = 0);
    float GetControlSlopeMaximum(byte callerId = 0);
    bool SetControlSlopeMaximum(float value, byte callerId = 0);
}
