/*
 * CRUD repository for currency change records, plus a query for one currency's last-month changes.
 */
using Coddee.Data;
using Exchange.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Exchange.Repositories
{
    public interface ICurrencyChangeRepository : ICRUDRepository<CurrencyChange, int>
    {
        Task<IEnumerable<CurrencyChange>> GetLastMonthCurrencyChange(int currencyId);
    }
}
