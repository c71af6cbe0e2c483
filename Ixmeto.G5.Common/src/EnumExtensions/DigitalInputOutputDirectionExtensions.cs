/*
 * Turns a digital I/O direction into localized display text from StringResources. Input and Output
 * have their own entries, and every other value, Unknown or an undefined number, gets the Unknown
 * text.
 */
using Ixmeto.G5.Common;
using Ixmeto.G5.Resources.Resources;

namespace Ixmeto.G5.Common.EnumExtensions
{
   public static class DigitalInputOutputDirectionExtensions
   {
      public static string ToResourceString(this DigitalInputOutputDirection direction)
      {
         switch (direction)
         {
            case DigitalInputOutputDirection.Input:
               return StringResources.Input;

            case DigitalInputOutputDirection.Output:
               return StringResources.Output;

            default:
               return StringResources.Unknown;
         }
      }
   }
}
