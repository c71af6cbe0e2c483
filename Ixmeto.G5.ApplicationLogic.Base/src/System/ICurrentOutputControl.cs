/*
 * Reads and writes the current controller tuning. This covers generic controller parameters
 * selected by ControllerParameter, an anti-windup set value and minimum/maximum, and overshoot
 * maximum level and time. The overshoot values come in a working and a factory variant. Getters
 * return float and setters report acceptance as bool. In the factory pair,
 * GetCurrentFactoryOvershootMaximumLevel and SetCurrentOvershootFactoryMaximumLevel use a
 * different word order.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    public interface ICurrentOutputControl
    {
        float GetControlParameter(ControllerParameter parameter, byte callerId = 0);

        bool SetControlParameter(ControllerParameter parameter, float value, byte callerId = 0);

        float GetCurrentAntiWindupSet(byte callerId = 0);

        bool SetCurrentAntiWindupSet(float value, byte callerId = 0);

        float GetCurrentAntiWindupMinimumMaximum(byte callerId = 0);

        bool SetCurrentAntiWindupMinimumMaximum(float value, byte callerId = 0);

        float GetCurrentOvershootMaximumLevel(byte callerId = 0);

        bool SetCurrentOvershootMaximumLevel(float value, byte callerId = 0);

        float GetCurrentOvershootMaximumTime(byte callerId = 0);

        bool SetCurrentOvershootMaximumTime(float value, byte callerId = 0);

        float GetCurrentFactoryOvershootMaximumLevel(byte callerId = 0);

        bool SetCurrentOvershootFactoryMaximumLevel(float value, byte callerId = 0);

        float GetCurrentOvershootFactoryMaximumTime(byte callerId = 0);

        bool SetCurrentOvershootFactoryMaximumTime(float value, byte callerId = 0);
    }
}
