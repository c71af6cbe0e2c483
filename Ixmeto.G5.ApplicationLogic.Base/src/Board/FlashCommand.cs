/*
 * Serializable flash command codes: Reset is 0, followed by write, read and erase.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    [Serializable]
    public enum FlashCommand
    {
        Reset = 0x00,
        Write = 0x01,
        Read = 0x02,
        Erase = 0x03
    }
}
