/*
 * Names the quantity a function generator controls: voltage, current or power.
 */
using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum FunctionGeneratorControlMode
   {
      Voltage = 0,
      Current = 1,
      Power = 2,
   }
}
