/*
 * Lists the sign-in providers, with EnumMember values giving each federated or password provider
 * its wire identifier.
 */
using System.Runtime.Serialization;

namespace Mystique.Auth
{
    public enum FirebaseProviderType
    {
        /// <summary>
        /// None and Anonymous carry no EnumMember value; GetPostBody throws for None.
        /// </summary>
        None,

        [EnumMember(Value = "facebook.com")]
        Facebook,

        [EnumMember(Value = "google.com")]
        Google,

        [EnumMember(Value = "github.com")]
        Github,

        [EnumMember(Value = "twitter.com")]
        Twitter,
        
        [EnumMember(Value = "microsoft.com")]
        Microsoft,

        [EnumMember(Value = "apple.com")]
        Apple,

        [EnumMember(Value = "password")]
        EmailAndPassword,

        Anonymous
    }
}
