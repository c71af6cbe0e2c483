/*
 * Names the two control loops, primary (0) and secondary (1).
 */
using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum ControlLoop
   {
      Primary = 0,
      Secondary = 1,
   }
}
