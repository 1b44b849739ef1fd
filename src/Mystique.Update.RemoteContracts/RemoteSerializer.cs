/*
 * Converts contract objects to and from JSON strings with DataContractJsonSerializer, building a
 * new serializer for type T on every call.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Mystique.Update.RemoteContracts
{
    public static class RemoteSerializer
    {
        public static T Deserialize<T>(string data)
        {
            var serializer = new DataContractJsonSerializer(typeof(T));
            // The string is encoded as UTF-16 bytes here, and the JSON reader detects that
            // encoding, so text from Serialize (decoded from UTF-8) can still be read.
            using (MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(data)))
            {
                return (T)serializer.ReadObject(stream);
            }
        }

        public static string Serialize<T>(T data)
        {
            var serializer = new DataContractJsonSerializer(typeof(T));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, data);
                var byteArray = stream.ToArray();
                return Encoding.UTF8.GetString(byteArray, 0, byteArray.Length);
            }
        }
    }
}
