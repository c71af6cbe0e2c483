namespace Ixmeto.G5.Common
{
   public enum DigitalInputOutputDirection
   {
      Input = 0,
      Output = 1,
      /// <summary>
      /// A direction read that is none of the above.
      /// </summary>
      Unknown = 255,
   }
}
