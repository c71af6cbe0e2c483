/*
 * Reads and configures a single analog input, chosen by the AnalogInput enum. Range, function and
 * user level each have a getter and a setter. The normalized and actual voltages are read as
 * floats.
 */
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IAnalogInputs
    {
        AnalogInputRange GetRange(AnalogInput analogInput, byte callerId = 0);
        /// <summary>
        /// Each setter returns a bool rather than void, so callers can check the outcome.
        /// </summary>
        bool SetRange(AnalogInput analogInput, AnalogInputRange range, byte callerId = 0);
        float GetNormalizedVoltage(AnalogInput analogInput, byte callerId = 0);
        AnalogInputFunction GetFunction(AnalogInput analogInput, byte callerId = 0);
        bool SetFunction(AnalogInput analogInput, AnalogInputFunction function, byte callerId = 0);
        /// <summary>
        /// The user level uses UserLevelType from Ixmeto.G5.Common, which is why that namespace is
        /// imported.
        /// </summary>
        UserLevelType GetUserLevel(AnalogInput analogInput, byte callerId = 0);
        bool SetUserLevel(AnalogInput analogInput, UserLevelType userLevel, byte callerId = 0);
        float GetActualVoltage(AnalogInput analogInput, byte callerId = 0);
    }
}
