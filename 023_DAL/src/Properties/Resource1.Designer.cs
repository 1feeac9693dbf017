namespace DAL.Properties {
    
    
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
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DAL.Properties.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Checked Out
        /// </summary>
        internal static string CheckedOut {
            get {
                return ResourceManager.GetString("CheckedOut", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Disabled
        /// </summary>
        internal static string Disabled {
            get {
                return ResourceManager.GetString("Disabled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Not Compiled
        /// </summary>
        internal static string NotCompiled {
            get {
                return ResourceManager.GetString("NotCompiled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ready
        /// </summary>
        internal static string Ready {
            get {
                return ResourceManager.GetString("Ready", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The workflow category could not be added.
        /// </summary>
        internal static string ADDWORKFLOWCATEGORYINSERTFAILED {
            get {
                return ResourceManager.GetString("ADDWORKFLOWCATEGORYINSERTFAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A workflow category with this name already exists.
        /// </summary>
        internal static string ADDWORKFLOWCATEGORYCATEXISTS {
            get {
                return ResourceManager.GetString("ADDWORKFLOWCATEGORYCATEXISTS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The parent workflow category is not valid.
        /// </summary>
        internal static string ADDWORKFLOWCATEGORYINVALIDCATEGORY {
            get {
                return ResourceManager.GetString("ADDWORKFLOWCATEGORYINVALIDCATEGORY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A workflow category with this name already exists.
        /// </summary>
        internal static string UPDATEWORKFLOWCATEGORYCATEXISTS {
            get {
                return ResourceManager.GetString("UPDATEWORKFLOWCATEGORYCATEXISTS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The workflow category could not be updated.
        /// </summary>
        internal static string UPDATEWORKFLOWCATEGORYFAILED {
            get {
                return ResourceManager.GetString("UPDATEWORKFLOWCATEGORYFAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The workflow category does not exist.
        /// </summary>
        internal static string UPDATEWORKFLOWCATEGORYCATDOESNOTEXIST {
            get {
                return ResourceManager.GetString("UPDATEWORKFLOWCATEGORYCATDOESNOTEXIST", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The workflow category cannot be deleted because it contains subcategories.
        /// </summary>
        internal static string DELETEWORKFLOWCATEGORYCATEGORYCONTAINSSUBCATEGORIES {
            get {
                return ResourceManager.GetString("DELETEWORKFLOWCATEGORYCATEGORYCONTAINSSUBCATEGORIES", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The workflow category cannot be deleted because workflow projects are assigned to it.
        /// </summary>
        internal static string DELETEWORKFLOWCATEGORYPROJECTSASSIGNEDTOCATEGORY {
            get {
                return ResourceManager.GetString("DELETEWORKFLOWCATEGORYPROJECTSASSIGNEDTOCATEGORY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The server could not be added.
        /// </summary>
        internal static string ADDSERVERINSERTFAILED {
            get {
                return ResourceManager.GetString("ADDSERVERINSERTFAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The server already exists.
        /// </summary>
        internal static string ADDSERVERCATEXISTS {
            get {
                return ResourceManager.GetString("ADDSERVERCATEXISTS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The server category does not exist.
        /// </summary>
        internal static string ADDSERVERCATDOESNOTEXIST {
            get {
                return ResourceManager.GetString("ADDSERVERCATDOESNOTEXIST", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The server could not be updated.
        /// </summary>
        internal static string UPDATESERVERUPDATEFAILED {
            get {
                return ResourceManager.GetString("UPDATESERVERUPDATEFAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The server category does not exist.
        /// </summary>
        internal static string UPDATESERVERCATDOESNOTEXIST {
            get {
                return ResourceManager.GetString("UPDATESERVERCATDOESNOTEXIST", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The server does not exist.
        /// </summary>
        internal static string DELETESERVERSERVERDOESNOTEXIST {
            get {
                return ResourceManager.GetString("DELETESERVERSERVERDOESNOTEXIST", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The workflow history item could not be added.
        /// </summary>
        internal static string ADDWFHISTORYITEMINSERTFAILED {
            get {
                return ResourceManager.GetString("ADDWFHISTORYITEMINSERTFAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The server category could not be added.
        /// </summary>
        internal static string ADDSERVERCATEGORYINSERTFAILED {
            get {
                return ResourceManager.GetString("ADDSERVERCATEGORYINSERTFAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A server category with this name already exists.
        /// </summary>
        internal static string ADDSERVERCATEGORYCATALREADYEXIST {
            get {
                return ResourceManager.GetString("ADDSERVERCATEGORYCATALREADYEXIST", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The parent server category is not valid.
        /// </summary>
        internal static string ADDSERVERCATEGORYCATNOTVALID {
            get {
                return ResourceManager.GetString("ADDSERVERCATEGORYCATNOTVALID", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The server category could not be updated.
        /// </summary>
        internal static string UPDATESERVERCATEGORYUPDATEFAILED {
            get {
                return ResourceManager.GetString("UPDATESERVERCATEGORYUPDATEFAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A server category with this name already exists.
        /// </summary>
        internal static string UPDATESERVERCATEGORYCATEGORYALREADYEXISTS {
            get {
                return ResourceManager.GetString("UPDATESERVERCATEGORYCATEGORYALREADYEXISTS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The parent server category is not valid.
        /// </summary>
        internal static string UPDATESERVERCATEGORYPARENTCATEGORYNOTVALID {
            get {
                return ResourceManager.GetString("UPDATESERVERCATEGORYPARENTCATEGORYNOTVALID", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The server category cannot be deleted because it contains subcategories.
        /// </summary>
        internal static string DELETESERVERCATEGORYCATEGORYCONTAINSSUBCATEGORIES {
            get {
                return ResourceManager.GetString("DELETESERVERCATEGORYCATEGORYCONTAINSSUBCATEGORIES", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The server category cannot be deleted because servers are assigned to it.
        /// </summary>
        internal static string DELETESERVERCATEGORYWORKFLOWPROJECTSASSIGNEDCATEGORY {
            get {
                return ResourceManager.GetString("DELETESERVERCATEGORYWORKFLOWPROJECTSASSIGNEDCATEGORY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The workflow could not be added.
        /// </summary>
        internal static string ADDWORKFLOWINSERTFAILED {
            get {
                return ResourceManager.GetString("ADDWORKFLOWINSERTFAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A workflow with this name already exists.
        /// </summary>
        internal static string ADDWORKFLOWALREADYEXISTS {
            get {
                return ResourceManager.GetString("ADDWORKFLOWALREADYEXISTS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The workflow category does not exist.
        /// </summary>
        internal static string ADDWORKFLOWCATDOESNOTEXIST {
            get {
                return ResourceManager.GetString("ADDWORKFLOWCATDOESNOTEXIST", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The workflow could not be updated.
        /// </summary>
        internal static string UPDATEWORKFLOWFAILED {
            get {
                return ResourceManager.GetString("UPDATEWORKFLOWFAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The workflow does not exist.
        /// </summary>
        internal static string UPDATEWORKFLOWDOESNOTEXIST {
            get {
                return ResourceManager.GetString("UPDATEWORKFLOWDOESNOTEXIST", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The workflow category does not exist.
        /// </summary>
        internal static string UPDATEWORKFLOWCATDOESNOTEXIST {
            get {
                return ResourceManager.GetString("UPDATEWORKFLOWCATDOESNOTEXIST", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The workflow cannot be deleted because it is deployed.
        /// </summary>
        internal static string DELETEWORKFLOWWORKFLOWISDEPLOYED {
            get {
                return ResourceManager.GetString("DELETEWORKFLOWWORKFLOWISDEPLOYED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The workflow does not exist.
        /// </summary>
        internal static string DELETEWORKFLOWWORKFLOWDOESNOTEXIST {
            get {
                return ResourceManager.GetString("DELETEWORKFLOWWORKFLOWDOESNOTEXIST", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The workflow project could not be saved.
        /// </summary>
        internal static string SETWORKFLOWPROJECTFAILED {
            get {
                return ResourceManager.GetString("SETWORKFLOWPROJECTFAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The workflow project does not exist.
        /// </summary>
        internal static string SETWORKFLOWPROJECTDOESNOTEXIST {
            get {
                return ResourceManager.GetString("SETWORKFLOWPROJECTDOESNOTEXIST", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The deployment data could not be added.
        /// </summary>
        internal static string ADDDEPLOYMENTDATAINSERTFAILED {
            get {
                return ResourceManager.GetString("ADDDEPLOYMENTDATAINSERTFAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Deployment data for this server already exists.
        /// </summary>
        internal static string ADDDEPLOYMENTDATAALREADYEXISTS {
            get {
                return ResourceManager.GetString("ADDDEPLOYMENTDATAALREADYEXISTS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The deployment data could not be updated.
        /// </summary>
        internal static string UPDATEDEPLOYMENTDATAFAILED {
            get {
                return ResourceManager.GetString("UPDATEDEPLOYMENTDATAFAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The server of the deployment data does not exist.
        /// </summary>
        internal static string UPDATEDEPLOYMENTDATASERVERDOESNOTEXIST {
            get {
                return ResourceManager.GetString("UPDATEDEPLOYMENTDATASERVERDOESNOTEXIST", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No deployment data exists.
        /// </summary>
        internal static string DELETEDEPLOYMENTDATANODEPLOYMENTDATAEXISTS {
            get {
                return ResourceManager.GetString("DELETEDEPLOYMENTDATANODEPLOYMENTDATAEXISTS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The deployment data could not be saved.
        /// </summary>
        internal static string SETDEPLOYMENTDATAFAILED {
            get {
                return ResourceManager.GetString("SETDEPLOYMENTDATAFAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The deployment cache item could not be added.
        /// </summary>
        internal static string ADDDEPLOYMENTCACHEFAILED {
            get {
                return ResourceManager.GetString("ADDDEPLOYMENTCACHEFAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The deployment cache item does not exist.
        /// </summary>
        internal static string DELETEDEPLOYMENTCACHEITEMDOESNOTEXIST {
            get {
                return ResourceManager.GetString("DELETEDEPLOYMENTCACHEITEMDOESNOTEXIST", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No deployment cache items exist for the server.
        /// </summary>
        internal static string DELETEALLDEPLOYMENTCACHEFORSERVERITEMDOESNOTEXIST {
            get {
                return ResourceManager.GetString("DELETEALLDEPLOYMENTCACHEFORSERVERITEMDOESNOTEXIST", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Role assignments cannot be added for this account.
        /// </summary>
        internal static string GETUSERLOGINNAMECANNOTADDROLEASSIGNMENTS {
            get {
                return ResourceManager.GetString("GETUSERLOGINNAMECANNOTADDROLEASSIGNMENTS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The account is not valid.
        /// </summary>
        internal static string ADDUSERINVALIDACCOUNT {
            get {
                return ResourceManager.GetString("ADDUSERINVALIDACCOUNT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The account could not be granted a login.
        /// </summary>
        internal static string ADDUSERGRANTLOGINFAILED {
            get {
                return ResourceManager.GetString("ADDUSERGRANTLOGINFAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The account could not be granted access to the database.
        /// </summary>
        internal static string ADDUSERGRANTDBACCESSFAILED {
            get {
                return ResourceManager.GetString("ADDUSERGRANTDBACCESSFAILED", resourceCulture);
            }
        }
    }
}
