/*
 * Code-behind for a content view whose constructor only builds the layout declared in its compiled
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Exchange.Xamarin.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrencySellView : ContentView
    {
        #region C-Tor
        public CurrencySellView()
        {
            // Without this call the view stays empty, because all its children come from the XAML.
            InitializeComponent();
        }
        #endregion
    }
}
