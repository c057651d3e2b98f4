/*
 * Backs the tabbed container page, whose toolbar binds to the commands here to open pages, open
 * external links or refresh prices. Each command is built the first time the binding reads it.
 * During initialization the currency-prices and charts child view models are created, their
 * default views are exposed through CurrencyPricesView and ChartsView as the tabs' content, and
 * each child is then initialized. Refresh forwards to both children, so it relies on
 * initialization having run first.
 */
using System;
using System.Threading.Tasks;
using Coddee.Commands;
using Coddee.Xamarin.Forms;
using Xamarin.Forms;

namespace Exchange.Xamarin.Components
{
    public class ContainerViewModel : ViewModelBase<ContainerView>
    {
        #region Private members

        private CurrencyPricesViewModel _currencyPricesViewModel;
        private ChartsViewModel _chartsViewModel;

        #endregion Private members

        #region Public properties

        private IReactiveCommand _policyCommand;

        public IReactiveCommand PolicyCommand
        {
            // Built on first get and kept in the backing field; the setter replaces it and raises
            // a change notification so the binding picks up the new command.
            get { return _policyCommand ?? (_policyCommand = CreateReactiveCommand(Policy)); }
            set { SetProperty(ref _policyCommand, value); }
        }

        private IReactiveCommand _aboutCommand;

        public IReactiveCommand AboutCommand
        {
            get { return _aboutCommand ?? (_aboutCommand = CreateReactiveCommand(About)); }
            set { SetProperty(ref _aboutCommand, value); }
        }

        private IReactiveCommand _updateCommand;

        public IReactiveCommand UpdateCommand
        {
            get { return _updateCommand ?? (_updateCommand = CreateReactiveCommand(Update)); }
            set { SetProperty(ref _updateCommand, value); }
        }

        private IReactiveCommand _facebookCommand;

        public IReactiveCommand FacebookCommand
        {
            get { return _facebookCommand ?? (_facebookCommand = CreateReactiveCommand(Facebook)); }
            set { SetProperty(ref _facebookCommand, value); }
        }

        private IReactiveCommand _refreshCommand;

        public IReactiveCommand RefreshCommand
        {
            // Created lazily like the other commands, but wraps the asynchronous Refresh in a
            // lambda that awaits it.
            get { return _refreshCommand ?? (_refreshCommand = CreateReactiveCommand(async () => await Refresh())); }
            set { SetProperty(ref _refreshCommand, value); }
        }

        private CurrencyPricesView _currencyPricesView;

        /// <summary>
        /// Bound as the tab's content; null until OnInitialization assigns the child's default
        /// view.
        /// </summary>
        public CurrencyPricesView CurrencyPricesView
        {
            get { return _currencyPricesView; }
            set { SetProperty(ref _currencyPricesView, value); }
        }

        private ChartsView _chartsView;

        public ChartsView ChartsView
        {
            get { return _chartsView; }
            set { SetProperty(ref _chartsView, value); }
        }

        #endregion Public properties
        

        #region Commands Methods

        /// <summary>
        /// Waits for the child view models' price and chart reloads; throws NullReferenceException
        /// if run before OnInitialization sets those fields.
        /// </summary>
        private async Task Refresh()
        {
            await Task.WhenAll(
               _currencyPricesViewModel.Refresh(),
               _chartsViewModel.Refresh());
        }

        public void About()
        {
            NavigationPush(new AboutView());
        }

        public void Policy()
        {
            NavigationPush(new PrivacyPolicyView());
        }

        public void Facebook()
        {
            // iOS and other platforms get different app-link forms for the same page.
            if (Device.RuntimePlatform == Device.iOS)
            {
                Device.OpenUri(new Uri("fb://page/?id=100000000000001"));
            }
            else
            {
                // If opening the app link throws, the page's web address is opened instead.
                try
                {
                    Device.OpenUri(new Uri("fb://page/100000000000001"));
                }
                catch (Exception)
                {
                    Device.OpenUri(new Uri("https://www.facebook.com/ratesapp.example"));
                }
            }
        }

        public void Update()
        {
            // Only Android opens the store listing; on any other platform the command does
            // nothing.
            if (Device.RuntimePlatform == Device.Android)
            {
                Device.OpenUri(new Uri("https://play.google.com/store/apps/details?id=com.example.ratesapp"));
            }
        }

        #endregion Commands Methods



        #region Overrides

        protected override async Task OnInitialization()
        {
            await base.OnInitialization();

            // Must be set here for Refresh to work; the child's view is exposed before
            // Initialize(false) runs on it.
            _currencyPricesViewModel = CreateViewModel<CurrencyPricesViewModel>();
            CurrencyPricesView = _currencyPricesViewModel.GetDefaultView();
            _currencyPricesViewModel.Initialize(false);
            _chartsViewModel = CreateViewModel<ChartsViewModel>();
            ChartsView = _chartsViewModel.GetDefaultView();
            _chartsViewModel.Initialize(false);
        }

        #endregion Overrides
    }
}
