namespace Rtf {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class pics {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal pics() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Rtf.pics", typeof(pics).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ES_approved => ResourceManager.GetString("ES_approved", resourceCulture);
        internal static string ES_Edited => ResourceManager.GetString("ES_Edited", resourceCulture);
        internal static string ES_NeedsCorr => ResourceManager.GetString("ES_NeedsCorr", resourceCulture);
        internal static string ES_NotEdited => ResourceManager.GetString("ES_NotEdited", resourceCulture);
        internal static string ES_Question => ResourceManager.GetString("ES_Question", resourceCulture);
        internal static string ES_Translated => ResourceManager.GetString("ES_Translated", resourceCulture);
        internal static string VAR => ResourceManager.GetString("VAR", resourceCulture);
    }
}
