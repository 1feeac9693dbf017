namespace Dazzle.AppMonitor.WpfUi.EditFarms.ConfigureStoresRes {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dazzle.AppMonitor.WpfUi.EditFarms.ConfigureStoresRes.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AddButtonText {
            get {
                return ResourceManager.GetString("AddButtonText", resourceCulture);
            }
        }
        
        public static string AtLeastOneStoreEnabled {
            get {
                return ResourceManager.GetString("AtLeastOneStoreEnabled", resourceCulture);
            }
        }
        
        public static string AtLeastOneStoreRequried {
            get {
                return ResourceManager.GetString("AtLeastOneStoreRequried", resourceCulture);
            }
        }
        
        public static string CancelButtonText {
            get {
                return ResourceManager.GetString("CancelButtonText", resourceCulture);
            }
        }
        
        public static string ConfirmRemoveStore {
            get {
                return ResourceManager.GetString("ConfirmRemoveStore", resourceCulture);
            }
        }
        
        public static string DeletePasswordsButtonText {
            get {
                return ResourceManager.GetString("DeletePasswordsButtonText", resourceCulture);
            }
        }
        
        public static string DeletePasswordsDescription {
            get {
                return ResourceManager.GetString("DeletePasswordsDescription", resourceCulture);
            }
        }
        
        public static string DescriptionColumnHeader {
            get {
                return ResourceManager.GetString("DescriptionColumnHeader", resourceCulture);
            }
        }
        
        public static string Heading {
            get {
                return ResourceManager.GetString("Heading", resourceCulture);
            }
        }
        
        public static string NewStore {
            get {
                return ResourceManager.GetString("NewStore", resourceCulture);
            }
        }
        
        public static string OkButtonText {
            get {
                return ResourceManager.GetString("OkButtonText", resourceCulture);
            }
        }
        
        public static string OnColumnHeader {
            get {
                return ResourceManager.GetString("OnColumnHeader", resourceCulture);
            }
        }
        
        public static string PasswordsHeading {
            get {
                return ResourceManager.GetString("PasswordsHeading", resourceCulture);
            }
        }
        
        public static string RemoveButtonText {
            get {
                return ResourceManager.GetString("RemoveButtonText", resourceCulture);
            }
        }
        
        public static string StoreNameColumnHeader {
            get {
                return ResourceManager.GetString("StoreNameColumnHeader", resourceCulture);
            }
        }
        
        public static string StoresHeading {
            get {
                return ResourceManager.GetString("StoresHeading", resourceCulture);
            }
        }
        
        public static string WindowTitle {
            get {
                return ResourceManager.GetString("WindowTitle", resourceCulture);
            }
        }
    }
}
