/*
 * Extends module control (maximum, minimum, reference) with DAB-specific settings. It adds
 * controller parameters chosen by ControllerParameter, a maximum control slope, a load current
 * limitation and an output capacity, each as a float getter and a bool-returning setter.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IDabControl : IModuleControl
{
    float GetControlParameter(ControllerParameter parameter, byte callerId = 0);
    bool SetControlParameter(ControllerParameter parameter, float value, byte callerId = 0);
    float GetControlSlopeMaximum(byte callerId = 0);
    bool SetControlSlopeMaximum(float value, byte callerId = 0);
    float GetLoadCurrentLimitation(byte callerId = 0);
    bool SetLoadCurrentLimitation(float value, byte callerId = 0);
    float GetOutputCapacity(byte callerId = 0);
    bool SetOutputCapacity(float value, byte callerId = 0);
}
