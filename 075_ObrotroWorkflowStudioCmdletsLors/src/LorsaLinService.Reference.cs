namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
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
        public void setlbmonitor_sqlqueryAsync(string monitorname, monitortypeEnum type, string sqlquery, object userState) {
            if ((this.setlbmonitor_sqlqueryOperationCompleted == null)) {
                this.setlbmonitor_sqlqueryOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_sqlqueryOperationCompleted);
            }
            this.InvokeAsync("setlbmonitor_sqlquery", new object[] {
                        monitorname,
                        type,
                        sqlquery}, this.setlbmonitor_sqlqueryOperationCompleted, userState);
        }
        
        private void Onsetlbmonitor_sqlqueryOperationCompleted(object arg) {
            if ((this.setlbmonitor_sqlqueryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_sqlqueryCompleted(this, new setlbmonitor_sqlqueryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_snmpoid(string monitorname, monitortypeEnum type, string snmpoid) {
            object[] results = this.Invoke("setlbmonitor_snmpoid", new object[] {
                        monitorname,
                        type,
                        snmpoid});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_snmpoidAsync(string monitorname, monitortypeEnum type, string snmpoid) {
            this.setlbmonitor_snmpoidAsync(monitorname, type, snmpoid, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_snmpoidAsync(string monitorname, monitortypeEnum type, string snmpoid, object userState) {
            if ((this.setlbmonitor_snmpoidOperationCompleted == null)) {
                this.setlbmonitor_snmpoidOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_snmpoidOperationCompleted);
            }
            this.InvokeAsync("setlbmonitor_snmpoid", new object[] {
                        monitorname,
                        type,
                        snmpoid}, this.setlbmonitor_snmpoidOperationCompleted, userState);
        }
        
        private void Onsetlbmonitor_snmpoidOperationCompleted(object arg) {
            if ((this.setlbmonitor_snmpoidCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_snmpoidCompleted(this, new setlbmonitor_snmpoidCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_snmpcommunity(string monitorname, monitortypeEnum type, string snmpcommunity) {
            object[] results = this.Invoke("setlbmonitor_snmpcommunity", new object[] {
                        monitorname,
                        type,
                        snmpcommunity});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_snmpcommunityAsync(string monitorname, monitortypeEnum type, string snmpcommunity) {
            this.setlbmonitor_snmpcommunityAsync(monitorname, type, snmpcommunity, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_snmpcommunityAsync(string monitorname, monitortypeEnum type, string snmpcommunity, object userState) {
            if ((this.setlbmonitor_snmpcommunityOperationCompleted == null)) {
                this.setlbmonitor_snmpcommunityOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_snmpcommunityOperationCompleted);
            }
            this.InvokeAsync("setlbmonitor_snmpcommunity", new object[] {
                        monitorname,
                        type,
                        snmpcommunity}, this.setlbmonitor_snmpcommunityOperationCompleted, userState);
        }
        
        private void Onsetlbmonitor_snmpcommunityOperationCompleted(object arg) {
            if ((this.setlbmonitor_snmpcommunityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_snmpcommunityCompleted(this, new setlbmonitor_snmpcommunityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_snmpthreshold(string monitorname, monitortypeEnum type, string snmpthreshold) {
            object[] results = this.Invoke("setlbmonitor_snmpthreshold", new object[] {
                        monitorname,
                        type,
                        snmpthreshold});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_snmpthresholdAsync(string monitorname, monitortypeEnum type, string snmpthreshold) {
            this.setlbmonitor_snmpthresholdAsync(monitorname, type, snmpthreshold, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_snmpthresholdAsync(string monitorname, monitortypeEnum type, string snmpthreshold, object userState) {
            if ((this.setlbmonitor_snmpthresholdOperationCompleted == null)) {
                this.setlbmonitor_snmpthresholdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_snmpthresholdOperationCompleted);
            }
            this.InvokeAsync("setlbmonitor_snmpthreshold", new object[] {
                        monitorname,
                        type,
                        snmpthreshold}, this.setlbmonitor_snmpthresholdOperationCompleted, userState);
        }
        
        private void Onsetlbmonitor_snmpthresholdOperationCompleted(object arg) {
            if ((this.setlbmonitor_snmpthresholdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_snmpthresholdCompleted(this, new setlbmonitor_snmpthresholdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_snmpversion(string monitorname, monitortypeEnum type, agentversionEnum snmpversion) {
            object[] results = this.Invoke("setlbmonitor_snmpversion", new object[] {
                        monitorname,
                        type,
                        snmpversion});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_snmpversionAsync(string monitorname, monitortypeEnum type, agentversionEnum snmpversion) {
            this.setlbmonitor_snmpversionAsync(monitorname, type, snmpversion, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_snmpversionAsync(string monitorname, monitortypeEnum type, agentversionEnum snmpversion, object userState) {
            if ((this.setlbmonitor_snmpversionOperationCompleted == null)) {
                this.setlbmonitor_snmpversionOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_snmpversionOperationCompleted);
            }
            this.InvokeAsync("setlbmonitor_snmpversion", new object[] {
                        monitorname,
                        type,
                        snmpversion}, this.setlbmonitor_snmpversionOperationCompleted, userState);
        }
        
        private void Onsetlbmonitor_snmpversionOperationCompleted(object arg) {
            if ((this.setlbmonitor_snmpversionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_snmpversionCompleted(this, new setlbmonitor_snmpversionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_metrictable(string monitorname, monitortypeEnum type, string metrictable) {
            object[] results = this.Invoke("setlbmonitor_metrictable", new object[] {
                        monitorname,
                        type,
                        metrictable});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_metrictableAsync(string monitorname, monitortypeEnum type, string metrictable) {
            this.setlbmonitor_metrictableAsync(monitorname, type, metrictable, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_metrictableAsync(string monitorname, monitortypeEnum type, string metrictable, object userState) {
            if ((this.setlbmonitor_metrictableOperationCompleted == null)) {
                this.setlbmonitor_metrictableOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_metrictableOperationCompleted);
            }
            this.InvokeAsync("setlbmonitor_metrictable", new object[] {
                        monitorname,
                        type,
                        metrictable}, this.setlbmonitor_metrictableOperationCompleted, userState);
        }
        
        private void Onsetlbmonitor_metrictableOperationCompleted(object arg) {
            if ((this.setlbmonitor_metrictableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_metrictableCompleted(this, new setlbmonitor_metrictableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_metric(string monitorname, monitortypeEnum type, string metric) {
            object[] results = this.Invoke("setlbmonitor_metric", new object[] {
                        monitorname,
                        type,
                        metric});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_metricAsync(string monitorname, monitortypeEnum type, string metric) {
            this.setlbmonitor_metricAsync(monitorname, type, metric, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_metricAsync(string monitorname, monitortypeEnum type, string metric, object userState) {
            if ((this.setlbmonitor_metricOperationCompleted == null)) {
                this.setlbmonitor_metricOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_metricOperationCompleted);
            }
            this.InvokeAsync("setlbmonitor_metric", new object[] {
                        monitorname,
                        type,
                        metric}, this.setlbmonitor_metricOperationCompleted, userState);
        }
        
        private void Onsetlbmonitor_metricOperationCompleted(object arg) {
            if ((this.setlbmonitor_metricCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_metricCompleted(this, new setlbmonitor_metricCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_metricthreshold(string monitorname, monitortypeEnum type, ulong metricthreshold) {
            object[] results = this.Invoke("setlbmonitor_metricthreshold", new object[] {
                        monitorname,
                        type,
                        metricthreshold});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_metricthresholdAsync(string monitorname, monitortypeEnum type, ulong metricthreshold) {
            this.setlbmonitor_metricthresholdAsync(monitorname, type, metricthreshold, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_metricthresholdAsync(string monitorname, monitortypeEnum type, ulong metricthreshold, object userState) {
            if ((this.setlbmonitor_metricthresholdOperationCompleted == null)) {
                this.setlbmonitor_metricthresholdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_metricthresholdOperationCompleted);
            }
            this.InvokeAsync("setlbmonitor_metricthreshold", new object[] {
                        monitorname,
                        type,
                        metricthreshold}, this.setlbmonitor_metricthresholdOperationCompleted, userState);
        }
        
        private void Onsetlbmonitor_metricthresholdOperationCompleted(object arg) {
            if ((this.setlbmonitor_metricthresholdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_metricthresholdCompleted(this, new setlbmonitor_metricthresholdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_metricweight(string monitorname, monitortypeEnum type, uint metricweight) {
            object[] results = this.Invoke("setlbmonitor_metricweight", new object[] {
                        monitorname,
                        type,
                        metricweight});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_metricweightAsync(string monitorname, monitortypeEnum type, uint metricweight) {
            this.setlbmonitor_metricweightAsync(monitorname, type, metricweight, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_metricweightAsync(string monitorname, monitortypeEnum type, uint metricweight, object userState) {
            if ((this.setlbmonitor_metricweightOperationCompleted == null)) {
                this.setlbmonitor_metricweightOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_metricweightOperationCompleted);
            }
            this.InvokeAsync("setlbmonitor_metricweight", new object[] {
                        monitorname,
                        type,
                        metricweight}, this.setlbmonitor_metricweightOperationCompleted, userState);
        }
        
        private void Onsetlbmonitor_metricweightOperationCompleted(object arg) {
            if ((this.setlbmonitor_metricweightCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_metricweightCompleted(this, new setlbmonitor_metricweightCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_application(string monitorname, monitortypeEnum type, string application) {
            object[] results = this.Invoke("setlbmonitor_application", new object[] {
                        monitorname,
                        type,
                        application});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_applicationAsync(string monitorname, monitortypeEnum type, string application) {
            this.setlbmonitor_applicationAsync(monitorname, type, application, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_applicationAsync(string monitorname, monitortypeEnum type, string application, object userState) {
            if ((this.setlbmonitor_applicationOperationCompleted == null)) {
                this.setlbmonitor_applicationOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_applicationOperationCompleted);
            }
            this.InvokeAsync("setlbmonitor_application", new object[] {
                        monitorname,
                        type,
                        application}, this.setlbmonitor_applicationOperationCompleted, userState);
        }
        
        private void Onsetlbmonitor_applicationOperationCompleted(object arg) {
            if ((this.setlbmonitor_applicationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_applicationCompleted(this, new setlbmonitor_applicationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_sitepath(string monitorname, monitortypeEnum type, string sitepath) {
            object[] results = this.Invoke("setlbmonitor_sitepath", new object[] {
                        monitorname,
                        type,
                        sitepath});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_sitepathAsync(string monitorname, monitortypeEnum type, string sitepath) {
            this.setlbmonitor_sitepathAsync(monitorname, type, sitepath, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_sitepathAsync(string monitorname, monitortypeEnum type, string sitepath, object userState) {
            if ((this.setlbmonitor_sitepathOperationCompleted == null)) {
                this.setlbmonitor_sitepathOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_sitepathOperationCompleted);
            }
            this.InvokeAsync("setlbmonitor_sitepath", new object[] {
                        monitorname,
                        type,
                        sitepath}, this.setlbmonitor_sitepathOperationCompleted, userState);
        }
        
        private void Onsetlbmonitor_sitepathOperationCompleted(object arg) {
            if ((this.setlbmonitor_sitepathCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_sitepathCompleted(this, new setlbmonitor_sitepathCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_ipaddress(string monitorname, monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_ipaddress", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_ipaddressAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_ipaddressAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_ipaddressAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_ipaddressOperationCompleted == null)) {
                this.unsetlbmonitor_ipaddressOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_ipaddressOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_ipaddress", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_ipaddressOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_ipaddressOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_ipaddressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_ipaddressCompleted(this, new unsetlbmonitor_ipaddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_action(string monitorname, monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_action", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_actionAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_actionAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_actionAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_actionOperationCompleted == null)) {
                this.unsetlbmonitor_actionOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_actionOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_action", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_actionOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_actionOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_actionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_actionCompleted(this, new unsetlbmonitor_actionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_respcode(string monitorname, monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_respcode", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_respcodeAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_respcodeAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_respcodeAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_respcodeOperationCompleted == null)) {
                this.unsetlbmonitor_respcodeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_respcodeOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_respcode", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_respcodeOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_respcodeOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_respcodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_respcodeCompleted(this, new unsetlbmonitor_respcodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_httprequest(string monitorname, monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_httprequest", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_httprequestAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_httprequestAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_httprequestAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_httprequestOperationCompleted == null)) {
                this.unsetlbmonitor_httprequestOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_httprequestOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_httprequest", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_httprequestOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_httprequestOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_httprequestCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_httprequestCompleted(this, new unsetlbmonitor_httprequestCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_customheaders(string monitorname, monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_customheaders", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_customheadersAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_customheadersAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_customheadersAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_customheadersOperationCompleted == null)) {
                this.unsetlbmonitor_customheadersOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_customheadersOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_customheaders", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_customheadersOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_customheadersOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_customheadersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_customheadersCompleted(this, new unsetlbmonitor_customheadersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_maxforwards(string monitorname, monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_maxforwards", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
    }
}

#pragma warning restore 1591
