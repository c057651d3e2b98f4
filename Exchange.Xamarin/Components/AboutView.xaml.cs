using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Exchange.Xamarin.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutView : ContentPage
    {
        public AboutView()
        {
            // Must come first, because it creates the named labels set below.
            this.InitializeComponent();
            Version.Text = "Version " + CurrencyPricesViewModel.AppVersion;
            CopyRight.Text = $"© {DateTime.Now.Year} Developed By Example Studio";
        }
    }
}
