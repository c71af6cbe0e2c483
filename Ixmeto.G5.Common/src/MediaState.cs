/*
 * Names whether a network link is down (0) or up (1).
 */
using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum MediaState
   {
      LinkDown = 0,
      LinkUp = 1,
   }
}
