using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum EquipmentUnderTestControlMode
   {
      /// <summary>
      /// Starts at 1, so 0 is no valid mode.
      /// </summary>
      VoltageControlled = 1,
      CurrentControlled = 2,
      /// <summary>
      /// Not set (a value read that is none of the others).
      /// </summary>
      Undefined = 0,
   }
}
