/*
 * Abstract base for a VPN connection target tied to a Carrier; each subclass supplies
 * ServerRepresentation, and IsAutomatic defaults to false. The constructors are internal, so only
 * this assembly can derive from it.
 */
using Backend.UserApi.Attributes;
using Backend.UserApi.Extensions;
using System;
using System.Runtime.Serialization;

namespace Backend.UserApi.Model.Nodes
{
    [DataContract]
    public abstract class VpnNode
    {
        [StringifyIncluded]
        public Carrier Carrier { get; internal set; }

        [StringifyIncluded]
        public abstract string ServerRepresentation { get; }

        [StringifyIncluded]
        public virtual bool IsAutomatic => false;

        internal VpnNode()
        {
        }

        internal VpnNode(Carrier carrier)
        {
            Carrier = carrier;
        }

        #region Overrides of Object

        public override string ToString()
        {
            // The attribute text is wrapped in parentheses.
            var attributes = this.AttributesToString();
            return $"({attributes})";
        }

        #endregion Overrides of Object
    }
}
