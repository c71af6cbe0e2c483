/*
 * Serializable flash data width, X8, X16 or X32, coded 0 to 2.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    [Serializable]
    public enum FlashFormat
    {
        X8 = 0x00,
        X16 = 0x01,
        X32 = 0x02
    }
}
