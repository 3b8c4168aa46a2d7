using System;

namespace syroRex
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Returns int equivalent for enum.
        /// </summary>
        /// <param name="enumValue">Enum value</param>
        /// <returns>int equivalent</returns>
        //**********************
        public static int ToInt(this Enum enumValue)
        //**********************
        {
            // Gives the enum's underlying number, e.g. ViewPage.summary gives 2 because it is
            // third in declaration order.
            return Convert.ToInt32(enumValue);
        }
    }
}
