using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum FunctionGeneratorPhysicalQuantity
   {
      Voltage = 0,
      Current = 1,
      Power = 2,
      /// <summary>
      /// A value read that is none of the above.
      /// </summary>
      NotSpecified = 255,
   }
}
