/*
 * Represents sign-in method names as objects: nine shared instances sit in Choices, and Parse maps
 * a string onto one of them or builds a new one. There is no Equals override, so two values are
 * equal only when they are the same instance, and only listed names compare reliably.
 */
using System;
using System.Linq;

namespace Backend.UserApi.Misc
{
    public class AuthenticationMethod
    {
        public static readonly AuthenticationMethod OAuth = new AuthenticationMethod("OAuth");
        public static readonly AuthenticationMethod Live = new AuthenticationMethod("Live");
        public static readonly AuthenticationMethod Google = new AuthenticationMethod("Google");
        public static readonly AuthenticationMethod Twitter = new AuthenticationMethod("Twitter");
        public static readonly AuthenticationMethod Facebook = new AuthenticationMethod("Facebook");
        public static readonly AuthenticationMethod Anonymous = new AuthenticationMethod("Anonymous");
        public static readonly AuthenticationMethod Firebase = new AuthenticationMethod("Firebase");
        public static readonly AuthenticationMethod GitHub = new AuthenticationMethod("GitHub");
        public static readonly AuthenticationMethod Aura = new AuthenticationMethod("Aura");

        public static readonly AuthenticationMethod[] Choices =
        {
            OAuth, Live, Google, Twitter, Facebook, Anonymous, Firebase, GitHub, Aura
        };

        private AuthenticationMethod(string methodName)
        {
            // Stored in lower case using the invariant culture, so GitHub becomes "github" and
            // ToString returns that form.
            Method = methodName.ToLowerInvariant();
        }

        public virtual string Method { get; }

        public static AuthenticationMethod Parse(string method)
        {
            Check.NotNull(method, nameof(method));
            // Parse("GOOGLE") returns the shared Google instance; Parse("Custom") matches nothing
            // and returns a fresh object whose Method is "custom".
            return Choices.FirstOrDefault(x => x.Method.Equals(method, StringComparison.OrdinalIgnoreCase))
                   ?? new AuthenticationMethod(method);
        }

        public override string ToString() => Method;
    }
}
