namespace Backend.UserApi.Responses
{
	public class IsVpnResponse : BaseResponse
	{
		internal IsVpnResponse()
		{
		}

		public bool IsConnected { get; internal set; }
	}
}
