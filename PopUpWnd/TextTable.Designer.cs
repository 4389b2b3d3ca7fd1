namespace PopUpWnd {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class TextTable {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TextTable() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PopUpWnd.TextTable", typeof(TextTable).Assembly);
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
        
        internal static string BUTTON_CLOSE {
            get {
                return ResourceManager.GetString("BUTTON_CLOSE", resourceCulture);
            }
        }
        
        internal static string ChkLabel {
            get {
                return ResourceManager.GetString("ChkLabel", resourceCulture);
            }
        }
        
        internal static string POPUP_CONTENT {
            get {
                return ResourceManager.GetString("POPUP_CONTENT", resourceCulture);
            }
        }
        
        internal static string POPUP_CONTENT_10T550 {
            get {
                return ResourceManager.GetString("POPUP_CONTENT_10T550", resourceCulture);
            }
        }
        
        internal static string POPUP_CONTENT_DAYLIGHTMODE {
            get {
                return ResourceManager.GetString("POPUP_CONTENT_DAYLIGHTMODE", resourceCulture);
            }
        }
        
        internal static string POPUP_TITLE {
            get {
                return ResourceManager.GetString("POPUP_TITLE", resourceCulture);
            }
        }
        
        internal static string POPUP_TITLE_10T550 {
            get {
                return ResourceManager.GetString("POPUP_TITLE_10T550", resourceCulture);
            }
        }
        
        internal static string POPUP_TITLE_DAYLIGHTMODE {
            get {
                return ResourceManager.GetString("POPUP_TITLE_DAYLIGHTMODE", resourceCulture);
            }
        }
        
        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
    }
}
