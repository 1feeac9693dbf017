namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class lbroute {
        
        private string networkField;
        
        private string netmaskField;
        
        private string gatewaynameField;
        
        private string flagsField;

        public string network {
            get {
                return this.networkField;
            }
            set {
                this.networkField = value;
            }
        }

        public string netmask {
            get {
                return this.netmaskField;
            }
            set {
                this.netmaskField = value;
            }
        }

        public string gatewayname {
            get {
                return this.gatewaynameField;
            }
            set {
                this.gatewaynameField = value;
            }
        }

        public string flags {
            get {
                return this.flagsField;
            }
            set {
                this.flagsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getlbrouteResult {
        
        private uint rcField;
        
        private string messageField;
        
        private lbroute[] listField;

        public uint rc {
            get {
                return this.rcField;
            }
            set {
                this.rcField = value;
            }
        }

        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }

        public lbroute[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }
}
