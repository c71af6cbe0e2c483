/*
 * Names quadrants Q1 and Q4 by their own numbers, 1 and 4.
 */
using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum Quadrant
   {
      Q1 = 1,
      Q4 = 4,
   }
}
