using System.Collections.Generic;

namespace Backend.UserApi.Responses
{
	public class BypassDomainsResponse : BaseResponse
	{
		internal BypassDomainsResponse(List<string> domains)
		{
			Domains = domains;
		}

		public IList<string> Domains { get; private set; }
	}
}
