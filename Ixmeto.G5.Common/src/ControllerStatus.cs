using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum ControllerStatus
   {
      /// <summary>
      /// Off is 0; every other member names a control type together with min, set or max, except
      /// resistance, which has only Set.
      /// </summary>
      Off = 0,
      VoltageControlMinimum = 1,
      VoltageControlSet = 2,
      VoltageControlMaximum = 3,
      CurrentControlMinimum = 4,
      CurrentControlSet = 5,
      CurrentControlMaximum = 6,
      PowerControlMinimum = 7,
      PowerControlSet = 8,
      PowerControlMaximum = 9,
      ResistanceControlSet = 10,
      /// <summary>
      /// A status read that is none of the above.
      /// </summary>
      Unknown = 255,
   }
}
