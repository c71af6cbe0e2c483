using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum
{
    /// <summary> Stop:Stop the sequence ManualStart:Start of the sequence that is defined within the SequenceStartmode Pause:Pausing the current sequence execution. Can only be used with start mode=ManualStart, sequence state must be "Running"
    /// Resume:Resumes the execution of a sequence that was previously paused with the run command pause. Can only be used with start mode=ManualStart, sequence state must be "Paused"
    /// SkipToTheNextBlock: The sequence will skip the current running block and execute the next block. If the current running block is the last in the sequence, the sequence will stop after skipping the block.
    /// </summary>
    public enum SequenceCommand
    {
		/// <summary>
		/// Stop is zero, so a command left at its default stops the sequence.
		/// </summary>
		Stop = 0,
		ManualStart = 1,
		/// <summary>
		/// Pause needs ManualStart mode and state Running; Resume needs ManualStart mode and state
		/// Paused.
		/// </summary>
		Pause = 2,
		Resume = 3,
		/// <summary>
		/// When this skips the last block the sequence stops.
		/// </summary>
		SkipToTheNextBlock = 4,
	}
}
