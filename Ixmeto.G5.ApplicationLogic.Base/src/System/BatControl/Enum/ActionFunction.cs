using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum
{
    /// <summary> 
    /// NoActionFunction: Guard value
    /// DigitalOutput:The action function is sending a digital output signal to the cell tester
    /// NextBlock:The action function is starting the next block within the sequence 
    /// QuitSequence:The action function is quitting the sequence that is running
    /// VoltageOff: The action function is disabling the output voltage of the cell tester
    /// ControllerMode: Changes the controller mode to set activation limits 
    [Serializable]
    public enum ActionFunction
    {
        /// <summary>
        /// Zero is a guard value, so an action whose function was never set is distinguishable from
        /// a real function.
        /// </summary>
        NoActionFunction = 0, 
        /// <summary>
        /// The matching output is chosen through the action's argument id, DigitalOutput1 to
        /// DigitalOutput6.
        /// </summary>
        DigitalOutput = 1, 
        NextBlock = 2, 
        QuitSequence = 3,
        VoltageOff = 4,
        ControllerMode = 5,
    }
}
