using System.Runtime.Serialization;

namespace Backend.UserApi.Responses
{
	[DataContract]
	public class FeedbackResponse : BaseResponse
	{
		internal FeedbackResponse()
		{
		}
	}
}
