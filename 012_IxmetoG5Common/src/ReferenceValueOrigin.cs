using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum ReferenceValueOrigin
   {
      ConstantZero = 0,
      AnalogDigitalInterface = 1,
      TalkInterface = 2,
      FunctionGenerator = 3,
      Hil = 4,
   }
}
