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
      SasAap = 5
   }
}
