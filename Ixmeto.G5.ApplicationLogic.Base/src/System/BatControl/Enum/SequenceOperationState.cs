using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum
{
    /// <summary> Config: The sequence is currently configured. Ready: Sequence configuration has been finished successfully, the sequence can be used by the cell tester.
    /// </summary>
    public enum SequenceOperationState
    {
		/// <summary>
		/// A sequence can be used by the cell tester only after it reaches Ready.
		/// </summary>
		Config = 0,
		Ready = 1,
	}
}
