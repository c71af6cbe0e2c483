/*
 * Names the two phases of a double-phase setup, numbered 0 and 1.
 */
using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum DoublePhase
   {
      PhaseA = 0,
      PhaseB = 1,
   }
}
