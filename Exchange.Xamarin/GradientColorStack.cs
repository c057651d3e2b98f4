/*
 * StackLayout subclass that only adds StartColor and EndColor as plain properties.
 */
using Xamarin.Forms;

namespace Exchange.Xamarin
{
    public class GradientColorStack : StackLayout
    {
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
    }
}
