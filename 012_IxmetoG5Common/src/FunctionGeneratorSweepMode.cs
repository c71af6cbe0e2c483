using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum FunctionGeneratorSweepMode
   {
      Linear = 0,
      LinearStep = 1,
      Exponential = 2,
      ExponentialStep = 3,
   }
}
