/*
 * Enumerates firmware images by board and part. Controller board values run 10 to 12 and converter
 * board values run 20 to 24, with hex and decimal literals mixed (0x0a is 10 and 0x15 is 21).
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    using global::System;

    [Serializable]
    public enum BroadcastFirmwareType
    {
        ControllerBoardCpu = 0x0a,
        ControllerBoardFpga = 11,        
        ControllerBoardBootLoader = 12,
        ConverterBoardCpu1 = 20,
        ConverterBoardCpu2 = 0x15,
        ConverterBoardFpga = 0x16,
        ConverterBoardBootLoader = 0x17,
        ConverterBoardDabLut = 0x18,        
    }
}
