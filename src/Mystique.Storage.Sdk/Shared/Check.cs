/*
 * Static argument guards that throw on a null value or an empty or blank string.
 */
using System;

namespace Mystique.Shared
{
    internal class Check
    {
        /// <summary>
        /// For a non-nullable value type the null test is false, so it does not throw.
        /// </summary>
        internal static void NotNull<T>(T value, string parameterName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(parameterName);
            }
        }

        internal static void IsNullOrWhiteSpace(string value, string parameterName)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                // This throws when the string is blank; parameterName becomes the exception
                // message, not ParamName.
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
