/*
 * Serializable return codes for flash operations. 0 means done and 1 means busy, 0x02 to 0x0b are
 * specific errors, and 0x20 to 0x29 are ten user error slots. No member uses the values 0x0c to
 * 0x1f.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    [Serializable]
    public enum FlashReturnCode
    {
        FlacReturnDone = 0x00,
        FlacReturnBusy = 0x01,
        FlacReturnError = 0x02,
        FlacReturnErrorNotReady = 0x03,
        FlacReturnErrorAccessDenied = 0x04,
        FlacReturnErrorInvalidAddress = 0x05,
        FlacReturnErrorOverflow = 0x06,
        FlacReturnErrorTimeout = 0x07,
        FlacReturnErrorFlashNotErased = 0x08,
        FlacReturnErrorVerify = 0x09,
        FlacReturnErrorBufferEmpty = 0x0a,
        FlacReturnErrorInternal = 0x0b,
        FlacReturnErrorUser1 = 0x20,
        FlacReturnErrorUser2 = 0x21,
        FlacReturnErrorUser3 = 0x22,
        FlacReturnErrorUser4 = 0x23,
        FlacReturnErrorUser5 = 0x24,
        FlacReturnErrorUser6 = 0x25,
        FlacReturnErrorUser7 = 0x26,
        FlacReturnErrorUser8 = 0x27,
        /// <summary>
        /// 40 in decimal equals 0x28, so the ten user codes run without a gap from 0x20 to 0x29.
        /// </summary>
        FlacReturnErrorUser9 = 40,
        FlacReturnErrorUser10 = 0x29
    }
}
