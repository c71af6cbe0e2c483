/*
 * Names what starts a function generator: voltage on, manual, or an external input.
 */
using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum FunctionGeneratorTriggerMode
   {
      VoltageOn = 0,
      Manual = 1,
      ExternalInput = 2,
   }
}
