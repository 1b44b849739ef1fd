using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Backend.UserApi.Responses
{
	[DataContract]
	public class ConfigResponse : BaseResponse
	{
		public Dictionary<string, string> Config { get; private set; }

        [OnDeserializing]
        internal void Initialize(StreamingContext ctx)
        {
            // Replies of this type may have no "result" field, so a default of "OK" is set before
            // reading. A "result" present in the JSON overwrites it.
            RawResult = "OK";
            // The serializer skips constructors, so collections that no data member fills must be
            // created here or they would stay null.
            Config = new Dictionary<string, string>();
        }
	}
}
