/*
 * Names whether reverse polarity is installed, not installed, partly installed or unknown.
 */
using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum ReversePolarityInstallationStatus
   {
      NotInstalled = 0,
      Installed = 1,
      PartiallyInstalled = 2,
      Unknown = 3,
   }
}
