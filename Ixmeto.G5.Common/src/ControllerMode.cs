/*
 * Names four control modes, numbered from 1, so 0 matches no member.
 */
using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum ControllerMode
   {
      VoltageControlled = 1,
      CurrentControlled = 2,
      PowerControlled = 3,
      ResistanceControlled = 4,
   }
}
