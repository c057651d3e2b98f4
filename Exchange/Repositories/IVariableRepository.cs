/*
 * Reads and writes string values looked up by variable name.
 */
using System.Threading.Tasks;
using Coddee.Data;
using Exchange.Models;

namespace Exchange.Repositories
{
    public interface IVariableRepository : IRepository
    {
        Task<string> GetValue(string name);
        Task SetValue(SetVariableArgs args);
    }
}
