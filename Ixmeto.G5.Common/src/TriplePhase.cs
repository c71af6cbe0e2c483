/*
 * Names the three phases L1 to L3, numbered 0 to 2.
 */
using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum TriplePhase
   {
      L1 = 0,
      L2 = 1,
      L3 = 2,
   }
}
