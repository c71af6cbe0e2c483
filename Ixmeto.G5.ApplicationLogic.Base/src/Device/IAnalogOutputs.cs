/*
 * Reads and configures a single analog output, chosen by the AnalogOutput enum. Range, function,
 * user-defined value and user level each have a getter and a setter that returns a bool. The
 * normalized and actual voltages can only be read.
 */
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IAnalogOutputs
    {
        AnalogOutputRange GetRange(AnalogOutput analogOutput, byte callerId = 0);
        bool SetRange(AnalogOutput analogOutput, AnalogOutputRange range, byte callerId = 0);
        AnalogOutputFunction GetFunction(AnalogOutput analogOutput, byte callerId = 0);
        bool SetFunction(AnalogOutput analogOutput, AnalogOutputFunction function, byte callerId = 0);
        float GetNormalizedVoltage(AnalogOutput analogOutput, byte callerId = 0);
        /// <summary>
        /// The user-defined value is a float, set with SetUserDefinedValue, and it sits beside the
        /// UserDefined entry of AnalogOutputFunction.
        /// </summary>
        float GetUserDefinedValue(AnalogOutput analogOutput, byte callerId = 0);
        bool SetUserDefinedValue(AnalogOutput analogOutput, float value, byte callerId = 0);
        /// <summary>
        /// The user level uses UserLevelType from Ixmeto.G5.Common, which is why that namespace is
        /// imported.
        /// </summary>
        UserLevelType GetUserLevel(AnalogOutput analogOutput, byte callerId = 0);
        bool SetUserLevel(AnalogOutput analogOutput, UserLevelType userLevel, byte callerId = 0);
        float GetActualVoltage(AnalogOutput analogOutput, byte callerId = 0);
    }
}
