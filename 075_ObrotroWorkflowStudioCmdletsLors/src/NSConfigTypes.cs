namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class aaastats {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class ipv6 {
        
        private enabledisabledEnum ralearningField;
        
        public enabledisabledEnum ralearning {
            get {
                return this.ralearningField;
            }
            set {
                this.ralearningField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class lbmetrictable {
        
        private string metrictableField;
        
        public string metrictable {
            get {
                return this.metrictableField;
            }
            set {
                this.metrictableField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class lbsipparameters {
        
        private enabledisabledEnum addrportvipField;
        
        private int retrydurField;
        
        private uint rnatdstportField;
        
        private uint rnatsrcportField;
        
        public enabledisabledEnum addrportvip {
            get {
                return this.addrportvipField;
            }
            set {
                this.addrportvipField = value;
            }
        }
        
        public int retrydur {
            get {
                return this.retrydurField;
            }
            set {
                this.retrydurField = value;
            }
        }
        
        public uint rnatdstport {
            get {
                return this.rnatdstportField;
            }
            set {
                this.rnatdstportField = value;
            }
        }
        
        public uint rnatsrcport {
            get {
                return this.rnatsrcportField;
            }
            set {
                this.rnatsrcportField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class lbwlm {
        
        private string wlmnameField;
        
        private string ipaddressField;
        
        private uint portField;
        
        private string lbuidField;
        
        private uint katimeoutField;
        
        public string wlmname {
            get {
                return this.wlmnameField;
            }
            set {
                this.wlmnameField = value;
            }
        }
        
        public string ipaddress {
            get {
                return this.ipaddressField;
            }
            set {
                this.ipaddressField = value;
            }
        }
        
        public uint port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }
        
        public string lbuid {
            get {
                return this.lbuidField;
            }
            set {
                this.lbuidField = value;
            }
        }
        
        public uint katimeout {
            get {
                return this.katimeoutField;
            }
            set {
                this.katimeoutField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class location {
        
        private string ipfromField;
        
        private string iptoField;
        
        private string preferredlocationField;
        
        public string ipfrom {
            get {
                return this.ipfromField;
            }
            set {
                this.ipfromField = value;
            }
        }
        
        public string ipto {
            get {
                return this.iptoField;
            }
            set {
                this.iptoField = value;
            }
        }
        
        public string preferredlocation {
            get {
                return this.preferredlocationField;
            }
            set {
                this.preferredlocationField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class locationfile {
        
        private string locationfileField;
        
        private locationfileformatEnum formatField;
        
        [System.Xml.Serialization.SoapElementAttribute("locationfile")]
        public string locationfile1 {
            get {
                return this.locationfileField;
            }
            set {
                this.locationfileField = value;
            }
        }
        
        public locationfileformatEnum format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class locationparameter {
        
        private proximitycontextEnum contextField;
        
        private string q1labelField;
        
        private string q2labelField;
        
        private string q3labelField;
        
        private string q4labelField;
        
        private string q5labelField;
        
        private string q6labelField;
        
        public proximitycontextEnum context {
            get {
                return this.contextField;
            }
            set {
                this.contextField = value;
            }
        }
        
        public string q1label {
            get {
                return this.q1labelField;
            }
            set {
                this.q1labelField = value;
            }
        }
        
        public string q2label {
            get {
                return this.q2labelField;
            }
            set {
                this.q2labelField = value;
            }
        }
        
        public string q3label {
            get {
                return this.q3labelField;
            }
            set {
                this.q3labelField = value;
            }
        }
        
        public string q4label {
            get {
                return this.q4labelField;
            }
            set {
                this.q4labelField = value;
            }
        }
        
        public string q5label {
            get {
                return this.q5labelField;
            }
            set {
                this.q5labelField = value;
            }
        }
        
        public string q6label {
            get {
                return this.q6labelField;
            }
            set {
                this.q6labelField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class nd6 {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class nsns {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class route6 {
        
        private string networkField;
        
        private string gatewayField;
        
        private uint vlanField;
        
        public string network {
            get {
                return this.networkField;
            }
            set {
                this.networkField = value;
            }
        }
        
        public string gateway {
            get {
                return this.gatewayField;
            }
            set {
                this.gatewayField = value;
            }
        }
        
        public uint vlan {
            get {
                return this.vlanField;
            }
            set {
                this.vlanField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class server {
        
        private string nameField;
        
        private string ipaddressField;
        
        private string domainField;
        
        private enabledisabledEnum stateField;
        
        private int domainresolveretryField;
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string ipaddress {
            get {
                return this.ipaddressField;
            }
            set {
                this.ipaddressField = value;
            }
        }
        
        public string domain {
            get {
                return this.domainField;
            }
            set {
                this.domainField = value;
            }
        }
        
        public enabledisabledEnum state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public int domainresolveretry {
            get {
                return this.domainresolveretryField;
            }
            set {
                this.domainresolveretryField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class service {
        
        private string nameField;
        
        private string ipField;
        
        private string servernameField;
        
        private servicetypeEnum servicetypeField;
        
        private uint portField;
        
        private int cleartextportField;
        
        private cachtypeEnum cachetypeField;
        
        private enabledisabledEnum stateField;
        
        private yesnoEnum accessdownField;
        
        private yesnoEnum cacheableField;
        
        private enabledisabledEnum cipField;
        
        private string cipheaderField;
        
        private yesnoEnum ckaField;
        
        private uint clttimeoutField;
        
        private yesnoEnum cmpField;
        
        private enabledisabledEnum downstateflushField;
        
        private string ipaddressField;
        
        private uint maxbandwidthField;
        
        private uint maxclientField;
        
        private uint maxreqField;
        
        private uint monthresholdField;
        
        private onoffEnum scField;
        
        private uint serveridField;
        
        private onoffEnum spField;
        
        private uint svrtimeoutField;
        
        private yesnoEnum tcpbField;
        
        private yesnoEnum usipField;
        
        private uint weightField;
        
        private string monitornameField;
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string ip {
            get {
                return this.ipField;
            }
            set {
                this.ipField = value;
            }
        }
        
        public string servername {
            get {
                return this.servernameField;
            }
            set {
                this.servernameField = value;
            }
        }
        
        public servicetypeEnum servicetype {
            get {
                return this.servicetypeField;
            }
            set {
                this.servicetypeField = value;
            }
        }
        
        public uint port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }
        
        public int cleartextport {
            get {
                return this.cleartextportField;
            }
            set {
                this.cleartextportField = value;
            }
        }
        
        public cachtypeEnum cachetype {
            get {
                return this.cachetypeField;
            }
            set {
                this.cachetypeField = value;
            }
        }
        
        public enabledisabledEnum state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public yesnoEnum accessdown {
            get {
                return this.accessdownField;
            }
            set {
                this.accessdownField = value;
            }
        }
        
        public yesnoEnum cacheable {
            get {
                return this.cacheableField;
            }
            set {
                this.cacheableField = value;
            }
        }
        
        public enabledisabledEnum cip {
            get {
                return this.cipField;
            }
            set {
                this.cipField = value;
            }
        }
        
        public string cipheader {
            get {
                return this.cipheaderField;
            }
            set {
                this.cipheaderField = value;
            }
        }
        
        public yesnoEnum cka {
            get {
                return this.ckaField;
            }
            set {
                this.ckaField = value;
            }
        }
        
        public uint clttimeout {
            get {
                return this.clttimeoutField;
            }
            set {
                this.clttimeoutField = value;
            }
        }
        
        public yesnoEnum cmp {
            get {
                return this.cmpField;
            }
            set {
                this.cmpField = value;
            }
        }
        
        public enabledisabledEnum downstateflush {
            get {
                return this.downstateflushField;
            }
            set {
                this.downstateflushField = value;
            }
        }
        
        public string ipaddress {
            get {
                return this.ipaddressField;
            }
            set {
                this.ipaddressField = value;
            }
        }
        
        public uint maxbandwidth {
            get {
                return this.maxbandwidthField;
            }
            set {
                this.maxbandwidthField = value;
            }
        }
        
        public uint maxclient {
            get {
                return this.maxclientField;
            }
            set {
                this.maxclientField = value;
            }
        }
        
        public uint maxreq {
            get {
                return this.maxreqField;
            }
            set {
                this.maxreqField = value;
            }
        }
        
        public uint monthreshold {
            get {
                return this.monthresholdField;
            }
            set {
                this.monthresholdField = value;
            }
        }
        
        public onoffEnum sc {
            get {
                return this.scField;
            }
            set {
                this.scField = value;
            }
        }
        
        public uint serverid {
            get {
                return this.serveridField;
            }
            set {
                this.serveridField = value;
            }
        }
        
        public onoffEnum sp {
            get {
                return this.spField;
            }
            set {
                this.spField = value;
            }
        }
        
        public uint svrtimeout {
            get {
                return this.svrtimeoutField;
            }
            set {
                this.svrtimeoutField = value;
            }
        }
        
        public yesnoEnum tcpb {
            get {
                return this.tcpbField;
            }
            set {
                this.tcpbField = value;
            }
        }
        
        public yesnoEnum usip {
            get {
                return this.usipField;
            }
            set {
                this.usipField = value;
            }
        }
        
        public uint weight {
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
            }
        }
        
        public string monitorname {
            get {
                return this.monitornameField;
            }
            set {
                this.monitornameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class servicegroupstats {
        
        private string servicegroupnameField;
        
        public string servicegroupname {
            get {
                return this.servicegroupnameField;
            }
            set {
                this.servicegroupnameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class servicestats {
        
        private string nameField;
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class vlan {
        
        private uint idField;
        
        public uint id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class vrid {
        
        private uint idField;
        
        public uint id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getipv6Result {
        
        private uint rcField;
        
        private string messageField;
        
        private ipv6[] ListField;
        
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
        
        public ipv6[] List {
            get {
                return this.ListField;
            }
            set {
                this.ListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getlbmetrictableResult {
        
        private uint rcField;
        
        private string messageField;
        
        private lbmetrictable[] ListField;
        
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
        
        public lbmetrictable[] List {
            get {
                return this.ListField;
            }
            set {
                this.ListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getlbsipparametersResult {
        
        private uint rcField;
        
        private string messageField;
        
        private lbsipparameters[] ListField;
        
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
        
        public lbsipparameters[] List {
            get {
                return this.ListField;
            }
            set {
                this.ListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getlbwlmResult {
        
        private uint rcField;
        
        private string messageField;
        
        private lbwlm[] ListField;
        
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
        
        public lbwlm[] List {
            get {
                return this.ListField;
            }
            set {
                this.ListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getlocationResult {
        
        private uint rcField;
        
        private string messageField;
        
        private location[] ListField;
        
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
        
        public location[] List {
            get {
                return this.ListField;
            }
            set {
                this.ListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getlocationfileResult {
        
        private uint rcField;
        
        private string messageField;
        
        private locationfile[] ListField;
        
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
        
        public locationfile[] List {
            get {
                return this.ListField;
            }
            set {
                this.ListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getlocationparameterResult {
        
        private uint rcField;
        
        private string messageField;
        
        private locationparameter[] ListField;
        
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
        
        public locationparameter[] List {
            get {
                return this.ListField;
            }
            set {
                this.ListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getnd6Result {
        
        private uint rcField;
        
        private string messageField;
        
        private nd6[] ListField;
        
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
        
        public nd6[] List {
            get {
                return this.ListField;
            }
            set {
                this.ListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getnsnsResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nsns[] ListField;
        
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
        
        public nsns[] List {
            get {
                return this.ListField;
            }
            set {
                this.ListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getroute6Result {
        
        private uint rcField;
        
        private string messageField;
        
        private route6[] ListField;
        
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
        
        public route6[] List {
            get {
                return this.ListField;
            }
            set {
                this.ListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getserverResult {
        
        private uint rcField;
        
        private string messageField;
        
        private server[] ListField;
        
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
        
        public server[] List {
            get {
                return this.ListField;
            }
            set {
                this.ListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getserviceResult {
        
        private uint rcField;
        
        private string messageField;
        
        private service[] ListField;
        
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
        
        public service[] List {
            get {
                return this.ListField;
            }
            set {
                this.ListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getvlanResult {
        
        private uint rcField;
        
        private string messageField;
        
        private vlan[] ListField;
        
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
        
        public vlan[] List {
            get {
                return this.ListField;
            }
            set {
                this.ListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getvridResult {
        
        private uint rcField;
        
        private string messageField;
        
        private vrid[] ListField;
        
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
        
        public vrid[] List {
            get {
                return this.ListField;
            }
            set {
                this.ListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class stataaaResult {
        
        private uint rcField;
        
        private string messageField;
        
        private aaastats[] ListField;
        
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
        
        public aaastats[] List {
            get {
                return this.ListField;
            }
            set {
                this.ListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class statserviceResult {
        
        private uint rcField;
        
        private string messageField;
        
        private servicestats[] ListField;
        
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
        
        public servicestats[] List {
            get {
                return this.ListField;
            }
            set {
                this.ListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class statservicegroupResult {
        
        private uint rcField;
        
        private string messageField;
        
        private servicegroupstats[] ListField;
        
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
        
        public servicegroupstats[] List {
            get {
                return this.ListField;
            }
            set {
                this.ListField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum dnsqueryEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum enabledisabled2Enum {
        
        /// <remarks/>
        ENABLED,
        
        /// <remarks/>
        DISABLED,
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum enabledisabledEnum {
        
        /// <remarks/>
        ENABLED,
        
        /// <remarks/>
        DISABLED,
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum extaclactionEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum extaclprotoenumEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum featureEnum {
        
        /// <remarks/>
        AAA,
        
        /// <remarks/>
        APPLICATIONFIREWALL,
        
        /// <remarks/>
        BGPROUTING,
        
        /// <remarks/>
        CACHEREDIRECTION,
        
        /// <remarks/>
        COMPRESSIONCONTROL,
        
        /// <remarks/>
        CONTENTFILTERING,
        
        /// <remarks/>
        CONTENTSWITCHING,
        
        /// <remarks/>
        GLOBALSERVERLOADBALANCING,
        
        /// <remarks/>
        HTMLINJECTION,
        
        /// <remarks/>
        HTTPDOSPROTECTION,
        
        /// <remarks/>
        INTEGRATEDCACHING,
        
        /// <remarks/>
        IPV6PROTOCOLTRANSLATION,
        
        /// <remarks/>
        LOADBALANCING,
        
        /// <remarks/>
        NSPUSH,
        
        /// <remarks/>
        OSPFROUTING,
        
        /// <remarks/>
        PRIORITYQUEUING,
        
        /// <remarks/>
        RESPONDER,
        
        /// <remarks/>
        REWRITE,
        
        /// <remarks/>
        RIPROUTING,
        
        /// <remarks/>
        SSLOFFLOADING,
        
        /// <remarks/>
        SSLVPN,
        
        /// <remarks/>
        SURECONNECT,
        
        /// <remarks/>
        SURGEPROTECTION,
        
        /// <remarks/>
        WEBLOGGING,
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum grpbkppersisttypeEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum grppersisttypeEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum iptypeEnum {
        
        /// <remarks/>
        GSLBSITEIP,
        
        /// <remarks/>
        MIP,
        
        /// <remarks/>
        SNIP,
        
        /// <remarks/>
        VIP,
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum ipv6scopeEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum ipv6typeEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum lbmethodEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum lbpersisttypeEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum locationfileformatEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum modeEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum monactionEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum monitortypeEnum {
        
        /// <remarks/>
        HTTP,
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum onoffEnum {
        
        /// <remarks/>
        ON,
        
        /// <remarks/>
        OFF,
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum ospflsatypeEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum policylabelinvoketypeEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum proximitycontextEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum redirmodeEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum servicetypeEnum {
        
        /// <remarks/>
        ADNS,
        
        /// <remarks/>
        ANY,
        
        /// <remarks/>
        DHCPRA,
        
        /// <remarks/>
        DNS,
        
        /// <remarks/>
        FTP,
        
        /// <remarks/>
        HTTP,
        
        /// <remarks/>
        NNTP,
        
        /// <remarks/>
        RPCSVR,
        
        /// <remarks/>
        SIPUDP,
        
        /// <remarks/>
        SNMP,
        
        /// <remarks/>
        SSL,
        
        /// <remarks/>
        SSLBRIDGE,
        
        /// <remarks/>
        SSLTCP,
        
        /// <remarks/>
        TCP,
        
        /// <remarks/>
        UDP,
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum sipmethodEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum spillovermethodsEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum spthrottleEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum timeunitsEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum vipinsertEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum vserverbindpointEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum vserverrhilevelEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum vservicetypeEnum {
        
        /// <remarks/>
        ANY,
        
        /// <remarks/>
        DHCPRA,
        
        /// <remarks/>
        DNS,
        
        /// <remarks/>
        DNSTCP,
        
        /// <remarks/>
        FTP,
        
        /// <remarks/>
        HTTP,
        
        /// <remarks/>
        NNTP,
        
        /// <remarks/>
        PUSH,
        
        /// <remarks/>
        RTSP,
        
        /// <remarks/>
        SIPUDP,
        
        /// <remarks/>
        SSL,
        
        /// <remarks/>
        SSLBRIDGE,
        
        /// <remarks/>
        SSLPUSH,
        
        /// <remarks/>
        SSLTCP,
        
        /// <remarks/>
        TCP,
        
        /// <remarks/>
        UDP,
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum xaclenabledisabledEnum {
        
        /// <remarks/>
        ENABLED,
        
        /// <remarks/>
        DISABLED,
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum xacloperatorEnum {
        
        /// <remarks/>
        VALNOTSET,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum yesnoEnum {
        
        /// <remarks/>
        YES,
        
        /// <remarks/>
        NO,
        
        /// <remarks/>
        VALNOTSET,
    }
}
