namespace Obrotro.XenAppPrep.Common.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class StringResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal StringResources() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obrotro.XenAppPrep.Common.Resources.StringResources", typeof(StringResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ImaService {
            get {
                return ResourceManager.GetString("ImaService", resourceCulture);
            }
        }
        
        public static string SmaService {
            get {
                return ResourceManager.GetString("SmaService", resourceCulture);
            }
        }
        
        public static string WmiService {
            get {
                return ResourceManager.GetString("WmiService", resourceCulture);
            }
        }
        
        public static string XenAppPrepService {
            get {
                return ResourceManager.GetString("XenAppPrepService", resourceCulture);
            }
        }
        
        public static string XenAppPrepServiceDisplayName {
            get {
                return ResourceManager.GetString("XenAppPrepServiceDisplayName", resourceCulture);
            }
        }
    }
}
