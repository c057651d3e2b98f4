using Coddee;

namespace Exchange.Models
{
    /// <summary>
    /// A currency's current and previous buy and sell prices, keyed by Id through GetKey.
    /// </summary>
    public class Currency : IUniqueObject<int>
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public decimal Buy { get; set; }
        public decimal Sell { get; set; }
        public decimal PreviousBuy { get; set; }
        public decimal PreviousSell { get; set; }
        public int GetKey => Id;
    }
}
