namespace Exchange.Xamarin.Droid {
    public partial class Resource {
        public partial class Style {
            static Style() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
        
        public class Xml {
            public const int chart_palettes_dark_selected = 2131230720;
            
            public const int chart_palettes_default_dark = 2131230721;
            
            public const int chart_palettes_default_light = 2131230722;
            
            public const int chart_palettes_light_selected = 2131230723;
            
            public const int xamarin_essentials_fileprovider_file_paths = 2131230724;
            
            static Xml() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml() {
            }
        }
    }
}
