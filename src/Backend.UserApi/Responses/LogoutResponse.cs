namespace Backend.UserApi.Responses
{
	public class LogoutResponse : BaseResponse
	{
		internal LogoutResponse()
		{
		}
	}
}
