/*
 * Describes a server returned to the client by address, country, name and port; the setters are
 * limited to this assembly. All four members are marked for ToString, which wraps the attribute
 * text in parentheses.
 */
using Backend.UserApi.Attributes;
using Backend.UserApi.Extensions;
using System.Runtime.Serialization;

namespace Backend.UserApi.Model
{
    [DataContract]
    public class ProvidedServer
    {
        /// <summary>
        /// Leaves every member at its default: null strings and a port of zero.
        /// </summary>
        public ProvidedServer()
        {
        }

        public ProvidedServer(string address, string country, string name, int port)
        {
            Address = address;
            Country = country;
            Name = name;
            Port = port;
        }

        [DataMember(Name = "address")]
        [StringifyIncluded]
        public string Address { get; internal set; }

        [DataMember(Name = "country")]
        [StringifyIncluded]
        public string Country { get; internal set; }

        [DataMember(Name = "name")]
        [StringifyIncluded]
        public string Name { get; internal set; }

        /// <summary>
        /// Stored as a plain int; no range check happens here.
        /// </summary>
        [DataMember(Name = "port")]
        [StringifyIncluded]
        public int Port { get; internal set; }

        #region Overrides of Object

        public override string ToString()
        {
            var attributes = this.AttributesToString();
            return $"({attributes})";
        }

        #endregion Overrides of Object
    }
}
