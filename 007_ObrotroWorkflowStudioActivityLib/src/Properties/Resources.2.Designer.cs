namespace Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties.Resources" +
                            "", typeof(Resources).Assembly);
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
        
        internal static string ActivityDesc_Get {
            get {
                return ResourceManager.GetString("ActivityDesc_Get", resourceCulture);
            }
        }
        
        internal static string ActivityDesc_GetBulk {
            get {
                return ResourceManager.GetString("ActivityDesc_GetBulk", resourceCulture);
            }
        }
        
        internal static string ActivityDesc_GetNext {
            get {
                return ResourceManager.GetString("ActivityDesc_GetNext", resourceCulture);
            }
        }
        
        internal static string ActivityDesc_ReceiveTrap {
            get {
                return ResourceManager.GetString("ActivityDesc_ReceiveTrap", resourceCulture);
            }
        }
        
        internal static string ActivityDesc_Set {
            get {
                return ResourceManager.GetString("ActivityDesc_Set", resourceCulture);
            }
        }
        
        internal static string ActivityName_Get {
            get {
                return ResourceManager.GetString("ActivityName_Get", resourceCulture);
            }
        }
        
        internal static string ActivityName_GetBulk {
            get {
                return ResourceManager.GetString("ActivityName_GetBulk", resourceCulture);
            }
        }
        
        internal static string ActivityName_GetNext {
            get {
                return ResourceManager.GetString("ActivityName_GetNext", resourceCulture);
            }
        }
        
        internal static string ActivityName_ReceiveTrap {
            get {
                return ResourceManager.GetString("ActivityName_ReceiveTrap", resourceCulture);
            }
        }
        
        internal static string ActivityName_Set {
            get {
                return ResourceManager.GetString("ActivityName_Set", resourceCulture);
            }
        }
        
        internal static string ActivityTreePath_SNMP {
            get {
                return ResourceManager.GetString("ActivityTreePath_SNMP", resourceCulture);
            }
        }
        
        internal static string ERR {
            get {
                return ResourceManager.GetString("ERR", resourceCulture);
            }
        }
        
        internal static string ERR_CommunityString_Empty {
            get {
                return ResourceManager.GetString("ERR_CommunityString_Empty", resourceCulture);
            }
        }
        
        internal static string ERR_Index {
            get {
                return ResourceManager.GetString("ERR_Index", resourceCulture);
            }
        }
        
        internal static string ERR_InvalidIPAddress {
            get {
                return ResourceManager.GetString("ERR_InvalidIPAddress", resourceCulture);
            }
        }
        
        internal static string ERR_InvalidTrap_Version {
            get {
                return ResourceManager.GetString("ERR_InvalidTrap_Version", resourceCulture);
            }
        }
        
        internal static string ERR_IPAddressEmpty {
            get {
                return ResourceManager.GetString("ERR_IPAddressEmpty", resourceCulture);
            }
        }
        
        internal static string ERR_OIDList_Empty {
            get {
                return ResourceManager.GetString("ERR_OIDList_Empty", resourceCulture);
            }
        }
        
        internal static string ERR_TrapOIDList_Empty {
            get {
                return ResourceManager.GetString("ERR_TrapOIDList_Empty", resourceCulture);
            }
        }
        
        internal static string ERR_UInt0_value {
            get {
                return ResourceManager.GetString("ERR_UInt0_value", resourceCulture);
            }
        }
        
        internal static string ERR_Version_Empty {
            get {
                return ResourceManager.GetString("ERR_Version_Empty", resourceCulture);
            }
        }
        
        internal static string ERR_Version0_Invalid {
            get {
                return ResourceManager.GetString("ERR_Version0_Invalid", resourceCulture);
            }
        }
        
        internal static string Num0 {
            get {
                return ResourceManager.GetString("Num0", resourceCulture);
            }
        }
        
        internal static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }
        
        internal static string PropDesc_Community {
            get {
                return ResourceManager.GetString("PropDesc_Community", resourceCulture);
            }
        }
        
        internal static string PropDesc_Get_Output {
            get {
                return ResourceManager.GetString("PropDesc_Get_Output", resourceCulture);
            }
        }
        
        internal static string PropDesc_GetBulk_Output {
            get {
                return ResourceManager.GetString("PropDesc_GetBulk_Output", resourceCulture);
            }
        }
        
        internal static string PropDesc_GetNext_Output {
            get {
                return ResourceManager.GetString("PropDesc_GetNext_Output", resourceCulture);
            }
        }
        
        internal static string PropDesc_IPAddress {
            get {
                return ResourceManager.GetString("PropDesc_IPAddress", resourceCulture);
            }
        }
        
        internal static string PropDesc_MaxRepetition {
            get {
                return ResourceManager.GetString("PropDesc_MaxRepetition", resourceCulture);
            }
        }
        
        internal static string PropDesc_NonRepeater {
            get {
                return ResourceManager.GetString("PropDesc_NonRepeater", resourceCulture);
            }
        }
        
        internal static string PropDesc_OID {
            get {
                return ResourceManager.GetString("PropDesc_OID", resourceCulture);
            }
        }
        
        internal static string PropDesc_ReceiveTrap_Output {
            get {
                return ResourceManager.GetString("PropDesc_ReceiveTrap_Output", resourceCulture);
            }
        }
        
        internal static string PropDesc_Trap_OID {
            get {
                return ResourceManager.GetString("PropDesc_Trap_OID", resourceCulture);
            }
        }
        
        internal static string PropDesc_Version {
            get {
                return ResourceManager.GetString("PropDesc_Version", resourceCulture);
            }
        }
        
        internal static string PropName_Community {
            get {
                return ResourceManager.GetString("PropName_Community", resourceCulture);
            }
        }
        
        internal static string PropName_IPAddress {
            get {
                return ResourceManager.GetString("PropName_IPAddress", resourceCulture);
            }
        }
        
        internal static string PropName_MaxRepetition {
            get {
                return ResourceManager.GetString("PropName_MaxRepetition", resourceCulture);
            }
        }
        
        internal static string PropName_NonRepeater {
            get {
                return ResourceManager.GetString("PropName_NonRepeater", resourceCulture);
            }
        }
        
        internal static string PropName_OID {
            get {
                return ResourceManager.GetString("PropName_OID", resourceCulture);
            }
        }
        
        internal static string PropName_Output {
            get {
                return ResourceManager.GetString("PropName_Output", resourceCulture);
            }
        }
        
        internal static string PropName_Trap_OID {
            get {
                return ResourceManager.GetString("PropName_Trap_OID", resourceCulture);
            }
        }
        
        internal static string PropName_Version {
            get {
                return ResourceManager.GetString("PropName_Version", resourceCulture);
            }
        }
        
        internal static string ReadOnlyOutput {
            get {
                return ResourceManager.GetString("ReadOnlyOutput", resourceCulture);
            }
        }
        
        internal static string VersionStr_One {
            get {
                return ResourceManager.GetString("VersionStr_One", resourceCulture);
            }
        }
        
        internal static string VersionStr_Two {
            get {
                return ResourceManager.GetString("VersionStr_Two", resourceCulture);
            }
        }
    }
}
