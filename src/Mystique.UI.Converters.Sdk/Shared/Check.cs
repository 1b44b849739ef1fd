/*
 * Guard helpers that throw when an argument is missing: NotNull on null, IsNullOrEmpty on null or
 * empty text, and IsNullOrWhiteSpace also on whitespace-only text.
 */
using System;

namespace Mystique.Shared
{
	internal class Check
	{
		internal static void NotNull<T>(T value, string parameterName)
		{
			if (value == null)
				throw new ArgumentNullException(parameterName);
		}

		internal static void IsNullOrWhiteSpace(string value, string parameterName)
		{
			if (string.IsNullOrWhiteSpace(value))
				throw new ArgumentException(parameterName);
		}

		internal static void IsNullOrEmpty(string value, string parameterName)
		{
			if (string.IsNullOrEmpty(value))
				throw new ArgumentException(parameterName);
		}
	}
}
