using System;

namespace Mystique.Shared
{
    /// <summary>
    /// Guard helpers that throw on bad arguments; each returns normally when the value passes, so
    /// callers can run them as a first line.
    /// </summary>
    internal class Check
    {
        /// <summary>
        /// Checks if not null
        /// </summary>
        /// <typeparam name="T">Type of value</typeparam>
        /// <param name="value">value to be checked</param>
        /// <param name="parameterName">name of param to check</param>
        /// <exception cref="ArgumentNullException">is value is null</exception>
        internal static void NotNull<T>(T value, string parameterName)
        {
            // For a value type T this comparison is never true, so only reference and nullable
            // values can fail here.
            if (value == null)
            {
                throw new ArgumentNullException(parameterName);
            }
        }

        /// <summary>
        /// Checks if value is not null, empty or with whitespaces
        /// </summary>
        internal static void IsNullOrWhiteSpace(string value, string parameterName)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                // The parameter name is passed as the exception message, not as ParamName.
                throw new ArgumentException(parameterName);
            }
        }

        /// <summary>
        /// Checks if value is not null or empty
        /// </summary>
        internal static void IsNullOrEmpty(string value, string parameterName)
        {
            // Unlike IsNullOrWhiteSpace above, a string of only spaces passes this check.
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException(parameterName);
            }
        }
    }
}
