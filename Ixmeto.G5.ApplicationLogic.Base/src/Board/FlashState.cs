using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    /// <summary>
    /// The overall state of the flash interface. It is distinct from FlashOperationState.
    /// </summary>
    [Serializable]
    public enum FlashState
    {
        Ready = 0x00,
        Erase = 0x01,
        Write = 0x02,
        Read = 0x03,
        Error = 0x04
    }
}
