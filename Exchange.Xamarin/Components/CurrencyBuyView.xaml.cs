/*
 * Loads the compiled XAML layout for the currency buy-rate card.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Exchange.Xamarin.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrencyBuyView : ContentView
    {
        public CurrencyBuyView()
        {
            // Sets no BindingContext; the card's bindings use whatever context it is given.
            InitializeComponent();
        }
    }
}
