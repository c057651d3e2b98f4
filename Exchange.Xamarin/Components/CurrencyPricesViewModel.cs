/*
 * Loads dollar and euro prices, an admin note and the last update time from repositories into
 * bindable properties, and registers the device for push notifications at startup.
 * OnInitialization records the version, runs Refresh, subscribes Refresh to app resume, then sends
 * a NotificationDevice built from device info, the push token and a country looked up by public
 * IP, and sends each refreshed push token. Refresh reports failure through Message instead of
 * throwing.
 */
using Coddee.Xamarin.Forms;
using Exchange.Models;
using Exchange.Repositories;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
namespace Exchange.Xamarin.Components
{
    public class CurrencyPricesViewModel : ViewModelBase<CurrencyPricesView>
    {
        /// <summary>
        /// Static copy of Version, kept in step by the Version setter, readable without an
        /// instance.
        /// </summary>
        public static string AppVersion { get; private set; } = null;
        private CurrencyViewModel _dollar;
        public CurrencyViewModel Dollar
        {
            get { return _dollar; }
            set { SetProperty(ref _dollar, value);}
        }

        private CurrencyViewModel _euro;
        public CurrencyViewModel Euro
        {
            get { return _euro; }
            set { SetProperty(ref _euro, value);}
        }

        private bool _refreshing;
        public bool Refreshing
        {
            get { return _refreshing; }
            set { SetProperty(ref _refreshing, value);}
        }

        private bool _showList;
        public bool ShowList
        {
            get { return _showList; }
            set { SetProperty(ref _showList, value);}
        }

        private string _lastUpdate;
        public string LastUpdate
        {
            get { return _lastUpdate; }
            set { SetProperty(ref _lastUpdate, value);}
        }
        private string _message;
        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }

        private string _version;
        public string Version
        {
            get { return _version; } 
            set { SetProperty(ref _version, value); 
                AppVersion = value;
            }
        }

        private string _note;
        public string Note
        {
            get { return _note; }
            set { SetProperty(ref _note, value);}
        }

        public async Task Refresh()
        {
            // The work is queued to the main thread and the returned task completes without
            // waiting for it, so awaiting Refresh does not mean the prices have loaded.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    ShowList = false;
                    Refreshing = true;
                    var currencyRepository = GetRepository<ICurrencyRepository>();
                    var prices = await currencyRepository.GetItems();
                    // Id 0 is taken as the dollar and Id 1 as the euro; if no price has that Id,
                    // null reaches the constructor.
                    Dollar = new CurrencyViewModel(prices.FirstOrDefault(e => e.Id == 0));
                    Euro = new CurrencyViewModel(prices.FirstOrDefault(e => e.Id == 1));
                    var variableRepository = GetRepository<IVariableRepository>();
                    Note = await variableRepository.GetValue("note");
                    var lastUpdate = await currencyRepository.GetLastUpdate();
                    // Converted to local time; hh is the 12-hour clock, so 14:05 shows as 02:05
                    // with the designator from tt.
                    LastUpdate =lastUpdate.ToLocalTime().ToString("yyyy/MM/dd hh:mm tt");
                    Message = null;
                    Refreshing = false;
                    ShowList = true;
                }
                catch (Exception)
                {
                    // Any fetch failure lands here: the spinner stops and the list shows again
                    // with whatever values were last set, plus the offline hint.
                    Message = "تأكد من الاتصال بالانترنت.";
                    Refreshing = false;
                    ShowList = true;
                }
            });
        }


        protected override async Task OnInitialization()
        {
            // Records this launch in the version history before the current version is copied into
            // Version.
            VersionTracking.Track();
            Version = VersionTracking.CurrentVersion;

            await base.OnInitialization();
            await Refresh();
            var app = (App)Application.Current;
            // Each resume triggers another Refresh through ApplicationResumed.
            app.ApplicationResumed += ApplicationResumed;
            try
            {
                // Country lookup failures are swallowed so the device still registers with "n/a".
                string country = "n/a";
                try
                {
                    country= await GetCountry();
                }
                catch (Exception)
                {
                }
               var pushService= DependencyService.Get<IPushNotificationService>();
                var deviceRepository = GetRepository<INotificationDeviceRepository>();
                // Each token the platform refreshes is sent on; a failure is only written to the
                // console.
                pushService.TokenRefreshed += async (sender, token) =>
                {
                    try
                    {
                        await deviceRepository.AddToken(token);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                    }
                };
                // TimeOffset is TimeSpan text, e.g. "03:00:00" for UTC+3 or "-05:00:00" for UTC-5.
                await deviceRepository.AddDevice(
                    new NotificationDevice()
                    {
                        TimeOffset=DateTimeOffset.Now.Offset.ToString(),
                        DeviceType=Device.RuntimePlatform,
                        Token= pushService.Token,
                        Device=DeviceInfo.Model,
                        OsVersion= DeviceInfo.VersionString,
                        DeviceBrand=DeviceInfo.Manufacturer,
                        DeviceName=DeviceInfo.Name,
                        Country=country
                    }
                 );
            }
            catch (Exception e)
            {
                // Registration failures are only written to the console; the view keeps working.
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Must be async void to match the event handler signature.
        /// </summary>
        private async void ApplicationResumed(object sender, EventArgs e)
        {
            await Refresh();
        }

        const string API_KEY = "YOUR_IPIFY_API_KEY";
        /// <summary>
        /// Makes two requests: the public IP from App.PublicIpUrl, then App.GeolocationUrl for that IP. An
        /// invalid reply or a missing ip or location.country field throws, which OnInitialization
        /// catches.
        /// </summary>
        private async Task<string> GetCountry() 
        {
            using var http = new System.Net.Http.HttpClient();
            using var ipResult =await http.GetAsync(App.PublicIpUrl);
            var ipContent =await  ipResult.Content.ReadAsStringAsync();
            var ip =  JObject.Parse(ipContent)["ip"].Value<string>();

            using var locationResult = await http.GetAsync($"{App.GeolocationUrl}?apiKey={API_KEY}&ipAddress={ip}");
            var locationContent = await locationResult.Content.ReadAsStringAsync();
            return JObject.Parse(locationContent)["location"]["country"].Value<string>();
        }
    }
}
