/*
 * Names the two product types, IND (0) and Performance (1).
 */
using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum ProductType
   {
      IND = 0,
      Performance = 1,
   }
}
