/*
 * Serializable state of a flash operation, coded 0 to 2; IFlashAccess returns it for both write
 * and erase.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    [Serializable]
    public enum FlashOperationState
    {
        Idle = 0x00,
        Running = 0x01,
        Error = 0x02
    }
}
