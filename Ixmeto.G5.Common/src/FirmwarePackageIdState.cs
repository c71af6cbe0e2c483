/*
 * Names three states of firmware package IDs: consistent, inconsistent or unknown.
 */
namespace Ixmeto.G5.Common
{
   public enum FirmwarePackageIdState
   {
      Consistent = 0,
      Inconsistent = 1,
      Unknown = 2,
   }
}
