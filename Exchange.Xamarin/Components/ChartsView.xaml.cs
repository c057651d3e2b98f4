/*
 * Loads recent currency changes and reshapes them into four date-and-value series for the chart's
 * line bindings. The view only builds its XAML, while the view model holds one collection per
 * series under the names the XAML binds to. On initialization the view model calls Refresh, which
 * requests two record sets at once and turns each into a buy series and a sell series.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Coddee;
using Coddee.Xamarin.Forms;
using Exchange.Models;
using Exchange.Repositories;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Exchange.Xamarin.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChartsView : ContentView
    {
        public ChartsView()
        {
            InitializeComponent();
        }
    }

    public class ChartsViewModel : ViewModelBase<ChartsView>
    {
        /// <summary>
        /// Each backing field holds one bound series and is replaced whole on every refresh, never
        /// edited in place.
        /// </summary>
        private ObservableCollection<CategoricalData> _chartDataDollarBuy;
        private ObservableCollection<CategoricalData> _chartDataEuroBuy;
        private ObservableCollection<CategoricalData> _chartDataDollarSell;
        private ObservableCollection<CategoricalData> _chartDataEuroSell;

        public ObservableCollection<CategoricalData> ChartDataDollarBuy
        {
            get => _chartDataDollarBuy;
            set => SetProperty(ref _chartDataDollarBuy, value);
        }

        public ObservableCollection<CategoricalData> ChartDataEuroBuy
        {
            get => _chartDataEuroBuy;
            set => SetProperty(ref _chartDataEuroBuy, value);
        }

        public ObservableCollection<CategoricalData> ChartDataDollarSell
        {
            get => _chartDataDollarSell;
            set => SetProperty(ref _chartDataDollarSell, value);
        }

        public ObservableCollection<CategoricalData> ChartDataEuroSell
        {
            get => _chartDataEuroSell;
            set => SetProperty(ref _chartDataEuroSell, value);
        }

        protected override async Task OnInitialization()
        {
            // Base initialization finishes before the first load starts.
            await base.OnInitialization();
            await Refresh();
        }

        public async Task Refresh()
        {
            try
            {
                // Both requests run at once, and WhenAll finishes only after both continuations
                // have run; if either one faults, the exception comes out of this await.
                await Task.WhenAll(
                GetRepository<ICurrencyChangeRepository>().GetLastMonthCurrencyChange(0)
                    .ContinueWithResult(res =>
                    {
                        // Using ChangedAt.Date drops the time of day, so a change at 14:30 plots
                        // at that day's midnight, and several changes on one day share one x
                        // position.
                        ChartDataDollarBuy = new ObservableCollection<CategoricalData>(res.Select(e=>new CategoricalData()
                        {
                            Value = e.Buy,
                            Date = e.ChangedAt.Date
                        }));
                        // The sell series reuses the same records as the buy series, so the two
                        // always have matching dates and counts.
                        ChartDataDollarSell = new ObservableCollection<CategoricalData>(res.Select(e => new CategoricalData()
                        {
                            Value = e.Sell,
                            Date = e.ChangedAt.Date
                        }));
                    }),

                GetRepository<ICurrencyChangeRepository>().GetLastMonthCurrencyChange(1)
                    .ContinueWithResult(res =>
                    {
                        // The result requested with 1 fills the euro properties in the same way as
                        // above.
                        ChartDataEuroBuy = new ObservableCollection<CategoricalData>(res.Select(e => new CategoricalData()
                        {
                            Value = e.Buy,
                            Date = e.ChangedAt.Date
                        }));
                        ChartDataEuroSell = new ObservableCollection<CategoricalData>(res.Select(e => new CategoricalData()
                        {
                            Value = e.Sell,
                            Date = e.ChangedAt.Date
                        }));
                    }));

               
            }
            catch (Exception e)
            {
                // The exception is logged, then rethrown with its stack trace intact, so callers
                // such as OnInitialization still see the failure.
                Console.WriteLine(e);
                throw;
            }
        }
    }
}
