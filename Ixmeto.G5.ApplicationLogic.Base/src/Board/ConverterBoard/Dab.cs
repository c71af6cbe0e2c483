/*
 * Lists the flash targets (two CPUs, FPGA, external) and the firmware buffer sections, which are
 * numbered from 1.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    #region Enums

    [Serializable]
    public enum FlashSelection
    {
        Cpu1,
        Cpu2,
        Fpga,
        External
    }
    [Serializable]
    public enum FirmwareSection
    {
        Buffer1 = 1,
        Buffer2 = 2
    }
    #endregion
}
