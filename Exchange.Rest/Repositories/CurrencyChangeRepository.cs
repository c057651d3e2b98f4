/*
 * Client-side repository for currency change records, backed by a REST service: the base class
 * provides the CRUD calls on the "CurrencyChange" controller, and this class adds one query
 * action.
 */
using Coddee.Data;
using Coddee.Data.REST;
using Exchange.Models;
using Exchange.Repositories;


using System.Collections.Generic;
using System.Threading.Tasks;

namespace Exchange.Rest.Repositories
{
     [Repository(typeof(ICurrencyChangeRepository), true)]
    public class CurrencyChangeRepository : CRUDRESTRepositoryBase<CurrencyChange, int>, ICurrencyChangeRepository
    {
        public CurrencyChangeRepository()
            :base("CurrencyChange")
        {

        }

        public Task<IEnumerable< CurrencyChange>> GetLastMonthCurrencyChange(int currencyId)
        {
            // Sends currencyId as a named key-value argument to the GetLastMonthCurrencyChange
            // action and returns the base call's task without awaiting it.
            return GetFromController<IEnumerable<CurrencyChange>>(KeyValue("currencyId", currencyId), "GetLastMonthCurrencyChange");
        }
    }
}
