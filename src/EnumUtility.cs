/*
 * Converts an int to any enum type. A value with no matching member is kept as that number, not
 * rejected.
 */
using System;

namespace ThreeKingdomsZhaoyun
{
    public static class EnumUtility
    {
        /// <summary>
        /// 整数转枚举
        /// </summary>
        public static T IntConvertToEnum<T>(int value) where T : Enum
        {
            return (T)Enum.ToObject(typeof(T), value);
        }
    }
}
