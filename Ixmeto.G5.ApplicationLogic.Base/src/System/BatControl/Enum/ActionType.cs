using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum
{
    /// <summary> PreAction:The action is executed prior to the execution of the block PostActon:The action is executed after block completion
    [Serializable]
    public enum ActionType
    {
		/// <summary>
		/// Zero makes PreAction the default, so an action without an explicit type runs before its
		/// block.
		/// </summary>
		PreAction = 0,
		PostAction = 1,
	}
}
