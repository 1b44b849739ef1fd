/*
 * Carries the email returned by a password reset reply.
 */
namespace Mystique.Auth.Response
{
    public class PasswordResetResponse
    {
        public string Email { get; set; }
    }
}
