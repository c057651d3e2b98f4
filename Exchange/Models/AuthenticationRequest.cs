/*
 * Carries the username and password a client submits to authenticate.
 */
namespace Exchange.Models
{
    public class AuthenticationRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
