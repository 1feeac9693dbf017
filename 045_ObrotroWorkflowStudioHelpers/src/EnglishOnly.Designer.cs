namespace Obrotro.WorkflowStudio.Helpers {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // The names that AD.cs and ConnectionPointPublisher.cs read; the values are in EnglishOnly.resx.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class EnglishOnly {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EnglishOnly() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obrotro.WorkflowStudio.Helpers.EnglishOnly", typeof(EnglishOnly).Assembly);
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
        
        /// <summary>
        ///   Looks up a localized string similar to (objectGUID={0}).
        /// </summary>
        internal static string ADPROP_OBJGUID_FORMAT {
            get {
                return ResourceManager.GetString("ADPROP_OBJGUID_FORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (&amp;(objectCategory=computer)(name={0})).
        /// </summary>
        internal static string ADSearch_ComputerName_Format {
            get {
                return ResourceManager.GetString("ADSearch_ComputerName_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to microsoft.fabric:fabricname=fabric:/Obrotro.WorkflowStudio.ServicesHost.
        /// </summary>
        internal static string ADSearch_ServiceConnPoint {
            get {
                return ResourceManager.GetString("ADSearch_ServiceConnPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LDAP://.
        /// </summary>
        internal static string LDAP_PATH_PREFIX {
            get {
                return ResourceManager.GetString("LDAP_PATH_PREFIX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to domainFunctionality.
        /// </summary>
        internal static string RootDSE_DomainFunctionality_Property {
            get {
                return ResourceManager.GetString("RootDSE_DomainFunctionality_Property", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LDAP://RootDSE.
        /// </summary>
        internal static string RootDSE_LOCALPath {
            get {
                return ResourceManager.GetString("RootDSE_LOCALPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to defaultNamingContext.
        /// </summary>
        internal static string RootDSE_NamingContext_Prop {
            get {
                return ResourceManager.GetString("RootDSE_NamingContext_Prop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LDAP://{0}/RootDSE.
        /// </summary>
        internal static string RootDSE_Path_Format {
            get {
                return ResourceManager.GetString("RootDSE_Path_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to \.
        /// </summary>
        internal static string SUBFOLDER_CHAR {
            get {
                return ResourceManager.GetString("SUBFOLDER_CHAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WorkflowStudio.BindingInformation.
        /// </summary>
        internal static string ServiceConnPoint_BindingInfo_Prop {
            get {
                return ResourceManager.GetString("ServiceConnPoint_BindingInfo_Prop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to keywords.
        /// </summary>
        internal static string ServiceConnPoint_Keywords_Prop {
            get {
                return ResourceManager.GetString("ServiceConnPoint_Keywords_Prop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to serviceConnectionPoint.
        /// </summary>
        internal static string ServiceConnPoint_Name {
            get {
                return ResourceManager.GetString("ServiceConnPoint_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IBindingCollection.
        /// </summary>
        internal static string ServiceConnPoint_NameType_Prop {
            get {
                return ResourceManager.GetString("ServiceConnPoint_NameType_Prop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WorkflowStudio.Name.
        /// </summary>
        internal static string ServiceConnPoint_Name_Prop {
            get {
                return ResourceManager.GetString("ServiceConnPoint_Name_Prop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Microsoft.Fabric.
        /// </summary>
        internal static string ServiceConnPoint_Product_Keyword {
            get {
                return ResourceManager.GetString("ServiceConnPoint_Product_Keyword", resourceCulture);
            }
        }
    }
}
