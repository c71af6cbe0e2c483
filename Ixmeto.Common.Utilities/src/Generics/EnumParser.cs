using System;

namespace Ixmeto.Common.Utilities.Generics
{
    /// <summary>
    /// Turns raw numbers, such as device data, into enum members; a number that names no member
    /// gives the fallback (ParseEnum, ToEnum) or false (TryParseEnum).
    /// </summary>
    public static class EnumParser
    {
        public static TEnum ParseEnum<TEnum>(this int raw, TEnum fallback) where TEnum : struct
        {
            return TryParseEnum(raw, out TEnum result) ? result : fallback;
        }

        public static TEnum ParseEnum<TEnum>(this long raw, TEnum fallback) where TEnum : struct
        {
            return TryParseEnum(raw, out TEnum result) ? result : fallback;
        }

        public static TEnum ToEnum<TEnum>(this int raw, TEnum fallback = default) where TEnum : struct
        {
            return ParseEnum(raw, fallback);
        }

        public static TEnum ToEnum<TEnum>(this long raw, TEnum fallback = default) where TEnum : struct
        {
            return ParseEnum(raw, fallback);
        }

        public static bool TryParseEnum<TEnum>(this int raw, out TEnum result) where TEnum : struct
        {
            return TryParseEnum((long)raw, out result);
        }

        public static bool TryParseEnum<TEnum>(this long raw, out TEnum result) where TEnum : struct
        {
            result = default;
            Type type = typeof(TEnum);
            if (!type.IsEnum)
            {
                return false;
            }

            object value;
            try
            {
                // Converts to the enum's underlying type; a number outside that type is no member.
                value = Convert.ChangeType(raw, Enum.GetUnderlyingType(type));
            }
            catch (OverflowException)
            {
                return false;
            }

            if (!Enum.IsDefined(type, value))
            {
                return false;
            }

            result = (TEnum)Enum.ToObject(type, value);
            return true;
        }
    }
}
