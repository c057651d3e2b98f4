using System;
using Coddee;

namespace Exchange.Models
{
    /// <summary>
    /// One recorded change of a currency's buy and sell prices, keyed by Id through GetKey.
    /// </summary>
    public class CurrencyChange : IUniqueObject<int>
    {
        public int Id { get; set; }
        public decimal Buy { get; set; }
        public decimal Sell { get; set; }
        public DateTime ChangedAt { get; set; }
        public int GetKey => Id;
    }
}
