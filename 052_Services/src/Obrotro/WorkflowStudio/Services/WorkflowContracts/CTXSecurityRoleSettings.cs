namespace Obrotro.WorkflowStudio.Services.WorkflowContracts {
    using System.Runtime.Serialization;

    /// <summary>
    /// WorkflowStudio.
    /// </summary>

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContract(Name = "CTXSecurityRoleSettings", Namespace = "http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CTXSecurityRoleSettings: object, System.Runtime.Serialization.IExtensibleDataObject {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string ConnectionPointContainerField;
        
        private string DetailsField;
        
        private CTXSecurityRoleSettings.CTXSecurityRoleSettingsFlags FlagsField;
        
        private int MaxCacheLifetimeField;
        
        private bool PublishRuntimesField;
        
        private int SecurityLocalCacheIntervalField;
        
        private string SecurityRoleStoreField;
        
        private string ServiceAccountField;

/// <summary>
/// ExtensionData.
/// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMember(IsRequired = true)]
/// <summary>
/// ConnectionPointContainer.
/// </summary>
        public string ConnectionPointContainer {
            get {
                return this.ConnectionPointContainerField;
            }
            set {
                this.ConnectionPointContainerField = value;
            }
        }
        
        [DataMember(IsRequired = true)]
/// <summary>
/// Details.
/// </summary>
        public string Details {
            get {
                return this.DetailsField;
            }
            set {
                this.DetailsField = value;
            }
        }
        
        [DataMember(IsRequired = true)]
/// <summary>
/// Flags.
/// </summary>
        public CTXSecurityRoleSettings.CTXSecurityRoleSettingsFlags Flags {
            get {
                return this.FlagsField;
            }
            set {
                this.FlagsField = value;
            }
        }
        
        [DataMember(IsRequired = true)]
/// <summary>
/// MaxCacheLifetime.
/// </summary>
        public int MaxCacheLifetime {
            get {
                return this.MaxCacheLifetimeField;
            }
            set {
                this.MaxCacheLifetimeField = value;
            }
        }
        
        [DataMember(IsRequired = true)]
/// <summary>
/// PublishRuntimes.
/// </summary>
        public bool PublishRuntimes {
            get {
                return this.PublishRuntimesField;
            }
            set {
                this.PublishRuntimesField = value;
            }
        }
        
        [DataMember(IsRequired = true)]
/// <summary>
/// SecurityLocalCacheInterval.
/// </summary>
        public int SecurityLocalCacheInterval {
            get {
                return this.SecurityLocalCacheIntervalField;
            }
            set {
                this.SecurityLocalCacheIntervalField = value;
            }
        }
        
        [DataMember(IsRequired = true)]
/// <summary>
/// SecurityRoleStore.
/// </summary>
        public string SecurityRoleStore {
            get {
                return this.SecurityRoleStoreField;
            }
            set {
                this.SecurityRoleStoreField = value;
            }
        }
        
        [DataMember(IsRequired = true)]
/// <summary>
/// ServiceAccount.
/// </summary>
        public string ServiceAccount {
            get {
                return this.ServiceAccountField;
            }
            set {
                this.ServiceAccountField = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
        [DataContract(Name = "CTXSecurityRoleSettings.CTXSecurityRoleSettingsFlags", Namespace = "http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
        public enum CTXSecurityRoleSettingsFlags {
            
            [EnumMember()]
            None = 0,
            
            [EnumMember()]
            RefreshNow = 1,
        }
    }
}
