using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum Waveform
   {
      Sine = 0,
      Rectangle = 1,
      Triangle = 2,
      UserDefined = 3,
      Aap = 4,
      SasAap = 5,
      /// <summary>
      /// A value read that is none of the above.
      /// </summary>
      Undefined = 255,
   }
}
