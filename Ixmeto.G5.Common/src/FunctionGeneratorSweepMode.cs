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
      /// <summary>
      /// A value read that is none of the above.
      /// </summary>
      Undefined = 255,
   }
}
