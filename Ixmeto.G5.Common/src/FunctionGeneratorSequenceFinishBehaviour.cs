/*
 * Names what follows a finished function generator sequence, numbered 0 to 2.
 */
using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum FunctionGeneratorSequenceFinishBehaviour
   {
      VoltageOff = 0,
      HoldLevel = 1,
      StandardInput = 2,
   }
}
