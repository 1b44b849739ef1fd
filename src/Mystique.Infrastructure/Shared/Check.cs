using System;

namespace Mystique.Shared
{
    /// <summary>
    /// Guard helpers that throw on bad arguments; the parameter name is passed through so the
    /// exception names the failing argument.
    /// </summary>
    internal class Check
    {
        /// <summary>
        /// Throws an <see cref="ArgumentNullException"/> when the value is null.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <param name="parameterName">The name of the parameter that is being checked.</param>
        internal static void NotNull<T>(T value, string parameterName)
        {
            // Equals with null works for any T; for a non-nullable value type it is never null, so
            // the check never throws.
            if (Equals(value, null))
            {
                throw new ArgumentNullException(parameterName);
            }
        }

        /// <summary>
        /// Throws an <see cref="ArgumentException"/> when the value is null, empty or white space.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <param name="parameterName">The name of the parameter that is being checked.</param>
        internal static void IsNullOrWhiteSpace(string value, string parameterName)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                // The name goes in as the message, not as ParamName, because only one string is
                // passed.
                throw new ArgumentException(parameterName);
            }
        }

        /// <summary>
        /// Throws an <see cref="ArgumentException"/> when the value is null or empty.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <param name="parameterName">The name of the parameter that is being checked.</param>
        internal static void IsNullOrEmpty(string value, string parameterName)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException(parameterName);
            }
        }
    }
}
