using System;

namespace Mystique.Extensions
{
    public static class StringExtension
    {
        /// <summary>
        /// string.Contains with a comparison, which net48 lacks.
        /// </summary>
        public static bool Contains(this string source, string value, StringComparison comparisonType)
        {
            return source.IndexOf(value, comparisonType) >= 0;
        }
    }
}
