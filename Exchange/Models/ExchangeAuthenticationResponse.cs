/*
 * Authentication result that specializes the library's generic response for this program's User
 * type.
 */
using Coddee.Security;

namespace Exchange.Models
{
    public class ExchangeAuthenticationResponse : AuthenticationResponse<User>
    {
    }
}
