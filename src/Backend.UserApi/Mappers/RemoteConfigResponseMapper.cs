/*
 * On success, stores the raw body as PatchData and copies application fields and file hashes from
 * the nested Application and Files objects onto top-level properties. If either object is missing,
 * its fields are left null. A failed response returns with none of these set.
 */
using Backend.UserApi.Responses;

namespace Backend.UserApi.Mappers
{
    internal class RemoteConfigResponseMapper : ResponseMapper<RemoteConfigResponse>
    {
        internal override RemoteConfigResponse FromResponse(string data)
        {
            RemoteConfigResponse response = base.FromResponse(data);

            if (!response.IsSuccess) return response;

            response.PatchData = data;
            response.SupportEmails = response.Application?.SupportEmails;
            response.CurrentVersion = response.Application?.CurrentVersion;
            response.DownloadAddress = response.Application?.DownloadUrl;
            response.CurrentVersionDebug = response.Application?.CurrentVersionDebug;
            response.DownloadAddressDebug = response.Application?.DownloadUrlDebug;
            response.PurchasePageAddress = response.Application?.PurchasePageUrl;
            response.ByPassHash = response.Files?.ByPassListHash;
            response.ClientNetworksListHash = response.Files?.ClientNetworkListHash;

            return response;
        }
    }
}
