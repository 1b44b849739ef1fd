/*
 * Copies subscriber fields from the parsed response onto flat top-level properties, using -1 for
 * missing numbers and null for missing text. It then decodes the nested Firebase JSON string into
 * a Firebase object stored back on Subscriber.Social.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using Backend.UserApi.Model.UserInfo;
using Backend.UserApi.Responses;

namespace Backend.UserApi.Mappers
{
    internal class CurrentResponseMapper : ResponseMapper<CurrentResponse>
    {
        internal override CurrentResponse FromResponse(string data)
        {
            CurrentResponse response = base.FromResponse(data);

            response.CarrierId = response.Subscriber?.CarrierId;
            response.CarrierName = response.Subscriber?.CarrierName;
            // The value -1 marks a missing Subscriber or Bundle, so callers can tell it apart from
            // a real limit of zero.
            response.DevicesLimit = response.Subscriber?.Bundle?.DeviceLimit ?? -1;
            response.SessionsLimit = response.Subscriber?.Bundle?.SessionLimit ?? -1;
            response.ActivatedDevices = response.Subscriber?.ActivatedDevices ?? -1;
            response.ActiveSessions = response.Subscriber?.ActiveSessions ?? -1;
            response.Name = response.Subscriber?.Name;
            response.UserId = response.Subscriber?.Id ?? -1;


            // Subscriber and Social may both be missing; either one leaves Firebase unset.
            if (string.IsNullOrEmpty(response.Subscriber?.Social?.FirebaseString)) return response;

            // Encoding.Unicode produces UTF-16 bytes, and DataContractJsonSerializer detects that
            // encoding from the stream.
            using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(response.Subscriber.Social.FirebaseString)))
            {
                var serializer = new DataContractJsonSerializer(typeof(Firebase));
                // Malformed Firebase JSON throws out of FromResponse; when this runs through
                // Execute, the exception becomes an error response.
                response.Subscriber.Social.Firebase = (Firebase)serializer.ReadObject(stream);
            }

            return response;
        }
    }
}
