using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum FunctionGeneratorSequenceFinishBehaviour
   {
      VoltageOff = 0,
      HoldLevel = 1,
      StandardInput = 2,
      /// <summary>
      /// The sequence starts again.
      /// </summary>
      Restart = 3,
   }
}
