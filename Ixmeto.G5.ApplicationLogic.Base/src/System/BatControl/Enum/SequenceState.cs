using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum
{
    /// <summary> Stopped: The sequence is currently stopped.  Running: Sequence execution has been started successfully. Paused: The execution of the sequence has been paused. Error: During sequencing an error happened and sequencing was stopped.
    /// </summary>
    public enum SequenceState
    {
		/// <summary>
		/// Error means sequencing stopped because of a fault, which is different from a normal
		/// Stop.
		/// </summary>
		Stopped = 0,
		Running = 1,
		Paused = 2,
		Error = 3,
		Unknown = 99,
	}
}
