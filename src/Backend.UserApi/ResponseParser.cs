using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
using Backend.UserApi.Responses;
using Backend.UserApi.Model.Enums;
using Backend.UserApi.Misc;

namespace Backend.UserApi
{
	internal static class ResponseParser
	{
		internal static T Parse<T>(string data) where T : BaseResponse
		{
			try
			{
				return Deserialize<T>(data);
			}
			catch (SerializationException exception)
			{
				// Builds an empty T through its non-public constructor, so a reply that is not
				// valid JSON still comes back as a failed response instead of throwing. Only
				// SerializationException is caught; any other failure propagates to the caller.
				var response = (T)Activator.CreateInstance(typeof(T), true);
				response.SetError(exception.Message);
				return response;
			}
		}

		private static T Deserialize<T>(string data) where T : BaseResponse
		{
            var serializer = new DataContractJsonSerializer(typeof(T));
			// The text is encoded as UTF-16 little-endian; DataContractJsonSerializer detects that
			// encoding from the bytes, so the encoding passed to GetBytes must stay one the
			// serializer can detect.
			using (var memoryStream = new MemoryStream(Encoding.Unicode.GetBytes(data)))
			{
				var rawResult = (T)serializer.ReadObject(memoryStream);
				string result = rawResult.RawResult;
				// The "result" field is kept raw and also mapped to a ResponseResult. An unknown
				// or missing value maps to None rather than failing.
				ResponseResult responseResult = ParseResponseResult(result);
				rawResult.SetResult(result, responseResult);
                // A reply counts as failed when it carries an error text or the result is
                // NotAuthorized. For NotAuthorized with no error text, the raw result string
                // becomes the error, so Error is never left empty in that case unless the raw
                // result is empty too.
                if (!string.IsNullOrEmpty(rawResult.Error) || rawResult.Result == ResponseResult.NotAuthorized)
				{
					string error = rawResult.Error ?? rawResult.RawResult;
					rawResult.SetError(error);
				}
				return rawResult;
			}
		}

        private static ResponseResult ParseResponseResult(string result)
		{
			if (string.IsNullOrEmpty(result))
			{
				return ResponseResult.None;
			}

			// Matching ignores case, so "ok" and "OK" map to the same value. When no pair matches,
			// FirstOrDefault returns a default pair whose Key is null, which the next check treats
			// as unknown.
			KeyValuePair<string, ResponseResult> parseResult =
				ResponseResultRelation.ResponseResultPairs
					.FirstOrDefault(x => result.Equals(x.Key, StringComparison.OrdinalIgnoreCase));

			if (parseResult.Key == null)
			{
				return ResponseResult.None;
			}
			return parseResult.Value;
		}
	}
}
