namespace Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties {
    internal partial class Resources {
        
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
        
        internal static string ERR_InvalidTrap_Version {
            get {
                return ResourceManager.GetString("ERR_InvalidTrap_Version", resourceCulture);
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
        
        internal static string PropName_Trap_OID {
            get {
                return ResourceManager.GetString("PropName_Trap_OID", resourceCulture);
            }
        }
        
        internal static string ReadOnlyOutput {
            get {
                return ResourceManager.GetString("ReadOnlyOutput", resourceCulture);
            }
        }
    }
}
