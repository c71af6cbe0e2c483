/*
 * Names the firmware kinds on a controller board, numbered 0 to 2.
 */
using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum ControllerBoardFirmwareType
   {
      Cpu = 0,
      Fpga = 1,
      BootLoader = 2,
   }
}
