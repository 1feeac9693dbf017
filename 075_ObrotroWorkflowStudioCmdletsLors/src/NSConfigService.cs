namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="NSConfigBinding", Namespace="urn:NSConfig")]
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
        
        private System.Threading.SendOrPostCallback clearlocationdataOperationCompleted;
        
        private System.Threading.SendOrPostCallback addlocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback rmlocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback getlocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlocationparameter_contextOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlocationparameter_q1labelOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlocationparameter_q2labelOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlocationparameter_q3labelOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlocationparameter_q4labelOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlocationparameter_q5labelOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlocationparameter_q6labelOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlocationparameter_contextOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlocationparameter_q1labelOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlocationparameter_q2labelOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlocationparameter_q3labelOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlocationparameter_q4labelOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlocationparameter_q5labelOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlocationparameter_q6labelOperationCompleted;
        
        private System.Threading.SendOrPostCallback getlocationparameterOperationCompleted;
        
        private System.Threading.SendOrPostCallback addlocationfileOperationCompleted;
        
        private System.Threading.SendOrPostCallback rmlocationfileOperationCompleted;
        
        private System.Threading.SendOrPostCallback getlocationfileOperationCompleted;
        
        private System.Threading.SendOrPostCallback addserverOperationCompleted;
        
        private System.Threading.SendOrPostCallback rmserverOperationCompleted;
        
        private System.Threading.SendOrPostCallback setserver_ipaddressOperationCompleted;
        
        private System.Threading.SendOrPostCallback setserver_domainresolveretryOperationCompleted;
        
        private System.Threading.SendOrPostCallback enableserverOperationCompleted;
        
        private System.Threading.SendOrPostCallback disableserverOperationCompleted;
        
        private System.Threading.SendOrPostCallback getserverOperationCompleted;
        
        private System.Threading.SendOrPostCallback addserviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback rmserviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservice_ipaddressOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservice_maxclientOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservice_maxreqOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservice_cacheableOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservice_cipOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservice_usipOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservice_scOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservice_spOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservice_clttimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservice_svrtimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservice_serveridOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservice_ckaOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservice_tcpbOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservice_cmpOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservice_maxbandwidthOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservice_accessdownOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservice_monthresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservice_weightOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservice_downstateflushOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservice_maxclientOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservice_maxreqOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservice_cacheableOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservice_cipOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservice_usipOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservice_scOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservice_spOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservice_serveridOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservice_ckaOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservice_tcpbOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservice_cmpOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservice_maxbandwidthOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservice_accessdownOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservice_monthresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservice_clttimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservice_svrtimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservice_downstateflushOperationCompleted;
        
        private System.Threading.SendOrPostCallback bindservice_policyOperationCompleted;
        
        private System.Threading.SendOrPostCallback unbindservice_policyOperationCompleted;
        
        private System.Threading.SendOrPostCallback enableserviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback disableserviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback getserviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback addservicegroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback rmservicegroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservicegroup_serverOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservicegroup_maxclientOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservicegroup_maxreqOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservicegroup_cacheableOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservicegroup_cipOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservicegroup_usipOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservicegroup_scOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservicegroup_spOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservicegroup_clttimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservicegroup_svrtimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservicegroup_ckaOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservicegroup_tcpbOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservicegroup_cmpOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservicegroup_maxbandwidthOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservicegroup_monthresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback setservicegroup_downstateflushOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservicegroup_servernameOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservicegroup_maxclientOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservicegroup_maxreqOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservicegroup_cacheableOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservicegroup_cipOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservicegroup_usipOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservicegroup_scOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservicegroup_spOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservicegroup_clttimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservicegroup_svrtimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservicegroup_ckaOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservicegroup_tcpbOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservicegroup_cmpOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservicegroup_maxbandwidthOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservicegroup_monthresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetservicegroup_downstateflushOperationCompleted;
        
        private System.Threading.SendOrPostCallback bindservicegroup_ipOperationCompleted;
        
        private System.Threading.SendOrPostCallback unbindservicegroup_ipOperationCompleted;
        
        private System.Threading.SendOrPostCallback enableservicegroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback disableservicegroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback getservicegroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback getclioutputOperationCompleted;
        
        private System.Threading.SendOrPostCallback getlbmonbindingsOperationCompleted;
        
        private System.Threading.SendOrPostCallback rmlbmonitorOperationCompleted;
        
        private System.Threading.SendOrPostCallback enablelbmonitorOperationCompleted;
        
        private System.Threading.SendOrPostCallback disablelbmonitorOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbgroup_persistencetypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbgroup_persistencebackupOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbgroup_backuppersistencetimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbgroup_persistmaskOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbgroup_cookiedomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbgroup_timeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbgroup_persistencetypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbgroup_persistencebackupOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbgroup_backuppersistencetimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbgroup_persistmaskOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbgroup_cookiedomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbgroup_timeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback bindlbgroup_vserverOperationCompleted;
        
        private System.Threading.SendOrPostCallback unbindlbgroup_vserverOperationCompleted;
        
        private System.Threading.SendOrPostCallback getlbgroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback addlbmonitorOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_actionOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_respcodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_httprequestOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_customheadersOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_maxforwardsOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_sipmethodOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_sipuriOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_sipreguriOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_sendOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_recvOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_queryOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_querytypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_usernameOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_passwordOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_radkeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_radnasidOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_radnasipOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_lrtmOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_deviationOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_scriptnameOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_scriptargsOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_dispatcheripOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_dispatcherportOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_intervalOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_resptimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_resptimeoutthreshOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_retriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_downtimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_destipOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_destportOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_stateOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_reverseOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_transparentOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_secureOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_ipaddressOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_groupOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_filenameOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_basednOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_binddnOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_filterOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_attributeOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_databaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_sqlqueryOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_snmpoidOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_snmpcommunityOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_snmpthresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_snmpversionOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_metrictableOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_metricOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_metricthresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_metricweightOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_applicationOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbmonitor_sitepathOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_ipaddressOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_actionOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_respcodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_httprequestOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_customheadersOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_maxforwardsOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_sipmethodOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_sipuriOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_sipreguriOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_sendOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_recvOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_queryOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_querytypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_usernameOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_passwordOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_radkeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_radnasidOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_radnasipOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_lrtmOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_deviationOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_scriptnameOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_scriptargsOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_dispatcheripOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_dispatcherportOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_intervalOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_resptimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_resptimeoutthreshOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_retriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_downtimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_destipOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_destportOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_stateOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_reverseOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_transparentOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_secureOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_groupOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_filenameOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_basednOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_binddnOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_filterOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_attributeOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_databaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_sqlqueryOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_snmpoidOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_snmpcommunityOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_snmpthresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_snmpversionOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbmonitor_metrictableOperationCompleted;
        
        private System.Threading.SendOrPostCallback bindlbmonitor_serviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback bindlbmonitor_servicegroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback bindlbmonitor_metricOperationCompleted;
        
        private System.Threading.SendOrPostCallback unbindlbmonitor_serviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback unbindlbmonitor_servicegroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback unbindlbmonitor_metricOperationCompleted;
        
        private System.Threading.SendOrPostCallback getlbmonitorOperationCompleted;
        
        private System.Threading.SendOrPostCallback addlbrouteOperationCompleted;
        
        private System.Threading.SendOrPostCallback rmlbrouteOperationCompleted;
        
        private System.Threading.SendOrPostCallback getlbrouteOperationCompleted;
        
        private System.Threading.SendOrPostCallback addlbvserverOperationCompleted;

        private System.Threading.SendOrPostCallback rmlbvserverOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_ipaddressOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_weightOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_persistencetypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_timeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_persistencebackupOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_backuppersistencetimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_lbmethodOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_ruleOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_persistmaskOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_pqOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_scOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_mOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_datalengthOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_dataoffsetOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_sessionlessOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_connfailoverOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_backupvserverOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_redirecturlOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_cacheableOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_clttimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_somethodOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_sopersistenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_sopersistencetimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_sothresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_redirectportrewriteOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_downstateflushOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbvserver_insertvserveripportOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_backupvserverOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_redirecturlOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_persistencetypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_timeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_persistencebackupOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_backuppersistencetimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_lbmethodOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_ruleOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_persistmaskOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_pqOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_scOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_mOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_datalengthOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_dataoffsetOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_sessionlessOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_connfailoverOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_redirecturl2OperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_cacheableOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_somethodOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_sopersistenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_sopersistencetimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_sothresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_redirectportrewriteOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_downstateflushOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbvserver_insertvserveripportOperationCompleted;
        
        private System.Threading.SendOrPostCallback bindlbvserver_serviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback bindlbvserver_servicegroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback bindlbvserver_policyOperationCompleted;
        
        private System.Threading.SendOrPostCallback unbindlbvserver_serviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback unbindlbvserver_servicegroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback unbindlbvserver_policyOperationCompleted;
        
        private System.Threading.SendOrPostCallback unbindlbvserver_typeOperationCompleted;
        
        private System.Threading.SendOrPostCallback enablelbvserverOperationCompleted;
        
        private System.Threading.SendOrPostCallback disablelbvserverOperationCompleted;
        
        private System.Threading.SendOrPostCallback getlbvserverOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbsipparameters_rnatsrcportOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbsipparameters_rnatdstportOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbsipparameters_retrydurOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbsipparameters_addrportvipOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbsipparameters_rnatsrcportOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbsipparameters_rnatdstportOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbsipparameters_retrydurOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbsipparameters_addrportvipOperationCompleted;
        
        private System.Threading.SendOrPostCallback getlbsipparametersOperationCompleted;
        
        private System.Threading.SendOrPostCallback addlbmetrictableOperationCompleted;
        
        private System.Threading.SendOrPostCallback rmlbmetrictableOperationCompleted;
        
        private System.Threading.SendOrPostCallback bindlbmetrictable_metricOperationCompleted;
        
        private System.Threading.SendOrPostCallback unbindlbmetrictable_metricOperationCompleted;
        
        private System.Threading.SendOrPostCallback getlbmetrictableOperationCompleted;
        
        private System.Threading.SendOrPostCallback addlbwlmOperationCompleted;
        
        private System.Threading.SendOrPostCallback rmlbwlmOperationCompleted;
        
        private System.Threading.SendOrPostCallback setlbwlm_katimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetlbwlm_katimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback getlbwlmOperationCompleted;
        
        private System.Threading.SendOrPostCallback clearnd6OperationCompleted;
        
        private System.Threading.SendOrPostCallback addvlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback rmvlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback bindvlan_ifnumOperationCompleted;
        
        private System.Threading.SendOrPostCallback bindvlan_ipaddressOperationCompleted;
        
        private System.Threading.SendOrPostCallback unbindvlan_ifnumOperationCompleted;
        
        private System.Threading.SendOrPostCallback unbindvlan_ipaddressOperationCompleted;
        
        private System.Threading.SendOrPostCallback getvlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback addvridOperationCompleted;
        
        private System.Threading.SendOrPostCallback rmvridOperationCompleted;
        
        private System.Threading.SendOrPostCallback bindvrid_ifnumOperationCompleted;
        
        private System.Threading.SendOrPostCallback unbindvrid_ifnumOperationCompleted;
        
        private System.Threading.SendOrPostCallback getvridOperationCompleted;
        
        private System.Threading.SendOrPostCallback addroute6OperationCompleted;
        
        private System.Threading.SendOrPostCallback rmroute6OperationCompleted;
        
        private System.Threading.SendOrPostCallback getroute6OperationCompleted;
        
        private System.Threading.SendOrPostCallback getnd6OperationCompleted;
        
        private System.Threading.SendOrPostCallback setipv6_ralearningOperationCompleted;

        private System.Threading.SendOrPostCallback unsetipv6_ralearningOperationCompleted;
        
        private System.Threading.SendOrPostCallback getipv6OperationCompleted;
        
        private System.Threading.SendOrPostCallback getnsnsOperationCompleted;
        
        private System.Threading.SendOrPostCallback renumbernsaclsOperationCompleted;
        
        private System.Threading.SendOrPostCallback clearnsaclsOperationCompleted;
        
        private System.Threading.SendOrPostCallback applynsaclsOperationCompleted;

        private System.Threading.SendOrPostCallback getnslicenseOperationCompleted;
        
        private System.Threading.SendOrPostCallback getnsversionOperationCompleted;

        private System.Threading.SendOrPostCallback loginOperationCompleted;

        private System.Threading.SendOrPostCallback loginchallengeresponseOperationCompleted;
        
        private System.Threading.SendOrPostCallback logoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback rebootOperationCompleted;
        
        private System.Threading.SendOrPostCallback clearnsconfigOperationCompleted;
        
        private System.Threading.SendOrPostCallback getnsconnectiontableOperationCompleted;
        
        private System.Threading.SendOrPostCallback getnspersistencesessionOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsconfig_ipaddressOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsconfig_nsvlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsconfig_httpportOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsconfig_maxconnOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsconfig_maxreqOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsconfig_cipOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsconfig_cipheaderOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsconfig_cookieversionOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsconfig_pmtuminOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsconfig_pmtutimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsconfig_ftpportrangeOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsconfig_nsvlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsconfig_ftpportrangeOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsconfig_ipaddressOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsconfig_httpportOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsconfig_maxconnOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsconfig_maxreqOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsconfig_cipOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsconfig_cipheaderOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsconfig_cookieversionOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsconfig_pmtuminOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsconfig_pmtutimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback savensconfigOperationCompleted;
        
        private System.Threading.SendOrPostCallback getnsconfigOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnshostname_hostnameOperationCompleted;
        
        private System.Threading.SendOrPostCallback getnshostnameOperationCompleted;
        
        private System.Threading.SendOrPostCallback addnsaclOperationCompleted;
        
        private System.Threading.SendOrPostCallback rmnsaclOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsacl_aclactionOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsacl_srcipOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsacl_srcportOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsacl_destipOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsacl_destportOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsacl_srcmacOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsacl_protocolOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsacl_protocolnumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsacl_icmptypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsacl_vlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsacl_interfaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsacl_priorityOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsacl_stateOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsacl_srcipOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsacl_srcportOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsacl_destipOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsacl_destportOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsacl_srcmacOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsacl_protocolOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsacl_protocolnumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsacl_icmptypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsacl_vlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsacl_interfaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsacl_priorityOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsacl_stateOperationCompleted;
        
        private System.Threading.SendOrPostCallback enablensaclOperationCompleted;
        
        private System.Threading.SendOrPostCallback disablensaclOperationCompleted;
        
        private System.Threading.SendOrPostCallback getnsaclOperationCompleted;
        
        private System.Threading.SendOrPostCallback enablensfeatureOperationCompleted;
        
        private System.Threading.SendOrPostCallback disablensfeatureOperationCompleted;
        
        private System.Threading.SendOrPostCallback getnsfeatureOperationCompleted;
        
        private System.Threading.SendOrPostCallback addnsip6OperationCompleted;
        
        private System.Threading.SendOrPostCallback rmnsip6OperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsip6_typeOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsip6_mapOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip6_typeOperationCompleted;
        
        private System.Threading.SendOrPostCallback getnsip6OperationCompleted;
        
        private System.Threading.SendOrPostCallback addnsipOperationCompleted;
        
        private System.Threading.SendOrPostCallback rmnsipOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsip_netmaskOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsip_arpOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsip_icmpOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsip_vserverOperationCompleted;

        private System.Threading.SendOrPostCallback setnsip_telnetOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsip_ftpOperationCompleted;

        private System.Threading.SendOrPostCallback setnsip_guiOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsip_sshOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsip_snmpOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsip_mgmtaccessOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsip_ospfOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsip_bgpOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsip_ripOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsip_hostrouteOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsip_hostrtgwOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsip_metricOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsip_vserverrhilevelOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsip_ospflsatypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsip_ospfareaOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip_netmaskOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip_arpOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip_icmpOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip_vserverOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip_telnetOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip_ftpOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip_guiOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip_sshOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip_snmpOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip_mgmtaccessOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip_ospfOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip_bgpOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip_ripOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip_hostrouteOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip_hostrtgwOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip_metricOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip_vserverrhilevelOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip_ospflsatypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsip_ospfareaOperationCompleted;
        
        private System.Threading.SendOrPostCallback enablensipOperationCompleted;
        
        private System.Threading.SendOrPostCallback disablensipOperationCompleted;
        
        private System.Threading.SendOrPostCallback getnsipOperationCompleted;
        
        private System.Threading.SendOrPostCallback enablensmodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback disablensmodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback getnsmodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsspparams_basethresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsspparams_throttleOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsspparams_basethresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsspparams_throttleOperationCompleted;
        
        private System.Threading.SendOrPostCallback getnsspparamsOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnstcpbufparam_sizeOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnstcpbufparam_memlimitOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnstcpbufparam_sizeOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnstcpbufparam_memlimitOperationCompleted;
        
        private System.Threading.SendOrPostCallback getnstcpbufparamOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnstcpparam_wsOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnstcpparam_wsvalOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnstcpparam_sackOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnstcpparam_maxburstOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnstcpparam_initialcwndOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnstcpparam_recvbuffsizeOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnstcpparam_wsOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnstcpparam_wsvalOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnstcpparam_sackOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnstcpparam_maxburstOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnstcpparam_initialcwndOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnstcpparam_recvbuffsizeOperationCompleted;
        
        private System.Threading.SendOrPostCallback getnstcpparamOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnshttpparam_dropinvalreqsOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnshttpparam_markhttp09invalOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnshttpparam_markconnreqinvalOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnshttpparam_dropinvalreqsOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnshttpparam_markhttp09invalOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnshttpparam_markconnreqinvalOperationCompleted;
        
        private System.Threading.SendOrPostCallback getnshttpparamOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsweblogparam_buffersizembOperationCompleted;
        
        private System.Threading.SendOrPostCallback getnsweblogparamOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsratecontrol_tcpthresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsratecontrol_udpthresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsratecontrol_icmpthresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsratecontrol_tcpthresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsratecontrol_udpthresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsratecontrol_icmpthresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback getnsratecontrolOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsrpcnode_ipaddressOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsrpcnode_passwordOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsrpcnode_srcipOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsrpcnode_secureOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsrpcnode_passwordOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsrpcnode_srcipOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsrpcnode_secureOperationCompleted;
        
        private System.Threading.SendOrPostCallback getnsrpcnodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsidletimeout_tcpsvrOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsidletimeout_tcpcltOperationCompleted;
        
        private System.Threading.SendOrPostCallback setnsidletimeout_nontcpsvrcltOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsidletimeout_tcpsvrOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsidletimeout_tcpcltOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsetnsidletimeout_nontcpsvrcltOperationCompleted;
        
        private System.Threading.SendOrPostCallback getnsidletimeoutOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        private string cookie;

        private clearlocationdataCompletedEventHandler clearlocationdataCompletedHandler;

        private addlocationCompletedEventHandler addlocationCompletedHandler;

        private rmlocationCompletedEventHandler rmlocationCompletedHandler;

        private getlocationCompletedEventHandler getlocationCompletedHandler;

        private setlocationparameter_contextCompletedEventHandler setlocationparameter_contextCompletedHandler;

        private setlocationparameter_q1labelCompletedEventHandler setlocationparameter_q1labelCompletedHandler;

        private setlocationparameter_q2labelCompletedEventHandler setlocationparameter_q2labelCompletedHandler;

        private setlocationparameter_q3labelCompletedEventHandler setlocationparameter_q3labelCompletedHandler;

        private setlocationparameter_q4labelCompletedEventHandler setlocationparameter_q4labelCompletedHandler;

        private setlocationparameter_q5labelCompletedEventHandler setlocationparameter_q5labelCompletedHandler;

        private setlocationparameter_q6labelCompletedEventHandler setlocationparameter_q6labelCompletedHandler;

        private unsetlocationparameter_contextCompletedEventHandler unsetlocationparameter_contextCompletedHandler;

        private unsetlocationparameter_q1labelCompletedEventHandler unsetlocationparameter_q1labelCompletedHandler;

        private unsetlocationparameter_q2labelCompletedEventHandler unsetlocationparameter_q2labelCompletedHandler;

        private unsetlocationparameter_q3labelCompletedEventHandler unsetlocationparameter_q3labelCompletedHandler;

        private unsetlocationparameter_q4labelCompletedEventHandler unsetlocationparameter_q4labelCompletedHandler;

        private unsetlocationparameter_q5labelCompletedEventHandler unsetlocationparameter_q5labelCompletedHandler;

        private unsetlocationparameter_q6labelCompletedEventHandler unsetlocationparameter_q6labelCompletedHandler;

        private getlocationparameterCompletedEventHandler getlocationparameterCompletedHandler;

        private addlocationfileCompletedEventHandler addlocationfileCompletedHandler;

        private rmlocationfileCompletedEventHandler rmlocationfileCompletedHandler;

        private getlocationfileCompletedEventHandler getlocationfileCompletedHandler;

        private addserverCompletedEventHandler addserverCompletedHandler;

        private rmserverCompletedEventHandler rmserverCompletedHandler;

        private setserver_ipaddressCompletedEventHandler setserver_ipaddressCompletedHandler;

        private setserver_domainresolveretryCompletedEventHandler setserver_domainresolveretryCompletedHandler;

        private enableserverCompletedEventHandler enableserverCompletedHandler;

        private disableserverCompletedEventHandler disableserverCompletedHandler;

        private getserverCompletedEventHandler getserverCompletedHandler;

        private addserviceCompletedEventHandler addserviceCompletedHandler;

        private rmserviceCompletedEventHandler rmserviceCompletedHandler;

        private setservice_ipaddressCompletedEventHandler setservice_ipaddressCompletedHandler;

        private setservice_maxclientCompletedEventHandler setservice_maxclientCompletedHandler;

        private setservice_maxreqCompletedEventHandler setservice_maxreqCompletedHandler;

        private setservice_cacheableCompletedEventHandler setservice_cacheableCompletedHandler;

        private setservice_cipCompletedEventHandler setservice_cipCompletedHandler;

        private setservice_usipCompletedEventHandler setservice_usipCompletedHandler;

        private setservice_scCompletedEventHandler setservice_scCompletedHandler;

        private setservice_spCompletedEventHandler setservice_spCompletedHandler;

        private setservice_clttimeoutCompletedEventHandler setservice_clttimeoutCompletedHandler;

        private setservice_svrtimeoutCompletedEventHandler setservice_svrtimeoutCompletedHandler;

        private setservice_serveridCompletedEventHandler setservice_serveridCompletedHandler;

        private setservice_ckaCompletedEventHandler setservice_ckaCompletedHandler;

        private setservice_tcpbCompletedEventHandler setservice_tcpbCompletedHandler;

        private setservice_cmpCompletedEventHandler setservice_cmpCompletedHandler;

        private setservice_maxbandwidthCompletedEventHandler setservice_maxbandwidthCompletedHandler;

        private setservice_accessdownCompletedEventHandler setservice_accessdownCompletedHandler;

        private setservice_monthresholdCompletedEventHandler setservice_monthresholdCompletedHandler;

        private setservice_weightCompletedEventHandler setservice_weightCompletedHandler;

        private setservice_downstateflushCompletedEventHandler setservice_downstateflushCompletedHandler;

        private unsetservice_maxclientCompletedEventHandler unsetservice_maxclientCompletedHandler;

        private unsetservice_maxreqCompletedEventHandler unsetservice_maxreqCompletedHandler;

        private unsetservice_cacheableCompletedEventHandler unsetservice_cacheableCompletedHandler;

        private unsetservice_cipCompletedEventHandler unsetservice_cipCompletedHandler;

        private unsetservice_usipCompletedEventHandler unsetservice_usipCompletedHandler;

        private unsetservice_scCompletedEventHandler unsetservice_scCompletedHandler;

        private unsetservice_spCompletedEventHandler unsetservice_spCompletedHandler;

        private unsetservice_serveridCompletedEventHandler unsetservice_serveridCompletedHandler;

        private unsetservice_ckaCompletedEventHandler unsetservice_ckaCompletedHandler;

        private unsetservice_tcpbCompletedEventHandler unsetservice_tcpbCompletedHandler;

        private unsetservice_cmpCompletedEventHandler unsetservice_cmpCompletedHandler;

        private unsetservice_maxbandwidthCompletedEventHandler unsetservice_maxbandwidthCompletedHandler;

        private unsetservice_accessdownCompletedEventHandler unsetservice_accessdownCompletedHandler;

        private unsetservice_monthresholdCompletedEventHandler unsetservice_monthresholdCompletedHandler;

        private unsetservice_clttimeoutCompletedEventHandler unsetservice_clttimeoutCompletedHandler;

        private unsetservice_svrtimeoutCompletedEventHandler unsetservice_svrtimeoutCompletedHandler;

        private unsetservice_downstateflushCompletedEventHandler unsetservice_downstateflushCompletedHandler;

        private bindservice_policyCompletedEventHandler bindservice_policyCompletedHandler;

        private unbindservice_policyCompletedEventHandler unbindservice_policyCompletedHandler;

        private enableserviceCompletedEventHandler enableserviceCompletedHandler;

        private disableserviceCompletedEventHandler disableserviceCompletedHandler;

        private getserviceCompletedEventHandler getserviceCompletedHandler;

        private addservicegroupCompletedEventHandler addservicegroupCompletedHandler;

        private rmservicegroupCompletedEventHandler rmservicegroupCompletedHandler;

        private setservicegroup_serverCompletedEventHandler setservicegroup_serverCompletedHandler;

        private setservicegroup_maxclientCompletedEventHandler setservicegroup_maxclientCompletedHandler;

        private setservicegroup_maxreqCompletedEventHandler setservicegroup_maxreqCompletedHandler;

        private setservicegroup_cacheableCompletedEventHandler setservicegroup_cacheableCompletedHandler;

        private setservicegroup_cipCompletedEventHandler setservicegroup_cipCompletedHandler;

        private setservicegroup_usipCompletedEventHandler setservicegroup_usipCompletedHandler;

        private setservicegroup_scCompletedEventHandler setservicegroup_scCompletedHandler;

        private setservicegroup_spCompletedEventHandler setservicegroup_spCompletedHandler;

        private setservicegroup_clttimeoutCompletedEventHandler setservicegroup_clttimeoutCompletedHandler;

        private setservicegroup_svrtimeoutCompletedEventHandler setservicegroup_svrtimeoutCompletedHandler;

        private setservicegroup_ckaCompletedEventHandler setservicegroup_ckaCompletedHandler;

        private setservicegroup_tcpbCompletedEventHandler setservicegroup_tcpbCompletedHandler;

        private setservicegroup_cmpCompletedEventHandler setservicegroup_cmpCompletedHandler;

        private setservicegroup_maxbandwidthCompletedEventHandler setservicegroup_maxbandwidthCompletedHandler;

        private setservicegroup_monthresholdCompletedEventHandler setservicegroup_monthresholdCompletedHandler;

        private setservicegroup_downstateflushCompletedEventHandler setservicegroup_downstateflushCompletedHandler;

        private unsetservicegroup_servernameCompletedEventHandler unsetservicegroup_servernameCompletedHandler;

        private unsetservicegroup_maxclientCompletedEventHandler unsetservicegroup_maxclientCompletedHandler;

        private unsetservicegroup_maxreqCompletedEventHandler unsetservicegroup_maxreqCompletedHandler;

        private unsetservicegroup_cacheableCompletedEventHandler unsetservicegroup_cacheableCompletedHandler;

        private unsetservicegroup_cipCompletedEventHandler unsetservicegroup_cipCompletedHandler;

        private unsetservicegroup_usipCompletedEventHandler unsetservicegroup_usipCompletedHandler;

        private unsetservicegroup_scCompletedEventHandler unsetservicegroup_scCompletedHandler;

        private unsetservicegroup_spCompletedEventHandler unsetservicegroup_spCompletedHandler;

        private unsetservicegroup_clttimeoutCompletedEventHandler unsetservicegroup_clttimeoutCompletedHandler;

        private unsetservicegroup_svrtimeoutCompletedEventHandler unsetservicegroup_svrtimeoutCompletedHandler;

        private unsetservicegroup_ckaCompletedEventHandler unsetservicegroup_ckaCompletedHandler;

        private unsetservicegroup_tcpbCompletedEventHandler unsetservicegroup_tcpbCompletedHandler;

        private unsetservicegroup_cmpCompletedEventHandler unsetservicegroup_cmpCompletedHandler;

        private unsetservicegroup_maxbandwidthCompletedEventHandler unsetservicegroup_maxbandwidthCompletedHandler;

        private unsetservicegroup_monthresholdCompletedEventHandler unsetservicegroup_monthresholdCompletedHandler;

        private unsetservicegroup_downstateflushCompletedEventHandler unsetservicegroup_downstateflushCompletedHandler;

        private bindservicegroup_ipCompletedEventHandler bindservicegroup_ipCompletedHandler;

        private unbindservicegroup_ipCompletedEventHandler unbindservicegroup_ipCompletedHandler;

        private enableservicegroupCompletedEventHandler enableservicegroupCompletedHandler;

        private disableservicegroupCompletedEventHandler disableservicegroupCompletedHandler;

        private getservicegroupCompletedEventHandler getservicegroupCompletedHandler;

        private getclioutputCompletedEventHandler getclioutputCompletedHandler;

        private getlbmonbindingsCompletedEventHandler getlbmonbindingsCompletedHandler;

        private rmlbmonitorCompletedEventHandler rmlbmonitorCompletedHandler;

        private enablelbmonitorCompletedEventHandler enablelbmonitorCompletedHandler;

        private disablelbmonitorCompletedEventHandler disablelbmonitorCompletedHandler;

        private setlbgroup_persistencetypeCompletedEventHandler setlbgroup_persistencetypeCompletedHandler;

        private setlbgroup_persistencebackupCompletedEventHandler setlbgroup_persistencebackupCompletedHandler;

        private setlbgroup_backuppersistencetimeoutCompletedEventHandler setlbgroup_backuppersistencetimeoutCompletedHandler;

        private setlbgroup_persistmaskCompletedEventHandler setlbgroup_persistmaskCompletedHandler;

        private setlbgroup_cookiedomainCompletedEventHandler setlbgroup_cookiedomainCompletedHandler;

        private setlbgroup_timeoutCompletedEventHandler setlbgroup_timeoutCompletedHandler;

        private unsetlbgroup_persistencetypeCompletedEventHandler unsetlbgroup_persistencetypeCompletedHandler;

        private unsetlbgroup_persistencebackupCompletedEventHandler unsetlbgroup_persistencebackupCompletedHandler;

        private unsetlbgroup_backuppersistencetimeoutCompletedEventHandler unsetlbgroup_backuppersistencetimeoutCompletedHandler;

        private unsetlbgroup_persistmaskCompletedEventHandler unsetlbgroup_persistmaskCompletedHandler;

        private unsetlbgroup_cookiedomainCompletedEventHandler unsetlbgroup_cookiedomainCompletedHandler;

        private unsetlbgroup_timeoutCompletedEventHandler unsetlbgroup_timeoutCompletedHandler;

        private bindlbgroup_vserverCompletedEventHandler bindlbgroup_vserverCompletedHandler;

        private unbindlbgroup_vserverCompletedEventHandler unbindlbgroup_vserverCompletedHandler;

        private getlbgroupCompletedEventHandler getlbgroupCompletedHandler;

        private addlbmonitorCompletedEventHandler addlbmonitorCompletedHandler;

        private setlbmonitor_actionCompletedEventHandler setlbmonitor_actionCompletedHandler;

        private setlbmonitor_respcodeCompletedEventHandler setlbmonitor_respcodeCompletedHandler;

        private setlbmonitor_httprequestCompletedEventHandler setlbmonitor_httprequestCompletedHandler;

        private setlbmonitor_customheadersCompletedEventHandler setlbmonitor_customheadersCompletedHandler;

        private setlbmonitor_maxforwardsCompletedEventHandler setlbmonitor_maxforwardsCompletedHandler;

        private setlbmonitor_sipmethodCompletedEventHandler setlbmonitor_sipmethodCompletedHandler;

        private setlbmonitor_sipuriCompletedEventHandler setlbmonitor_sipuriCompletedHandler;

        private setlbmonitor_sipreguriCompletedEventHandler setlbmonitor_sipreguriCompletedHandler;

        private setlbmonitor_sendCompletedEventHandler setlbmonitor_sendCompletedHandler;

        private setlbmonitor_recvCompletedEventHandler setlbmonitor_recvCompletedHandler;

        private setlbmonitor_queryCompletedEventHandler setlbmonitor_queryCompletedHandler;

        private setlbmonitor_querytypeCompletedEventHandler setlbmonitor_querytypeCompletedHandler;

        private setlbmonitor_usernameCompletedEventHandler setlbmonitor_usernameCompletedHandler;

        private setlbmonitor_passwordCompletedEventHandler setlbmonitor_passwordCompletedHandler;

        private setlbmonitor_radkeyCompletedEventHandler setlbmonitor_radkeyCompletedHandler;

        private setlbmonitor_radnasidCompletedEventHandler setlbmonitor_radnasidCompletedHandler;

        private setlbmonitor_radnasipCompletedEventHandler setlbmonitor_radnasipCompletedHandler;

        private setlbmonitor_lrtmCompletedEventHandler setlbmonitor_lrtmCompletedHandler;

        private setlbmonitor_deviationCompletedEventHandler setlbmonitor_deviationCompletedHandler;

        private setlbmonitor_scriptnameCompletedEventHandler setlbmonitor_scriptnameCompletedHandler;

        private setlbmonitor_scriptargsCompletedEventHandler setlbmonitor_scriptargsCompletedHandler;

        private setlbmonitor_dispatcheripCompletedEventHandler setlbmonitor_dispatcheripCompletedHandler;

        private setlbmonitor_dispatcherportCompletedEventHandler setlbmonitor_dispatcherportCompletedHandler;

        private setlbmonitor_intervalCompletedEventHandler setlbmonitor_intervalCompletedHandler;

        private setlbmonitor_resptimeoutCompletedEventHandler setlbmonitor_resptimeoutCompletedHandler;

        private setlbmonitor_resptimeoutthreshCompletedEventHandler setlbmonitor_resptimeoutthreshCompletedHandler;

        private setlbmonitor_retriesCompletedEventHandler setlbmonitor_retriesCompletedHandler;

        private setlbmonitor_downtimeCompletedEventHandler setlbmonitor_downtimeCompletedHandler;

        private setlbmonitor_destipCompletedEventHandler setlbmonitor_destipCompletedHandler;

        private setlbmonitor_destportCompletedEventHandler setlbmonitor_destportCompletedHandler;

        private setlbmonitor_stateCompletedEventHandler setlbmonitor_stateCompletedHandler;

        private setlbmonitor_reverseCompletedEventHandler setlbmonitor_reverseCompletedHandler;

        private setlbmonitor_transparentCompletedEventHandler setlbmonitor_transparentCompletedHandler;

        private setlbmonitor_secureCompletedEventHandler setlbmonitor_secureCompletedHandler;

        private setlbmonitor_ipaddressCompletedEventHandler setlbmonitor_ipaddressCompletedHandler;

        private setlbmonitor_groupCompletedEventHandler setlbmonitor_groupCompletedHandler;

        private setlbmonitor_filenameCompletedEventHandler setlbmonitor_filenameCompletedHandler;

        private setlbmonitor_basednCompletedEventHandler setlbmonitor_basednCompletedHandler;

        private setlbmonitor_binddnCompletedEventHandler setlbmonitor_binddnCompletedHandler;

        private setlbmonitor_filterCompletedEventHandler setlbmonitor_filterCompletedHandler;

        private setlbmonitor_attributeCompletedEventHandler setlbmonitor_attributeCompletedHandler;

        private setlbmonitor_databaseCompletedEventHandler setlbmonitor_databaseCompletedHandler;

        private setlbmonitor_sqlqueryCompletedEventHandler setlbmonitor_sqlqueryCompletedHandler;

        private setlbmonitor_snmpoidCompletedEventHandler setlbmonitor_snmpoidCompletedHandler;

        private setlbmonitor_snmpcommunityCompletedEventHandler setlbmonitor_snmpcommunityCompletedHandler;

        private setlbmonitor_snmpthresholdCompletedEventHandler setlbmonitor_snmpthresholdCompletedHandler;

        private setlbmonitor_snmpversionCompletedEventHandler setlbmonitor_snmpversionCompletedHandler;

        private setlbmonitor_metrictableCompletedEventHandler setlbmonitor_metrictableCompletedHandler;

        private setlbmonitor_metricCompletedEventHandler setlbmonitor_metricCompletedHandler;

        private setlbmonitor_metricthresholdCompletedEventHandler setlbmonitor_metricthresholdCompletedHandler;

        private setlbmonitor_metricweightCompletedEventHandler setlbmonitor_metricweightCompletedHandler;

        private setlbmonitor_applicationCompletedEventHandler setlbmonitor_applicationCompletedHandler;

        private setlbmonitor_sitepathCompletedEventHandler setlbmonitor_sitepathCompletedHandler;

        private unsetlbmonitor_ipaddressCompletedEventHandler unsetlbmonitor_ipaddressCompletedHandler;

        private unsetlbmonitor_actionCompletedEventHandler unsetlbmonitor_actionCompletedHandler;

        private unsetlbmonitor_respcodeCompletedEventHandler unsetlbmonitor_respcodeCompletedHandler;

        private unsetlbmonitor_httprequestCompletedEventHandler unsetlbmonitor_httprequestCompletedHandler;

        private unsetlbmonitor_customheadersCompletedEventHandler unsetlbmonitor_customheadersCompletedHandler;

        private unsetlbmonitor_maxforwardsCompletedEventHandler unsetlbmonitor_maxforwardsCompletedHandler;

        private unsetlbmonitor_sipmethodCompletedEventHandler unsetlbmonitor_sipmethodCompletedHandler;

        private unsetlbmonitor_sipuriCompletedEventHandler unsetlbmonitor_sipuriCompletedHandler;

        private unsetlbmonitor_sipreguriCompletedEventHandler unsetlbmonitor_sipreguriCompletedHandler;

        private unsetlbmonitor_sendCompletedEventHandler unsetlbmonitor_sendCompletedHandler;

        private unsetlbmonitor_recvCompletedEventHandler unsetlbmonitor_recvCompletedHandler;

        private unsetlbmonitor_queryCompletedEventHandler unsetlbmonitor_queryCompletedHandler;

        private unsetlbmonitor_querytypeCompletedEventHandler unsetlbmonitor_querytypeCompletedHandler;

        private unsetlbmonitor_usernameCompletedEventHandler unsetlbmonitor_usernameCompletedHandler;

        private unsetlbmonitor_passwordCompletedEventHandler unsetlbmonitor_passwordCompletedHandler;

        private unsetlbmonitor_radkeyCompletedEventHandler unsetlbmonitor_radkeyCompletedHandler;

        private unsetlbmonitor_radnasidCompletedEventHandler unsetlbmonitor_radnasidCompletedHandler;

        private unsetlbmonitor_radnasipCompletedEventHandler unsetlbmonitor_radnasipCompletedHandler;

        private unsetlbmonitor_lrtmCompletedEventHandler unsetlbmonitor_lrtmCompletedHandler;

        private unsetlbmonitor_deviationCompletedEventHandler unsetlbmonitor_deviationCompletedHandler;

        private unsetlbmonitor_scriptnameCompletedEventHandler unsetlbmonitor_scriptnameCompletedHandler;

        private unsetlbmonitor_scriptargsCompletedEventHandler unsetlbmonitor_scriptargsCompletedHandler;

        private unsetlbmonitor_dispatcheripCompletedEventHandler unsetlbmonitor_dispatcheripCompletedHandler;

        private unsetlbmonitor_dispatcherportCompletedEventHandler unsetlbmonitor_dispatcherportCompletedHandler;

        private unsetlbmonitor_intervalCompletedEventHandler unsetlbmonitor_intervalCompletedHandler;

        private unsetlbmonitor_resptimeoutCompletedEventHandler unsetlbmonitor_resptimeoutCompletedHandler;

        private unsetlbmonitor_resptimeoutthreshCompletedEventHandler unsetlbmonitor_resptimeoutthreshCompletedHandler;

        private unsetlbmonitor_retriesCompletedEventHandler unsetlbmonitor_retriesCompletedHandler;

        private unsetlbmonitor_downtimeCompletedEventHandler unsetlbmonitor_downtimeCompletedHandler;

        private unsetlbmonitor_destipCompletedEventHandler unsetlbmonitor_destipCompletedHandler;

        private unsetlbmonitor_destportCompletedEventHandler unsetlbmonitor_destportCompletedHandler;

        private unsetlbmonitor_stateCompletedEventHandler unsetlbmonitor_stateCompletedHandler;

        private unsetlbmonitor_reverseCompletedEventHandler unsetlbmonitor_reverseCompletedHandler;

        private unsetlbmonitor_transparentCompletedEventHandler unsetlbmonitor_transparentCompletedHandler;

        private unsetlbmonitor_secureCompletedEventHandler unsetlbmonitor_secureCompletedHandler;

        private unsetlbmonitor_groupCompletedEventHandler unsetlbmonitor_groupCompletedHandler;

        private unsetlbmonitor_filenameCompletedEventHandler unsetlbmonitor_filenameCompletedHandler;

        private unsetlbmonitor_basednCompletedEventHandler unsetlbmonitor_basednCompletedHandler;

        private unsetlbmonitor_binddnCompletedEventHandler unsetlbmonitor_binddnCompletedHandler;

        private unsetlbmonitor_filterCompletedEventHandler unsetlbmonitor_filterCompletedHandler;

        private unsetlbmonitor_attributeCompletedEventHandler unsetlbmonitor_attributeCompletedHandler;

        private unsetlbmonitor_databaseCompletedEventHandler unsetlbmonitor_databaseCompletedHandler;

        private unsetlbmonitor_sqlqueryCompletedEventHandler unsetlbmonitor_sqlqueryCompletedHandler;

        private unsetlbmonitor_snmpoidCompletedEventHandler unsetlbmonitor_snmpoidCompletedHandler;

        private unsetlbmonitor_snmpcommunityCompletedEventHandler unsetlbmonitor_snmpcommunityCompletedHandler;

        private unsetlbmonitor_snmpthresholdCompletedEventHandler unsetlbmonitor_snmpthresholdCompletedHandler;

        private unsetlbmonitor_snmpversionCompletedEventHandler unsetlbmonitor_snmpversionCompletedHandler;

        private unsetlbmonitor_metrictableCompletedEventHandler unsetlbmonitor_metrictableCompletedHandler;

        private bindlbmonitor_serviceCompletedEventHandler bindlbmonitor_serviceCompletedHandler;

        private bindlbmonitor_servicegroupCompletedEventHandler bindlbmonitor_servicegroupCompletedHandler;

        private bindlbmonitor_metricCompletedEventHandler bindlbmonitor_metricCompletedHandler;

        private unbindlbmonitor_serviceCompletedEventHandler unbindlbmonitor_serviceCompletedHandler;

        private unbindlbmonitor_servicegroupCompletedEventHandler unbindlbmonitor_servicegroupCompletedHandler;

        private unbindlbmonitor_metricCompletedEventHandler unbindlbmonitor_metricCompletedHandler;

        private getlbmonitorCompletedEventHandler getlbmonitorCompletedHandler;

        private addlbrouteCompletedEventHandler addlbrouteCompletedHandler;

        private rmlbrouteCompletedEventHandler rmlbrouteCompletedHandler;

        private getlbrouteCompletedEventHandler getlbrouteCompletedHandler;

        private addlbvserverCompletedEventHandler addlbvserverCompletedHandler;

        private rmlbvserverCompletedEventHandler rmlbvserverCompletedHandler;

        private setlbvserver_ipaddressCompletedEventHandler setlbvserver_ipaddressCompletedHandler;

        private setlbvserver_weightCompletedEventHandler setlbvserver_weightCompletedHandler;

        private setlbvserver_persistencetypeCompletedEventHandler setlbvserver_persistencetypeCompletedHandler;

        private setlbvserver_timeoutCompletedEventHandler setlbvserver_timeoutCompletedHandler;

        private setlbvserver_persistencebackupCompletedEventHandler setlbvserver_persistencebackupCompletedHandler;

        private setlbvserver_backuppersistencetimeoutCompletedEventHandler setlbvserver_backuppersistencetimeoutCompletedHandler;

        private setlbvserver_lbmethodCompletedEventHandler setlbvserver_lbmethodCompletedHandler;

        private setlbvserver_ruleCompletedEventHandler setlbvserver_ruleCompletedHandler;

        private setlbvserver_persistmaskCompletedEventHandler setlbvserver_persistmaskCompletedHandler;

        private setlbvserver_pqCompletedEventHandler setlbvserver_pqCompletedHandler;

        private setlbvserver_scCompletedEventHandler setlbvserver_scCompletedHandler;

        private setlbvserver_mCompletedEventHandler setlbvserver_mCompletedHandler;

        private setlbvserver_datalengthCompletedEventHandler setlbvserver_datalengthCompletedHandler;

        private setlbvserver_dataoffsetCompletedEventHandler setlbvserver_dataoffsetCompletedHandler;

        private setlbvserver_sessionlessCompletedEventHandler setlbvserver_sessionlessCompletedHandler;

        private setlbvserver_connfailoverCompletedEventHandler setlbvserver_connfailoverCompletedHandler;

        private setlbvserver_backupvserverCompletedEventHandler setlbvserver_backupvserverCompletedHandler;

        private setlbvserver_redirecturlCompletedEventHandler setlbvserver_redirecturlCompletedHandler;

        private setlbvserver_cacheableCompletedEventHandler setlbvserver_cacheableCompletedHandler;

        private setlbvserver_clttimeoutCompletedEventHandler setlbvserver_clttimeoutCompletedHandler;

        private setlbvserver_somethodCompletedEventHandler setlbvserver_somethodCompletedHandler;

        private setlbvserver_sopersistenceCompletedEventHandler setlbvserver_sopersistenceCompletedHandler;

        private setlbvserver_sopersistencetimeoutCompletedEventHandler setlbvserver_sopersistencetimeoutCompletedHandler;

        private setlbvserver_sothresholdCompletedEventHandler setlbvserver_sothresholdCompletedHandler;

        private setlbvserver_redirectportrewriteCompletedEventHandler setlbvserver_redirectportrewriteCompletedHandler;

        private setlbvserver_downstateflushCompletedEventHandler setlbvserver_downstateflushCompletedHandler;

        private setlbvserver_insertvserveripportCompletedEventHandler setlbvserver_insertvserveripportCompletedHandler;

        private unsetlbvserver_backupvserverCompletedEventHandler unsetlbvserver_backupvserverCompletedHandler;

        private unsetlbvserver_redirecturlCompletedEventHandler unsetlbvserver_redirecturlCompletedHandler;

        private unsetlbvserver_persistencetypeCompletedEventHandler unsetlbvserver_persistencetypeCompletedHandler;

        private unsetlbvserver_timeoutCompletedEventHandler unsetlbvserver_timeoutCompletedHandler;

        private unsetlbvserver_persistencebackupCompletedEventHandler unsetlbvserver_persistencebackupCompletedHandler;

        private unsetlbvserver_backuppersistencetimeoutCompletedEventHandler unsetlbvserver_backuppersistencetimeoutCompletedHandler;

        private unsetlbvserver_lbmethodCompletedEventHandler unsetlbvserver_lbmethodCompletedHandler;

        private unsetlbvserver_ruleCompletedEventHandler unsetlbvserver_ruleCompletedHandler;

        private unsetlbvserver_persistmaskCompletedEventHandler unsetlbvserver_persistmaskCompletedHandler;

        private unsetlbvserver_pqCompletedEventHandler unsetlbvserver_pqCompletedHandler;

        private unsetlbvserver_scCompletedEventHandler unsetlbvserver_scCompletedHandler;

        private unsetlbvserver_mCompletedEventHandler unsetlbvserver_mCompletedHandler;

        private unsetlbvserver_datalengthCompletedEventHandler unsetlbvserver_datalengthCompletedHandler;

        private unsetlbvserver_dataoffsetCompletedEventHandler unsetlbvserver_dataoffsetCompletedHandler;

        private unsetlbvserver_sessionlessCompletedEventHandler unsetlbvserver_sessionlessCompletedHandler;

        private unsetlbvserver_connfailoverCompletedEventHandler unsetlbvserver_connfailoverCompletedHandler;

        private unsetlbvserver_redirecturl2CompletedEventHandler unsetlbvserver_redirecturl2CompletedHandler;

        private unsetlbvserver_cacheableCompletedEventHandler unsetlbvserver_cacheableCompletedHandler;

        private unsetlbvserver_somethodCompletedEventHandler unsetlbvserver_somethodCompletedHandler;

        private unsetlbvserver_sopersistenceCompletedEventHandler unsetlbvserver_sopersistenceCompletedHandler;

        private unsetlbvserver_sopersistencetimeoutCompletedEventHandler unsetlbvserver_sopersistencetimeoutCompletedHandler;

        private unsetlbvserver_sothresholdCompletedEventHandler unsetlbvserver_sothresholdCompletedHandler;

        private unsetlbvserver_redirectportrewriteCompletedEventHandler unsetlbvserver_redirectportrewriteCompletedHandler;

        private unsetlbvserver_downstateflushCompletedEventHandler unsetlbvserver_downstateflushCompletedHandler;

        private unsetlbvserver_insertvserveripportCompletedEventHandler unsetlbvserver_insertvserveripportCompletedHandler;

        private bindlbvserver_serviceCompletedEventHandler bindlbvserver_serviceCompletedHandler;

        private bindlbvserver_servicegroupCompletedEventHandler bindlbvserver_servicegroupCompletedHandler;

        private bindlbvserver_policyCompletedEventHandler bindlbvserver_policyCompletedHandler;

        private unbindlbvserver_serviceCompletedEventHandler unbindlbvserver_serviceCompletedHandler;

        private unbindlbvserver_servicegroupCompletedEventHandler unbindlbvserver_servicegroupCompletedHandler;

        private unbindlbvserver_policyCompletedEventHandler unbindlbvserver_policyCompletedHandler;

        private unbindlbvserver_typeCompletedEventHandler unbindlbvserver_typeCompletedHandler;

        private enablelbvserverCompletedEventHandler enablelbvserverCompletedHandler;

        private disablelbvserverCompletedEventHandler disablelbvserverCompletedHandler;

        private getlbvserverCompletedEventHandler getlbvserverCompletedHandler;

        private setlbsipparameters_rnatsrcportCompletedEventHandler setlbsipparameters_rnatsrcportCompletedHandler;

        private setlbsipparameters_rnatdstportCompletedEventHandler setlbsipparameters_rnatdstportCompletedHandler;

        private setlbsipparameters_retrydurCompletedEventHandler setlbsipparameters_retrydurCompletedHandler;

        private setlbsipparameters_addrportvipCompletedEventHandler setlbsipparameters_addrportvipCompletedHandler;

        private unsetlbsipparameters_rnatsrcportCompletedEventHandler unsetlbsipparameters_rnatsrcportCompletedHandler;

        private unsetlbsipparameters_rnatdstportCompletedEventHandler unsetlbsipparameters_rnatdstportCompletedHandler;

        private unsetlbsipparameters_retrydurCompletedEventHandler unsetlbsipparameters_retrydurCompletedHandler;

        private unsetlbsipparameters_addrportvipCompletedEventHandler unsetlbsipparameters_addrportvipCompletedHandler;

        private getlbsipparametersCompletedEventHandler getlbsipparametersCompletedHandler;

        private addlbmetrictableCompletedEventHandler addlbmetrictableCompletedHandler;

        private rmlbmetrictableCompletedEventHandler rmlbmetrictableCompletedHandler;

        private bindlbmetrictable_metricCompletedEventHandler bindlbmetrictable_metricCompletedHandler;

        private unbindlbmetrictable_metricCompletedEventHandler unbindlbmetrictable_metricCompletedHandler;

        private getlbmetrictableCompletedEventHandler getlbmetrictableCompletedHandler;

        private addlbwlmCompletedEventHandler addlbwlmCompletedHandler;

        private rmlbwlmCompletedEventHandler rmlbwlmCompletedHandler;

        private setlbwlm_katimeoutCompletedEventHandler setlbwlm_katimeoutCompletedHandler;

        private unsetlbwlm_katimeoutCompletedEventHandler unsetlbwlm_katimeoutCompletedHandler;

        private getlbwlmCompletedEventHandler getlbwlmCompletedHandler;

        private clearnd6CompletedEventHandler clearnd6CompletedHandler;

        private addvlanCompletedEventHandler addvlanCompletedHandler;

        private rmvlanCompletedEventHandler rmvlanCompletedHandler;

        private bindvlan_ifnumCompletedEventHandler bindvlan_ifnumCompletedHandler;

        private bindvlan_ipaddressCompletedEventHandler bindvlan_ipaddressCompletedHandler;

        private unbindvlan_ifnumCompletedEventHandler unbindvlan_ifnumCompletedHandler;

        private unbindvlan_ipaddressCompletedEventHandler unbindvlan_ipaddressCompletedHandler;

        private getvlanCompletedEventHandler getvlanCompletedHandler;

        private addvridCompletedEventHandler addvridCompletedHandler;

        private rmvridCompletedEventHandler rmvridCompletedHandler;

        private bindvrid_ifnumCompletedEventHandler bindvrid_ifnumCompletedHandler;

        private unbindvrid_ifnumCompletedEventHandler unbindvrid_ifnumCompletedHandler;

        private getvridCompletedEventHandler getvridCompletedHandler;

        private addroute6CompletedEventHandler addroute6CompletedHandler;

        private rmroute6CompletedEventHandler rmroute6CompletedHandler;

        private getroute6CompletedEventHandler getroute6CompletedHandler;

        private getnd6CompletedEventHandler getnd6CompletedHandler;

        private setipv6_ralearningCompletedEventHandler setipv6_ralearningCompletedHandler;

        private unsetipv6_ralearningCompletedEventHandler unsetipv6_ralearningCompletedHandler;

        private getipv6CompletedEventHandler getipv6CompletedHandler;

        private getnsnsCompletedEventHandler getnsnsCompletedHandler;

        private renumbernsaclsCompletedEventHandler renumbernsaclsCompletedHandler;

        private clearnsaclsCompletedEventHandler clearnsaclsCompletedHandler;

        private applynsaclsCompletedEventHandler applynsaclsCompletedHandler;

        private getnslicenseCompletedEventHandler getnslicenseCompletedHandler;

        private getnsversionCompletedEventHandler getnsversionCompletedHandler;

        private loginCompletedEventHandler loginCompletedHandler;

        private loginchallengeresponseCompletedEventHandler loginchallengeresponseCompletedHandler;

        private logoutCompletedEventHandler logoutCompletedHandler;

        private rebootCompletedEventHandler rebootCompletedHandler;

        private clearnsconfigCompletedEventHandler clearnsconfigCompletedHandler;

        private getnsconnectiontableCompletedEventHandler getnsconnectiontableCompletedHandler;

        private getnspersistencesessionCompletedEventHandler getnspersistencesessionCompletedHandler;

        private setnsconfig_ipaddressCompletedEventHandler setnsconfig_ipaddressCompletedHandler;

        private setnsconfig_nsvlanCompletedEventHandler setnsconfig_nsvlanCompletedHandler;

        private setnsconfig_httpportCompletedEventHandler setnsconfig_httpportCompletedHandler;

        private setnsconfig_maxconnCompletedEventHandler setnsconfig_maxconnCompletedHandler;

        private setnsconfig_maxreqCompletedEventHandler setnsconfig_maxreqCompletedHandler;

        private setnsconfig_cipCompletedEventHandler setnsconfig_cipCompletedHandler;

        private setnsconfig_cipheaderCompletedEventHandler setnsconfig_cipheaderCompletedHandler;

        private setnsconfig_cookieversionCompletedEventHandler setnsconfig_cookieversionCompletedHandler;

        private setnsconfig_pmtuminCompletedEventHandler setnsconfig_pmtuminCompletedHandler;

        private setnsconfig_pmtutimeoutCompletedEventHandler setnsconfig_pmtutimeoutCompletedHandler;

        private setnsconfig_ftpportrangeCompletedEventHandler setnsconfig_ftpportrangeCompletedHandler;

        private unsetnsconfig_nsvlanCompletedEventHandler unsetnsconfig_nsvlanCompletedHandler;

        private unsetnsconfig_ftpportrangeCompletedEventHandler unsetnsconfig_ftpportrangeCompletedHandler;

        private unsetnsconfig_ipaddressCompletedEventHandler unsetnsconfig_ipaddressCompletedHandler;

        private unsetnsconfig_httpportCompletedEventHandler unsetnsconfig_httpportCompletedHandler;

        private unsetnsconfig_maxconnCompletedEventHandler unsetnsconfig_maxconnCompletedHandler;

        private unsetnsconfig_maxreqCompletedEventHandler unsetnsconfig_maxreqCompletedHandler;

        private unsetnsconfig_cipCompletedEventHandler unsetnsconfig_cipCompletedHandler;

        private unsetnsconfig_cipheaderCompletedEventHandler unsetnsconfig_cipheaderCompletedHandler;

        private unsetnsconfig_cookieversionCompletedEventHandler unsetnsconfig_cookieversionCompletedHandler;

        private unsetnsconfig_pmtuminCompletedEventHandler unsetnsconfig_pmtuminCompletedHandler;

        private unsetnsconfig_pmtutimeoutCompletedEventHandler unsetnsconfig_pmtutimeoutCompletedHandler;

        private savensconfigCompletedEventHandler savensconfigCompletedHandler;

        private getnsconfigCompletedEventHandler getnsconfigCompletedHandler;

        private setnshostname_hostnameCompletedEventHandler setnshostname_hostnameCompletedHandler;

        private getnshostnameCompletedEventHandler getnshostnameCompletedHandler;

        private addnsaclCompletedEventHandler addnsaclCompletedHandler;

        private rmnsaclCompletedEventHandler rmnsaclCompletedHandler;

        private setnsacl_aclactionCompletedEventHandler setnsacl_aclactionCompletedHandler;

        private setnsacl_srcipCompletedEventHandler setnsacl_srcipCompletedHandler;

        private setnsacl_srcportCompletedEventHandler setnsacl_srcportCompletedHandler;

        private setnsacl_destipCompletedEventHandler setnsacl_destipCompletedHandler;

        private setnsacl_destportCompletedEventHandler setnsacl_destportCompletedHandler;

        private setnsacl_srcmacCompletedEventHandler setnsacl_srcmacCompletedHandler;

        private setnsacl_protocolCompletedEventHandler setnsacl_protocolCompletedHandler;

        private setnsacl_protocolnumberCompletedEventHandler setnsacl_protocolnumberCompletedHandler;

        private setnsacl_icmptypeCompletedEventHandler setnsacl_icmptypeCompletedHandler;

        private setnsacl_vlanCompletedEventHandler setnsacl_vlanCompletedHandler;

        private setnsacl_interfaceCompletedEventHandler setnsacl_interfaceCompletedHandler;

        private setnsacl_priorityCompletedEventHandler setnsacl_priorityCompletedHandler;

        private setnsacl_stateCompletedEventHandler setnsacl_stateCompletedHandler;

        private unsetnsacl_srcipCompletedEventHandler unsetnsacl_srcipCompletedHandler;

        private unsetnsacl_srcportCompletedEventHandler unsetnsacl_srcportCompletedHandler;

        private unsetnsacl_destipCompletedEventHandler unsetnsacl_destipCompletedHandler;

        private unsetnsacl_destportCompletedEventHandler unsetnsacl_destportCompletedHandler;

        private unsetnsacl_srcmacCompletedEventHandler unsetnsacl_srcmacCompletedHandler;

        private unsetnsacl_protocolCompletedEventHandler unsetnsacl_protocolCompletedHandler;

        private unsetnsacl_protocolnumberCompletedEventHandler unsetnsacl_protocolnumberCompletedHandler;

        private unsetnsacl_icmptypeCompletedEventHandler unsetnsacl_icmptypeCompletedHandler;

        private unsetnsacl_vlanCompletedEventHandler unsetnsacl_vlanCompletedHandler;

        private unsetnsacl_interfaceCompletedEventHandler unsetnsacl_interfaceCompletedHandler;

        private unsetnsacl_priorityCompletedEventHandler unsetnsacl_priorityCompletedHandler;

        private unsetnsacl_stateCompletedEventHandler unsetnsacl_stateCompletedHandler;

        private enablensaclCompletedEventHandler enablensaclCompletedHandler;

        private disablensaclCompletedEventHandler disablensaclCompletedHandler;

        private getnsaclCompletedEventHandler getnsaclCompletedHandler;

        private enablensfeatureCompletedEventHandler enablensfeatureCompletedHandler;

        private disablensfeatureCompletedEventHandler disablensfeatureCompletedHandler;

        private getnsfeatureCompletedEventHandler getnsfeatureCompletedHandler;

        private addnsip6CompletedEventHandler addnsip6CompletedHandler;

        private rmnsip6CompletedEventHandler rmnsip6CompletedHandler;

        private setnsip6_typeCompletedEventHandler setnsip6_typeCompletedHandler;

        private setnsip6_mapCompletedEventHandler setnsip6_mapCompletedHandler;

        private unsetnsip6_typeCompletedEventHandler unsetnsip6_typeCompletedHandler;

        private getnsip6CompletedEventHandler getnsip6CompletedHandler;

        private addnsipCompletedEventHandler addnsipCompletedHandler;

        private rmnsipCompletedEventHandler rmnsipCompletedHandler;

        private setnsip_netmaskCompletedEventHandler setnsip_netmaskCompletedHandler;

        private setnsip_arpCompletedEventHandler setnsip_arpCompletedHandler;

        private setnsip_icmpCompletedEventHandler setnsip_icmpCompletedHandler;

        private setnsip_vserverCompletedEventHandler setnsip_vserverCompletedHandler;

        private setnsip_telnetCompletedEventHandler setnsip_telnetCompletedHandler;

        private setnsip_ftpCompletedEventHandler setnsip_ftpCompletedHandler;

        private setnsip_guiCompletedEventHandler setnsip_guiCompletedHandler;

        private setnsip_sshCompletedEventHandler setnsip_sshCompletedHandler;

        private setnsip_snmpCompletedEventHandler setnsip_snmpCompletedHandler;

        private setnsip_mgmtaccessCompletedEventHandler setnsip_mgmtaccessCompletedHandler;

        private setnsip_ospfCompletedEventHandler setnsip_ospfCompletedHandler;

        private setnsip_bgpCompletedEventHandler setnsip_bgpCompletedHandler;

        private setnsip_ripCompletedEventHandler setnsip_ripCompletedHandler;

        private setnsip_hostrouteCompletedEventHandler setnsip_hostrouteCompletedHandler;

        private setnsip_hostrtgwCompletedEventHandler setnsip_hostrtgwCompletedHandler;

        private setnsip_metricCompletedEventHandler setnsip_metricCompletedHandler;

        private setnsip_vserverrhilevelCompletedEventHandler setnsip_vserverrhilevelCompletedHandler;

        private setnsip_ospflsatypeCompletedEventHandler setnsip_ospflsatypeCompletedHandler;

        private setnsip_ospfareaCompletedEventHandler setnsip_ospfareaCompletedHandler;

        private unsetnsip_netmaskCompletedEventHandler unsetnsip_netmaskCompletedHandler;

        private unsetnsip_arpCompletedEventHandler unsetnsip_arpCompletedHandler;

        private unsetnsip_icmpCompletedEventHandler unsetnsip_icmpCompletedHandler;

        private unsetnsip_vserverCompletedEventHandler unsetnsip_vserverCompletedHandler;

        private unsetnsip_telnetCompletedEventHandler unsetnsip_telnetCompletedHandler;

        private unsetnsip_ftpCompletedEventHandler unsetnsip_ftpCompletedHandler;

        private unsetnsip_guiCompletedEventHandler unsetnsip_guiCompletedHandler;

        private unsetnsip_sshCompletedEventHandler unsetnsip_sshCompletedHandler;

        private unsetnsip_snmpCompletedEventHandler unsetnsip_snmpCompletedHandler;

        private unsetnsip_mgmtaccessCompletedEventHandler unsetnsip_mgmtaccessCompletedHandler;

        private unsetnsip_ospfCompletedEventHandler unsetnsip_ospfCompletedHandler;

        private unsetnsip_bgpCompletedEventHandler unsetnsip_bgpCompletedHandler;

        private unsetnsip_ripCompletedEventHandler unsetnsip_ripCompletedHandler;

        private unsetnsip_hostrouteCompletedEventHandler unsetnsip_hostrouteCompletedHandler;

        private unsetnsip_hostrtgwCompletedEventHandler unsetnsip_hostrtgwCompletedHandler;

        private unsetnsip_metricCompletedEventHandler unsetnsip_metricCompletedHandler;

        private unsetnsip_vserverrhilevelCompletedEventHandler unsetnsip_vserverrhilevelCompletedHandler;

        private unsetnsip_ospflsatypeCompletedEventHandler unsetnsip_ospflsatypeCompletedHandler;

        private unsetnsip_ospfareaCompletedEventHandler unsetnsip_ospfareaCompletedHandler;

        private enablensipCompletedEventHandler enablensipCompletedHandler;

        private disablensipCompletedEventHandler disablensipCompletedHandler;

        private getnsipCompletedEventHandler getnsipCompletedHandler;

        private enablensmodeCompletedEventHandler enablensmodeCompletedHandler;

        private disablensmodeCompletedEventHandler disablensmodeCompletedHandler;

        private getnsmodeCompletedEventHandler getnsmodeCompletedHandler;

        private setnsspparams_basethresholdCompletedEventHandler setnsspparams_basethresholdCompletedHandler;

        private setnsspparams_throttleCompletedEventHandler setnsspparams_throttleCompletedHandler;

        private unsetnsspparams_basethresholdCompletedEventHandler unsetnsspparams_basethresholdCompletedHandler;

        private unsetnsspparams_throttleCompletedEventHandler unsetnsspparams_throttleCompletedHandler;

        private getnsspparamsCompletedEventHandler getnsspparamsCompletedHandler;

        private setnstcpbufparam_sizeCompletedEventHandler setnstcpbufparam_sizeCompletedHandler;

        private setnstcpbufparam_memlimitCompletedEventHandler setnstcpbufparam_memlimitCompletedHandler;

        private unsetnstcpbufparam_sizeCompletedEventHandler unsetnstcpbufparam_sizeCompletedHandler;

        private unsetnstcpbufparam_memlimitCompletedEventHandler unsetnstcpbufparam_memlimitCompletedHandler;

        private getnstcpbufparamCompletedEventHandler getnstcpbufparamCompletedHandler;

        private setnstcpparam_wsCompletedEventHandler setnstcpparam_wsCompletedHandler;

        private setnstcpparam_wsvalCompletedEventHandler setnstcpparam_wsvalCompletedHandler;

        private setnstcpparam_sackCompletedEventHandler setnstcpparam_sackCompletedHandler;

        private setnstcpparam_maxburstCompletedEventHandler setnstcpparam_maxburstCompletedHandler;

        private setnstcpparam_initialcwndCompletedEventHandler setnstcpparam_initialcwndCompletedHandler;

        private setnstcpparam_recvbuffsizeCompletedEventHandler setnstcpparam_recvbuffsizeCompletedHandler;

        private unsetnstcpparam_wsCompletedEventHandler unsetnstcpparam_wsCompletedHandler;

        private unsetnstcpparam_wsvalCompletedEventHandler unsetnstcpparam_wsvalCompletedHandler;

        private unsetnstcpparam_sackCompletedEventHandler unsetnstcpparam_sackCompletedHandler;

        private unsetnstcpparam_maxburstCompletedEventHandler unsetnstcpparam_maxburstCompletedHandler;

        private unsetnstcpparam_initialcwndCompletedEventHandler unsetnstcpparam_initialcwndCompletedHandler;

        private unsetnstcpparam_recvbuffsizeCompletedEventHandler unsetnstcpparam_recvbuffsizeCompletedHandler;

        private getnstcpparamCompletedEventHandler getnstcpparamCompletedHandler;

        private setnshttpparam_dropinvalreqsCompletedEventHandler setnshttpparam_dropinvalreqsCompletedHandler;

        private setnshttpparam_markhttp09invalCompletedEventHandler setnshttpparam_markhttp09invalCompletedHandler;

        private setnshttpparam_markconnreqinvalCompletedEventHandler setnshttpparam_markconnreqinvalCompletedHandler;

        private unsetnshttpparam_dropinvalreqsCompletedEventHandler unsetnshttpparam_dropinvalreqsCompletedHandler;

        private unsetnshttpparam_markhttp09invalCompletedEventHandler unsetnshttpparam_markhttp09invalCompletedHandler;

        private unsetnshttpparam_markconnreqinvalCompletedEventHandler unsetnshttpparam_markconnreqinvalCompletedHandler;

        private getnshttpparamCompletedEventHandler getnshttpparamCompletedHandler;

        private setnsweblogparam_buffersizembCompletedEventHandler setnsweblogparam_buffersizembCompletedHandler;

        private getnsweblogparamCompletedEventHandler getnsweblogparamCompletedHandler;

        private setnsratecontrol_tcpthresholdCompletedEventHandler setnsratecontrol_tcpthresholdCompletedHandler;

        private setnsratecontrol_udpthresholdCompletedEventHandler setnsratecontrol_udpthresholdCompletedHandler;

        private setnsratecontrol_icmpthresholdCompletedEventHandler setnsratecontrol_icmpthresholdCompletedHandler;

        private unsetnsratecontrol_tcpthresholdCompletedEventHandler unsetnsratecontrol_tcpthresholdCompletedHandler;

        private unsetnsratecontrol_udpthresholdCompletedEventHandler unsetnsratecontrol_udpthresholdCompletedHandler;

        private unsetnsratecontrol_icmpthresholdCompletedEventHandler unsetnsratecontrol_icmpthresholdCompletedHandler;

        private getnsratecontrolCompletedEventHandler getnsratecontrolCompletedHandler;

        private setnsrpcnode_ipaddressCompletedEventHandler setnsrpcnode_ipaddressCompletedHandler;

        private setnsrpcnode_passwordCompletedEventHandler setnsrpcnode_passwordCompletedHandler;

        private setnsrpcnode_srcipCompletedEventHandler setnsrpcnode_srcipCompletedHandler;

        private setnsrpcnode_secureCompletedEventHandler setnsrpcnode_secureCompletedHandler;

        private unsetnsrpcnode_passwordCompletedEventHandler unsetnsrpcnode_passwordCompletedHandler;

        private unsetnsrpcnode_srcipCompletedEventHandler unsetnsrpcnode_srcipCompletedHandler;

        private unsetnsrpcnode_secureCompletedEventHandler unsetnsrpcnode_secureCompletedHandler;

        private getnsrpcnodeCompletedEventHandler getnsrpcnodeCompletedHandler;

        private setnsidletimeout_tcpsvrCompletedEventHandler setnsidletimeout_tcpsvrCompletedHandler;

        private setnsidletimeout_tcpcltCompletedEventHandler setnsidletimeout_tcpcltCompletedHandler;

        private setnsidletimeout_nontcpsvrcltCompletedEventHandler setnsidletimeout_nontcpsvrcltCompletedHandler;

        private unsetnsidletimeout_tcpsvrCompletedEventHandler unsetnsidletimeout_tcpsvrCompletedHandler;

        private unsetnsidletimeout_tcpcltCompletedEventHandler unsetnsidletimeout_tcpcltCompletedHandler;

        private unsetnsidletimeout_nontcpsvrcltCompletedEventHandler unsetnsidletimeout_nontcpsvrcltCompletedHandler;

        private getnsidletimeoutCompletedEventHandler getnsidletimeoutCompletedHandler;
    }
}
