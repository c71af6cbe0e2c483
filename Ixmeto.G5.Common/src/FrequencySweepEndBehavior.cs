/*
 * Names what a frequency sweep does at its end, numbered 0 to 3.
 */
using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum FrequencySweepEndBehavior
   {
      Stay = 0,
      ReturnAndStay = 1,
      Repeat = 2,
      Reverse = 3,
   }
}
