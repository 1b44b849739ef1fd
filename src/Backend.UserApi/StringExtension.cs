using System;
using System.Collections.Generic;

namespace Backend.UserApi
{
	public static class StringExtension
	{
		private static readonly Dictionary<string, string> SecuredStrings = new Dictionary<string, string>();

		internal static string MakeInsensitive(this string input, SecureLevel secureLevel)
		{
			string masked = Mask(input, secureLevel);
			// The first masking of a given input is the one remembered. A later call with a
			// different SecureLevel returns the new mask but leaves the stored one unchanged. The
			// dictionary is static and shared by every request, so it is used under its lock.
			lock (SecuredStrings)
			{
				if (!SecuredStrings.ContainsKey(input))
				{
					SecuredStrings.Add(input, masked);
				}
			}
			return masked;
		}

		internal static string PreventSensitivity(this string input)
		{
			lock (SecuredStrings)
			{
				foreach (KeyValuePair<string, string> securedString in SecuredStrings)
				{
					// Entries whose mask equals the input, such as SecureLevel.None, are skipped.
					// Replacements apply in dictionary order, so a key that contains another key may
					// be masked only in part.
					if (input.Contains(securedString.Key) && !securedString.Key.Equals(securedString.Value, StringComparison.Ordinal))
					{
						input = input.Replace(securedString.Key, securedString.Value);
					}
				}
			}

			return input;
		}

		private static string Mask(string input, SecureLevel secureLevel)
		{
			switch (secureLevel)
			{
				case SecureLevel.None:
					return input;
				case SecureLevel.Weak:
					// The count of leading characters masked is truncated. For example, a length
					// of 10 masks 2 at Weak, 5 at Medium, 7 at Strong and all 10 at Absolute.
					// Inputs under 4 characters are unchanged at Weak.
					return MaskStart(input, (int)(input.Length * 0.25));
				case SecureLevel.Medium:
					return MaskStart(input, (int)(input.Length * 0.5));
				case SecureLevel.Strong:
					return MaskStart(input, (int)(input.Length * 0.75));
				case SecureLevel.Absolute:
					return MaskStart(input, input.Length);
				default:
					return input;
			}
		}
		
		/// <summary>
		/// The length must not exceed input.Length, which every caller in Mask satisfies because
		/// their factor is at most 1.
		/// </summary>
		private static string MaskStart(string input, int length)
		{
			char[] charInput = input.ToCharArray();
			for (int i = 0; i < length; i++)
			{
				charInput[i] = '*';
			}
			return new string(charInput);
		}
	}
}
