namespace Ixmeto.G5.Common
{
   public enum DigitalInputOutputState
   {
      Inactive = 0,
      Active = 1,
      /// <summary>
      /// A state read that is none of the above.
      /// </summary>
      Unknown = 255,
   }
}
