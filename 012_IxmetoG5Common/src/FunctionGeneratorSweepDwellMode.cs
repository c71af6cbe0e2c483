using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum FunctionGeneratorSweepDwellMode
   {
      TimePerPoint = 0,
      PeriodsPerPoint = 1,
   }
}
