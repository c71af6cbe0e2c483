/*
 * Declares per-output reads and writes of a device's digital outputs, and each call names the
 * DigitalOutput it acts on. State and pin level are read-only. Direction, function, polarity,
 * user-defined state and user level have setters that return a bool. Custom function change is
 * switched by an enable call and a disable call, with a getter to read it. The shared types are
 * qualified with Common. rather than imported.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// The digital outputs of a device: state, direction, function, polarity, user-defined state, user level and pin level per output.
    /// </summary>
    public interface IDigitalOutputs
    {
        Common.DigitalInputOutputState GetState(DigitalOutput digitalOutput, byte callerId = 0);
        Common.DigitalInputOutputDirection GetDirection(DigitalOutput digitalOutput, byte callerId = 0);
        bool SetDirection(DigitalOutput digitalOutput, Common.DigitalInputOutputDirection direction, byte callerId = 0);
        DigitalOutputFunction GetFunction(DigitalOutput digitalOutput, byte callerId = 0);
        bool SetFunction(DigitalOutput digitalOutput, DigitalOutputFunction function, byte callerId = 0);
        Common.DigitalInputOutputPolarity GetPolarity(DigitalOutput digitalOutput, byte callerId = 0);
        bool SetPolarity(DigitalOutput digitalOutput, Common.DigitalInputOutputPolarity polarity, byte callerId = 0);
        /// <summary>
        /// These two calls take no value: the output alone picks which switch is turned on or off,
        /// and IsCustomFunctionChangeEnabled reads the result.
        /// </summary>
        bool EnableCustomFunctionChange(DigitalOutput digitalOutput, byte callerId = 0);
        bool DisableCustomFunctionChange(DigitalOutput digitalOutput, byte callerId = 0);
        bool IsCustomFunctionChangeEnabled(DigitalOutput digitalOutput, byte callerId = 0);
        /// <summary>
        /// The user-defined state has its own getter and setter, apart from the state read by
        /// GetState.
        /// </summary>
        Common.DigitalInputOutputState GetUserDefinedState(DigitalOutput digitalOutput, byte callerId = 0);
        bool SetUserDefinedState(DigitalOutput digitalOutput, Common.DigitalInputOutputState state, byte callerId = 0);
        Common.UserLevelType GetUserLevel(DigitalOutput digitalOutput, byte callerId = 0);
        bool SetUserLevel(DigitalOutput digitalOutput, Common.UserLevelType userLevel, byte callerId = 0);
        Common.DigitalInputOutputPinLevel GetPinLevel(DigitalOutput digitalOutput, byte callerId = 0);
    }
}
