namespace Obrotro.WorkflowStudio.Services.WWFServices {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource1 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resource1() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obrotro.WorkflowStudio.Services.WWFServices.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More than one runtime of this computer matches..
        /// </summary>
        internal static string ERR_MultipleMatches {
            get {
                return ResourceManager.GetString("ERR_MultipleMatches", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The runtime has no runtime id..
        /// </summary>
        internal static string ERR_NoRuntimeGuid {
            get {
                return ResourceManager.GetString("ERR_NoRuntimeGuid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No runtime of this computer has that index..
        /// </summary>
        internal static string ERR_RuntimeNotFound {
            get {
                return ResourceManager.GetString("ERR_RuntimeNotFound", resourceCulture);
            }
        }
    }
}
