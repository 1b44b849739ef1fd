/*
 * Static guard helpers that throw when an argument is null or, for strings, empty or
 * whitespace-only.
 */
using System;

namespace Mystique.Shared
{
    internal class Check
    {
        internal static void NotNull<T>(T value, string parameterName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(parameterName);
            }
        }

        /// <summary>
        /// Throws for null, "", or a string of only spaces or tabs. The parameter name is passed as
        /// the exception's message argument.
        /// </summary>
        internal static void IsNullOrWhiteSpace(string value, string parameterName)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentException(parameterName);
            }
        }

        internal static void IsNullOrEmpty(string value, string parameterName)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException(parameterName);
            }
        }
    }
}
