namespace Ixmeto.G5.Common
{
   public enum DigitalInputOutputPinLevel
   {
      LowVoltage = 0,
      HighVoltage = 1,
   }
}
