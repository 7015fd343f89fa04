#pragma warning disable 1591

namespace NORRATEC.Android.Shared {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.1.0.5")]
    public partial class Resource {
        
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
        private Resource() {
        }
        
        public partial class Styleable {
            
            private Styleable() {
            }
        }
        
        public partial class Xml {
            
            // aapt resource value: 0x7f110000
            public static int image_share_filepaths = 2131886080;
            
            // aapt resource value: 0x7f110001
            public static int standalone_badge = 2131886081;
            
            // aapt resource value: 0x7f110002
            public static int standalone_badge_gravity_bottom_end = 2131886082;
            
            // aapt resource value: 0x7f110003
            public static int standalone_badge_gravity_bottom_start = 2131886083;
            
            // aapt resource value: 0x7f110004
            public static int standalone_badge_gravity_top_start = 2131886084;
            
            // aapt resource value: 0x7f110005
            public static int standalone_badge_offset = 2131886085;
            
            // aapt resource value: 0x7f110006
            public static int xamarin_essentials_fileprovider_file_paths = 2131886086;
            
            static Xml() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml() {
            }
        }
    }
}
#pragma warning restore 1591
