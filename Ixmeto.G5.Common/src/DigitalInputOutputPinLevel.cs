namespace Ixmeto.G5.Common
{
   public enum DigitalInputOutputPinLevel
   {
      LowVoltage = 0,
      HighVoltage = 1,
      /// <summary>
      /// A pin level read that is none of the above.
      /// </summary>
      Unknown = 255,
   }
}
