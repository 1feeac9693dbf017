namespace AzmanCmdlets {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class EnglishOnly {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal EnglishOnly() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("AzmanCmdlets.EnglishOnly", typeof(EnglishOnly).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Obrotro.WorkflowStudio.Azman.
        /// </summary>
        internal static string Azman_PSSnapIn_Name {
            get {
                return ResourceManager.GetString("Azman_PSSnapIn_Name");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Obrotro.
        /// </summary>
        internal static string Azman_PSSnapIn_Vendor {
            get {
                return ResourceManager.GetString("Azman_PSSnapIn_Vendor");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AZMANConnStr.
        /// </summary>
        internal static string PS_Variable_AZMANConnStr {
            get {
                return ResourceManager.GetString("PS_Variable_AZMANConnStr");
            }
        }
    }
}
