#pragma warning disable 1591

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class nsip {
        
        private string ipaddressField;
        
        private string netmaskField;
        
        private string typeField;
        
        private uint flagsField;
        
        private string arpField;
        
        private string icmpField;
        
        private string vserverField;
        
        private string telnetField;
        
        private string sshField;
        
        private string guiField;
        
        private string snmpField;
        
        private string ftpField;
        
        private string mgmtaccessField;
        
        private string bgpField;
        
        private string ospfField;
        
        private string ripField;
        
        private string hostrouteField;
        
        private string hostrtgwField;
        
        private int metricField;
        
        private int ospfareaField;
        
        private string vserverrhilevelField;
        
        private string ospflsatypeField;
        
        private string stateField;
        
        public string ipaddress {
            get {
                return this.ipaddressField;
            }
            set {
                this.ipaddressField = value;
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
        
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public uint flags {
            get {
                return this.flagsField;
            }
            set {
                this.flagsField = value;
            }
        }
        
        public string arp {
            get {
                return this.arpField;
            }
            set {
                this.arpField = value;
            }
        }
        
        public string icmp {
            get {
                return this.icmpField;
            }
            set {
                this.icmpField = value;
            }
        }
        
        public string vserver {
            get {
                return this.vserverField;
            }
            set {
                this.vserverField = value;
            }
        }
        
        public string telnet {
            get {
                return this.telnetField;
            }
            set {
                this.telnetField = value;
            }
        }
        
        public string ssh {
            get {
                return this.sshField;
            }
            set {
                this.sshField = value;
            }
        }
        
        public string gui {
            get {
                return this.guiField;
            }
            set {
                this.guiField = value;
            }
        }
        
        public string snmp {
            get {
                return this.snmpField;
            }
            set {
                this.snmpField = value;
            }
        }
        
        public string ftp {
            get {
                return this.ftpField;
            }
            set {
                this.ftpField = value;
            }
        }
        
        public string mgmtaccess {
            get {
                return this.mgmtaccessField;
            }
            set {
                this.mgmtaccessField = value;
            }
        }
        
        public string bgp {
            get {
                return this.bgpField;
            }
            set {
                this.bgpField = value;
            }
        }
        
        public string ospf {
            get {
                return this.ospfField;
            }
            set {
                this.ospfField = value;
            }
        }
        
        public string rip {
            get {
                return this.ripField;
            }
            set {
                this.ripField = value;
            }
        }
        
        public string hostroute {
            get {
                return this.hostrouteField;
            }
            set {
                this.hostrouteField = value;
            }
        }
        
        public string hostrtgw {
            get {
                return this.hostrtgwField;
            }
            set {
                this.hostrtgwField = value;
            }
        }
        
        public int metric {
            get {
                return this.metricField;
            }
            set {
                this.metricField = value;
            }
        }
        
        public int ospfarea {
            get {
                return this.ospfareaField;
            }
            set {
                this.ospfareaField = value;
            }
        }
        
        public string vserverrhilevel {
            get {
                return this.vserverrhilevelField;
            }
            set {
                this.vserverrhilevelField = value;
            }
        }
        
        public string ospflsatype {
            get {
                return this.ospflsatypeField;
            }
            set {
                this.ospflsatypeField = value;
            }
        }
        
        public string state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getnsipResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nsip[] listField;
        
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
        
        public nsip[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class nsip6 {
        
        private string ipv6addressField;
        
        private string scopeField;
        
        private string typeField;
        
        private string stateField;
        
        private string mapField;
        
        public string ipv6address {
            get {
                return this.ipv6addressField;
            }
            set {
                this.ipv6addressField = value;
            }
        }
        
        public string scope {
            get {
                return this.scopeField;
            }
            set {
                this.scopeField = value;
            }
        }
        
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public string map {
            get {
                return this.mapField;
            }
            set {
                this.mapField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getnsip6Result {
        
        private uint rcField;
        
        private string messageField;
        
        private nsip6[] listField;
        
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
        
        public nsip6[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class nsfeature {
        
        private bool wlField;
        
        private bool spField;
        
        private bool lbField;
        
        private bool csField;
        
        private bool crField;
        
        private bool scField;
        
        private bool cmpField;
        
        private bool pqField;
        
        private bool sslField;
        
        private bool gslbField;
        
        private bool hdospField;
        
        private bool routingField;
        
        private bool cfField;
        
        private bool icField;
        
        private bool sslvpnField;
        
        private bool ospfField;
        
        private bool ripField;
        
        private bool bgpField;
        
        private bool rewriteField;
        
        private bool ipv6ptField;
        
        private bool appfwField;
        
        private bool responderField;
        
        private bool htmlinjectionField;
        
        public bool wl {
            get {
                return this.wlField;
            }
            set {
                this.wlField = value;
            }
        }
        
        public bool sp {
            get {
                return this.spField;
            }
            set {
                this.spField = value;
            }
        }
        
        public bool lb {
            get {
                return this.lbField;
            }
            set {
                this.lbField = value;
            }
        }
        
        public bool cs {
            get {
                return this.csField;
            }
            set {
                this.csField = value;
            }
        }
        
        public bool cr {
            get {
                return this.crField;
            }
            set {
                this.crField = value;
            }
        }
        
        public bool sc {
            get {
                return this.scField;
            }
            set {
                this.scField = value;
            }
        }
        
        public bool cmp {
            get {
                return this.cmpField;
            }
            set {
                this.cmpField = value;
            }
        }
        
        public bool pq {
            get {
                return this.pqField;
            }
            set {
                this.pqField = value;
            }
        }
        
        public bool ssl {
            get {
                return this.sslField;
            }
            set {
                this.sslField = value;
            }
        }
        
        public bool gslb {
            get {
                return this.gslbField;
            }
            set {
                this.gslbField = value;
            }
        }
        
        public bool hdosp {
            get {
                return this.hdospField;
            }
            set {
                this.hdospField = value;
            }
        }
        
        public bool routing {
            get {
                return this.routingField;
            }
            set {
                this.routingField = value;
            }
        }
        
        public bool cf {
            get {
                return this.cfField;
            }
            set {
                this.cfField = value;
            }
        }
        
        public bool ic {
            get {
                return this.icField;
            }
            set {
                this.icField = value;
            }
        }
        
        public bool sslvpn {
            get {
                return this.sslvpnField;
            }
            set {
                this.sslvpnField = value;
            }
        }
        
        public bool ospf {
            get {
                return this.ospfField;
            }
            set {
                this.ospfField = value;
            }
        }
        
        public bool rip {
            get {
                return this.ripField;
            }
            set {
                this.ripField = value;
            }
        }
        
        public bool bgp {
            get {
                return this.bgpField;
            }
            set {
                this.bgpField = value;
            }
        }
        
        public bool rewrite {
            get {
                return this.rewriteField;
            }
            set {
                this.rewriteField = value;
            }
        }
        
        public bool ipv6pt {
            get {
                return this.ipv6ptField;
            }
            set {
                this.ipv6ptField = value;
            }
        }
        
        public bool appfw {
            get {
                return this.appfwField;
            }
            set {
                this.appfwField = value;
            }
        }
        
        public bool responder {
            get {
                return this.responderField;
            }
            set {
                this.responderField = value;
            }
        }
        
        public bool htmlinjection {
            get {
                return this.htmlinjectionField;
            }
            set {
                this.htmlinjectionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getnsfeatureResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nsfeature[] listField;
        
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
        
        public nsfeature[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class nsacl {
        
        private string aclnameField;
        
        private string aclactionField;
        
        private string srcmacField;
        
        private string protocolField;
        
        private uint protocolnumberField;
        
        private string srcportvalField;
        
        private string destportvalField;
        
        private string srcipvalField;
        
        private string destipvalField;
        
        private uint vlanField;
        
        private string stateField;
        
        private uint ttlField;
        
        private uint icmptypeField;
        
        private uint icmpcodeField;
        
        private string interfacEField;
        
        private int hitsField;
        
        private bool establishedField;
        
        private uint priorityField;
        
        private string operatoRField;
        
        private string operatoR2Field;
        
        private string operatoR3Field;
        
        private string operatoR4Field;
        
        private string kernelstateField;
        
        public string aclname {
            get {
                return this.aclnameField;
            }
            set {
                this.aclnameField = value;
            }
        }
        
        public string aclaction {
            get {
                return this.aclactionField;
            }
            set {
                this.aclactionField = value;
            }
        }
        
        public string srcmac {
            get {
                return this.srcmacField;
            }
            set {
                this.srcmacField = value;
            }
        }
        
        public string protocol {
            get {
                return this.protocolField;
            }
            set {
                this.protocolField = value;
            }
        }
        
        public uint protocolnumber {
            get {
                return this.protocolnumberField;
            }
            set {
                this.protocolnumberField = value;
            }
        }
        
        public string srcportval {
            get {
                return this.srcportvalField;
            }
            set {
                this.srcportvalField = value;
            }
        }
        
        public string destportval {
            get {
                return this.destportvalField;
            }
            set {
                this.destportvalField = value;
            }
        }
        
        public string srcipval {
            get {
                return this.srcipvalField;
            }
            set {
                this.srcipvalField = value;
            }
        }
        
        public string destipval {
            get {
                return this.destipvalField;
            }
            set {
                this.destipvalField = value;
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
        
        public string state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public uint ttl {
            get {
                return this.ttlField;
            }
            set {
                this.ttlField = value;
            }
        }
        
        public uint icmptype {
            get {
                return this.icmptypeField;
            }
            set {
                this.icmptypeField = value;
            }
        }
        
        public uint icmpcode {
            get {
                return this.icmpcodeField;
            }
            set {
                this.icmpcodeField = value;
            }
        }
        
        public string interfacE {
            get {
                return this.interfacEField;
            }
            set {
                this.interfacEField = value;
            }
        }
        
        public int hits {
            get {
                return this.hitsField;
            }
            set {
                this.hitsField = value;
            }
        }
        
        public bool established {
            get {
                return this.establishedField;
            }
            set {
                this.establishedField = value;
            }
        }
        
        public uint priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }
        
        public string operatoR {
            get {
                return this.operatoRField;
            }
            set {
                this.operatoRField = value;
            }
        }
        
        public string operatoR2 {
            get {
                return this.operatoR2Field;
            }
            set {
                this.operatoR2Field = value;
            }
        }
        
        public string operatoR3 {
            get {
                return this.operatoR3Field;
            }
            set {
                this.operatoR3Field = value;
            }
        }
        
        public string operatoR4 {
            get {
                return this.operatoR4Field;
            }
            set {
                this.operatoR4Field = value;
            }
        }
        
        public string kernelstate {
            get {
                return this.kernelstateField;
            }
            set {
                this.kernelstateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getnsaclResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nsacl[] listField;
        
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
        
        public nsacl[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class nshostname {
        
        private string hostnameField;
        
        [System.ComponentModel.DescriptionAttribute("Gets the host name of the system.")]
        public string hostname {
            get {
                return this.hostnameField;
            }
            set {
                this.hostnameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getnshostnameResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nshostname[] listField;
        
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
        
        public nshostname[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class nsconfig {
        
        private string ipaddressField;
        
        private string netmaskField;
        
        private uint rangeField;
        
        private uint nsvlanField;
        
        private string[] ifnumField;
        
        private uint[] httpportField;
        
        private uint maxconnField;
        
        private uint maxreqField;
        
        private string cipField;
        
        private string cipheaderField;
        
        private string cookieversionField;
        
        private string failoverField;
        
        private string primaryipField;
        
        private uint pmtuminField;
        
        private uint pmtutimeoutField;
        
        private string ftpportrangeField;
        
        private uint flagsField;
        
        [System.ComponentModel.DescriptionAttribute("Gets the IP address of the system.")]
        public string ipaddress {
            get {
                return this.ipaddressField;
            }
            set {
                this.ipaddressField = value;
            }
        }
        
        [System.ComponentModel.DescriptionAttribute("Gets the net mask address of the system.")]
        public string netmask {
            get {
                return this.netmaskField;
            }
            set {
                this.netmaskField = value;
            }
        }
        
        [System.ComponentModel.DescriptionAttribute("Gets the range of the mapped IP addresses.")]
        public uint range {
            get {
                return this.rangeField;
            }
            set {
                this.rangeField = value;
            }
        }
        
        [System.ComponentModel.DescriptionAttribute("Gets the VLAN for the subnet on which the system IP resides.")]
        public uint nsvlan {
            get {
                return this.nsvlanField;
            }
            set {
                this.nsvlanField = value;
            }
        }
        
        [System.ComponentModel.DescriptionAttribute("Gets the option used to bind the given ports to the NSVLAN.")]
        public string[] ifnum {
            get {
                return this.ifnumField;
            }
            set {
                this.ifnumField = value;
            }
        }
        
        [System.ComponentModel.DescriptionAttribute("Gets the HTTP ports on the Web server.")]
        public uint[] httpport {
            get {
                return this.httpportField;
            }
            set {
                this.httpportField = value;
            }
        }
        
        [System.ComponentModel.DescriptionAttribute("Gets the maximum number of connections.")]
        public uint maxconn {
            get {
                return this.maxconnField;
            }
            set {
                this.maxconnField = value;
            }
        }
        
        [System.ComponentModel.DescriptionAttribute("Gets the maximum number of requests that can be handled.")]
        public uint maxreq {
            get {
                return this.maxreqField;
            }
            set {
                this.maxreqField = value;
            }
        }
        
        [System.ComponentModel.DescriptionAttribute("Gets the client IP address.")]
        public string cip {
            get {
                return this.cipField;
            }
            set {
                this.cipField = value;
            }
        }
        
        [System.ComponentModel.DescriptionAttribute("Gets the client IP header.")]
        public string cipheader {
            get {
                return this.cipheaderField;
            }
            set {
                this.cipheaderField = value;
            }
        }
        
        [System.ComponentModel.DescriptionAttribute("Gets the version of the cookie inserted by the system.")]
        public string cookieversion {
            get {
                return this.cookieversionField;
            }
            set {
                this.cookieversionField = value;
            }
        }
        
        [System.ComponentModel.DescriptionAttribute("Gets the standalone node.")]
        public string failover {
            get {
                return this.failoverField;
            }
            set {
                this.failoverField = value;
            }
        }
        
        [System.ComponentModel.DescriptionAttribute("Gets the HA master node IP address.")]
        public string primaryip {
            get {
                return this.primaryipField;
            }
            set {
                this.primaryipField = value;
            }
        }
        
        [System.ComponentModel.DescriptionAttribute("Gets the minimum Path MTU.")]
        public uint pmtumin {
            get {
                return this.pmtuminField;
            }
            set {
                this.pmtuminField = value;
            }
        }
        
        [System.ComponentModel.DescriptionAttribute("Gets the timeout value in minutes.")]
        public uint pmtutimeout {
            get {
                return this.pmtutimeoutField;
            }
            set {
                this.pmtutimeoutField = value;
            }
        }
        
        [System.ComponentModel.DescriptionAttribute("Gets the port range configured for FTP services.")]
        public string ftpportrange {
            get {
                return this.ftpportrangeField;
            }
            set {
                this.ftpportrangeField = value;
            }
        }
        
        [System.ComponentModel.DescriptionAttribute("Gets the flags for this entry.")]
        public uint flags {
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
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getnsconfigResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nsconfig[] listField;
        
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
        
        public nsconfig[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class nspersistencesession {
        
        private string nameField;
        
        private uint typeField;
        
        private string srcipField;
        
        private string destipField;
        
        private uint destportField;
        
        private string vservernameField;
        
        private uint timeoutField;
        
        private uint referencecountField;
        
        private string sipcallidField;
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public uint type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string srcip {
            get {
                return this.srcipField;
            }
            set {
                this.srcipField = value;
            }
        }
        
        public string destip {
            get {
                return this.destipField;
            }
            set {
                this.destipField = value;
            }
        }
        
        public uint destport {
            get {
                return this.destportField;
            }
            set {
                this.destportField = value;
            }
        }
        
        public string vservername {
            get {
                return this.vservernameField;
            }
            set {
                this.vservernameField = value;
            }
        }
        
        public uint timeout {
            get {
                return this.timeoutField;
            }
            set {
                this.timeoutField = value;
            }
        }
        
        public uint referencecount {
            get {
                return this.referencecountField;
            }
            set {
                this.referencecountField = value;
            }
        }
        
        public string sipcallid {
            get {
                return this.sipcallidField;
            }
            set {
                this.sipcallidField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getnspersistencesessionResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nspersistencesession[] listField;
        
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
        
        public nspersistencesession[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class nsconnectiontable {
        
        private string filterexpressionField;
        
        private bool linkField;
        
        private bool nameField;
        
        private string sourceipField;
        
        private uint sourceportField;
        
        private string destipField;
        
        private uint destportField;
        
        private string svctypeField;
        
        private int idletimeField;
        
        private string stateField;
        
        private string link2Field;
        
        private uint link3Field;
        
        private string link4Field;
        
        private uint link5Field;
        
        private string link6Field;
        
        private int link7Field;
        
        private string link8Field;
        
        private string lorsalinField;
        
        private string lorsalin2Field;
        
        private int connectionField;
        
        private int link9Field;
        
        public string filterexpression {
            get {
                return this.filterexpressionField;
            }
            set {
                this.filterexpressionField = value;
            }
        }
        
        public bool link {
            get {
                return this.linkField;
            }
            set {
                this.linkField = value;
            }
        }
        
        public bool name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string sourceip {
            get {
                return this.sourceipField;
            }
            set {
                this.sourceipField = value;
            }
        }
        
        public uint sourceport {
            get {
                return this.sourceportField;
            }
            set {
                this.sourceportField = value;
            }
        }
        
        public string destip {
            get {
                return this.destipField;
            }
            set {
                this.destipField = value;
            }
        }
        
        public uint destport {
            get {
                return this.destportField;
            }
            set {
                this.destportField = value;
            }
        }
        
        public string svctype {
            get {
                return this.svctypeField;
            }
            set {
                this.svctypeField = value;
            }
        }
        
        public int idletime {
            get {
                return this.idletimeField;
            }
            set {
                this.idletimeField = value;
            }
        }
        
        public string state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public string link2 {
            get {
                return this.link2Field;
            }
            set {
                this.link2Field = value;
            }
        }
        
        public uint link3 {
            get {
                return this.link3Field;
            }
            set {
                this.link3Field = value;
            }
        }
        
        public string link4 {
            get {
                return this.link4Field;
            }
            set {
                this.link4Field = value;
            }
        }
        
        public uint link5 {
            get {
                return this.link5Field;
            }
            set {
                this.link5Field = value;
            }
        }
        
        public string link6 {
            get {
                return this.link6Field;
            }
            set {
                this.link6Field = value;
            }
        }
        
        public int link7 {
            get {
                return this.link7Field;
            }
            set {
                this.link7Field = value;
            }
        }
        
        public string link8 {
            get {
                return this.link8Field;
            }
            set {
                this.link8Field = value;
            }
        }
        
        public string lorsalin {
            get {
                return this.lorsalinField;
            }
            set {
                this.lorsalinField = value;
            }
        }
        
        public string lorsalin2 {
            get {
                return this.lorsalin2Field;
            }
            set {
                this.lorsalin2Field = value;
            }
        }
        
        public int connection {
            get {
                return this.connectionField;
            }
            set {
                this.connectionField = value;
            }
        }
        
        public int link9 {
            get {
                return this.link9Field;
            }
            set {
                this.link9Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getnsconnectiontableResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nsconnectiontable[] listField;
        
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
        
        public nsconnectiontable[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class nsversion {
        
        private string versionField;
        
        [System.ComponentModel.DescriptionAttribute("Gets the version and build number of the system.")]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getnsversionResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nsversion[] listField;
        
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
        
        public nsversion[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class nslicense {
        
        private bool wlField;
        
        private bool spField;
        
        private bool lbField;
        
        private bool csField;
        
        private bool crField;
        
        private bool scField;
        
        private bool cmpField;
        
        private bool deltaField;
        
        private bool pqField;
        
        private bool sslField;
        
        private bool gslbField;
        
        private bool gslbpField;
        
        private bool hdospField;
        
        private bool routingField;
        
        private bool cfField;
        
        private bool icField;
        
        private bool sslvpnField;
        
        private bool ospfField;
        
        private bool ripField;
        
        private bool bgpField;
        
        private bool rewriteField;
        
        private bool ipv6ptField;
        
        private bool appfwField;
        
        private bool responderField;
        
        private bool ageeField;
        
        private bool htmlinjectionField;
        
        public bool wl {
            get {
                return this.wlField;
            }
            set {
                this.wlField = value;
            }
        }
        
        public bool sp {
            get {
                return this.spField;
            }
            set {
                this.spField = value;
            }
        }
        
        public bool lb {
            get {
                return this.lbField;
            }
            set {
                this.lbField = value;
            }
        }
        
        public bool cs {
            get {
                return this.csField;
            }
            set {
                this.csField = value;
            }
        }
        
        public bool cr {
            get {
                return this.crField;
            }
            set {
                this.crField = value;
            }
        }
        
        public bool sc {
            get {
                return this.scField;
            }
            set {
                this.scField = value;
            }
        }
        
        public bool cmp {
            get {
                return this.cmpField;
            }
            set {
                this.cmpField = value;
            }
        }
        
        public bool delta {
            get {
                return this.deltaField;
            }
            set {
                this.deltaField = value;
            }
        }
        
        public bool pq {
            get {
                return this.pqField;
            }
            set {
                this.pqField = value;
            }
        }
        
        public bool ssl {
            get {
                return this.sslField;
            }
            set {
                this.sslField = value;
            }
        }
        
        public bool gslb {
            get {
                return this.gslbField;
            }
            set {
                this.gslbField = value;
            }
        }
        
        public bool gslbp {
            get {
                return this.gslbpField;
            }
            set {
                this.gslbpField = value;
            }
        }
        
        public bool hdosp {
            get {
                return this.hdospField;
            }
            set {
                this.hdospField = value;
            }
        }
        
        public bool routing {
            get {
                return this.routingField;
            }
            set {
                this.routingField = value;
            }
        }
        
        public bool cf {
            get {
                return this.cfField;
            }
            set {
                this.cfField = value;
            }
        }
        
        public bool ic {
            get {
                return this.icField;
            }
            set {
                this.icField = value;
            }
        }
        
        public bool sslvpn {
            get {
                return this.sslvpnField;
            }
            set {
                this.sslvpnField = value;
            }
        }
        
        public bool ospf {
            get {
                return this.ospfField;
            }
            set {
                this.ospfField = value;
            }
        }
        
        public bool rip {
            get {
                return this.ripField;
            }
            set {
                this.ripField = value;
            }
        }
        
        public bool bgp {
            get {
                return this.bgpField;
            }
            set {
                this.bgpField = value;
            }
        }
        
        public bool rewrite {
            get {
                return this.rewriteField;
            }
            set {
                this.rewriteField = value;
            }
        }
        
        public bool ipv6pt {
            get {
                return this.ipv6ptField;
            }
            set {
                this.ipv6ptField = value;
            }
        }
        
        public bool appfw {
            get {
                return this.appfwField;
            }
            set {
                this.appfwField = value;
            }
        }
        
        public bool responder {
            get {
                return this.responderField;
            }
            set {
                this.responderField = value;
            }
        }
        
        public bool agee {
            get {
                return this.ageeField;
            }
            set {
                this.ageeField = value;
            }
        }
        
        public bool htmlinjection {
            get {
                return this.htmlinjectionField;
            }
            set {
                this.htmlinjectionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getnslicenseResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nslicense[] listField;
        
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
        
        public nslicense[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }
}

#pragma warning restore 1591
