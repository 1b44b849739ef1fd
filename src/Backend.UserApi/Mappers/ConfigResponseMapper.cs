using System.Text.RegularExpressions;
using Backend.UserApi.Responses;

namespace Backend.UserApi.Mappers
{
    internal class ConfigResponseMapper : ResponseMapper<ConfigResponse>
    {
        /// <summary>
        /// Quoted strings are read only after the base parse reports success. The base parse fills
        /// in the result state.
        /// </summary>
        internal override ConfigResponse FromResponse(string data)
        {
            ConfigResponse response = base.FromResponse(data);
            if (!response.IsSuccess) return response;

            ParseValues(response, data);
            return response;
        }

        private static void ParseValues(ConfigResponse response, string data)
        {
            // Matches single- or double-quoted strings, allowing backslash-escaped characters
            // inside. The quotes stay part of each match value.
            var quotedWordRegex = new Regex("([\"'])(?:(?=(\\\\?))\\2.)*?\\1");
            MatchCollection matches = quotedWordRegex.Matches(data);

            // A match followed only by a colon and the next match is a key with a string value;
            // keys with other values are skipped, and a repeated key keeps its last value.
            for (int i = 0; i + 1 < matches.Count; i++)
            {
                int keyEnd = matches[i].Index + matches[i].Length;
                if (data.Substring(keyEnd, matches[i + 1].Index - keyEnd).Trim() != ":") continue;
                response.Config[matches[i].Value] = matches[i + 1].Value;
                i++;
            }
        }
    }
}
