namespace Obrotro.WorkflowStudio.Services.Security {
    
    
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
                    resourceMan = new global::System.Resources.ResourceManager("Obrotro.WorkflowStudio.Services.Security.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to The access check failed: .
        /// </summary>
        internal static string ERR_AccessCheckFailed {
            get {
                return ResourceManager.GetString("ERR_AccessCheckFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The last workflow administrator cannot be removed..
        /// </summary>
        internal static string ERR_CantRemoveLastWorkflowAdmin {
            get {
                return ResourceManager.GetString("ERR_CantRemoveLastWorkflowAdmin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} is a workflow administrator and holds the policy writer rights through that role; remove the workflow administrator role first..
        /// </summary>
        internal static string ERR_WorkflowAdminInheritedRights_Format {
            get {
                return ResourceManager.GetString("ERR_WorkflowAdminInheritedRights_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Policy Reader.
        /// </summary>
        internal static string PolicyReader_RoleName {
            get {
                return ResourceManager.GetString("PolicyReader_RoleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Policy Writer.
        /// </summary>
        internal static string PolicyWriter_RoleName {
            get {
                return ResourceManager.GetString("PolicyWriter_RoleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workflow Administrator.
        /// </summary>
        internal static string WorkflowAdmin_RoleName {
            get {
                return ResourceManager.GetString("WorkflowAdmin_RoleName", resourceCulture);
            }
        }
    }
}
