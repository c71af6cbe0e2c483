using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum OptionCardType
   {
      Can = 0,
      Gpib = 1,
      /// <summary>The option card type is undefined.</summary>
      Undefined = 255,
   }
}
