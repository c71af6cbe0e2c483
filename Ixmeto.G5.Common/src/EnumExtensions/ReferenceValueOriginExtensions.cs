using System.Text.RegularExpressions;

using Ixmeto.G5.Common;

namespace Ixmeto.G5.Common.EnumExtensions
{
   public static class ReferenceValueOriginExtensions
   {
      /// <summary>
      /// Builds display text for a reference value origin without resources. TalkInterface is shown
      /// as "User Input", and every other value has its enum name split into words.
      /// </summary>
      public static string ToResourceString(this ReferenceValueOrigin origin)
      {
         if (origin == ReferenceValueOrigin.TalkInterface)
            return "User Input";

         return SplitCamelCase(origin.ToString());
      }

      private static string SplitCamelCase(string input)
      {
         // Splits only where a lowercase letter meets an uppercase one, so "ConstantZero" becomes
         // "Constant Zero" while "Hil" or a number such as "7" stays whole.
         string pattern = "(?<=[a-z])(?=[A-Z])";
         string[] words = Regex.Split(input, pattern);
         return string.Join(" ", words);
      }
   }
}
