namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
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
        public event unsetlbmonitor_sipreguriCompletedEventHandler unsetlbmonitor_sipreguriCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_sendCompletedEventHandler unsetlbmonitor_sendCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_recvCompletedEventHandler unsetlbmonitor_recvCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_queryCompletedEventHandler unsetlbmonitor_queryCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_querytypeCompletedEventHandler unsetlbmonitor_querytypeCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_usernameCompletedEventHandler unsetlbmonitor_usernameCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_passwordCompletedEventHandler unsetlbmonitor_passwordCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_radkeyCompletedEventHandler unsetlbmonitor_radkeyCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_radnasidCompletedEventHandler unsetlbmonitor_radnasidCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_radnasipCompletedEventHandler unsetlbmonitor_radnasipCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_lrtmCompletedEventHandler unsetlbmonitor_lrtmCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_deviationCompletedEventHandler unsetlbmonitor_deviationCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_scriptnameCompletedEventHandler unsetlbmonitor_scriptnameCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_scriptargsCompletedEventHandler unsetlbmonitor_scriptargsCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_dispatcheripCompletedEventHandler unsetlbmonitor_dispatcheripCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_dispatcherportCompletedEventHandler unsetlbmonitor_dispatcherportCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_intervalCompletedEventHandler unsetlbmonitor_intervalCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_resptimeoutCompletedEventHandler unsetlbmonitor_resptimeoutCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_resptimeoutthreshCompletedEventHandler unsetlbmonitor_resptimeoutthreshCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_retriesCompletedEventHandler unsetlbmonitor_retriesCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_downtimeCompletedEventHandler unsetlbmonitor_downtimeCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_destipCompletedEventHandler unsetlbmonitor_destipCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_destportCompletedEventHandler unsetlbmonitor_destportCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_stateCompletedEventHandler unsetlbmonitor_stateCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_reverseCompletedEventHandler unsetlbmonitor_reverseCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_transparentCompletedEventHandler unsetlbmonitor_transparentCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_secureCompletedEventHandler unsetlbmonitor_secureCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_groupCompletedEventHandler unsetlbmonitor_groupCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_filenameCompletedEventHandler unsetlbmonitor_filenameCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_basednCompletedEventHandler unsetlbmonitor_basednCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_binddnCompletedEventHandler unsetlbmonitor_binddnCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_filterCompletedEventHandler unsetlbmonitor_filterCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_attributeCompletedEventHandler unsetlbmonitor_attributeCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_databaseCompletedEventHandler unsetlbmonitor_databaseCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_sqlqueryCompletedEventHandler unsetlbmonitor_sqlqueryCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_snmpoidCompletedEventHandler unsetlbmonitor_snmpoidCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_snmpcommunityCompletedEventHandler unsetlbmonitor_snmpcommunityCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_snmpthresholdCompletedEventHandler unsetlbmonitor_snmpthresholdCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_snmpversionCompletedEventHandler unsetlbmonitor_snmpversionCompleted;
        
        /// <remarks/>
        public event unsetlbmonitor_metrictableCompletedEventHandler unsetlbmonitor_metrictableCompleted;
        
        /// <remarks/>
        public event bindlbmonitor_serviceCompletedEventHandler bindlbmonitor_serviceCompleted;
        
        /// <remarks/>
        public event bindlbmonitor_servicegroupCompletedEventHandler bindlbmonitor_servicegroupCompleted;
        
        /// <remarks/>
        public event bindlbmonitor_metricCompletedEventHandler bindlbmonitor_metricCompleted;
        
        /// <remarks/>
        public event unbindlbmonitor_serviceCompletedEventHandler unbindlbmonitor_serviceCompleted;
        
        /// <remarks/>
        public event unbindlbmonitor_servicegroupCompletedEventHandler unbindlbmonitor_servicegroupCompleted;
        
        /// <remarks/>
        public event unbindlbmonitor_metricCompletedEventHandler unbindlbmonitor_metricCompleted;
        
        /// <remarks/>
        public event getlbmonitorCompletedEventHandler getlbmonitorCompleted;
        
        /// <remarks/>
        public event addlbrouteCompletedEventHandler addlbrouteCompleted;
        
        /// <remarks/>
        public event rmlbrouteCompletedEventHandler rmlbrouteCompleted;
        
        /// <remarks/>
        public event getlbrouteCompletedEventHandler getlbrouteCompleted;
        
        /// <remarks/>
        public event addlbvserverCompletedEventHandler addlbvserverCompleted;
        
        /// <remarks/>
        public event rmlbvserverCompletedEventHandler rmlbvserverCompleted;
        
        /// <remarks/>
        public event setlbvserver_ipaddressCompletedEventHandler setlbvserver_ipaddressCompleted;
        
        /// <remarks/>
        public event setlbvserver_weightCompletedEventHandler setlbvserver_weightCompleted;
        
        /// <remarks/>
        public event setlbvserver_persistencetypeCompletedEventHandler setlbvserver_persistencetypeCompleted;
        
        /// <remarks/>
        public event setlbvserver_timeoutCompletedEventHandler setlbvserver_timeoutCompleted;
        
        /// <remarks/>
        public event setlbvserver_persistencebackupCompletedEventHandler setlbvserver_persistencebackupCompleted;
        
        /// <remarks/>
        public event setlbvserver_backuppersistencetimeoutCompletedEventHandler setlbvserver_backuppersistencetimeoutCompleted;
        
        /// <remarks/>
        public event setlbvserver_lbmethodCompletedEventHandler setlbvserver_lbmethodCompleted;
        
        /// <remarks/>
        public event setlbvserver_ruleCompletedEventHandler setlbvserver_ruleCompleted;
        
        /// <remarks/>
        public event setlbvserver_persistmaskCompletedEventHandler setlbvserver_persistmaskCompleted;
        
        /// <remarks/>
        public event setlbvserver_pqCompletedEventHandler setlbvserver_pqCompleted;
        
        /// <remarks/>
        public event setlbvserver_scCompletedEventHandler setlbvserver_scCompleted;
        
        /// <remarks/>
        public event setlbvserver_mCompletedEventHandler setlbvserver_mCompleted;
    }
}
