using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum
{
    /// <summary> ManualStartViaStartCommand: The sequence is started manually via start command by the communication partner.
    /// </summary>
    [Serializable]
    public enum SequenceStartMode
    {
		/// <summary>
		/// Manual start through the start command is the only defined start mode; Unknown uses 99.
		/// </summary>
		ManualStartViaStartCommand = 0,
		Unknown = 99,
	}
}
