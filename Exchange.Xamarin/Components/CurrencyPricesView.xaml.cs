/*
 * Code-behind for a view whose layout and bindings live in its compiled XAML; its binding context
 * must be supplied from outside.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Exchange.Xamarin.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrencyPricesView : ContentView
    {
        public CurrencyPricesView()
        {
            // Builds the XAML-declared controls; without this call the view renders empty.
            InitializeComponent();
        }
    }
}
