/*
 * Currency repository backed by a REST service: the base class provides the CRUD calls on the
 * "Currency" controller, and GetLastUpdate asks that same controller for a DateTime.
 */
using Coddee.Data;
using Coddee.Data.REST;
using Exchange.Models;
using Exchange.Repositories;
using System;

using System.Threading.Tasks;

namespace Exchange.Rest.Repositories
{
    [Repository(typeof(ICurrencyRepository), true)]
    public class CurrencyRepository : CRUDRESTRepositoryBase<Currency, int>, ICurrencyRepository
    {
        public CurrencyRepository()
            :base("Currency")
        {

        }

        public Task<Currency> UpdatePrice(Currency item)
        {
            throw new NotImplementedException();
        }

        public Task<DateTime> GetLastUpdate()
        {
            // No arguments are sent, so the action name alone selects the endpoint, and the result
            // is typed as DateTime.
            return GetFromController<DateTime>("GetLastUpdate");
        }
    }
}
