/*
 * Converts between enum member names and their int values for the enum type T given at each call.
 */
using System;

namespace TorsaLix.Helpers
{
    public static class EnumHelper
    {
        public static int ToEnumInt<T>(this string input) where T : struct
        {
            return Convert.ToInt32(Enum.Parse(typeof(T), input));
        }

        public static string ToEnumString<T>(this int input) where T : struct
        {
            return Convert.ToString(Enum.ToObject(typeof(T), input));
        }
    }
}
