/*
 * Returns every declared value of an enum type as a typed sequence, built with Enum.GetValues and
 * a cast.
 */
namespace Belnenor.Services.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class EnumUtil
    {
        public static IEnumerable<T> GetValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
    }
}
