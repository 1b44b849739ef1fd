namespace Backend.UserApi.Responses
{
	public class VerifyResponse : BaseResponse
	{
		internal VerifyResponse()
		{
		}
	}
}
