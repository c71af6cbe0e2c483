using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum ApplicationType
   {
      /// <summary>
      /// Zero is Unknown, so an unset value reads as Unknown.
      /// </summary>
      Unknown = 0,
      G5Control = 1,
      G5ESSControl = 2,
      G5SASControl = 3,
      G5NetApi = 4,
      G5WebApi = 5,
      G5HMI = 6,
      G5RCU = 7,
      /// <summary>
      /// The G5 API's factory system (the default of G5FactorySystem.CreateSystem).
      /// </summary>
      Factory = 10,
   }
}
