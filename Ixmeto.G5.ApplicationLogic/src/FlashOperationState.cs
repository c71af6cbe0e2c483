using System;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// Represents the different states of a flash operation.
    /// </summary>
    [Serializable]
    public enum FlashOperationState
    {
        /// <summary>
        /// Idle is the default value because it is declared first.
        /// </summary>
        Idle,
        Running,
        Canceled,
        Error,
        Timeout
    }
}
