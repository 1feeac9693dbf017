namespace Obrotro.WorkflowStudio.Services.WorkflowContracts {

    using System.Runtime.Serialization;

/// <summary>
/// CTXAccessCheckResponse class.
/// </summary>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
[DataContract(Name = "CTXAccessCheckResponse", Namespace = "http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
public class CTXAccessCheckResponse : object, System.Runtime.Serialization.IExtensibleDataObject {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private bool AllowedField;
        
        private string errorMsgField;

/// <summary>
/// Get or set the ExtensionDataObject.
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
/// Allowed.
/// </summary>
        public bool Allowed {
            get {
                return this.AllowedField;
            }
            set {
                this.AllowedField = value;
            }
        }
        
        [DataMember(IsRequired = true)]
/// <summary>
/// errorMsg.
/// </summary>
        public string errorMsg {
            get {
                return this.errorMsgField;
            }
            set {
                this.errorMsgField = value;
            }
        }
    }
}
