using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum FunctionGeneratorSweepDwellMode
   {
      TimePerPoint = 0,
      PeriodsPerPoint = 1,
      /// <summary>
      /// A value read that is none of the above.
      /// </summary>
      Undefined = 255,
   }
}
