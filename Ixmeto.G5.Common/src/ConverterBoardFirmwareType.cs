/*
 * Names the five firmware kinds on a converter board, numbered 0 to 4.
 */
using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum ConverterBoardFirmwareType
   {
      Cpu1 = 0,
      Cpu2 = 1,
      Fpga = 2,
      BootLoader = 3,
      DabLut = 4,
   }
}
