/*
 * Code-behind for a page whose XAML shows fixed policy text over a gradient background.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Exchange.Xamarin.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivacyPolicyView : ContentPage
    {
        public PrivacyPolicyView ()
        {
            InitializeComponent ();
        }
    }
}
