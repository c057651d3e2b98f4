/*
 * CRUD repository for currencies, adding a price update and a lookup of the latest update time.
 */
using Coddee.Data;
using Exchange.Models;
using System;
using System.Threading.Tasks;

namespace Exchange.Repositories
{
    public interface ICurrencyRepository : ICRUDRepository<Currency,int>
    {
        Task<Currency> UpdatePrice(Currency item);
        Task<DateTime> GetLastUpdate();
    }
}
