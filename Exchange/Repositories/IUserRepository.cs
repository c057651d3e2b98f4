/*
 * User store covering listing, creation, deletion, password changes and credential checks.
 */
using Coddee.Data;
using Exchange.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Exchange.Repositories
{
    public interface IUserRepository : IRepository
    {
        Task<IEnumerable<User>> GetUsers();
        Task DeleteUser(User user);
        Task<User> CreateUser(CreateUserArgs args);
        /// <summary>
        /// Takes CreateUserArgs, the same input type that CreateUser uses.
        /// </summary>
        Task UpdatePassword(CreateUserArgs args);
        Task<ExchangeAuthenticationResponse> AuthenticateUser(AuthenticationRequest args);
    }
}
