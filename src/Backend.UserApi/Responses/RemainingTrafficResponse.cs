using System.Runtime.Serialization;

namespace Backend.UserApi.Responses
{
	[DataContract]
	public class RemainingTrafficResponse : BaseResponse
	{
		internal RemainingTrafficResponse()
		{
		}

		public bool IsUnlimited { get; internal set; }

		[DataMember(Name = "traffic_start")]
		public long TrafficStart { get; internal set; }

		[DataMember(Name = "traffic_limit")]
		public long TrafficLimit { get; internal set; }

		[DataMember(Name = "traffic_used")]
		public long TrafficUsed { get; internal set; }

		[DataMember(Name = "traffic_remaining")]
		public long TrafficRemaining { get; internal set; }
	}
}
