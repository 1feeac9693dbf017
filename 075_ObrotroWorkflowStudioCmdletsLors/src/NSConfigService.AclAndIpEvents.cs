namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(locationfile))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsidletimeout))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsrpcnode))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsratecontrol))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsweblogparam))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nshttpparam))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nstcpparam))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nstcpbufparam))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsspparams))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsmode))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsip))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsip6))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsfeature))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsacl))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nshostname))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsconfig))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nspersistencesession))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsconnectiontable))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsversion))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nslicense))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsns))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ipv6))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nd6))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(route6))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(vrid))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(vlan))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbwlm))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbmetrictable))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbsipparameters))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbvserver))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbroute))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbmonitor))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbgroup))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbmonbindings))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(clioutput))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(servicegroup))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(service))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(server))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(locationparameter))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(location))]
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        public event setnsacl_srcipCompletedEventHandler setnsacl_srcipCompleted;
        
        /// <remarks/>
        public event setnsacl_srcportCompletedEventHandler setnsacl_srcportCompleted;
        
        /// <remarks/>
        public event setnsacl_destipCompletedEventHandler setnsacl_destipCompleted;
        
        /// <remarks/>
        public event setnsacl_destportCompletedEventHandler setnsacl_destportCompleted;
        
        /// <remarks/>
        public event setnsacl_srcmacCompletedEventHandler setnsacl_srcmacCompleted;
        
        /// <remarks/>
        public event setnsacl_protocolCompletedEventHandler setnsacl_protocolCompleted;
        
        /// <remarks/>
        public event setnsacl_protocolnumberCompletedEventHandler setnsacl_protocolnumberCompleted;
        
        /// <remarks/>
        public event setnsacl_icmptypeCompletedEventHandler setnsacl_icmptypeCompleted;
        
        /// <remarks/>
        public event setnsacl_vlanCompletedEventHandler setnsacl_vlanCompleted;
        
        /// <remarks/>
        public event setnsacl_interfaceCompletedEventHandler setnsacl_interfaceCompleted;
        
        /// <remarks/>
        public event setnsacl_priorityCompletedEventHandler setnsacl_priorityCompleted;
        
        /// <remarks/>
        public event setnsacl_stateCompletedEventHandler setnsacl_stateCompleted;
        
        /// <remarks/>
        public event unsetnsacl_srcipCompletedEventHandler unsetnsacl_srcipCompleted;
        
        /// <remarks/>
        public event unsetnsacl_srcportCompletedEventHandler unsetnsacl_srcportCompleted;
        
        /// <remarks/>
        public event unsetnsacl_destipCompletedEventHandler unsetnsacl_destipCompleted;
        
        /// <remarks/>
        public event unsetnsacl_destportCompletedEventHandler unsetnsacl_destportCompleted;
        
        /// <remarks/>
        public event unsetnsacl_srcmacCompletedEventHandler unsetnsacl_srcmacCompleted;
        
        /// <remarks/>
        public event unsetnsacl_protocolCompletedEventHandler unsetnsacl_protocolCompleted;
        
        /// <remarks/>
        public event unsetnsacl_protocolnumberCompletedEventHandler unsetnsacl_protocolnumberCompleted;
        
        /// <remarks/>
        public event unsetnsacl_icmptypeCompletedEventHandler unsetnsacl_icmptypeCompleted;
        
        /// <remarks/>
        public event unsetnsacl_vlanCompletedEventHandler unsetnsacl_vlanCompleted;
        
        /// <remarks/>
        public event unsetnsacl_interfaceCompletedEventHandler unsetnsacl_interfaceCompleted;
        
        /// <remarks/>
        public event unsetnsacl_priorityCompletedEventHandler unsetnsacl_priorityCompleted;
        
        /// <remarks/>
        public event unsetnsacl_stateCompletedEventHandler unsetnsacl_stateCompleted;
        
        /// <remarks/>
        public event enablensaclCompletedEventHandler enablensaclCompleted;
        
        /// <remarks/>
        public event disablensaclCompletedEventHandler disablensaclCompleted;
        
        /// <remarks/>
        public event getnsaclCompletedEventHandler getnsaclCompleted;
        
        /// <remarks/>
        public event enablensfeatureCompletedEventHandler enablensfeatureCompleted;
        
        /// <remarks/>
        public event disablensfeatureCompletedEventHandler disablensfeatureCompleted;
        
        /// <remarks/>
        public event getnsfeatureCompletedEventHandler getnsfeatureCompleted;
        
        /// <remarks/>
        public event addnsip6CompletedEventHandler addnsip6Completed;
        
        /// <remarks/>
        public event rmnsip6CompletedEventHandler rmnsip6Completed;
        
        /// <remarks/>
        public event setnsip6_typeCompletedEventHandler setnsip6_typeCompleted;
        
        /// <remarks/>
        public event setnsip6_mapCompletedEventHandler setnsip6_mapCompleted;
        
        /// <remarks/>
        public event unsetnsip6_typeCompletedEventHandler unsetnsip6_typeCompleted;
        
        /// <remarks/>
        public event getnsip6CompletedEventHandler getnsip6Completed;
        
        /// <remarks/>
        public event addnsipCompletedEventHandler addnsipCompleted;
        
        /// <remarks/>
        public event rmnsipCompletedEventHandler rmnsipCompleted;
        
        /// <remarks/>
        public event setnsip_netmaskCompletedEventHandler setnsip_netmaskCompleted;
        
        /// <remarks/>
        public event setnsip_arpCompletedEventHandler setnsip_arpCompleted;
        
        /// <remarks/>
        public event setnsip_icmpCompletedEventHandler setnsip_icmpCompleted;
        
        /// <remarks/>
        public event setnsip_vserverCompletedEventHandler setnsip_vserverCompleted;
        
        /// <remarks/>
        public event setnsip_telnetCompletedEventHandler setnsip_telnetCompleted;
        
        /// <remarks/>
        public event setnsip_ftpCompletedEventHandler setnsip_ftpCompleted;
        
        /// <remarks/>
        public event setnsip_guiCompletedEventHandler setnsip_guiCompleted;
        
        /// <remarks/>
        public event setnsip_sshCompletedEventHandler setnsip_sshCompleted;
        
        /// <remarks/>
        public event setnsip_snmpCompletedEventHandler setnsip_snmpCompleted;
        
        /// <remarks/>
        public event setnsip_mgmtaccessCompletedEventHandler setnsip_mgmtaccessCompleted;
        
        /// <remarks/>
        public event setnsip_ospfCompletedEventHandler setnsip_ospfCompleted;
        
        /// <remarks/>
        public event setnsip_bgpCompletedEventHandler setnsip_bgpCompleted;
        
        /// <remarks/>
        public event setnsip_ripCompletedEventHandler setnsip_ripCompleted;
        
        /// <remarks/>
        public event setnsip_hostrouteCompletedEventHandler setnsip_hostrouteCompleted;
        
        /// <remarks/>
        public event setnsip_hostrtgwCompletedEventHandler setnsip_hostrtgwCompleted;
        
        /// <remarks/>
        public event setnsip_metricCompletedEventHandler setnsip_metricCompleted;
        
        /// <remarks/>
        public event setnsip_vserverrhilevelCompletedEventHandler setnsip_vserverrhilevelCompleted;
        
        /// <remarks/>
        public event setnsip_ospflsatypeCompletedEventHandler setnsip_ospflsatypeCompleted;
        
        /// <remarks/>
        public event setnsip_ospfareaCompletedEventHandler setnsip_ospfareaCompleted;
        
        /// <remarks/>
        public event unsetnsip_netmaskCompletedEventHandler unsetnsip_netmaskCompleted;
        
        /// <remarks/>
        public event unsetnsip_arpCompletedEventHandler unsetnsip_arpCompleted;
        
        /// <remarks/>
        public event unsetnsip_icmpCompletedEventHandler unsetnsip_icmpCompleted;
        
        /// <remarks/>
        public event unsetnsip_vserverCompletedEventHandler unsetnsip_vserverCompleted;
        
        /// <remarks/>
        public event unsetnsip_telnetCompletedEventHandler unsetnsip_telnetCompleted;
        
        /// <remarks/>
        public event unsetnsip_ftpCompletedEventHandler unsetnsip_ftpCompleted;
        
        /// <remarks/>
        public event unsetnsip_guiCompletedEventHandler unsetnsip_guiCompleted;
        
        /// <remarks/>
        public event unsetnsip_sshCompletedEventHandler unsetnsip_sshCompleted;
        
        /// <remarks/>
        public event unsetnsip_snmpCompletedEventHandler unsetnsip_snmpCompleted;
    }
}
