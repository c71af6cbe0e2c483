namespace Ixmeto.G5.Common
{
   public enum DigitalInputOutputState
   {
      Inactive = 0,
      Active = 1,
   }
}
