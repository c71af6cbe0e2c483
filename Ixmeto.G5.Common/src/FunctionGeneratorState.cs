/*
 * Names four function generator run states, from disabled (0) to paused (3).
 */
using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum FunctionGeneratorState
   {
      Disabled = 0,
      WaitingForTrigger = 1,
      Running = 2,
      Paused = 3,
   }
}
