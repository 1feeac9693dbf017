namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class lbvserver {
        
        private string nameField;
        
        private string insertvserveripportField;
        
        private string vipheaderField;
        
        private string valueField;
        
        private string ipaddressField;
        
        private string ipaddress2Field;
        
        private string ipmappingField;
        
        private uint portField;
        
        private uint rangeField;
        
        private string servicetypeField;
        
        private string typeField;
        
        private string stateField;
        
        private string effectivestateField;
        
        private int statusField;
        
        private int lbrrreasonField;
        
        private string cachetypeField;
        
        private string redirectField;
        
        private string precedenceField;
        
        private string redirecturlField;
        
        private string authenticationField;
        
        private string homepageField;
        
        private string dnsvservernameField;
        
        private string domainField;
        
        private string ruleField;
        
        private string[] policynameField;
        
        private string[] servicenameField;
        
        private uint[] weightField;
        
        private uint[] dynamicweightField;
        
        private string cachevserverField;
        
        private string backupvserverField;
        
        private uint[] priorityField;
        
        private uint clttimeoutField;
        
        private string somethodField;
        
        private string sopersistenceField;
        
        private uint sopersistencetimeoutField;
        
        private uint sothresholdField;
        
        private string lbmethodField;
        
        private uint hashlengthField;
        
        private uint dataoffsetField;
        
        private uint datalengthField;
        
        private string netmaskField;
        
        private string gotopriorityexpressionField;
        
        private uint ruletypeField;
        
        private string groupnameField;
        
        private string mField;
        
        private string persistencetypeField;
        
        private uint timeoutField;
        
        private string cookiedomainField;
        
        private string persistmaskField;
        
        private string persistencebackupField;
        
        private uint backuppersistencetimeoutField;
        
        private string cacheableField;
        
        private string pqField;
        
        private string scField;
        
        private string sessionlessField;
        
        private string mapField;
        
        private string connfailoverField;
        
        private string redirectportrewriteField;
        
        private string downstateflushField;
        
        private string gt2gbField;
        
        private int thresholdvalueField;
        
        private string type2Field;
        
        private bool invokeField;
        
        private string labeltypeField;
        
        private string labelnameField;
        
        private string[] cookieipportField;
        
        private string[] vserveridField;
        
        private int versionField;
        
        private string[] svcipaddressField;
        
        private uint[] svcportField;
        
        private string[] svctypeField;
        
        private string[] svcstateField;
        
        private string[] servicegroupnameField;
        
        private string[] scpolicynameField;
        
        private uint[] scpolicypriorityField;
        
        private string[] dospolicynameField;
        
        private uint[] dospolicypriorityField;
        
        private string[] rwpolicynameField;
        
        private uint[] rwpolicypriorityField;
        
        private string[] rwpolicygotoprioexpressionField;
        
        private string[] rwpolicybindpointField;
        
        private bool[] rwinvokeField;
        
        private string[] rwpolicyinvokelabeltypeField;
        
        private string[] rwpolicyinvokelabelnameField;
        
        private string[] rsppolicynameField;
        
        private uint[] rsppolicypriorityField;
        
        private string[] rsppolicygotoprioexpressionField;
        
        private bool[] rspinvokeField;
        
        private string[] rsppolicyinvokelabeltypeField;
        
        private string[] rsppolicyinvokelabelnameField;

        [System.ComponentModel.Description("Gets the name for this load-balancing vserver.")]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        [System.ComponentModel.Description("Gets the virtual IP and port header insertion option for the vserver (OFF, VIPADDR, V6TOV4MAPPING).")]
        public string insertvserveripport {
            get {
                return this.insertvserveripportField;
            }
            set {
                this.insertvserveripportField = value;
            }
        }

        [System.ComponentModel.Description("Gets the name of the virtual IP and port header.")]
        public string vipheader {
            get {
                return this.vipheaderField;
            }
            set {
                this.vipheaderField = value;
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

        [System.ComponentModel.Description("Gets the IP address.")]
        public string ipaddress {
            get {
                return this.ipaddressField;
            }
            set {
                this.ipaddressField = value;
            }
        }

        [System.ComponentModel.Description("Gets the second IP address.")]
        public string ipaddress2 {
            get {
                return this.ipaddress2Field;
            }
            set {
                this.ipaddress2Field = value;
            }
        }

        [System.ComponentModel.Description("Gets the permanent mapping for the IPv6 address of the vserver.")]
        public string ipmapping {
            get {
                return this.ipmappingField;
            }
            set {
                this.ipmappingField = value;
            }
        }

        [System.ComponentModel.Description("Gets the port number.")]
        public uint port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }

        [System.ComponentModel.Description("Gets a range of values.")]
        public uint range {
            get {
                return this.rangeField;
            }
            set {
                this.rangeField = value;
            }
        }

        [System.ComponentModel.Description("Gets the type of service, such as HTTP, SSL, DNS.")]
        public string servicetype {
            get {
                return this.servicetypeField;
            }
            set {
                this.servicetypeField = value;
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

        [System.ComponentModel.Description("Gets (ENABLED, DISABLED) the state of the entity.")]
        public string state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }

        [System.ComponentModel.Description("Gets the cumulative state (UP, DOWN) of the VIPs (primary and backup chain).")]
        public string effectivestate {
            get {
                return this.effectivestateField;
            }
            set {
                this.effectivestateField = value;
            }
        }

        [System.ComponentModel.Description("Gets the status of the load balancing vserver.")]
        public int status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }

        [System.ComponentModel.Description("Gets the reason why a vserver is in round robin load balancing.")]
        public int lbrrreason {
            get {
                return this.lbrrreasonField;
            }
            set {
                this.lbrrreasonField = value;
            }
        }

        [System.ComponentModel.Description("Gets the cache type option, such as TRANSPARENT, REVERSE, and FORWARD.")]
        public string cachetype {
            get {
                return this.cachetypeField;
            }
            set {
                this.cachetypeField = value;
            }
        }

        [System.ComponentModel.Description("Gets the method of redirection used (CACHE, ORIGIN, POLICY).")]
        public string redirect {
            get {
                return this.redirectField;
            }
            set {
                this.redirectField = value;
            }
        }

        [System.ComponentModel.Description("Gets the type of policy (CS_PRIORITY_RULE, URL, RULE) that takes precedence on the content redirection vserver.")]
        public string precedence {
            get {
                return this.precedenceField;
            }
            set {
                this.precedenceField = value;
            }
        }

        [System.ComponentModel.Description("Gets the URL where traffic is redirected if the vserver in the LorsaLin becomes unavailable.")]
        public string redirecturl {
            get {
                return this.redirecturlField;
            }
            set {
                this.redirecturlField = value;
            }
        }

        public string authentication {
            get {
                return this.authenticationField;
            }
            set {
                this.authenticationField = value;
            }
        }

        [System.ComponentModel.Description("Gets the client home page URL or \'none\' (\'none\' is case-sensitive.")]
        public string homepage {
            get {
                return this.homepageField;
            }
            set {
                this.homepageField = value;
            }
        }

        [System.ComponentModel.Description("Gets the name of the DNS vserver.")]
        public string dnsvservername {
            get {
                return this.dnsvservernameField;
            }
            set {
                this.dnsvservernameField = value;
            }
        }

        [System.ComponentModel.Description("Gets the domain name.")]
        public string domain {
            get {
                return this.domainField;
            }
            set {
                this.domainField = value;
            }
        }

        [System.ComponentModel.Description("Gets the name of the rule or expression.")]
        public string rule {
            get {
                return this.ruleField;
            }
            set {
                this.ruleField = value;
            }
        }

        [System.ComponentModel.Description("Gets the name of the policy.")]
        public string[] policyname {
            get {
                return this.policynameField;
            }
            set {
                this.policynameField = value;
            }
        }

        [System.ComponentModel.Description("Gets the name of a service.")]
        public string[] servicename {
            get {
                return this.servicenameField;
            }
            set {
                this.servicenameField = value;
            }
        }

        [System.ComponentModel.Description("Gets the weight assigned to a service.")]
        public uint[] weight {
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
            }
        }

        [System.ComponentModel.Description("Gets whether the vserver is to use the total weight of the services (SERVICEWEIGHT), the total number of services bound tothe load balancing vserver (SERVICECOUNT), or neither (DISABLED).")]
        public uint[] dynamicweight {
            get {
                return this.dynamicweightField;
            }
            set {
                this.dynamicweightField = value;
            }
        }

        [System.ComponentModel.Description("Gets a cache redirection vserver.")]
        public string cachevserver {
            get {
                return this.cachevserverField;
            }
            set {
                this.cachevserverField = value;
            }
        }

        [System.ComponentModel.Description("Gets the vserver for which backup persistence is configured.")]
        public string backupvserver {
            get {
                return this.backupvserverField;
            }
            set {
                this.backupvserverField = value;
            }
        }

        [System.ComponentModel.Description("Gets the priority of the entity.")]
        public uint[] priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }

        [System.ComponentModel.Description("Gets the idle time (in seconds) after which the client connection is terminated.")]
        public uint clttimeout {
            get {
                return this.clttimeoutField;
            }
            set {
                this.clttimeoutField = value;
            }
        }

        [System.ComponentModel.Description("Gets the type of spillover used to divert traffic to the backup vserver when the vserver reaches the spillover threshold, such as CONNECTION, BANDWIDTH, HEALTH.")]
        public string somethod {
            get {
                return this.somethodField;
            }
            set {
                this.somethodField = value;
            }
        }

        [System.ComponentModel.Description("Gets the spillover persistence state, either ENABLED or DISABLED.")]
        public string sopersistence {
            get {
                return this.sopersistenceField;
            }
            set {
                this.sopersistenceField = value;
            }
        }

        [System.ComponentModel.Description("Gets the timeout for spillover persistence.")]
        public uint sopersistencetimeout {
            get {
                return this.sopersistencetimeoutField;
            }
            set {
                this.sopersistencetimeoutField = value;
            }
        }

        [System.ComponentModel.Description("Gets the threshold value for the spillover method (somethod).")]
        public uint sothreshold {
            get {
                return this.sothresholdField;
            }
            set {
                this.sothresholdField = value;
            }
        }

        [System.ComponentModel.Description("Gets the load balancing method for the vserver.")]
        public string lbmethod {
            get {
                return this.lbmethodField;
            }
            set {
                this.lbmethodField = value;
            }
        }

        [System.ComponentModel.Description("Gets the number of bytes that are hashed in the URL or domain name when using the URL hash method.")]
        public uint hashlength {
            get {
                return this.hashlengthField;
            }
            set {
                this.hashlengthField = value;
            }
        }

        [System.ComponentModel.Description("Gets the offset of the data to be used as a token extracted from the client request.")]
        public uint dataoffset {
            get {
                return this.dataoffsetField;
            }
            set {
                this.dataoffsetField = value;
            }
        }

        [System.ComponentModel.Description("Gets the length of the token extracted from the client request in bytes.")]
        public uint datalength {
            get {
                return this.datalengthField;
            }
            set {
                this.datalengthField = value;
            }
        }

        [System.ComponentModel.Description("Gets the netmask for this entity.")]
        public string netmask {
            get {
                return this.netmaskField;
            }
            set {
                this.netmaskField = value;
            }
        }

        [System.ComponentModel.Description("Gets the next policy that will be evaluated if the current policy rule evalutes to TRUE.")]
        public string gotopriorityexpression {
            get {
                return this.gotopriorityexpressionField;
            }
            set {
                this.gotopriorityexpressionField = value;
            }
        }

        public uint ruletype {
            get {
                return this.ruletypeField;
            }
            set {
                this.ruletypeField = value;
            }
        }

        [System.ComponentModel.Description("Gets the name of the group.")]
        public string groupname {
            get {
                return this.groupnameField;
            }
            set {
                this.groupnameField = value;
            }
        }

        [System.ComponentModel.Description("Gets the load balancing mode (IP, MAC, NSFWD_IP).")]
        public string m {
            get {
                return this.mField;
            }
            set {
                this.mField = value;
            }
        }

        [System.ComponentModel.Description("Gets the persistence type for the vserver, such as SOURCEIP, COOKIEINSERT, SSLSESSION.")]
        public string persistencetype {
            get {
                return this.persistencetypeField;
            }
            set {
                this.persistencetypeField = value;
            }
        }

        [System.ComponentModel.Description("Gets the time period for which persistence is in effect for a specific client.")]
        public uint timeout {
            get {
                return this.timeoutField;
            }
            set {
                this.timeoutField = value;
            }
        }

        [System.ComponentModel.Description("Gets the domain attribute of the HTTP cookie used for persistence.")]
        public string cookiedomain {
            get {
                return this.cookiedomainField;
            }
            set {
                this.cookiedomainField = value;
            }
        }

        [System.ComponentModel.Description("Gets the netmask to be used while SOURCEIP-based persistence is enabled.")]
        public string persistmask {
            get {
                return this.persistmaskField;
            }
            set {
                this.persistmaskField = value;
            }
        }

        [System.ComponentModel.Description("Gets the backup persistence type for the vserver (SOURCEIP, NONE).")]
        public string persistencebackup {
            get {
                return this.persistencebackupField;
            }
            set {
                this.persistencebackupField = value;
            }
        }

        [System.ComponentModel.Description("Gets the time period for which backup persistence is in effect for a specific vserver.")]
        public uint backuppersistencetimeout {
            get {
                return this.backuppersistencetimeoutField;
            }
            set {
                this.backuppersistencetimeoutField = value;
            }
        }

        [System.ComponentModel.Description("Gets (YES, NO) whether vserver requests are routed to the cache redirection vserver before sending them to the configured servers.")]
        public string cacheable {
            get {
                return this.cacheableField;
            }
            set {
                this.cacheableField = value;
            }
        }

        [System.ComponentModel.Description("Gets (ON, OFF) whether client requests are prioritized on the vserver.")]
        public string pq {
            get {
                return this.pqField;
            }
            set {
                this.pqField = value;
            }
        }

        [System.ComponentModel.Description("Gets the state (ON, OFF) of SureConnect on the vserver or for the service. Supported for legacy purposes only.")]
        public string sc {
            get {
                return this.scField;
            }
            set {
                this.scField = value;
            }
        }

        [System.ComponentModel.Description("Gets whether the vserver is configured for load balancing without sessions (ENABLED, DISABLED).")]
        public string sessionless {
            get {
                return this.sessionlessField;
            }
            set {
                this.sessionlessField = value;
            }
        }

        [System.ComponentModel.Description("Gets (ON, OFF) whether mapped IP addresses are used by the system to connect to the backend servers.")]
        public string map {
            get {
                return this.mapField;
            }
            set {
                this.mapField = value;
            }
        }

        [System.ComponentModel.Description("Gets a stateless connection failover on the vserver.")]
        public string connfailover {
            get {
                return this.connfailoverField;
            }
            set {
                this.connfailoverField = value;
            }
        }

        [System.ComponentModel.Description("Gets whether (ENABLED, DISABLED) the port is configured for rewrite while performing an HTTP redirect.")]
        public string redirectportrewrite {
            get {
                return this.redirectportrewriteField;
            }
            set {
                this.redirectportrewriteField = value;
            }
        }

        [System.ComponentModel.Description("Gets (ENABLED, DISABLED) whether delayed cleanup of connections are performed on the vserver.")]
        public string downstateflush {
            get {
                return this.downstateflushField;
            }
            set {
                this.downstateflushField = value;
            }
        }

        [System.ComponentModel.Description("Gets that transactions greater than 2 GB are allowed on the vserver.")]
        public string gt2gb {
            get {
                return this.gt2gbField;
            }
            set {
                this.gt2gbField = value;
            }
        }

        [System.ComponentModel.Description("Gets whether the threshold was exceeded for this service.")]
        public int thresholdvalue {
            get {
                return this.thresholdvalueField;
            }
            set {
                this.thresholdvalueField = value;
            }
        }

        public string type2 {
            get {
                return this.type2Field;
            }
            set {
                this.type2Field = value;
            }
        }

        [System.ComponentModel.Description("Gets the flag to invoke a policy label.")]
        public bool invoke {
            get {
                return this.invokeField;
            }
            set {
                this.invokeField = value;
            }
        }

        [System.ComponentModel.Description("Gets the type of the policy label.")]
        public string labeltype {
            get {
                return this.labeltypeField;
            }
            set {
                this.labeltypeField = value;
            }
        }

        [System.ComponentModel.Description("Gets the name of the policy label.")]
        public string labelname {
            get {
                return this.labelnameField;
            }
            set {
                this.labelnameField = value;
            }
        }

        [System.ComponentModel.Description("Gets the port associated with the cookie.")]
        public string[] cookieipport {
            get {
                return this.cookieipportField;
            }
            set {
                this.cookieipportField = value;
            }
        }

        [System.ComponentModel.Description("Gets the vserver ID.")]
        public string[] vserverid {
            get {
                return this.vserveridField;
            }
            set {
                this.vserveridField = value;
            }
        }

        [System.ComponentModel.Description("Gets the version of the vserver.")]
        public int version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }

        [System.ComponentModel.Description("Gets the IP address of the physical service.")]
        public string[] svcipaddress {
            get {
                return this.svcipaddressField;
            }
            set {
                this.svcipaddressField = value;
            }
        }

        [System.ComponentModel.Description("Gets the port address of the physical service.")]
        public uint[] svcport {
            get {
                return this.svcportField;
            }
            set {
                this.svcportField = value;
            }
        }

        [System.ComponentModel.Description("Gets the type of the service, such as HTTP, SSL, TCP.")]
        public string[] svctype {
            get {
                return this.svctypeField;
            }
            set {
                this.svctypeField = value;
            }
        }

        [System.ComponentModel.Description("Gets the state of the service (ENABLED, DISABLED).")]
        public string[] svcstate {
            get {
                return this.svcstateField;
            }
            set {
                this.svcstateField = value;
            }
        }

        [System.ComponentModel.Description("Gets the name of a service group.")]
        public string[] servicegroupname {
            get {
                return this.servicegroupnameField;
            }
            set {
                this.servicegroupnameField = value;
            }
        }

        [System.ComponentModel.Description("Gets the name of the SureConnect policy. Supported for legacy purposes only.")]
        public string[] scpolicyname {
            get {
                return this.scpolicynameField;
            }
            set {
                this.scpolicynameField = value;
            }
        }

        [System.ComponentModel.Description("Gets the priority of the SureConnect policy. Supported for legacy purposes only.")]
        public uint[] scpolicypriority {
            get {
                return this.scpolicypriorityField;
            }
            set {
                this.scpolicypriorityField = value;
            }
        }

        [System.ComponentModel.Description("Gets the name of the Denial of Service (DoS) protection policy.")]
        public string[] dospolicyname {
            get {
                return this.dospolicynameField;
            }
            set {
                this.dospolicynameField = value;
            }
        }

        [System.ComponentModel.Description("Gets the priority of the Denial of Service (DoS) protection policy.")]
        public uint[] dospolicypriority {
            get {
                return this.dospolicypriorityField;
            }
            set {
                this.dospolicypriorityField = value;
            }
        }

        [System.ComponentModel.Description("Gets the name of the rewrite policy label.")]
        public string[] rwpolicyname {
            get {
                return this.rwpolicynameField;
            }
            set {
                this.rwpolicynameField = value;
            }
        }

        [System.ComponentModel.Description("Gets the priority of the rewrite policy label.")]
        public uint[] rwpolicypriority {
            get {
                return this.rwpolicypriorityField;
            }
            set {
                this.rwpolicypriorityField = value;
            }
        }

        [System.ComponentModel.Description("Gets the priority of the next rewrite policy to be evaluated if the current policy evaluates to true. ")]
        public string[] rwpolicygotoprioexpression {
            get {
                return this.rwpolicygotoprioexpressionField;
            }
            set {
                this.rwpolicygotoprioexpressionField = value;
            }
        }

        [System.ComponentModel.Description("Gets the bindpoint to which the rewrite policy is bound.")]
        public string[] rwpolicybindpoint {
            get {
                return this.rwpolicybindpointField;
            }
            set {
                this.rwpolicybindpointField = value;
            }
        }

        [System.ComponentModel.Description("Gets the flag to invoke a rewrite policy label.")]
        public bool[] rwinvoke {
            get {
                return this.rwinvokeField;
            }
            set {
                this.rwinvokeField = value;
            }
        }

        [System.ComponentModel.Description("Gets the type of the rewrite policy label to be invoked.")]
        public string[] rwpolicyinvokelabeltype {
            get {
                return this.rwpolicyinvokelabeltypeField;
            }
            set {
                this.rwpolicyinvokelabeltypeField = value;
            }
        }

        [System.ComponentModel.Description("Gets the name of the rewrite policy label to be invoked.")]
        public string[] rwpolicyinvokelabelname {
            get {
                return this.rwpolicyinvokelabelnameField;
            }
            set {
                this.rwpolicyinvokelabelnameField = value;
            }
        }

        [System.ComponentModel.Description("Gets the name of the response policy label.")]
        public string[] rsppolicyname {
            get {
                return this.rsppolicynameField;
            }
            set {
                this.rsppolicynameField = value;
            }
        }

        [System.ComponentModel.Description("Gets the priority of the response policy label.")]
        public uint[] rsppolicypriority {
            get {
                return this.rsppolicypriorityField;
            }
            set {
                this.rsppolicypriorityField = value;
            }
        }

        [System.ComponentModel.Description("Gets the priority of the next response policy to be evaluated if the current policy evaluates to true.")]
        public string[] rsppolicygotoprioexpression {
            get {
                return this.rsppolicygotoprioexpressionField;
            }
            set {
                this.rsppolicygotoprioexpressionField = value;
            }
        }

        [System.ComponentModel.Description("Gets the flag to invoke a response policy label.")]
        public bool[] rspinvoke {
            get {
                return this.rspinvokeField;
            }
            set {
                this.rspinvokeField = value;
            }
        }

        [System.ComponentModel.Description("Gets the type of the response policy label to be invoked.")]
        public string[] rsppolicyinvokelabeltype {
            get {
                return this.rsppolicyinvokelabeltypeField;
            }
            set {
                this.rsppolicyinvokelabeltypeField = value;
            }
        }

        [System.ComponentModel.Description("Gets the name of the response policy label to be invoked.")]
        public string[] rsppolicyinvokelabelname {
            get {
                return this.rsppolicyinvokelabelnameField;
            }
            set {
                this.rsppolicyinvokelabelnameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class getlbvserverResult {
        
        private uint rcField;
        
        private string messageField;
        
        private lbvserver[] listField;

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

        public lbvserver[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }
}
