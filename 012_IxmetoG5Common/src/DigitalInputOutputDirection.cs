namespace Ixmeto.G5.Common
{
   public enum DigitalInputOutputDirection
   {
      Input = 0,
      Output = 1,
   }
}
