/*
 * Defines the user profile as a data contract whose members are written under fixed snake_case
 * JSON names. The parameterless constructor lets a blank instance be created and filled member by
 * member.
 */
using System;
using System.Runtime.Serialization;

namespace Mystique.Infrastructure.UserInfo
{
    [DataContract]
    public class UserInformation
    {
        public UserInformation()
        {
        }

        public UserInformation(string email, string displayName, Uri photoUri, string firebaseUserId)
        {
            this.Email = email;
            this.DisplayName = displayName;
            this.PhotoUri = photoUri;
            this.FirebaseUserId = firebaseUserId;
        }

        /// <summary>
        /// Changing these names changes the keys that are read, so files written under the old keys
        /// would load with these members null.
        /// </summary>
        [DataMember(Name = "display_name")]
        public string DisplayName { get; set; }

        [DataMember(Name = "email")]
        public string Email { get; set; }

        [DataMember(Name = "firebase_user_id")]
        public string FirebaseUserId { get; set; }

        [DataMember(Name = "photo_base64")]
        public string PhotoBase64 { get; set; }

        [DataMember(Name = "photo_uri")]
        public Uri PhotoUri { get; set; }
    }
}
