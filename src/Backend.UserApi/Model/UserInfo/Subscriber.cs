/*
 * User account data from the backend: locale, carrier, names, device and session counts,
 * purchases, bundle and social data. The data contract binds only members that carry DataMember.
 * AuthenticationMethod, Condition, ExtRef and both times carry none, so the contract does not fill
 * them.
 */
using Backend.UserApi.Misc;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Backend.UserApi.Model.UserInfo
{
    [DataContract]
    public class Subscriber
    {
        [DataMember(Name = "locale")]
        public string Locale { get; set; }

        [DataMember(Name = "carrier_id")]
        public string CarrierId { get; set; }

        [DataMember(Name = "carrier_name")]
        public string CarrierName { get; set; }

        public AuthenticationMethod AuthenticationMethod { get; set; }

        /// <summary>
        /// Name, Id, ActivatedDevices, ActiveSessions and Bundle are internal, so callers outside
        /// this assembly cannot read them.
        /// </summary>
        [DataMember(Name = "name")]
        internal string Name { get; set; }

        [DataMember(Name = "id")]
        internal long Id { get; set; }

        [DataMember(Name = "activated_devices")]
        internal int ActivatedDevices { get; set; }

        [DataMember(Name = "active_sessions")]
        internal int ActiveSessions { get; set; }

        [DataMember(Name = "given_name")]
        public string GivenName { get; set; }

        public int Condition { get; set; }

        [DataMember(Name = "purchases")]
        public IList<Purchase> Purchases { get; set; }

        [DataMember(Name = "bundle")]
        internal Bundle Bundle { get; set; }

        public string ExtRef { get; set; }

        public DateTime RegistrationTime { get; set; }

        /// <summary>
        /// Both times stay at the DateTime default unless code sets them.
        /// </summary>
        public DateTime ConnectionTime { get; set; }

        [DataMember(Name = "social")]
        public Social Social { get; set; }
    }
}
