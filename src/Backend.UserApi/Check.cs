using System;

namespace Backend.UserApi
{
	internal static class Check
	{
		internal static void NotNull<T>(T value, string parameterName)
		{
			// For value types this comparison is always false, so only references and nullables
			// are checked.
			if (value == null)
			{
				throw new ArgumentNullException(parameterName);
			}
		}
	}
}
