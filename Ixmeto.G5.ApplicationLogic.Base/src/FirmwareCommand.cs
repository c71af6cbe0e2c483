using System;


// Do not add any other using statements! This way removing unused using statements should cause compiler errors.

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>
    /// Firmware Update commands.
    /// </summary>
    [Serializable]
    public enum FirmwareCommand
    {
        /// <summary>
        /// Enum order sets the underlying values None=0, Reset=1 and Start=2, so members must not
        /// be reordered.
        /// </summary>
        None,

        Reset,

        Start
    }
}
