/*
 * Sets up the app at startup by loading the XAML resources and then, outside the designer,
 * starting a Coddee application with a Unity container and REST access to ApiUrl. It also tints
 * the Android navigation bar, and resuming raises ApplicationResumed for subscribers.
 */
using System;
using Coddee;
using Coddee.Data.REST;
using Coddee.Exceptions;
using Coddee.Xamarin.Forms;
using Coddee.Xamarin.Forms.AppBuilder;
using Coddee.Unity;
using Exchange.Rest;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Coddee.AppBuilder;
using Newtonsoft.Json;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2014/forms", "Exchange.Xamarin")]
namespace Exchange.Xamarin
{
    public partial class App : Application
    {
        public event EventHandler ApplicationResumed;
        public static int UserId { get; set; }

        public const string AppName = "Exchange";
        public static Guid AppId = Guid.Parse("52cd6e60-878b-402c-b879-1bd19393e41a");

        public static string ApiBase = "http://rates-api.example";
        /// <summary>
        /// Built once during static initialization from ApiBase, which is declared first so it is
        /// already set; assigning ApiBase later leaves ApiUrl unchanged.
        /// </summary>
        public static string ApiUrl = $"{ApiBase}/dapi/";
        /// <summary>
        /// The two country lookups at start-up: the public IP, then that IP's geolocation.
        /// </summary>
        public static string PublicIpUrl = "https://api.ipify.org?format=json";
        public static string GeolocationUrl = "https://geo.ipify.org/api/v1";



        public App()
        {

            InitializeComponent();

            // Skipped in the XAML previewer, so the designer never builds the container or REST
            // setup.
            if (!DesignMode.IsDesignModeEnabled)
            {
                var builder = new XamarinFormsApplication(AppId, AppName, new CoddeeUnityContainer());
                builder.Run(s =>
                  s
                    .WithREST(container => new RESTInitializerConfig(ApiUrl, RestRepositories.All, true)
                    {
                        AddTimestampToRequests = true
                    })
                    .UseNavigationMainPage<Components.ContainerViewModel, Components.ContainerView>()
);

                // Relies on builder.Run having set MainPage to a NavigationPage; any other page
                // makes the cast throw.
                if (Device.RuntimePlatform == Device.Android)
                {
                    ((NavigationPage)this.MainPage).BarBackgroundColor = Color.FromHex("#eaeaea");
                    ((NavigationPage)this.MainPage).BarTextColor = Color.FromHex("#3d3d3d");
                }

            }

        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {

        }

        protected override void OnResume()
        {
            ApplicationResumed?.Invoke(this, EventArgs.Empty);
        }
    }
}
