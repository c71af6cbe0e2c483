/*
 * Names the kinds of HMI a device can have, with None as 0.
 */
using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum HmiType
   {
      None = 0,
      Hmi = 1,
      Rcu = 2,
      RcuI = 3,
      Headless = 4,
   }
}
