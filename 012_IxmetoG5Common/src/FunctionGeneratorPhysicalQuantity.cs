using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum FunctionGeneratorPhysicalQuantity
   {
      Voltage = 0,
      Current = 1,
      Power = 2,
      Torque = 3,
   }
}
