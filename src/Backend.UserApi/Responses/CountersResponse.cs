using System.Runtime.Serialization;

namespace Backend.UserApi.Responses
{
	[DataContract]
	public class CountersResponse : BaseResponse
	{
		internal CountersResponse()
		{
		}

		[DataMember(Name = "rx")]
		public long Rx { get; internal set; }

		[DataMember(Name = "tx")]
		public long Tx { get; internal set; }
	}
}
