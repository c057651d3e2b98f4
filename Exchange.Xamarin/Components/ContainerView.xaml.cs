/*
 * Loads the compiled XAML tab page, then sets a dark grey bar text colour on Android only, leaving
 * other platforms at their default.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Exchange.Xamarin.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContainerView : TabbedPage
    {
        public ContainerView()
        {
            this.InitializeComponent();
            if (Device.RuntimePlatform == Device.Android)
                this.BarTextColor = Color.FromHex("#3d3d3d");
        }
    }
}
