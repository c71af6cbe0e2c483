using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum OperatingMode
   {
      /// <summary>
      /// Starts at 1, so 0 is no valid mode.
      /// </summary>
      Parallel = 1,
      Serial = 2,
      Matrix = 3,
      /// <summary>
      /// A single unit, not part of a multi unit system.
      /// </summary>
      Rectifier = 0,
   }
}
