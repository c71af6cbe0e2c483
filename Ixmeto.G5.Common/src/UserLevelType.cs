using System;

namespace Ixmeto.G5.Common
{
   /// <remarks>The enum values are accepted by the User Management.</remarks>
   [Serializable]
   public enum UserLevelType
   {
      /// <summary>
      /// The values are fixed and not a running index, so keep each number unchanged.
      /// </summary>
      Standard = 3,
      Advanced = 7,
      Power = 9,
      Factory = 12,
      /// <summary>
      /// No user level (a value read that is none of the others).
      /// </summary>
      Undefined = 0,
      ReadOnly = 1,
   }
}
