namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void addlbmetrictableCompletedEventHandler(object sender, addlbmetrictableCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void addlbmonitorCompletedEventHandler(object sender, addlbmonitorCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void addlbrouteCompletedEventHandler(object sender, addlbrouteCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void addlbvserverCompletedEventHandler(object sender, addlbvserverCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void addlbwlmCompletedEventHandler(object sender, addlbwlmCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void addlocationCompletedEventHandler(object sender, addlocationCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void addlocationfileCompletedEventHandler(object sender, addlocationfileCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void addnsaclCompletedEventHandler(object sender, addnsaclCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void addnsip6CompletedEventHandler(object sender, addnsip6CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void addnsipCompletedEventHandler(object sender, addnsipCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void addroute6CompletedEventHandler(object sender, addroute6CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void addserverCompletedEventHandler(object sender, addserverCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void addserviceCompletedEventHandler(object sender, addserviceCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void addservicegroupCompletedEventHandler(object sender, addservicegroupCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void addvlanCompletedEventHandler(object sender, addvlanCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void addvridCompletedEventHandler(object sender, addvridCompletedEventArgs e);
   
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void applynsaclsCompletedEventHandler(object sender, applynsaclsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void bindlbgroup_vserverCompletedEventHandler(object sender, bindlbgroup_vserverCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void bindlbmetrictable_metricCompletedEventHandler(object sender, bindlbmetrictable_metricCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void bindlbmonitor_metricCompletedEventHandler(object sender, bindlbmonitor_metricCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void bindlbmonitor_serviceCompletedEventHandler(object sender, bindlbmonitor_serviceCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void bindlbmonitor_servicegroupCompletedEventHandler(object sender, bindlbmonitor_servicegroupCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void bindlbvserver_policyCompletedEventHandler(object sender, bindlbvserver_policyCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void bindlbvserver_serviceCompletedEventHandler(object sender, bindlbvserver_serviceCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void bindlbvserver_servicegroupCompletedEventHandler(object sender, bindlbvserver_servicegroupCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void bindservice_policyCompletedEventHandler(object sender, bindservice_policyCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void bindservicegroup_ipCompletedEventHandler(object sender, bindservicegroup_ipCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void bindvlan_ifnumCompletedEventHandler(object sender, bindvlan_ifnumCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void bindvlan_ipaddressCompletedEventHandler(object sender, bindvlan_ipaddressCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void bindvrid_ifnumCompletedEventHandler(object sender, bindvrid_ifnumCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void clearlocationdataCompletedEventHandler(object sender, clearlocationdataCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void clearnd6CompletedEventHandler(object sender, clearnd6CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void clearnsaclsCompletedEventHandler(object sender, clearnsaclsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void clearnsconfigCompletedEventHandler(object sender, clearnsconfigCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void disablelbmonitorCompletedEventHandler(object sender, disablelbmonitorCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void disablelbvserverCompletedEventHandler(object sender, disablelbvserverCompletedEventArgs e);
   
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void disablensaclCompletedEventHandler(object sender, disablensaclCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void disablensfeatureCompletedEventHandler(object sender, disablensfeatureCompletedEventArgs e);
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum accesscmdEnum {
        
        /// <remarks/>
        ENABLED,
        
        /// <remarks/>
        SECUREONLY,
        
        /// <remarks/>
        DISABLED,

        /// <remarks/>
        VALNOTSET,
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum agentversionEnum {
        
        /// <remarks/>
        V1,
        
        /// <remarks/>
        V2,
        
        /// <remarks/>
        VALNOTSET,
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum bkplbpersisttypeEnum {
        
        /// <remarks/>
        SOURCEIP,
        
        /// <remarks/>
        NONE,
        
        /// <remarks/>
        VALNOTSET,
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum cachtypeEnum {
        
        /// <remarks/>
        TRANSPARENT,
        
        /// <remarks/>
        REVERSE,
        
        /// <remarks/>
        FORWARD,
        
        /// <remarks/>
        VALNOTSET,
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum clearconfiglevelEnum {
        
        /// <remarks/>
        BASIC,
        
        /// <remarks/>
        EXTENDED,
        
        /// <remarks/>
        FULL,
        
        /// <remarks/>
        VALNOTSET,
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    public enum cookieverEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.SoapEnumAttribute("0")]
        _0,
        
        /// <remarks/>
        [System.Xml.Serialization.SoapEnumAttribute("1")]
        _1,
        
        /// <remarks/>
        VALNOTSET,
    }
}
