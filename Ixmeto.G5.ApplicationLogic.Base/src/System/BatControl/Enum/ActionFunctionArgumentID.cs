/*
 * Defines the digital output identifiers that can be passed as action arguments, plus a read-side
 * copy with the same values that adds -1 for when no argument ID is available.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum
{
    [Serializable]
    public enum ActionFunctionArgumentID
    {
		None = 0,
		DigitalOutput1 = 1,
		DigitalOutput2 = 2,
		DigitalOutput3 = 3,
		DigitalOutput4 = 4,
		DigitalOutput5 = 5,
		DigitalOutput6 = 6,
	}
    
    /// <summary> ActionFunctionArgumentIDRead, ActionFunctionArgumentID with additional enums for reading functionality
    public enum ActionFunctionArgumentIDRead
    {
		NoArgumentIDAvailable = -1,
		None = 0,
		DigitalOutput1 = 1,
		DigitalOutput2 = 2,
		DigitalOutput3 = 3,
		DigitalOutput4 = 4,
		DigitalOutput5 = 5,
		DigitalOutput6 = 6,
	}
}
