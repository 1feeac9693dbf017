#pragma warning disable 1591

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class lbmonitor {
        
        private string monitornameField;
        
        private string typeField;
        
        private int intervalField;
        
        private string unitsField;
        
        private int resptimeoutField;
        
        private uint resptimeoutthreshField;
        
        private string units2Field;
        
        private int retriesField;
        
        private int downtimeField;
        
        private string units3Field;
        
        private string destipField;
        
        private uint destportField;
        
        private string stateField;
        
        private string reverseField;
        
        private string transparentField;
        
        private string secureField;
        
        private string actioNField;
        
        private string[] respcodeField;
        
        private string httprequestField;
        
        private string sendField;
        
        private string recvField;
        
        private string queryField;
        
        private string querytypeField;
        
        private string usernameField;
        
        private string passwordField;
        
        private string radkeyField;
        
        private string radnasidField;
        
        private string radnasipField;
        
        private string lrtMField;
        
        private int lrtmconfField;
        
        private int deviationField;
        
        private string units4Field;
        
        private int dynamicresponsetimeoutField;
        
        private int dynamicintervalField;
        
        private string scriptnameField;
        
        private string scriptargsField;
        
        private string dispatcheripField;
        
        private uint dispatcherportField;
        
        private string sipuriField;
        
        private string sipmethodField;
        
        private int maxforwardsField;
        
        private string sipreguriField;
        
        private string customheadersField;

        private string[] ipaddressField;

        private string groupField;
        
        private string filenameField;
        
        private string basednField;
        
        private string binddnField;
        
        private string filterField;
        
        private string attributeField;
        
        private string databaseField;
        
        private string sqlqueryField;
        
        private string snmpoidField;
        
        private string snmpcommunityField;
        
        private string snmpthresholdField;
        
        private string snmpversionField;
        
        private string metricField;
        
        private string metrictableField;
        
        private ulong metricthresholdField;
        
        private uint metricweightField;
        
        private uint flagsField;
        
        private string applicationField;
        
        private string sitepathField;
        
        private string units5Field;
        
        public string monitorname {
            get {
                return this.monitornameField;
            }
            set {
                this.monitornameField = value;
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
        
        public int interval {
            get {
                return this.intervalField;
            }
            set {
                this.intervalField = value;
            }
        }
        
        public string units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
            }
        }
        
        public int resptimeout {
            get {
                return this.resptimeoutField;
            }
            set {
                this.resptimeoutField = value;
            }
        }
        
        public uint resptimeoutthresh {
            get {
                return this.resptimeoutthreshField;
            }
            set {
                this.resptimeoutthreshField = value;
            }
        }
        
        public string units2 {
            get {
                return this.units2Field;
            }
            set {
                this.units2Field = value;
            }
        }
        
        public int retries {
            get {
                return this.retriesField;
            }
            set {
                this.retriesField = value;
            }
        }
        
        public int downtime {
            get {
                return this.downtimeField;
            }
            set {
                this.downtimeField = value;
            }
        }
        
        public string units3 {
            get {
                return this.units3Field;
            }
            set {
                this.units3Field = value;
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
        
        public string state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public string reverse {
            get {
                return this.reverseField;
            }
            set {
                this.reverseField = value;
            }
        }
        
        public string transparent {
            get {
                return this.transparentField;
            }
            set {
                this.transparentField = value;
            }
        }
        
        public string secure {
            get {
                return this.secureField;
            }
            set {
                this.secureField = value;
            }
        }
        
        public string actioN {
            get {
                return this.actioNField;
            }
            set {
                this.actioNField = value;
            }
        }
        
        public string[] respcode {
            get {
                return this.respcodeField;
            }
            set {
                this.respcodeField = value;
            }
        }
        
        public string httprequest {
            get {
                return this.httprequestField;
            }
            set {
                this.httprequestField = value;
            }
        }
        
        public string send {
            get {
                return this.sendField;
            }
            set {
                this.sendField = value;
            }
        }
        
        public string recv {
            get {
                return this.recvField;
            }
            set {
                this.recvField = value;
            }
        }
        
        public string query {
            get {
                return this.queryField;
            }
            set {
                this.queryField = value;
            }
        }
        
        public string querytype {
            get {
                return this.querytypeField;
            }
            set {
                this.querytypeField = value;
            }
        }
        
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
        
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        public string radkey {
            get {
                return this.radkeyField;
            }
            set {
                this.radkeyField = value;
            }
        }
        
        public string radnasid {
            get {
                return this.radnasidField;
            }
            set {
                this.radnasidField = value;
            }
        }
        
        public string radnasip {
            get {
                return this.radnasipField;
            }
            set {
                this.radnasipField = value;
            }
        }
        
        public string lrtM {
            get {
                return this.lrtMField;
            }
            set {
                this.lrtMField = value;
            }
        }
        
        public int lrtmconf {
            get {
                return this.lrtmconfField;
            }
            set {
                this.lrtmconfField = value;
            }
        }
        
        public int deviation {
            get {
                return this.deviationField;
            }
            set {
                this.deviationField = value;
            }
        }
        
        public string units4 {
            get {
                return this.units4Field;
            }
            set {
                this.units4Field = value;
            }
        }
        
        public int dynamicresponsetimeout {
            get {
                return this.dynamicresponsetimeoutField;
            }
            set {
                this.dynamicresponsetimeoutField = value;
            }
        }
        
        public int dynamicinterval {
            get {
                return this.dynamicintervalField;
            }
            set {
                this.dynamicintervalField = value;
            }
        }
        
        public string scriptname {
            get {
                return this.scriptnameField;
            }
            set {
                this.scriptnameField = value;
            }
        }
        
        public string scriptargs {
            get {
                return this.scriptargsField;
            }
            set {
                this.scriptargsField = value;
            }
        }
        
        public string dispatcherip {
            get {
                return this.dispatcheripField;
            }
            set {
                this.dispatcheripField = value;
            }
        }
        
        public uint dispatcherport {
            get {
                return this.dispatcherportField;
            }
            set {
                this.dispatcherportField = value;
            }
        }
        
        public string sipuri {
            get {
                return this.sipuriField;
            }
            set {
                this.sipuriField = value;
            }
        }
        
        public string sipmethod {
            get {
                return this.sipmethodField;
            }
            set {
                this.sipmethodField = value;
            }
        }
        
        public int maxforwards {
            get {
                return this.maxforwardsField;
            }
            set {
                this.maxforwardsField = value;
            }
        }
        
        public string sipreguri {
            get {
                return this.sipreguriField;
            }
            set {
                this.sipreguriField = value;
            }
        }
        
        public string customheaders {
            get {
                return this.customheadersField;
            }
            set {
                this.customheadersField = value;
            }
        }

        public string[] ipaddress {
            get {
                return this.ipaddressField;
            }
            set {
                this.ipaddressField = value;
            }
        }

        public string group {
            get {
                return this.groupField;
            }
            set {
                this.groupField = value;
            }
        }
        
        public string filename {
            get {
                return this.filenameField;
            }
            set {
                this.filenameField = value;
            }
        }
        
        public string basedn {
            get {
                return this.basednField;
            }
            set {
                this.basednField = value;
            }
        }
        
        public string binddn {
            get {
                return this.binddnField;
            }
            set {
                this.binddnField = value;
            }
        }
        
        public string filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }
        
        public string attribute {
            get {
                return this.attributeField;
            }
            set {
                this.attributeField = value;
            }
        }
        
        public string database {
            get {
                return this.databaseField;
            }
            set {
                this.databaseField = value;
            }
        }
        
        public string sqlquery {
            get {
                return this.sqlqueryField;
            }
            set {
                this.sqlqueryField = value;
            }
        }
        
        public string snmpoid {
            get {
                return this.snmpoidField;
            }
            set {
                this.snmpoidField = value;
            }
        }
        
        public string snmpcommunity {
            get {
                return this.snmpcommunityField;
            }
            set {
                this.snmpcommunityField = value;
            }
        }
        
        public string snmpthreshold {
            get {
                return this.snmpthresholdField;
            }
            set {
                this.snmpthresholdField = value;
            }
        }
        
        public string snmpversion {
            get {
                return this.snmpversionField;
            }
            set {
                this.snmpversionField = value;
            }
        }
        
        public string metric {
            get {
                return this.metricField;
            }
            set {
                this.metricField = value;
            }
        }
        
        public string metrictable {
            get {
                return this.metrictableField;
            }
            set {
                this.metrictableField = value;
            }
        }
        
        public ulong metricthreshold {
            get {
                return this.metricthresholdField;
            }
            set {
                this.metricthresholdField = value;
            }
        }
        
        public uint metricweight {
            get {
                return this.metricweightField;
            }
            set {
                this.metricweightField = value;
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
        
        public string application {
            get {
                return this.applicationField;
            }
            set {
                this.applicationField = value;
            }
        }
        
        public string sitepath {
            get {
                return this.sitepathField;
            }
            set {
                this.sitepathField = value;
            }
        }
        
        public string units5 {
            get {
                return this.units5Field;
            }
            set {
                this.units5Field = value;
            }
        }
    }

    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getlbmonitorResult {
        
        private uint rcField;
        
        private string messageField;
        
        private lbmonitor[] listField;
        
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
        
        public lbmonitor[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }

    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class lbgroup {
        
        private string nameField;
        
        private string[] vservernameField;
        
        private string persistencetypeField;
        
        private string persistencebackupField;
        
        private uint backuppersistencetimeoutField;
        
        private string persistmaskField;
        
        private string cookiedomainField;
        
        private uint timeoutField;
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string[] vservername {
            get {
                return this.vservernameField;
            }
            set {
                this.vservernameField = value;
            }
        }
        
        public string persistencetype {
            get {
                return this.persistencetypeField;
            }
            set {
                this.persistencetypeField = value;
            }
        }
        
        public string persistencebackup {
            get {
                return this.persistencebackupField;
            }
            set {
                this.persistencebackupField = value;
            }
        }
        
        public uint backuppersistencetimeout {
            get {
                return this.backuppersistencetimeoutField;
            }
            set {
                this.backuppersistencetimeoutField = value;
            }
        }
        
        public string persistmask {
            get {
                return this.persistmaskField;
            }
            set {
                this.persistmaskField = value;
            }
        }
        
        public string cookiedomain {
            get {
                return this.cookiedomainField;
            }
            set {
                this.cookiedomainField = value;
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
    }

    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getlbgroupResult {
        
        private uint rcField;
        
        private string messageField;
        
        private lbgroup[] listField;
        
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
        
        public lbgroup[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }

    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class lbmonbindings {
        
        private string monitornameField;
        
        private string typeField;
        
        private string stateField;
        
        private string monstateField;
        
        private string ipaddressField;
        
        private uint portField;
        
        private string servicenameField;
        
        private string servicetypeField;
        
        private string svrstateField;
        
        public string monitorname {
            get {
                return this.monitornameField;
            }
            set {
                this.monitornameField = value;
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
        
        public string monstate {
            get {
                return this.monstateField;
            }
            set {
                this.monstateField = value;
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
        
        public string servicename {
            get {
                return this.servicenameField;
            }
            set {
                this.servicenameField = value;
            }
        }
        
        public string servicetype {
            get {
                return this.servicetypeField;
            }
            set {
                this.servicetypeField = value;
            }
        }
        
        public string svrstate {
            get {
                return this.svrstateField;
            }
            set {
                this.svrstateField = value;
            }
        }
    }
    
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getlbmonbindingsResult {
        
        private uint rcField;
        
        private string messageField;
        
        private lbmonbindings[] listField;
        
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
        
        public lbmonbindings[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }

    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class clioutput {
        
        private string commandField;
        
        private string outputField;
        
        public string command {
            get {
                return this.commandField;
            }
            set {
                this.commandField = value;
            }
        }
        
        public string output {
            get {
                return this.outputField;
            }
            set {
                this.outputField = value;
            }
        }
    }
    
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getclioutputResult {
        
        private uint rcField;
        
        private string messageField;
        
        private clioutput[] listField;
        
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
        
        public clioutput[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }

    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class servicegroup {
        
        private string servicegroupnameField;
        
        private string servicetypeField;
        
        private uint[] portField;
        
        private string valueField;
        
        private string cachetypeField;
        
        private uint maxclientField;
        
        private uint maxreqField;
        
        private string cacheableField;
        
        private string cipField;
        
        private string cipheaderField;
        
        private string usipField;
        
        private string scField;
        
        private string spField;
        
        private uint clttimeoutField;
        
        private uint svrtimeoutField;
        
        private string ckaField;
        
        private string tcpbField;
        
        private string cmpField;
        
        private uint maxbandwidthField;
        
        private string stateField;
        
        private string svrstateField;

        private string[] ipaddressField;
        
        private string[] servernameField;

        private string[] monitornameField;
        
        private uint monthresholdField;
        
        private string monstateField;

        private uint[] weightField;

        private uint[] serveridField;
        
        private string monstate2Field;
        
        private int monstatcodeField;
        
        private int monstatparam1Field;
        
        private int monstatparam2Field;
        
        private int monstatparam3Field;
        
        private string downstateflushField;
        
        private string statechangetimesecField;
        
        private uint statechangetimemsecField;
        
        private uint timesincelaststatechangeField;
        
        [System.ComponentModel.Description("Gets the name of the service group.")]
        public string servicegroupname {
            get {
                return this.servicegroupnameField;
            }
            set {
                this.servicegroupnameField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the service type, such as HTTP, SSL, or TCP.")]
        public string servicetype {
            get {
                return this.servicetypeField;
            }
            set {
                this.servicetypeField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the port number for the service.")]
        public uint[] port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }
        
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the cache type supported by the cache server, such as TRANSPARENT or REVERSE.")]
        public string cachetype {
            get {
                return this.cachetypeField;
            }
            set {
                this.cachetypeField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the maximum number of open connections to each service in the service group.")]
        public uint maxclient {
            get {
                return this.maxclientField;
            }
            set {
                this.maxclientField = value;
            }
        }
        
        [System.ComponentModel.Description("Get the maximum number of requests that can be sent over a persistent connection to a service in the service group.")]
        public uint maxreq {
            get {
                return this.maxreqField;
            }
            set {
                this.maxreqField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets (YES, NO) whether a virtual server (used in the LorsaLin load balancing or content switching feature) routes a request to the virtual server (used in transparent cache redirection) on the same LorsaLin system before sending it to the configured servers.")]
        public string cacheable {
            get {
                return this.cacheableField;
            }
            set {
                this.cacheableField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets (ENABLED, DISABLED) whether the Client IP header for services is inserted.")]
        public string cip {
            get {
                return this.cipField;
            }
            set {
                this.cipField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the client IP header.")]
        public string cipheader {
            get {
                return this.cipheaderField;
            }
            set {
                this.cipheaderField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets (ENABLED, DISABLED) whether the client\'s IP Address is used as the source IP Address while connecting to the server.")]
        public string usip {
            get {
                return this.usipField;
            }
            set {
                this.usipField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets (ON, OFF) the state of SureConnect on this service group. This attribute is deprecated.")]
        public string sc {
            get {
                return this.scField;
            }
            set {
                this.scField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets (ON, OFF) whether surge protection is enabled on this service group.")]
        public string sp {
            get {
                return this.spField;
            }
            set {
                this.spField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the idle time in seconds after which the client connection is terminated.")]
        public uint clttimeout {
            get {
                return this.clttimeoutField;
            }
            set {
                this.clttimeoutField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the idle time in seconds after which the server connection is terminated.")]
        public uint svrtimeout {
            get {
                return this.svrtimeoutField;
            }
            set {
                this.svrtimeoutField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets (YES, NO) the state of the Client Keep-Alive feature for the services in the service group.")]
        public string cka {
            get {
                return this.ckaField;
            }
            set {
                this.ckaField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets (YES, NO) the state of the TCP Buffering feature for the services in the service group.")]
        public string tcpb {
            get {
                return this.tcpbField;
            }
            set {
                this.tcpbField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the state of the HTTP Compression feature for the services in the service group.")]
        public string cmp {
            get {
                return this.cmpField;
            }
            set {
                this.cmpField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the maximum bandwidth in kbps allowed for the services in the service group.")]
        public uint maxbandwidth {
            get {
                return this.maxbandwidthField;
            }
            set {
                this.maxbandwidthField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets (ENABLED, DISABLED) the state of the service group.")]
        public string state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the state of the service.")]
        public string svrstate {
            get {
                return this.svrstateField;
            }
            set {
                this.svrstateField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the IP address of the service.")]
        public string[] ipaddress {
            get {
                return this.ipaddressField;
            }
            set {
                this.ipaddressField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the name of the vserver.")]
        public string[] servername {
            get {
                return this.servernameField;
            }
            set {
                this.servernameField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the name of the monitor on this server.")]
        public string[] monitorname {
            get {
                return this.monitornameField;
            }
            set {
                this.monitornameField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the monitoring threshold.")]
        public uint monthreshold {
            get {
                return this.monthresholdField;
            }
            set {
                this.monthresholdField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets (ENABLED, DISABLED) the state of the monitor on this server.")]
        public string monstate {
            get {
                return this.monstateField;
            }
            set {
                this.monstateField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the weight used to give priority to a service.")]
        public uint[] weight {
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the identifier for this service.")]
        public uint[] serverid {
            get {
                return this.serveridField;
            }
            set {
                this.serveridField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets (ENABLED, DISABLED) the state of the monitor on this server.")]
        public string monstate2 {
            get {
                return this.monstate2Field;
            }
            set {
                this.monstate2Field = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the code that indicates the monitor response.")]
        public int monstatcode {
            get {
                return this.monstatcodeField;
            }
            set {
                this.monstatcodeField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the first parameter used with the messaging code.")]
        public int monstatparam1 {
            get {
                return this.monstatparam1Field;
            }
            set {
                this.monstatparam1Field = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the second parameter used with the messaging code.")]
        public int monstatparam2 {
            get {
                return this.monstatparam2Field;
            }
            set {
                this.monstatparam2Field = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the third parameter used with the messaging code.")]
        public int monstatparam3 {
            get {
                return this.monstatparam3Field;
            }
            set {
                this.monstatparam3Field = value;
            }
        }
        
        [System.ComponentModel.Description("Gets (ENABLED, DISABLED) whether delayed cleanup of connections is performed on this service group.")]
        public string downstateflush {
            get {
                return this.downstateflushField;
            }
            set {
                this.downstateflushField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the time (seconds portion) when the last state change occurred.")]
        public string statechangetimesec {
            get {
                return this.statechangetimesecField;
            }
            set {
                this.statechangetimesecField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the time (milliseconds portion) when the last state change occurred.")]
        public uint statechangetimemsec {
            get {
                return this.statechangetimemsecField;
            }
            set {
                this.statechangetimemsecField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the time since the last state change. This attribute is deprecated.")]
        public uint timesincelaststatechange {
            get {
                return this.timesincelaststatechangeField;
            }
            set {
                this.timesincelaststatechangeField = value;
            }
        }
    }

    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getservicegroupResult {
        
        private uint rcField;
        
        private string messageField;
        
        private servicegroup[] listField;
        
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
        
        [System.ComponentModel.Description("Gets a list of service groups.")]
        public servicegroup[] List {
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
