namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;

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
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(locationfile))]
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        private void Onunsetlbmonitor_scriptargsOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_scriptargsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_scriptargsCompleted(this, new unsetlbmonitor_scriptargsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_dispatcherip(
                    string monitorname, 
                    monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_dispatcherip", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_dispatcheripAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_dispatcheripAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_dispatcheripAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_dispatcheripOperationCompleted == null)) {
                this.unsetlbmonitor_dispatcheripOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_dispatcheripOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_dispatcherip", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_dispatcheripOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_dispatcheripOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_dispatcheripCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_dispatcheripCompleted(this, new unsetlbmonitor_dispatcheripCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_dispatcherport(
                    string monitorname, 
                    monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_dispatcherport", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_dispatcherportAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_dispatcherportAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_dispatcherportAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_dispatcherportOperationCompleted == null)) {
                this.unsetlbmonitor_dispatcherportOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_dispatcherportOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_dispatcherport", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_dispatcherportOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_dispatcherportOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_dispatcherportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_dispatcherportCompleted(this, new unsetlbmonitor_dispatcherportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_interval(
                    string monitorname, 
                    monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_interval", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_intervalAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_intervalAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_intervalAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_intervalOperationCompleted == null)) {
                this.unsetlbmonitor_intervalOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_intervalOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_interval", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_intervalOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_intervalOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_intervalCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_intervalCompleted(this, new unsetlbmonitor_intervalCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_resptimeout(
                    string monitorname, 
                    monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_resptimeout", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_resptimeoutAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_resptimeoutAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_resptimeoutAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_resptimeoutOperationCompleted == null)) {
                this.unsetlbmonitor_resptimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_resptimeoutOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_resptimeout", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_resptimeoutOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_resptimeoutOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_resptimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_resptimeoutCompleted(this, new unsetlbmonitor_resptimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_resptimeoutthresh(
                    string monitorname, 
                    monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_resptimeoutthresh", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_resptimeoutthreshAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_resptimeoutthreshAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_resptimeoutthreshAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_resptimeoutthreshOperationCompleted == null)) {
                this.unsetlbmonitor_resptimeoutthreshOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_resptimeoutthreshOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_resptimeoutthresh", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_resptimeoutthreshOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_resptimeoutthreshOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_resptimeoutthreshCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_resptimeoutthreshCompleted(this, new unsetlbmonitor_resptimeoutthreshCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_retries(
                    string monitorname, 
                    monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_retries", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_retriesAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_retriesAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_retriesAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_retriesOperationCompleted == null)) {
                this.unsetlbmonitor_retriesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_retriesOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_retries", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_retriesOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_retriesOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_retriesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_retriesCompleted(this, new unsetlbmonitor_retriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_downtime(
                    string monitorname, 
                    monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_downtime", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_downtimeAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_downtimeAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_downtimeAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_downtimeOperationCompleted == null)) {
                this.unsetlbmonitor_downtimeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_downtimeOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_downtime", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_downtimeOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_downtimeOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_downtimeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_downtimeCompleted(this, new unsetlbmonitor_downtimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_destip(
                    string monitorname, 
                    monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_destip", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_destipAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_destipAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_destipAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_destipOperationCompleted == null)) {
                this.unsetlbmonitor_destipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_destipOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_destip", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_destipOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_destipOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_destipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_destipCompleted(this, new unsetlbmonitor_destipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_destport(
                    string monitorname, 
                    monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_destport", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_destportAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_destportAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_destportAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_destportOperationCompleted == null)) {
                this.unsetlbmonitor_destportOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_destportOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_destport", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_destportOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_destportOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_destportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_destportCompleted(this, new unsetlbmonitor_destportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_state(
                    string monitorname, 
                    monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_state", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_stateAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_stateAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_stateAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_stateOperationCompleted == null)) {
                this.unsetlbmonitor_stateOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_stateOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_state", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_stateOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_stateOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_stateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_stateCompleted(this, new unsetlbmonitor_stateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_reverse(
                    string monitorname, 
                    monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_reverse", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_reverseAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_reverseAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_reverseAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_reverseOperationCompleted == null)) {
                this.unsetlbmonitor_reverseOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_reverseOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_reverse", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_reverseOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_reverseOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_reverseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_reverseCompleted(this, new unsetlbmonitor_reverseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_transparent(
                    string monitorname, 
                    monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_transparent", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_transparentAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_transparentAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_transparentAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_transparentOperationCompleted == null)) {
                this.unsetlbmonitor_transparentOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_transparentOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_transparent", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_transparentOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_transparentOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_transparentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_transparentCompleted(this, new unsetlbmonitor_transparentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_secure(
                    string monitorname, 
                    monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_secure", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_secureAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_secureAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_secureAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_secureOperationCompleted == null)) {
                this.unsetlbmonitor_secureOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_secureOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_secure", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_secureOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_secureOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_secureCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_secureCompleted(this, new unsetlbmonitor_secureCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_group(
                    string monitorname, 
                    monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_group", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_groupAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_groupAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_groupAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_groupOperationCompleted == null)) {
                this.unsetlbmonitor_groupOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_groupOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_group", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_groupOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_groupOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_groupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_groupCompleted(this, new unsetlbmonitor_groupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_filename(
                    string monitorname, 
                    monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_filename", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbmonitor_filenameAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_filenameAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_filenameAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_filenameOperationCompleted == null)) {
                this.unsetlbmonitor_filenameOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_filenameOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_filename", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_filenameOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_filenameOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_filenameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_filenameCompleted(this, new unsetlbmonitor_filenameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_basedn(
                    string monitorname, 
                    monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_basedn", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void unsetlbmonitor_basednAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_basednAsync(monitorname, type, null);
        }
        
        /// <remarks/>
        public void unsetlbmonitor_basednAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_basednOperationCompleted == null)) {
                this.unsetlbmonitor_basednOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_basednOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_basedn", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_basednOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_basednOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_basednCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_basednCompleted(this, new unsetlbmonitor_basednCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_binddn(
                    string monitorname, 
                    monitortypeEnum type) {
            object[] results = this.Invoke("unsetlbmonitor_binddn", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
    }
}
