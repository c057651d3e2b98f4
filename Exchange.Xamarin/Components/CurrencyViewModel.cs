/*
 * Copies a Currency into a bindable shape and works out, once, whether each price rose and its
 * percentage change from the previous price.
 */
using Exchange.Models;

namespace Exchange.Xamarin.Components
{
    public class CurrencyViewModel
    {
        /// <summary>
        /// Leaves every flag false and both percentages zero.
        /// </summary>
        public CurrencyViewModel()
        {
        }

        public CurrencyViewModel(Currency currency)
        {
            Id = currency.Id;
            Buy = currency.Buy;
            Name = currency.Name;
            PreviousBuy = currency.PreviousBuy;
            PreviousSell = currency.PreviousSell;
            Sell = currency.Sell;
            IsSellHigher = Sell > PreviousSell;
            IsBuyHigher = Buy > PreviousBuy;
            // Because this is the negation, an unchanged price counts as lower, not higher.
            IsSellLower = !IsSellHigher;
            IsBuyLower = !IsBuyHigher;

            // When either price is zero, the percentage keeps its default 0, which also avoids
            // dividing by zero.
            if(PreviousSell != decimal.Zero && Sell != decimal.Zero)
            {
                // Example: previous 200 and current 210 give -(200-210)/200*100 = 5, while current
                // 190 gives -5.
                SellPercentage = -(PreviousSell - Sell) / PreviousSell * 100;
            }
            if(PreviousBuy != decimal.Zero && Buy != decimal.Zero)
            {
                BuyPercentage = -(PreviousBuy - Buy) / PreviousBuy * 100;
            }
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public decimal Buy { get; set; }

        public decimal Sell { get; set; }

        public decimal PreviousBuy { get; set; }

        public decimal PreviousSell { get; set; }

        public bool IsSellHigher { get; set; }

        public bool IsBuyHigher { get; set; }

        public bool IsSellLower { get; set; }

        public bool IsBuyLower { get; set; }

        public decimal SellPercentage { get; set; }

        public decimal BuyPercentage { get; set; }

    }
}
