/*
 * Flattens the parsed Subscriber onto top-level fields the same way CurrentResponseMapper does,
 * without the Firebase step. A missing Subscriber or Bundle yields null text and -1 numbers; for
 * example, a body without Bundle gives DevicesLimit and SessionsLimit of -1.
 */
using Backend.UserApi.Responses;

namespace Backend.UserApi.Mappers
{
    internal class LoginResponseMapper : ResponseMapper<LoginResponse>
    {
        internal override LoginResponse FromResponse(string data)
        {
            LoginResponse response = base.FromResponse(data);

            response.CarrierId = response.Subscriber?.CarrierId;
            response.CarrierName = response.Subscriber?.CarrierName;
            response.DevicesLimit = response.Subscriber?.Bundle?.DeviceLimit ?? -1;
            response.SessionsLimit = response.Subscriber?.Bundle?.SessionLimit ?? -1;
            response.ActivatedDevices = response.Subscriber?.ActivatedDevices ?? -1;
            response.ActiveSessions = response.Subscriber?.ActiveSessions ?? -1;
            response.Name = response.Subscriber?.Name;
            response.UserId = response.Subscriber?.Id ?? -1;

            return response;
        }
    }
}
