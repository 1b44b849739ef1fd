/*
 * Argument guards: each check returns when the value passes and otherwise throws, so callers run
 * it as a precondition before using the value.
 */
using System;

namespace Mystique.Shared
{
    internal class Check
    {
        internal static void NotNull<T>(T value, string parameterName)
        {
            if (!(value is null)) return;

            throw new ArgumentNullException(parameterName);
        }

        internal static void IsNullOrWhiteSpace(string value, string parameterName)
        {
            if (!string.IsNullOrWhiteSpace(value)) return;

            // The parameter name is passed as the exception message, not as ParamName.
            throw new ArgumentException(parameterName);
        }

        internal static void IsNullOrEmpty(string value, string parameterName)
        {
            if (!string.IsNullOrEmpty(value)) return;

            throw new ArgumentException(parameterName);
        }
    }
}
