/*
 * Turns a user level into localized display text. Standard, Advanced, Power and Factory each have
 * an entry. Every other value, including the named Undefined and ReadOnly members, gets the
 * Unknown text.
 */
using Ixmeto.G5.Common;
using Ixmeto.G5.Resources.Resources;

namespace Ixmeto.G5.Common.EnumExtensions
{
      public static class UserLevelTypeExtensions
      {
         public static string ToResourceString(this UserLevelType level)
         {
            switch (level)
            {
               case UserLevelType.Standard:
                  return StringResources.UserLevelTypeStandard;

               case UserLevelType.Advanced:
                  return StringResources.UserLevelTypeAdvanced;

               case UserLevelType.Power:
                  return StringResources.UserLevelTypePower;

               case UserLevelType.Factory:
                  return StringResources.UserLevelTypeFactory;                 

               default:
                  return StringResources.Unknown;
            }
         }
      }
   }
