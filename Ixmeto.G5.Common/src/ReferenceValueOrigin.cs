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
      /// <summary>
      /// The internal multiplexer of the device (a source value read that is none of the above).
      /// </summary>
      InternalMux = 255,
   }
}
