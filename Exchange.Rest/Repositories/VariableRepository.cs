/*
 * Reads named variables from a REST service by sending a GET to the GetValue action of the
 * Variable controller.
 */
using Coddee.Data.REST;
using Exchange.Models;
using Exchange.Repositories;
using System;

using System.Threading.Tasks;

namespace Exchange.Rest.Repositories
{
    [Coddee.Data.Repository(typeof(IVariableRepository), true)]
    public class VariableRepository : RESTRepositoryBase, IVariableRepository
    {
        public Task<string> GetValue(string name)
        {
            // The variable name is sent as the "name" key-value argument, and the result is typed
            // as a string.
            return Get<string>("Variable", "GetValue", KeyValue("name", name));
        }

        public Task SetValue(SetVariableArgs args)
        {
            throw new NotImplementedException();
        }
    }
}
