using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum FunctionGeneratorLegacyState
   {
      Running = 0,
      WaitForTrigger = 1,
      EndAction = 2,
      /// <summary>
      /// The function generator has not been started.
      /// </summary>
      NotStarted = 255,
   }
}
