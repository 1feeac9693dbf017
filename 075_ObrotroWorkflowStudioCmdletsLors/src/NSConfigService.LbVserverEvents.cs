namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event setlbvserver_datalengthCompletedEventHandler setlbvserver_datalengthCompleted;
        
        /// <remarks/>
        public event setlbvserver_dataoffsetCompletedEventHandler setlbvserver_dataoffsetCompleted;
        
        /// <remarks/>
        public event setlbvserver_sessionlessCompletedEventHandler setlbvserver_sessionlessCompleted;
        
        /// <remarks/>
        public event setlbvserver_connfailoverCompletedEventHandler setlbvserver_connfailoverCompleted;
        
        /// <remarks/>
        public event setlbvserver_backupvserverCompletedEventHandler setlbvserver_backupvserverCompleted;
        
        /// <remarks/>
        public event setlbvserver_redirecturlCompletedEventHandler setlbvserver_redirecturlCompleted;
        
        /// <remarks/>
        public event setlbvserver_cacheableCompletedEventHandler setlbvserver_cacheableCompleted;
        
        /// <remarks/>
        public event setlbvserver_clttimeoutCompletedEventHandler setlbvserver_clttimeoutCompleted;
        
        /// <remarks/>
        public event setlbvserver_somethodCompletedEventHandler setlbvserver_somethodCompleted;
        
        /// <remarks/>
        public event setlbvserver_sopersistenceCompletedEventHandler setlbvserver_sopersistenceCompleted;
        
        /// <remarks/>
        public event setlbvserver_sopersistencetimeoutCompletedEventHandler setlbvserver_sopersistencetimeoutCompleted;
        
        /// <remarks/>
        public event setlbvserver_sothresholdCompletedEventHandler setlbvserver_sothresholdCompleted;
        
        /// <remarks/>
        public event setlbvserver_redirectportrewriteCompletedEventHandler setlbvserver_redirectportrewriteCompleted;
        
        /// <remarks/>
        public event setlbvserver_downstateflushCompletedEventHandler setlbvserver_downstateflushCompleted;
        
        /// <remarks/>
        public event setlbvserver_insertvserveripportCompletedEventHandler setlbvserver_insertvserveripportCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_backupvserverCompletedEventHandler unsetlbvserver_backupvserverCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_redirecturlCompletedEventHandler unsetlbvserver_redirecturlCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_persistencetypeCompletedEventHandler unsetlbvserver_persistencetypeCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_timeoutCompletedEventHandler unsetlbvserver_timeoutCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_persistencebackupCompletedEventHandler unsetlbvserver_persistencebackupCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_backuppersistencetimeoutCompletedEventHandler unsetlbvserver_backuppersistencetimeoutCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_lbmethodCompletedEventHandler unsetlbvserver_lbmethodCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_ruleCompletedEventHandler unsetlbvserver_ruleCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_persistmaskCompletedEventHandler unsetlbvserver_persistmaskCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_pqCompletedEventHandler unsetlbvserver_pqCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_scCompletedEventHandler unsetlbvserver_scCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_mCompletedEventHandler unsetlbvserver_mCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_datalengthCompletedEventHandler unsetlbvserver_datalengthCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_dataoffsetCompletedEventHandler unsetlbvserver_dataoffsetCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_sessionlessCompletedEventHandler unsetlbvserver_sessionlessCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_connfailoverCompletedEventHandler unsetlbvserver_connfailoverCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_redirecturl2CompletedEventHandler unsetlbvserver_redirecturl2Completed;
        
        /// <remarks/>
        public event unsetlbvserver_cacheableCompletedEventHandler unsetlbvserver_cacheableCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_somethodCompletedEventHandler unsetlbvserver_somethodCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_sopersistenceCompletedEventHandler unsetlbvserver_sopersistenceCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_sopersistencetimeoutCompletedEventHandler unsetlbvserver_sopersistencetimeoutCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_sothresholdCompletedEventHandler unsetlbvserver_sothresholdCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_redirectportrewriteCompletedEventHandler unsetlbvserver_redirectportrewriteCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_downstateflushCompletedEventHandler unsetlbvserver_downstateflushCompleted;
        
        /// <remarks/>
        public event unsetlbvserver_insertvserveripportCompletedEventHandler unsetlbvserver_insertvserveripportCompleted;
        
        /// <remarks/>
        public event bindlbvserver_serviceCompletedEventHandler bindlbvserver_serviceCompleted;
        
        /// <remarks/>
        public event bindlbvserver_servicegroupCompletedEventHandler bindlbvserver_servicegroupCompleted;
        
        /// <remarks/>
        public event bindlbvserver_policyCompletedEventHandler bindlbvserver_policyCompleted;
        
        /// <remarks/>
        public event unbindlbvserver_serviceCompletedEventHandler unbindlbvserver_serviceCompleted;
        
        /// <remarks/>
        public event unbindlbvserver_servicegroupCompletedEventHandler unbindlbvserver_servicegroupCompleted;
        
        /// <remarks/>
        public event unbindlbvserver_policyCompletedEventHandler unbindlbvserver_policyCompleted;
        
        /// <remarks/>
        public event unbindlbvserver_typeCompletedEventHandler unbindlbvserver_typeCompleted;
        
        /// <remarks/>
        public event enablelbvserverCompletedEventHandler enablelbvserverCompleted;
        
        /// <remarks/>
        public event disablelbvserverCompletedEventHandler disablelbvserverCompleted;
        
        /// <remarks/>
        public event getlbvserverCompletedEventHandler getlbvserverCompleted;
        
        /// <remarks/>
        public event setlbsipparameters_rnatsrcportCompletedEventHandler setlbsipparameters_rnatsrcportCompleted;
        
        /// <remarks/>
        public event setlbsipparameters_rnatdstportCompletedEventHandler setlbsipparameters_rnatdstportCompleted;
        
        /// <remarks/>
        public event setlbsipparameters_retrydurCompletedEventHandler setlbsipparameters_retrydurCompleted;
        
        /// <remarks/>
        public event setlbsipparameters_addrportvipCompletedEventHandler setlbsipparameters_addrportvipCompleted;
        
        /// <remarks/>
        public event unsetlbsipparameters_rnatsrcportCompletedEventHandler unsetlbsipparameters_rnatsrcportCompleted;
        
        /// <remarks/>
        public event unsetlbsipparameters_rnatdstportCompletedEventHandler unsetlbsipparameters_rnatdstportCompleted;
        
        /// <remarks/>
        public event unsetlbsipparameters_retrydurCompletedEventHandler unsetlbsipparameters_retrydurCompleted;
        
        /// <remarks/>
        public event unsetlbsipparameters_addrportvipCompletedEventHandler unsetlbsipparameters_addrportvipCompleted;
        
        /// <remarks/>
        public event getlbsipparametersCompletedEventHandler getlbsipparametersCompleted;
        
        /// <remarks/>
        public event addlbmetrictableCompletedEventHandler addlbmetrictableCompleted;
        
        /// <remarks/>
        public event rmlbmetrictableCompletedEventHandler rmlbmetrictableCompleted;
        
        /// <remarks/>
        public event bindlbmetrictable_metricCompletedEventHandler bindlbmetrictable_metricCompleted;
        
        /// <remarks/>
        public event unbindlbmetrictable_metricCompletedEventHandler unbindlbmetrictable_metricCompleted;
        
        /// <remarks/>
        public event getlbmetrictableCompletedEventHandler getlbmetrictableCompleted;
    }
}
