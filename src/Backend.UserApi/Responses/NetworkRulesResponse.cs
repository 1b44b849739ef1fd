namespace Backend.UserApi.Responses
{
	public class NetworkRulesResponse : BaseResponse
	{
		public string Rules { get; internal set; }
	}
}
