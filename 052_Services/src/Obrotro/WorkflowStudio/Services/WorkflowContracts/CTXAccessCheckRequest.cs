namespace Obrotro.WorkflowStudio.Services.WorkflowContracts {

    using System.Runtime.Serialization;

/// <summary>
/// CTXAccessCheckRequest class.
/// </summary>
[DataContract(Name = "CTXAccessCheckRequest", Namespace = "http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CTXAccessCheckRequest : object, System.Runtime.Serialization.IExtensibleDataObject {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private AzmanOpDefs opIDField;
        
        private string scopeField;
        
        private string windowsIdentityField;

/// <summary>
/// ExtensionDataObject. Extended DataObject.
/// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMember()]
/// <summary>
/// opID.
/// </summary>
        public AzmanOpDefs opID {
            get {
                return this.opIDField;
            }
            set {
                this.opIDField = value;
            }
        }
        
        [DataMember()]
/// <summary>
/// scope.
/// </summary>
        public string scope {
            get {
                return this.scopeField;
            }
            set {
                this.scopeField = value;
            }
        }

        [DataMember()]
/// <summary>
/// windowsIdentity.
/// </summary>
        public string windowsIdentity {
            get {
                return this.windowsIdentityField;
            }
            set {
                this.windowsIdentityField = value;
            }
        }
    }
}
