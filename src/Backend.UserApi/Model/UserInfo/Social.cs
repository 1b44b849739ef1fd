/*
 * Social login data in which only the raw "firebase" string is bound; the Firebase object has no
 * DataMember, so the contract does not fill it.
 */
using System.Runtime.Serialization;

namespace Backend.UserApi.Model.UserInfo
{
    [DataContract]
    public class Social
    {
        public Firebase Firebase { get; set; }

        [DataMember(Name = "firebase")]
        public string FirebaseString { get; set; }
    }
}
