namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="NSStatBinding", Namespace="urn:NSConfig")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(pqpolicystats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(pqstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(protocolhttpstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(protocoltcpstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(cmpstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(gslbvserverstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(servicegroupentitystats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(servicestats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(servicegroupstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(bridgestats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(protocolicmpstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbvserverstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(vpnvserverstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(auditstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(systemstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(scpolicystats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(csvserverstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(scstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(hanodestats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(gslbservicestats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(snmpstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(appfwstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(gslbdomainstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(protocolipv6stats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(interfacestats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(vpnstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(aaastats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsaclstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(cachestats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(clioutput))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(gslbsitestats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(vlanstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dospolicystats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(sslstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(protocolipstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(protocoludpstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dosstats))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(dnsstats))]
    public class NSStatService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback statservicegroupentityOperationCompleted;
        
        private System.Threading.SendOrPostCallback statserviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback statservicegroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback stataaaOperationCompleted;
        
        private System.Threading.SendOrPostCallback statappfwOperationCompleted;
        
        private System.Threading.SendOrPostCallback statauditOperationCompleted;
        
        private System.Threading.SendOrPostCallback statcacheOperationCompleted;
        
        private System.Threading.SendOrPostCallback getclioutputOperationCompleted;
        
        private System.Threading.SendOrPostCallback statcmpOperationCompleted;
        
        private System.Threading.SendOrPostCallback statcsvserverOperationCompleted;
        
        private System.Threading.SendOrPostCallback statdnsOperationCompleted;
        
        private System.Threading.SendOrPostCallback statdosOperationCompleted;
        
        private System.Threading.SendOrPostCallback statdospolicyOperationCompleted;
        
        private System.Threading.SendOrPostCallback statgslbdomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback statgslbsiteOperationCompleted;
        
        private System.Threading.SendOrPostCallback statgslbserviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback statgslbvserverOperationCompleted;
        
        private System.Threading.SendOrPostCallback stathanodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback statlbvserverOperationCompleted;
        
        private System.Threading.SendOrPostCallback statbridgeOperationCompleted;
        
        private System.Threading.SendOrPostCallback statinterfaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback statvlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback loginOperationCompleted;
        
        private System.Threading.SendOrPostCallback loginchallengeresponseOperationCompleted;
        
        private System.Threading.SendOrPostCallback logoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback statnsaclOperationCompleted;
        
        private System.Threading.SendOrPostCallback statpqOperationCompleted;
        
        private System.Threading.SendOrPostCallback statpqpolicyOperationCompleted;
        
        private System.Threading.SendOrPostCallback statprotocoltcpOperationCompleted;
        
        private System.Threading.SendOrPostCallback statprotocolhttpOperationCompleted;
        
        private System.Threading.SendOrPostCallback statprotocolicmpOperationCompleted;
        
        private System.Threading.SendOrPostCallback statprotocolipv6OperationCompleted;
        
        private System.Threading.SendOrPostCallback statprotocolipOperationCompleted;
        
        private System.Threading.SendOrPostCallback statprotocoludpOperationCompleted;
        
        private System.Threading.SendOrPostCallback statsnmpOperationCompleted;
        
        private System.Threading.SendOrPostCallback statscOperationCompleted;
        
        private System.Threading.SendOrPostCallback statscpolicyOperationCompleted;
        
        private System.Threading.SendOrPostCallback statsslOperationCompleted;
        
        private System.Threading.SendOrPostCallback statsystemOperationCompleted;
        
        private System.Threading.SendOrPostCallback statvpnOperationCompleted;
        
        private System.Threading.SendOrPostCallback statvpnvserverOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        private string _cookie;

        public string Cookie {
            get {
                return _cookie;
            }
            set {
                _cookie = value;
            }
        }

        public NSStatService() {
        }
        
        protected override System.Net.WebRequest GetWebRequest(System.Uri uri)
        {
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)base.GetWebRequest(uri);
            if (Cookie != null && Cookie.Length > 0)
            {
                request.Headers.Add("Cookie", Cookie);
            }
            return request;
        }

        protected override System.Net.WebResponse GetWebResponse(System.Net.WebRequest req)
        {
            System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)base.GetWebResponse(req);
            if (response.Headers["Set-Cookie"] != null)
            {
                Cookie = response.Headers["Set-Cookie"];
            }
            return response;
        }

        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event statservicegroupentityCompletedEventHandler statservicegroupentityCompleted;
        
        /// <remarks/>
        public event statserviceCompletedEventHandler statserviceCompleted;

        /// <remarks/>
        public event statservicegroupCompletedEventHandler statservicegroupCompleted;
        
        /// <remarks/>
        public event stataaaCompletedEventHandler stataaaCompleted;
        
        /// <remarks/>
        public event statappfwCompletedEventHandler statappfwCompleted;
        
        /// <remarks/>
        public event statauditCompletedEventHandler statauditCompleted;
        
        /// <remarks/>
        public event statcacheCompletedEventHandler statcacheCompleted;
        
        /// <remarks/>
        public event getclioutputCompletedEventHandler getclioutputCompleted;
        
        /// <remarks/>
        public event statcmpCompletedEventHandler statcmpCompleted;
        
        /// <remarks/>
        public event statcsvserverCompletedEventHandler statcsvserverCompleted;
        
        /// <remarks/>
        public event statdnsCompletedEventHandler statdnsCompleted;
        
        /// <remarks/>
        public event statdosCompletedEventHandler statdosCompleted;
        
        /// <remarks/>
        public event statdospolicyCompletedEventHandler statdospolicyCompleted;
        
        /// <remarks/>
        public event statgslbdomainCompletedEventHandler statgslbdomainCompleted;
        
        /// <remarks/>
        public event statgslbsiteCompletedEventHandler statgslbsiteCompleted;
        
        /// <remarks/>
        public event statgslbserviceCompletedEventHandler statgslbserviceCompleted;
        
        /// <remarks/>
        public event statgslbvserverCompletedEventHandler statgslbvserverCompleted;
        
        /// <remarks/>
        public event stathanodeCompletedEventHandler stathanodeCompleted;
        
        /// <remarks/>
        public event statlbvserverCompletedEventHandler statlbvserverCompleted;
        
        /// <remarks/>
        public event statbridgeCompletedEventHandler statbridgeCompleted;
        
        /// <remarks/>
        public event statinterfaceCompletedEventHandler statinterfaceCompleted;
        
        /// <remarks/>
        public event statvlanCompletedEventHandler statvlanCompleted;
        
        /// <remarks/>
        public event loginCompletedEventHandler loginCompleted;
        
        /// <remarks/>
        public event loginchallengeresponseCompletedEventHandler loginchallengeresponseCompleted;
        
        /// <remarks/>
        public event logoutCompletedEventHandler logoutCompleted;
        
        /// <remarks/>
        public event statnsaclCompletedEventHandler statnsaclCompleted;
        
        /// <remarks/>
        public event statpqCompletedEventHandler statpqCompleted;
        
        /// <remarks/>
        public event statpqpolicyCompletedEventHandler statpqpolicyCompleted;
        
        /// <remarks/>
        public event statprotocoltcpCompletedEventHandler statprotocoltcpCompleted;
        
        /// <remarks/>
        public event statprotocolhttpCompletedEventHandler statprotocolhttpCompleted;
        
        /// <remarks/>
        public event statprotocolicmpCompletedEventHandler statprotocolicmpCompleted;
        
        /// <remarks/>
        public event statprotocolipv6CompletedEventHandler statprotocolipv6Completed;
        
        /// <remarks/>
        public event statprotocolipCompletedEventHandler statprotocolipCompleted;
        
        /// <remarks/>
        public event statprotocoludpCompletedEventHandler statprotocoludpCompleted;
        
        /// <remarks/>
        public event statsnmpCompletedEventHandler statsnmpCompleted;
        
        /// <remarks/>
        public event statscCompletedEventHandler statscCompleted;
        
        /// <remarks/>
        public event statscpolicyCompletedEventHandler statscpolicyCompleted;
        
        /// <remarks/>
        public event statsslCompletedEventHandler statsslCompleted;
        
        /// <remarks/>
        public event statsystemCompletedEventHandler statsystemCompleted;
        
        /// <remarks/>
        public event statvpnCompletedEventHandler statvpnCompleted;
        
        /// <remarks/>
        public event statvpnvserverCompletedEventHandler statvpnvserverCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statservicegroupentityResult statservicegroupentity(string servicegroupname) {
            object[] results = this.Invoke("statservicegroupentity", new object[] {
                        servicegroupname});
            return ((statservicegroupentityResult)(results[0]));
        }
        
        /// <remarks/>
        public void statservicegroupentityAsync(string servicegroupname) {
            this.statservicegroupentityAsync(servicegroupname, null);
        }
        
        /// <remarks/>
        public void statservicegroupentityAsync(string servicegroupname, object userState) {
            if ((this.statservicegroupentityOperationCompleted == null)) {
                this.statservicegroupentityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatservicegroupentityOperationCompleted);
            }
            this.InvokeAsync("statservicegroupentity", new object[] {
                        servicegroupname}, this.statservicegroupentityOperationCompleted, userState);
        }
        
        private void OnstatservicegroupentityOperationCompleted(object arg) {
            if ((this.statservicegroupentityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statservicegroupentityCompleted(this, new statservicegroupentityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statserviceResult statservice(string name) {
            object[] results = this.Invoke("statservice", new object[] {
                        name});
            return ((statserviceResult)(results[0]));
        }
        
        /// <remarks/>
        public void statserviceAsync(string name) {
            this.statserviceAsync(name, null);
        }
        
        /// <remarks/>
        public void statserviceAsync(string name, object userState) {
            if ((this.statserviceOperationCompleted == null)) {
                this.statserviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatserviceOperationCompleted);
            }
            this.InvokeAsync("statservice", new object[] {
                        name}, this.statserviceOperationCompleted, userState);
        }
        
        private void OnstatserviceOperationCompleted(object arg) {
            if ((this.statserviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statserviceCompleted(this, new statserviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statservicegroupResult statservicegroup(string servicegroupname) {
            object[] results = this.Invoke("statservicegroup", new object[] {
                        servicegroupname});
            return ((statservicegroupResult)(results[0]));
        }
        
        /// <remarks/>
        public void statservicegroupAsync(string servicegroupname) {
            this.statservicegroupAsync(servicegroupname, null);
        }
        
        /// <remarks/>
        public void statservicegroupAsync(string servicegroupname, object userState) {
            if ((this.statservicegroupOperationCompleted == null)) {
                this.statservicegroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatservicegroupOperationCompleted);
            }
            this.InvokeAsync("statservicegroup", new object[] {
                        servicegroupname}, this.statservicegroupOperationCompleted, userState);
        }
        
        private void OnstatservicegroupOperationCompleted(object arg) {
            if ((this.statservicegroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statservicegroupCompleted(this, new statservicegroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public stataaaResult stataaa() {
            object[] results = this.Invoke("stataaa", new object[0]);
            return ((stataaaResult)(results[0]));
        }
        
        /// <remarks/>
        public void stataaaAsync() {
            this.stataaaAsync(null);
        }
        
        /// <remarks/>
        public void stataaaAsync(object userState) {
            if ((this.stataaaOperationCompleted == null)) {
                this.stataaaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstataaaOperationCompleted);
            }
            this.InvokeAsync("stataaa", new object[0], this.stataaaOperationCompleted, userState);
        }
        
        private void OnstataaaOperationCompleted(object arg) {
            if ((this.stataaaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.stataaaCompleted(this, new stataaaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statappfwResult statappfw() {
            object[] results = this.Invoke("statappfw", new object[0]);
            return ((statappfwResult)(results[0]));
        }
        
        /// <remarks/>
        public void statappfwAsync() {
            this.statappfwAsync(null);
        }
        
        /// <remarks/>
        public void statappfwAsync(object userState) {
            if ((this.statappfwOperationCompleted == null)) {
                this.statappfwOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatappfwOperationCompleted);
            }
            this.InvokeAsync("statappfw", new object[0], this.statappfwOperationCompleted, userState);
        }
        
        private void OnstatappfwOperationCompleted(object arg) {
            if ((this.statappfwCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statappfwCompleted(this, new statappfwCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statauditResult stataudit() {
            object[] results = this.Invoke("stataudit", new object[0]);
            return ((statauditResult)(results[0]));
        }
        
        /// <remarks/>
        public void statauditAsync() {
            this.statauditAsync(null);
        }
        
        /// <remarks/>
        public void statauditAsync(object userState) {
            if ((this.statauditOperationCompleted == null)) {
                this.statauditOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatauditOperationCompleted);
            }
            this.InvokeAsync("stataudit", new object[0], this.statauditOperationCompleted, userState);
        }
        
        private void OnstatauditOperationCompleted(object arg) {
            if ((this.statauditCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statauditCompleted(this, new statauditCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statcacheResult statcache() {
            object[] results = this.Invoke("statcache", new object[0]);
            return ((statcacheResult)(results[0]));
        }
        
        /// <remarks/>
        public void statcacheAsync() {
            this.statcacheAsync(null);
        }
        
        /// <remarks/>
        public void statcacheAsync(object userState) {
            if ((this.statcacheOperationCompleted == null)) {
                this.statcacheOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatcacheOperationCompleted);
            }
            this.InvokeAsync("statcache", new object[0], this.statcacheOperationCompleted, userState);
        }
        
        private void OnstatcacheOperationCompleted(object arg) {
            if ((this.statcacheCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statcacheCompleted(this, new statcacheCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getclioutputResult getclioutput(string command) {
            object[] results = this.Invoke("getclioutput", new object[] {
                        command});
            return ((getclioutputResult)(results[0]));
        }
        
        /// <remarks/>
        public void getclioutputAsync(string command) {
            this.getclioutputAsync(command, null);
        }
        
        /// <remarks/>
        public void getclioutputAsync(string command, object userState) {
            if ((this.getclioutputOperationCompleted == null)) {
                this.getclioutputOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetclioutputOperationCompleted);
            }
            this.InvokeAsync("getclioutput", new object[] {
                        command}, this.getclioutputOperationCompleted, userState);
        }
        
        private void OngetclioutputOperationCompleted(object arg) {
            if ((this.getclioutputCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getclioutputCompleted(this, new getclioutputCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statcmpResult statcmp()
        {
            object[] results = this.Invoke("statcmp", new object[0]);
            return ((statcmpResult)(results[0]));
        }

        /// <remarks/>
        public void statcmpAsync()
        {
            this.statcmpAsync(null);
        }

        /// <remarks/>
        public void statcmpAsync(object userState)
        {
            if ((this.statcmpOperationCompleted == null))
            {
                this.statcmpOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatcmpOperationCompleted);
            }
            this.InvokeAsync("statcmp", new object[0], this.statcmpOperationCompleted, userState);
        }

        private void OnstatcmpOperationCompleted(object arg)
        {
            if ((this.statcmpCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statcmpCompleted(this, new statcmpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statcsvserverResult statcsvserver(string name) {
            object[] results = this.Invoke("statcsvserver", new object[] {
                        name});
            return ((statcsvserverResult)(results[0]));
        }
        
        /// <remarks/>
        public void statcsvserverAsync(string name) {
            this.statcsvserverAsync(name, null);
        }
        
        /// <remarks/>
        public void statcsvserverAsync(string name, object userState) {
            if ((this.statcsvserverOperationCompleted == null)) {
                this.statcsvserverOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatcsvserverOperationCompleted);
            }
            this.InvokeAsync("statcsvserver", new object[] {
                        name}, this.statcsvserverOperationCompleted, userState);
        }
        
        private void OnstatcsvserverOperationCompleted(object arg) {
            if ((this.statcsvserverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statcsvserverCompleted(this, new statcsvserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statdnsResult statdns() {
            object[] results = this.Invoke("statdns", new object[0]);
            return ((statdnsResult)(results[0]));
        }
        
        /// <remarks/>
        public void statdnsAsync() {
            this.statdnsAsync(null);
        }
        
        /// <remarks/>
        public void statdnsAsync(object userState) {
            if ((this.statdnsOperationCompleted == null)) {
                this.statdnsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatdnsOperationCompleted);
            }
            this.InvokeAsync("statdns", new object[0], this.statdnsOperationCompleted, userState);
        }
        
        private void OnstatdnsOperationCompleted(object arg) {
            if ((this.statdnsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statdnsCompleted(this, new statdnsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statdosResult statdos() {
            object[] results = this.Invoke("statdos", new object[0]);
            return ((statdosResult)(results[0]));
        }
        
        /// <remarks/>
        public void statdosAsync() {
            this.statdosAsync(null);
        }
        
        /// <remarks/>
        public void statdosAsync(object userState) {
            if ((this.statdosOperationCompleted == null)) {
                this.statdosOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatdosOperationCompleted);
            }
            this.InvokeAsync("statdos", new object[0], this.statdosOperationCompleted, userState);
        }
        
        private void OnstatdosOperationCompleted(object arg) {
            if ((this.statdosCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statdosCompleted(this, new statdosCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statdospolicyResult statdospolicy(string name) {
            object[] results = this.Invoke("statdospolicy", new object[] {
                        name});
            return ((statdospolicyResult)(results[0]));
        }
        
        /// <remarks/>
        public void statdospolicyAsync(string name) {
            this.statdospolicyAsync(name, null);
        }
        
        /// <remarks/>
        public void statdospolicyAsync(string name, object userState) {
            if ((this.statdospolicyOperationCompleted == null)) {
                this.statdospolicyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatdospolicyOperationCompleted);
            }
            this.InvokeAsync("statdospolicy", new object[] {
                        name}, this.statdospolicyOperationCompleted, userState);
        }
        
        private void OnstatdospolicyOperationCompleted(object arg) {
            if ((this.statdospolicyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statdospolicyCompleted(this, new statdospolicyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statgslbdomainResult statgslbdomain(string name) {
            object[] results = this.Invoke("statgslbdomain", new object[] {
                        name});
            return ((statgslbdomainResult)(results[0]));
        }
        
        /// <remarks/>
        public void statgslbdomainAsync(string name) {
            this.statgslbdomainAsync(name, null);
        }
        
        /// <remarks/>
        public void statgslbdomainAsync(string name, object userState) {
            if ((this.statgslbdomainOperationCompleted == null)) {
                this.statgslbdomainOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatgslbdomainOperationCompleted);
            }
            this.InvokeAsync("statgslbdomain", new object[] {
                        name}, this.statgslbdomainOperationCompleted, userState);
        }
        
        private void OnstatgslbdomainOperationCompleted(object arg) {
            if ((this.statgslbdomainCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statgslbdomainCompleted(this, new statgslbdomainCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statgslbsiteResult statgslbsite(string sitename) {
            object[] results = this.Invoke("statgslbsite", new object[] {
                        sitename});
            return ((statgslbsiteResult)(results[0]));
        }
        
        /// <remarks/>
        public void statgslbsiteAsync(string sitename) {
            this.statgslbsiteAsync(sitename, null);
        }
        
        /// <remarks/>
        public void statgslbsiteAsync(string sitename, object userState) {
            if ((this.statgslbsiteOperationCompleted == null)) {
                this.statgslbsiteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatgslbsiteOperationCompleted);
            }
            this.InvokeAsync("statgslbsite", new object[] {
                        sitename}, this.statgslbsiteOperationCompleted, userState);
        }
        
        private void OnstatgslbsiteOperationCompleted(object arg) {
            if ((this.statgslbsiteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statgslbsiteCompleted(this, new statgslbsiteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statgslbserviceResult statgslbservice(string servicename) {
            object[] results = this.Invoke("statgslbservice", new object[] {
                        servicename});
            return ((statgslbserviceResult)(results[0]));
        }
        
        /// <remarks/>
        public void statgslbserviceAsync(string servicename) {
            this.statgslbserviceAsync(servicename, null);
        }
        
        /// <remarks/>
        public void statgslbserviceAsync(string servicename, object userState) {
            if ((this.statgslbserviceOperationCompleted == null)) {
                this.statgslbserviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatgslbserviceOperationCompleted);
            }
            this.InvokeAsync("statgslbservice", new object[] {
                        servicename}, this.statgslbserviceOperationCompleted, userState);
        }
        
        private void OnstatgslbserviceOperationCompleted(object arg) {
            if ((this.statgslbserviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statgslbserviceCompleted(this, new statgslbserviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statgslbvserverResult statgslbvserver(string name) {
            object[] results = this.Invoke("statgslbvserver", new object[] {
                        name});
            return ((statgslbvserverResult)(results[0]));
        }
        
        /// <remarks/>
        public void statgslbvserverAsync(string name) {
            this.statgslbvserverAsync(name, null);
        }
        
        /// <remarks/>
        public void statgslbvserverAsync(string name, object userState) {
            if ((this.statgslbvserverOperationCompleted == null)) {
                this.statgslbvserverOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatgslbvserverOperationCompleted);
            }
            this.InvokeAsync("statgslbvserver", new object[] {
                        name}, this.statgslbvserverOperationCompleted, userState);
        }
        
        private void OnstatgslbvserverOperationCompleted(object arg) {
            if ((this.statgslbvserverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statgslbvserverCompleted(this, new statgslbvserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public stathanodeResult stathanode() {
            object[] results = this.Invoke("stathanode", new object[0]);
            return ((stathanodeResult)(results[0]));
        }
        
        /// <remarks/>
        public void stathanodeAsync() {
            this.stathanodeAsync(null);
        }
        
        /// <remarks/>
        public void stathanodeAsync(object userState) {
            if ((this.stathanodeOperationCompleted == null)) {
                this.stathanodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstathanodeOperationCompleted);
            }
            this.InvokeAsync("stathanode", new object[0], this.stathanodeOperationCompleted, userState);
        }
        
        private void OnstathanodeOperationCompleted(object arg) {
            if ((this.stathanodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.stathanodeCompleted(this, new stathanodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statlbvserverResult statlbvserver(string name) {
            object[] results = this.Invoke("statlbvserver", new object[] {
                        name});
            return ((statlbvserverResult)(results[0]));
        }
        
        /// <remarks/>
        public void statlbvserverAsync(string name) {
            this.statlbvserverAsync(name, null);
        }
        
        /// <remarks/>
        public void statlbvserverAsync(string name, object userState) {
            if ((this.statlbvserverOperationCompleted == null)) {
                this.statlbvserverOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatlbvserverOperationCompleted);
            }
            this.InvokeAsync("statlbvserver", new object[] {
                        name}, this.statlbvserverOperationCompleted, userState);
        }
        
        private void OnstatlbvserverOperationCompleted(object arg) {
            if ((this.statlbvserverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statlbvserverCompleted(this, new statlbvserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statbridgeResult statbridge() {
            object[] results = this.Invoke("statbridge", new object[0]);
            return ((statbridgeResult)(results[0]));
        }
        
        /// <remarks/>
        public void statbridgeAsync() {
            this.statbridgeAsync(null);
        }
        
        /// <remarks/>
        public void statbridgeAsync(object userState) {
            if ((this.statbridgeOperationCompleted == null)) {
                this.statbridgeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatbridgeOperationCompleted);
            }
            this.InvokeAsync("statbridge", new object[0], this.statbridgeOperationCompleted, userState);
        }
        
        private void OnstatbridgeOperationCompleted(object arg) {
            if ((this.statbridgeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statbridgeCompleted(this, new statbridgeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statinterfaceResult statinterface(string id) {
            object[] results = this.Invoke("statinterface", new object[] {
                        id});
            return ((statinterfaceResult)(results[0]));
        }
        
        /// <remarks/>
        public void statinterfaceAsync(string id) {
            this.statinterfaceAsync(id, null);
        }
        
        /// <remarks/>
        public void statinterfaceAsync(string id, object userState) {
            if ((this.statinterfaceOperationCompleted == null)) {
                this.statinterfaceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatinterfaceOperationCompleted);
            }
            this.InvokeAsync("statinterface", new object[] {
                        id}, this.statinterfaceOperationCompleted, userState);
        }
        
        private void OnstatinterfaceOperationCompleted(object arg) {
            if ((this.statinterfaceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statinterfaceCompleted(this, new statinterfaceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statvlanResult statvlan(uint id) {
            object[] results = this.Invoke("statvlan", new object[] {
                        id});
            return ((statvlanResult)(results[0]));
        }
        
        /// <remarks/>
        public void statvlanAsync(uint id) {
            this.statvlanAsync(id, null);
        }
        
        /// <remarks/>
        public void statvlanAsync(uint id, object userState) {
            if ((this.statvlanOperationCompleted == null)) {
                this.statvlanOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatvlanOperationCompleted);
            }
            this.InvokeAsync("statvlan", new object[] {
                        id}, this.statvlanOperationCompleted, userState);
        }
        
        private void OnstatvlanOperationCompleted(object arg) {
            if ((this.statvlanCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statvlanCompleted(this, new statvlanCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult login(string username, string password) {
            object[] results = this.Invoke("login", new object[] {
                        username,
                        password});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void loginAsync(string username, string password) {
            this.loginAsync(username, password, null);
        }
        
        /// <remarks/>
        public void loginAsync(string username, string password, object userState) {
            if ((this.loginOperationCompleted == null)) {
                this.loginOperationCompleted = new System.Threading.SendOrPostCallback(this.OnloginOperationCompleted);
            }
            this.InvokeAsync("login", new object[] {
                        username,
                        password}, this.loginOperationCompleted, userState);
        }
        
        private void OnloginOperationCompleted(object arg) {
            if ((this.loginCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.loginCompleted(this, new loginCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult loginchallengeresponse(string response) {
            object[] results = this.Invoke("loginchallengeresponse", new object[] {
                        response});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void loginchallengeresponseAsync(string response) {
            this.loginchallengeresponseAsync(response, null);
        }
        
        /// <remarks/>
        public void loginchallengeresponseAsync(string response, object userState) {
            if ((this.loginchallengeresponseOperationCompleted == null)) {
                this.loginchallengeresponseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnloginchallengeresponseOperationCompleted);
            }
            this.InvokeAsync("loginchallengeresponse", new object[] {
                        response}, this.loginchallengeresponseOperationCompleted, userState);
        }
        
        private void OnloginchallengeresponseOperationCompleted(object arg) {
            if ((this.loginchallengeresponseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.loginchallengeresponseCompleted(this, new loginchallengeresponseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult logout() {
            object[] results = this.Invoke("logout", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void logoutAsync() {
            this.logoutAsync(null);
        }
        
        /// <remarks/>
        public void logoutAsync(object userState) {
            if ((this.logoutOperationCompleted == null)) {
                this.logoutOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlogoutOperationCompleted);
            }
            this.InvokeAsync("logout", new object[0], this.logoutOperationCompleted, userState);
        }
        
        private void OnlogoutOperationCompleted(object arg) {
            if ((this.logoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.logoutCompleted(this, new logoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statnsaclResult statnsacl(string aclname) {
            object[] results = this.Invoke("statnsacl", new object[] {
                        aclname});
            return ((statnsaclResult)(results[0]));
        }
        
        /// <remarks/>
        public void statnsaclAsync(string aclname) {
            this.statnsaclAsync(aclname, null);
        }
        
        /// <remarks/>
        public void statnsaclAsync(string aclname, object userState) {
            if ((this.statnsaclOperationCompleted == null)) {
                this.statnsaclOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatnsaclOperationCompleted);
            }
            this.InvokeAsync("statnsacl", new object[] {
                        aclname}, this.statnsaclOperationCompleted, userState);
        }
        
        private void OnstatnsaclOperationCompleted(object arg) {
            if ((this.statnsaclCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statnsaclCompleted(this, new statnsaclCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statpqResult statpq() {
            object[] results = this.Invoke("statpq", new object[0]);
            return ((statpqResult)(results[0]));
        }
        
        /// <remarks/>
        public void statpqAsync() {
            this.statpqAsync(null);
        }
        
        /// <remarks/>
        public void statpqAsync(object userState) {
            if ((this.statpqOperationCompleted == null)) {
                this.statpqOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatpqOperationCompleted);
            }
            this.InvokeAsync("statpq", new object[0], this.statpqOperationCompleted, userState);
        }
        
        private void OnstatpqOperationCompleted(object arg) {
            if ((this.statpqCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statpqCompleted(this, new statpqCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statpqpolicyResult statpqpolicy(string policyname) {
            object[] results = this.Invoke("statpqpolicy", new object[] {
                        policyname});
            return ((statpqpolicyResult)(results[0]));
        }
        
        /// <remarks/>
        public void statpqpolicyAsync(string policyname) {
            this.statpqpolicyAsync(policyname, null);
        }
        
        /// <remarks/>
        public void statpqpolicyAsync(string policyname, object userState) {
            if ((this.statpqpolicyOperationCompleted == null)) {
                this.statpqpolicyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatpqpolicyOperationCompleted);
            }
            this.InvokeAsync("statpqpolicy", new object[] {
                        policyname}, this.statpqpolicyOperationCompleted, userState);
        }
        
        private void OnstatpqpolicyOperationCompleted(object arg) {
            if ((this.statpqpolicyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statpqpolicyCompleted(this, new statpqpolicyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statprotocoltcpResult statprotocoltcp() {
            object[] results = this.Invoke("statprotocoltcp", new object[0]);
            return ((statprotocoltcpResult)(results[0]));
        }
        
        /// <remarks/>
        public void statprotocoltcpAsync() {
            this.statprotocoltcpAsync(null);
        }
        
        /// <remarks/>
        public void statprotocoltcpAsync(object userState) {
            if ((this.statprotocoltcpOperationCompleted == null)) {
                this.statprotocoltcpOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatprotocoltcpOperationCompleted);
            }
            this.InvokeAsync("statprotocoltcp", new object[0], this.statprotocoltcpOperationCompleted, userState);
        }
        
        private void OnstatprotocoltcpOperationCompleted(object arg) {
            if ((this.statprotocoltcpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statprotocoltcpCompleted(this, new statprotocoltcpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statprotocolhttpResult statprotocolhttp() {
            object[] results = this.Invoke("statprotocolhttp", new object[0]);
            return ((statprotocolhttpResult)(results[0]));
        }
        
        /// <remarks/>
        public void statprotocolhttpAsync() {
            this.statprotocolhttpAsync(null);
        }
        
        /// <remarks/>
        public void statprotocolhttpAsync(object userState) {
            if ((this.statprotocolhttpOperationCompleted == null)) {
                this.statprotocolhttpOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatprotocolhttpOperationCompleted);
            }
            this.InvokeAsync("statprotocolhttp", new object[0], this.statprotocolhttpOperationCompleted, userState);
        }
        
        private void OnstatprotocolhttpOperationCompleted(object arg) {
            if ((this.statprotocolhttpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statprotocolhttpCompleted(this, new statprotocolhttpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statprotocolicmpResult statprotocolicmp() {
            object[] results = this.Invoke("statprotocolicmp", new object[0]);
            return ((statprotocolicmpResult)(results[0]));
        }
        
        /// <remarks/>
        public void statprotocolicmpAsync() {
            this.statprotocolicmpAsync(null);
        }
        
        /// <remarks/>
        public void statprotocolicmpAsync(object userState) {
            if ((this.statprotocolicmpOperationCompleted == null)) {
                this.statprotocolicmpOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatprotocolicmpOperationCompleted);
            }
            this.InvokeAsync("statprotocolicmp", new object[0], this.statprotocolicmpOperationCompleted, userState);
        }
        
        private void OnstatprotocolicmpOperationCompleted(object arg) {
            if ((this.statprotocolicmpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statprotocolicmpCompleted(this, new statprotocolicmpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statprotocolipv6Result statprotocolipv6() {
            object[] results = this.Invoke("statprotocolipv6", new object[0]);
            return ((statprotocolipv6Result)(results[0]));
        }
        
        /// <remarks/>
        public void statprotocolipv6Async() {
            this.statprotocolipv6Async(null);
        }
        
        /// <remarks/>
        public void statprotocolipv6Async(object userState) {
            if ((this.statprotocolipv6OperationCompleted == null)) {
                this.statprotocolipv6OperationCompleted = new System.Threading.SendOrPostCallback(this.Onstatprotocolipv6OperationCompleted);
            }
            this.InvokeAsync("statprotocolipv6", new object[0], this.statprotocolipv6OperationCompleted, userState);
        }
        
        private void Onstatprotocolipv6OperationCompleted(object arg) {
            if ((this.statprotocolipv6Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statprotocolipv6Completed(this, new statprotocolipv6CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statprotocolipResult statprotocolip() {
            object[] results = this.Invoke("statprotocolip", new object[0]);
            return ((statprotocolipResult)(results[0]));
        }
        
        /// <remarks/>
        public void statprotocolipAsync() {
            this.statprotocolipAsync(null);
        }
        
        /// <remarks/>
        public void statprotocolipAsync(object userState) {
            if ((this.statprotocolipOperationCompleted == null)) {
                this.statprotocolipOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatprotocolipOperationCompleted);
            }
            this.InvokeAsync("statprotocolip", new object[0], this.statprotocolipOperationCompleted, userState);
        }
        
        private void OnstatprotocolipOperationCompleted(object arg) {
            if ((this.statprotocolipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statprotocolipCompleted(this, new statprotocolipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statprotocoludpResult statprotocoludp() {
            object[] results = this.Invoke("statprotocoludp", new object[0]);
            return ((statprotocoludpResult)(results[0]));
        }
        
        /// <remarks/>
        public void statprotocoludpAsync() {
            this.statprotocoludpAsync(null);
        }
        
        /// <remarks/>
        public void statprotocoludpAsync(object userState) {
            if ((this.statprotocoludpOperationCompleted == null)) {
                this.statprotocoludpOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatprotocoludpOperationCompleted);
            }
            this.InvokeAsync("statprotocoludp", new object[0], this.statprotocoludpOperationCompleted, userState);
        }
        
        private void OnstatprotocoludpOperationCompleted(object arg) {
            if ((this.statprotocoludpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statprotocoludpCompleted(this, new statprotocoludpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statsnmpResult statsnmp() {
            object[] results = this.Invoke("statsnmp", new object[0]);
            return ((statsnmpResult)(results[0]));
        }
        
        /// <remarks/>
        public void statsnmpAsync() {
            this.statsnmpAsync(null);
        }
        
        /// <remarks/>
        public void statsnmpAsync(object userState) {
            if ((this.statsnmpOperationCompleted == null)) {
                this.statsnmpOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatsnmpOperationCompleted);
            }
            this.InvokeAsync("statsnmp", new object[0], this.statsnmpOperationCompleted, userState);
        }
        
        private void OnstatsnmpOperationCompleted(object arg) {
            if ((this.statsnmpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statsnmpCompleted(this, new statsnmpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statscResult statsc() {
            object[] results = this.Invoke("statsc", new object[0]);
            return ((statscResult)(results[0]));
        }
        
        /// <remarks/>
        public void statscAsync() {
            this.statscAsync(null);
        }
        
        /// <remarks/>
        public void statscAsync(object userState) {
            if ((this.statscOperationCompleted == null)) {
                this.statscOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatscOperationCompleted);
            }
            this.InvokeAsync("statsc", new object[0], this.statscOperationCompleted, userState);
        }
        
        private void OnstatscOperationCompleted(object arg) {
            if ((this.statscCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statscCompleted(this, new statscCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statscpolicyResult statscpolicy(string name) {
            object[] results = this.Invoke("statscpolicy", new object[] {
                        name});
            return ((statscpolicyResult)(results[0]));
        }
        
        /// <remarks/>
        public void statscpolicyAsync(string name) {
            this.statscpolicyAsync(name, null);
        }
        
        /// <remarks/>
        public void statscpolicyAsync(string name, object userState) {
            if ((this.statscpolicyOperationCompleted == null)) {
                this.statscpolicyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatscpolicyOperationCompleted);
            }
            this.InvokeAsync("statscpolicy", new object[] {
                        name}, this.statscpolicyOperationCompleted, userState);
        }
        
        private void OnstatscpolicyOperationCompleted(object arg) {
            if ((this.statscpolicyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statscpolicyCompleted(this, new statscpolicyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statsslResult statssl() {
            object[] results = this.Invoke("statssl", new object[0]);
            return ((statsslResult)(results[0]));
        }
        
        /// <remarks/>
        public void statsslAsync() {
            this.statsslAsync(null);
        }
        
        /// <remarks/>
        public void statsslAsync(object userState) {
            if ((this.statsslOperationCompleted == null)) {
                this.statsslOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatsslOperationCompleted);
            }
            this.InvokeAsync("statssl", new object[0], this.statsslOperationCompleted, userState);
        }
        
        private void OnstatsslOperationCompleted(object arg) {
            if ((this.statsslCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statsslCompleted(this, new statsslCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statsystemResult statsystem() {
            object[] results = this.Invoke("statsystem", new object[0]);
            return ((statsystemResult)(results[0]));
        }
        
        /// <remarks/>
        public void statsystemAsync() {
            this.statsystemAsync(null);
        }
        
        /// <remarks/>
        public void statsystemAsync(object userState) {
            if ((this.statsystemOperationCompleted == null)) {
                this.statsystemOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatsystemOperationCompleted);
            }
            this.InvokeAsync("statsystem", new object[0], this.statsystemOperationCompleted, userState);
        }
        
        private void OnstatsystemOperationCompleted(object arg) {
            if ((this.statsystemCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statsystemCompleted(this, new statsystemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statvpnResult statvpn() {
            object[] results = this.Invoke("statvpn", new object[0]);
            return ((statvpnResult)(results[0]));
        }
        
        /// <remarks/>
        public void statvpnAsync() {
            this.statvpnAsync(null);
        }
        
        /// <remarks/>
        public void statvpnAsync(object userState) {
            if ((this.statvpnOperationCompleted == null)) {
                this.statvpnOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatvpnOperationCompleted);
            }
            this.InvokeAsync("statvpn", new object[0], this.statvpnOperationCompleted, userState);
        }
        
        private void OnstatvpnOperationCompleted(object arg) {
            if ((this.statvpnCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statvpnCompleted(this, new statvpnCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public statvpnvserverResult statvpnvserver(string name) {
            object[] results = this.Invoke("statvpnvserver", new object[] {
                        name});
            return ((statvpnvserverResult)(results[0]));
        }
        
        /// <remarks/>
        public void statvpnvserverAsync(string name) {
            this.statvpnvserverAsync(name, null);
        }
        
        /// <remarks/>
        public void statvpnvserverAsync(string name, object userState) {
            if ((this.statvpnvserverOperationCompleted == null)) {
                this.statvpnvserverOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstatvpnvserverOperationCompleted);
            }
            this.InvokeAsync("statvpnvserver", new object[] {
                        name}, this.statvpnvserverOperationCompleted, userState);
        }
        
        private void OnstatvpnvserverOperationCompleted(object arg) {
            if ((this.statvpnvserverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.statvpnvserverCompleted(this, new statvpnvserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }    
}
