/*
 * Converts between enum member names and their integer values for enum type T, in both directions.
 */
using System;

namespace PsService.Helpers
{
    public static class EnumHelper
    {
        public static int ToEnumInt<T>(this string input) where T: struct 
        {
            return Convert.ToInt32(Enum.Parse(typeof(T), input));
        }

        public static string ToEnumString<T>(this int input) where T : struct
        {
            return Convert.ToString(Enum.ToObject(typeof(T), input));
        }
    }
}
