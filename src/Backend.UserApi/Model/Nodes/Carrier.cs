/*
 * Identifies a carrier by id and name and holds an access token that can change later; UpdateToken
 * replaces the token and raises TokenUpdated so listeners can react. ToString lists the marked
 * attributes in parentheses.
 */
using Backend.UserApi.Attributes;
using Backend.UserApi.Extensions;
using System;

namespace Backend.UserApi.Model.Nodes
{
    public class Carrier
    {
        public Carrier(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public Carrier(string id, string name, string token)
        {
            Id = id;
            Name = name;
            Token = token;
        }

        public event EventHandler TokenUpdated;

        [StringifyIncluded]
        public string Id { get; }

        public string Token { get; private set; }

        [StringifyIncluded]
        public string Name { get; }

        /// <summary>
        /// Null, empty or whitespace-only tokens all count as absent.
        /// </summary>
        public bool AccessTokenExists => !string.IsNullOrWhiteSpace(this.Token);

        public void UpdateToken(string token)
        {
            this.Token = token;
            // Raised after the assignment, so handlers read the new Token; it fires even when the
            // value is unchanged or empty.
            this.TokenUpdated?.Invoke(this, EventArgs.Empty);
        }

        #region Overrides of Object

        public override string ToString()
        {
            var attributes = this.AttributesToString();
            return $"({attributes})";
        }

        #endregion Overrides of Object
    }
}
