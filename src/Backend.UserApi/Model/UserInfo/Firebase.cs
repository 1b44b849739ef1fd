/*
 * Firebase profile fields for a user: display name, email, local id, and a photo link typed as Uri
 * rather than string.
 */
using System;
using System.Runtime.Serialization;

namespace Backend.UserApi.Model.UserInfo
{
    [DataContract]
    public class Firebase
    {
        [DataMember(Name = "displayName")]
        public string DisplayName { get; set; }

        [DataMember(Name = "email")]
        public string Email { get; set; }

        [DataMember(Name = "localId")]
        public string LocalId { get; set; }

        [DataMember(Name = "photoUrl")]
        public Uri PhotoUrl { get; set; }
    }
}
