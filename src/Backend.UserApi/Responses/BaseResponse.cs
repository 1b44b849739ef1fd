using System;
using System.Runtime.Serialization;
using Backend.UserApi.Model.Enums;

namespace Backend.UserApi.Responses
{
	[DataContract]
	public abstract class BaseResponse
	{
		public bool IsSuccess { get; private set; }
        
        [DataMember(Name = "error")]
		public string Error { get; private set; }

        [DataMember(Name = "result")]
		public string RawResult { get; internal set; }

		public ResponseResult Result { get; internal set; }

		public Exception Exception { get; internal set; }

		internal BaseResponse SetError(string errorMessage = null)
		{
			IsSuccess = false;
		    Error = errorMessage;
			return this;
		}

		internal BaseResponse SetResult(string rawResult, ResponseResult responseResult)
		{
			RawResult = rawResult;
			Result = responseResult;
			return this;
		}

		/// <summary>
		/// The serializer does not run constructors, so this callback is what starts every parsed
		/// reply as successful. SetError is the only thing that turns IsSuccess off afterwards.
		/// </summary>
		[OnDeserializing]
		internal void OnDeserializing(StreamingContext ctx)
		{
			IsSuccess = true;
		}
	}
}
