/*
 * Declares per-input reads and writes of a device's digital inputs, and each call names the
 * DigitalInput it acts on. State, raw state and pin level are read-only. Function, polarity and
 * user level each have a setter that returns a bool.
 */
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// The digital inputs of a device: state, function, polarity, user level and pin level per input.
    /// </summary>
    public interface IDigitalInputs
    {
        DigitalInputOutputState GetState(DigitalInput digitalInput, byte callerId = 0);
        DigitalInputFunction GetFunction(DigitalInput digitalInput, byte callerId = 0);
        bool SetFunction(DigitalInput digitalInput, DigitalInputFunction function, byte callerId = 0);
        DigitalInputOutputPolarity GetPolarity(DigitalInput digitalInput, byte callerId = 0);
        bool SetPolarity(DigitalInput digitalInput, DigitalInputOutputPolarity polarity, byte callerId = 0);
        /// <summary>
        /// Returns the same DigitalInputOutputState type as GetState, read as the input's raw
        /// state.
        /// </summary>
        DigitalInputOutputState GetRawState(DigitalInput digitalInput, byte callerId = 0);
        UserLevelType GetUserLevel(DigitalInput digitalInput, byte callerId = 0);
        bool SetUserLevel(DigitalInput digitalInput, UserLevelType userLevel, byte callerId = 0);
        DigitalInputOutputPinLevel GetPinLevel(DigitalInput digitalInput, byte callerId = 0);
    }
}
