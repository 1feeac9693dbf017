namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Diagnostics;
    using System.Web.Services;
    using System.Xml.Serialization;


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
        public event addlbwlmCompletedEventHandler addlbwlmCompleted;
        
        /// <remarks/>
        public event rmlbwlmCompletedEventHandler rmlbwlmCompleted;
        
        /// <remarks/>
        public event setlbwlm_katimeoutCompletedEventHandler setlbwlm_katimeoutCompleted;
        
        /// <remarks/>
        public event unsetlbwlm_katimeoutCompletedEventHandler unsetlbwlm_katimeoutCompleted;
        
        /// <remarks/>
        public event getlbwlmCompletedEventHandler getlbwlmCompleted;
        
        /// <remarks/>
        public event clearnd6CompletedEventHandler clearnd6Completed;
        
        /// <remarks/>
        public event addvlanCompletedEventHandler addvlanCompleted;
        
        /// <remarks/>
        public event rmvlanCompletedEventHandler rmvlanCompleted;
        
        /// <remarks/>
        public event bindvlan_ifnumCompletedEventHandler bindvlan_ifnumCompleted;
        
        /// <remarks/>
        public event bindvlan_ipaddressCompletedEventHandler bindvlan_ipaddressCompleted;
        
        /// <remarks/>
        public event unbindvlan_ifnumCompletedEventHandler unbindvlan_ifnumCompleted;
        
        /// <remarks/>
        public event unbindvlan_ipaddressCompletedEventHandler unbindvlan_ipaddressCompleted;
        
        /// <remarks/>
        public event getvlanCompletedEventHandler getvlanCompleted;
        
        /// <remarks/>
        public event addvridCompletedEventHandler addvridCompleted;
        
        /// <remarks/>
        public event rmvridCompletedEventHandler rmvridCompleted;
        
        /// <remarks/>
        public event bindvrid_ifnumCompletedEventHandler bindvrid_ifnumCompleted;
        
        /// <remarks/>
        public event unbindvrid_ifnumCompletedEventHandler unbindvrid_ifnumCompleted;
        
        /// <remarks/>
        public event getvridCompletedEventHandler getvridCompleted;
        
        /// <remarks/>
        public event addroute6CompletedEventHandler addroute6Completed;
        
        /// <remarks/>
        public event rmroute6CompletedEventHandler rmroute6Completed;
        
        /// <remarks/>
        public event getroute6CompletedEventHandler getroute6Completed;
        
        /// <remarks/>
        public event getnd6CompletedEventHandler getnd6Completed;
        
        /// <remarks/>
        public event setipv6_ralearningCompletedEventHandler setipv6_ralearningCompleted;
        
        /// <remarks/>
        public event unsetipv6_ralearningCompletedEventHandler unsetipv6_ralearningCompleted;
        
        /// <remarks/>
        public event getipv6CompletedEventHandler getipv6Completed;
        
        /// <remarks/>
        public event getnsnsCompletedEventHandler getnsnsCompleted;
        
        /// <remarks/>
        public event renumbernsaclsCompletedEventHandler renumbernsaclsCompleted;
        
        /// <remarks/>
        public event clearnsaclsCompletedEventHandler clearnsaclsCompleted;
        
        /// <remarks/>
        public event applynsaclsCompletedEventHandler applynsaclsCompleted;
        
        /// <remarks/>
        public event getnslicenseCompletedEventHandler getnslicenseCompleted;
        
        /// <remarks/>
        public event getnsversionCompletedEventHandler getnsversionCompleted;
        
        /// <remarks/>
        public event loginCompletedEventHandler loginCompleted;
        
        /// <remarks/>
        public event loginchallengeresponseCompletedEventHandler loginchallengeresponseCompleted;
        
        /// <remarks/>
        public event logoutCompletedEventHandler logoutCompleted;
        
        /// <remarks/>
        public event rebootCompletedEventHandler rebootCompleted;
        
        /// <remarks/>
        public event clearnsconfigCompletedEventHandler clearnsconfigCompleted;
        
        /// <remarks/>
        public event getnsconnectiontableCompletedEventHandler getnsconnectiontableCompleted;
        
        /// <remarks/>
        public event getnspersistencesessionCompletedEventHandler getnspersistencesessionCompleted;
        
        /// <remarks/>
        public event setnsconfig_ipaddressCompletedEventHandler setnsconfig_ipaddressCompleted;
        
        /// <remarks/>
        public event setnsconfig_nsvlanCompletedEventHandler setnsconfig_nsvlanCompleted;
        
        /// <remarks/>
        public event setnsconfig_httpportCompletedEventHandler setnsconfig_httpportCompleted;
        
        /// <remarks/>
        public event setnsconfig_maxconnCompletedEventHandler setnsconfig_maxconnCompleted;
        
        /// <remarks/>
        public event setnsconfig_maxreqCompletedEventHandler setnsconfig_maxreqCompleted;
        
        /// <remarks/>
        public event setnsconfig_cipCompletedEventHandler setnsconfig_cipCompleted;
        
        /// <remarks/>
        public event setnsconfig_cipheaderCompletedEventHandler setnsconfig_cipheaderCompleted;
        
        /// <remarks/>
        public event setnsconfig_cookieversionCompletedEventHandler setnsconfig_cookieversionCompleted;
        
        /// <remarks/>
        public event setnsconfig_pmtuminCompletedEventHandler setnsconfig_pmtuminCompleted;
        
        /// <remarks/>
        public event setnsconfig_pmtutimeoutCompletedEventHandler setnsconfig_pmtutimeoutCompleted;
        
        /// <remarks/>
        public event setnsconfig_ftpportrangeCompletedEventHandler setnsconfig_ftpportrangeCompleted;
        
        /// <remarks/>
        public event unsetnsconfig_nsvlanCompletedEventHandler unsetnsconfig_nsvlanCompleted;
        
        /// <remarks/>
        public event unsetnsconfig_ftpportrangeCompletedEventHandler unsetnsconfig_ftpportrangeCompleted;
        
        /// <remarks/>
        public event unsetnsconfig_ipaddressCompletedEventHandler unsetnsconfig_ipaddressCompleted;
        
        /// <remarks/>
        public event unsetnsconfig_httpportCompletedEventHandler unsetnsconfig_httpportCompleted;
        
        /// <remarks/>
        public event unsetnsconfig_maxconnCompletedEventHandler unsetnsconfig_maxconnCompleted;
        
        /// <remarks/>
        public event unsetnsconfig_maxreqCompletedEventHandler unsetnsconfig_maxreqCompleted;
        
        /// <remarks/>
        public event unsetnsconfig_cipCompletedEventHandler unsetnsconfig_cipCompleted;
        
        /// <remarks/>
        public event unsetnsconfig_cipheaderCompletedEventHandler unsetnsconfig_cipheaderCompleted;
        
        /// <remarks/>
        public event unsetnsconfig_cookieversionCompletedEventHandler unsetnsconfig_cookieversionCompleted;
        
        /// <remarks/>
        public event unsetnsconfig_pmtuminCompletedEventHandler unsetnsconfig_pmtuminCompleted;
        
        /// <remarks/>
        public event unsetnsconfig_pmtutimeoutCompletedEventHandler unsetnsconfig_pmtutimeoutCompleted;
        
        /// <remarks/>
        public event savensconfigCompletedEventHandler savensconfigCompleted;
        
        /// <remarks/>
        public event getnsconfigCompletedEventHandler getnsconfigCompleted;
        
        /// <remarks/>
        public event setnshostname_hostnameCompletedEventHandler setnshostname_hostnameCompleted;
        
        /// <remarks/>
        public event getnshostnameCompletedEventHandler getnshostnameCompleted;
        
        /// <remarks/>
        public event addnsaclCompletedEventHandler addnsaclCompleted;
        
        /// <remarks/>
        public event rmnsaclCompletedEventHandler rmnsaclCompleted;
        
        /// <remarks/>
        public event setnsacl_aclactionCompletedEventHandler setnsacl_aclactionCompleted;
    }
}
