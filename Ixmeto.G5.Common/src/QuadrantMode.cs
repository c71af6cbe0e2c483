/*
 * Names the allowed quadrants. Q4 is 2 here but 4 in Quadrant, so don't convert between the two by
 * number.
 */
using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum QuadrantMode
   {
      Bidirectional = 0,
      Q1 = 1,
      Q4 = 2,
   }
}
