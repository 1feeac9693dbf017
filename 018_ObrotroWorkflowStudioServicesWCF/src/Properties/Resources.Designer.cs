namespace Obrotro.WorkflowStudio.Services.WCFServiceTypes.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obrotro.WorkflowStudio.Services.WCFServiceTypes.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to The workflow runtime has no workflow storage service, so the workflow cannot be deployed..
        /// </summary>
        internal static string ERR_NO_STORAGE_SERVICE {
            get {
                return ResourceManager.GetString("ERR_NO_STORAGE_SERVICE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The certificate that encrypted the passwords of this workflow is not in the runtime&apos;s certificate store..
        /// </summary>
        internal static string ERROR_CERTIFICATE_NOT_AVAILABLE {
            get {
                return ResourceManager.GetString("ERROR_CERTIFICATE_NOT_AVAILABLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &lt;ns0:{0} xmlns:ns0="clr-namespace:{1};Assembly={2}" xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml" xmlns="http://schemas.microsoft.com/winfx/2006/xaml/workflow" /&gt;.
        /// </summary>
        internal static string XamlForActivation {
            get {
                return ResourceManager.GetString("XamlForActivation", resourceCulture);
            }
        }
    }
}
