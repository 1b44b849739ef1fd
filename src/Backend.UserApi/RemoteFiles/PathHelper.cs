using System;
using Backend.UserApi.Model;
using Backend.UserApi.Model.Nodes;

namespace Backend.UserApi.RemoteFiles
{
	internal static class PathHelper
	{
        public static Uri CreateRemoteFileUri(Carrier carrier, ProvidedServer server, string fileName, string fileHash)
		{
            // Name, id, file name and hash are concatenated unescaped, so characters such as '/'
            // or '?' in them change the path or the query.
            return new Uri("https://api-" + server.Name + ".vpn-backend.example/storage/project/" + carrier.Id + "/files/" + fileName + "/" + fileHash);
		}
	}
}
