/*
 * Sends single-setting change requests for the object named by the name argument as SOAP RPC
 * calls, built on the SoapHttpClientProtocol base class. Most operations come as three parts: a
 * blocking method that calls Invoke and casts the first returned element to simpleResult, and two
 * Async overloads, the shorter of which forwards a null userState to the longer. The longer
 * overload creates a SendOrPostCallback on first use, caches it in a per-operation field and hands
 * it to InvokeAsync. When the request finishes, the base class calls that delegate, which copies
 * the outcome into an operation-specific event-args object and raises the matching Completed event
 * if a handler is attached. All operations here share one SOAP action and one namespace, so the
 * operation name passed to Invoke is what makes the request bodies differ.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Completion callback for the setlbvserver_m operation, called by the base class once the
        /// asynchronous request ends. If no handler is attached to setlbvserver_mCompleted, the
        /// outcome, including any error, is dropped without notice.
        /// </summary>
        private void Onsetlbvserver_mOperationCompleted(object arg) {
            if ((this.setlbvserver_mCompleted != null)) {
                // The cast holds because InvokeAsync passes its own InvokeCompletedEventArgs as
                // the callback argument. Any other object here would raise InvalidCastException.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed on as they are. Handlers
                // therefore get back the same userState object given to the Async call and can use
                // it to match the reply to its request.
                this.setlbvserver_mCompleted(this, new setlbvserver_mCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The SOAPAction "urn:NSConfigAction" and the request and response namespace
        /// "urn:NSConfig" match the other operations here. The return attribute names the response
        /// element "return", and its decoded value is what Invoke places first in its result array.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_datalength(string name, uint datalength) {
            // This string must equal the method's own name, because Invoke uses it to look up the
            // SOAP metadata built from the attributes above. Renaming the method without changing
            // the string makes the call fail at run time. A SOAP fault from the server comes back
            // as an exception thrown from Invoke, not as a returned value.
            object[] results = this.Invoke("setlbvserver_datalength", new object[] {
                        name,
                        datalength});
            // Invoke returns the return value first, followed by any out parameters. This method
            // has none, so results holds just the decoded simpleResult at index 0.
            return ((simpleResult)(results[0]));
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState. Handlers then get a null UserState
        /// and cannot tell two overlapping datalength calls apart by it.
        /// </summary>
        public void setlbvserver_datalengthAsync(string name, uint datalength) {
            this.setlbvserver_datalengthAsync(name, datalength, null);
        }
        
        public void setlbvserver_datalengthAsync(string name, uint datalength, object userState) {
            // The callback delegate is built on the first asynchronous call and kept in the field.
            // Later calls on the same instance reuse it rather than allocating a new delegate each
            // time.
            if ((this.setlbvserver_datalengthOperationCompleted == null)) {
                this.setlbvserver_datalengthOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_datalengthOperationCompleted);
            }
            // Returns at once while the request runs in the background. The cached callback is
            // later run through the synchronization context captured when this call was made; in a
            // forms application, for example, that is the UI thread that started it.
            this.InvokeAsync("setlbvserver_datalength", new object[] {
                        name,
                        datalength}, this.setlbvserver_datalengthOperationCompleted, userState);
        }
        
        /// <summary>
        /// Turns the untyped completion into the typed setlbvserver_datalengthCompleted event and
        /// does nothing else. A caller who never subscribes never learns whether the change
        /// succeeded.
        /// </summary>
        private void Onsetlbvserver_datalengthOperationCompleted(object arg) {
            if ((this.setlbvserver_datalengthCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A failed request is not thrown here. It reaches handlers only through the Error
                // value carried in the new event args.
                this.setlbvserver_datalengthCompleted(this, new setlbvserver_datalengthCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_dataoffset(string name, uint dataoffset) {
            object[] results = this.Invoke("setlbvserver_dataoffset", new object[] {
                        name,
                        dataoffset});
            // If the decoded response held something other than a simpleResult at index 0, this
            // cast would throw InvalidCastException on the calling thread.
            return ((simpleResult)(results[0]));
        }
        
        public void setlbvserver_dataoffsetAsync(string name, uint dataoffset) {
            this.setlbvserver_dataoffsetAsync(name, dataoffset, null);
        }
        
        /// <summary>
        /// userState is not sent to the server. It only travels with the pending call and comes
        /// back through the completion event args.
        /// </summary>
        public void setlbvserver_dataoffsetAsync(string name, uint dataoffset, object userState) {
            if ((this.setlbvserver_dataoffsetOperationCompleted == null)) {
                this.setlbvserver_dataoffsetOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_dataoffsetOperationCompleted);
            }
            // Reuses the dataoffset callback cached just above. The operation name and the
            // argument order here must stay in step with the blocking setlbvserver_dataoffset.
            this.InvokeAsync("setlbvserver_dataoffset", new object[] {
                        name,
                        dataoffset}, this.setlbvserver_dataoffsetOperationCompleted, userState);
        }
        
        private void Onsetlbvserver_dataoffsetOperationCompleted(object arg) {
            if ((this.setlbvserver_dataoffsetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_dataoffsetCompleted(this, new setlbvserver_dataoffsetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_sessionless(string name, enabledisabledEnum sessionless) {
            object[] results = this.Invoke("setlbvserver_sessionless", new object[] {
                        name,
                        sessionless});
            return ((simpleResult)(results[0]));
        }
        
        public void setlbvserver_sessionlessAsync(string name, enabledisabledEnum sessionless) {
            // Forwards a null userState to the three-argument overload below.
            this.setlbvserver_sessionlessAsync(name, sessionless, null);
        }
        
        public void setlbvserver_sessionlessAsync(string name, enabledisabledEnum sessionless, object userState) {
            // Each operation keeps its own cached callback field. The sessionless completion is
            // therefore routed only to setlbvserver_sessionlessCompleted, even when calls to other
            // operations overlap with it.
            if ((this.setlbvserver_sessionlessOperationCompleted == null)) {
                this.setlbvserver_sessionlessOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_sessionlessOperationCompleted);
            }
            this.InvokeAsync("setlbvserver_sessionless", new object[] {
                        name,
                        sessionless}, this.setlbvserver_sessionlessOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises setlbvserver_sessionlessCompleted only when at least one handler is attached;
        /// otherwise the result is discarded.
        /// </summary>
        private void Onsetlbvserver_sessionlessOperationCompleted(object arg) {
            if ((this.setlbvserver_sessionlessCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_sessionlessCompleted(this, new setlbvserver_sessionlessCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_connfailover(string name, enabledisabledEnum connfailover) {
            object[] results = this.Invoke("setlbvserver_connfailover", new object[] {
                        name,
                        connfailover});
            return ((simpleResult)(results[0]));
        }
        
        public void setlbvserver_connfailoverAsync(string name, enabledisabledEnum connfailover) {
            this.setlbvserver_connfailoverAsync(name, connfailover, null);
        }
        
        public void setlbvserver_connfailoverAsync(string name, enabledisabledEnum connfailover, object userState) {
            if ((this.setlbvserver_connfailoverOperationCompleted == null)) {
                this.setlbvserver_connfailoverOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_connfailoverOperationCompleted);
            }
            // The operation name string and the two-element argument array must match the blocking
            // setlbvserver_connfailover, or the request targets a different remote operation.
            this.InvokeAsync("setlbvserver_connfailover", new object[] {
                        name,
                        connfailover}, this.setlbvserver_connfailoverOperationCompleted, userState);
        }
        
        private void Onsetlbvserver_connfailoverOperationCompleted(object arg) {
            // Without a subscriber to setlbvserver_connfailoverCompleted, a failed connfailover
            // change goes unnoticed by the caller.
            if ((this.setlbvserver_connfailoverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_connfailoverCompleted(this, new setlbvserver_connfailoverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_backupvserver(string name, string backupvserver) {
            object[] results = this.Invoke("setlbvserver_backupvserver", new object[] {
                        name,
                        backupvserver});
            return ((simpleResult)(results[0]));
        }
        
        public void setlbvserver_backupvserverAsync(string name, string backupvserver) {
            this.setlbvserver_backupvserverAsync(name, backupvserver, null);
        }
        
        /// <summary>
        /// Starts the backupvserver change without blocking. Completion is reported only through
        /// setlbvserver_backupvserverCompleted, after the callback created here on first use runs.
        /// </summary>
        public void setlbvserver_backupvserverAsync(string name, string backupvserver, object userState) {
            if ((this.setlbvserver_backupvserverOperationCompleted == null)) {
                this.setlbvserver_backupvserverOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_backupvserverOperationCompleted);
            }
            this.InvokeAsync("setlbvserver_backupvserver", new object[] {
                        name,
                        backupvserver}, this.setlbvserver_backupvserverOperationCompleted, userState);
        }
        
        private void Onsetlbvserver_backupvserverOperationCompleted(object arg) {
            if ((this.setlbvserver_backupvserverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_backupvserverCompleted(this, new setlbvserver_backupvserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_redirecturl(string name, string redirecturl) {
            object[] results = this.Invoke("setlbvserver_redirecturl", new object[] {
                        name,
                        redirecturl});
            return ((simpleResult)(results[0]));
        }
        
        public void setlbvserver_redirecturlAsync(string name, string redirecturl) {
            this.setlbvserver_redirecturlAsync(name, redirecturl, null);
        }
        
        public void setlbvserver_redirecturlAsync(string name, string redirecturl, object userState) {
            if ((this.setlbvserver_redirecturlOperationCompleted == null)) {
                this.setlbvserver_redirecturlOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_redirecturlOperationCompleted);
            }
            // Queues the redirecturl request. The callback field filled in just above is what
            // links its completion to setlbvserver_redirecturlCompleted.
            this.InvokeAsync("setlbvserver_redirecturl", new object[] {
                        name,
                        redirecturl}, this.setlbvserver_redirecturlOperationCompleted, userState);
        }
        
        private void Onsetlbvserver_redirecturlOperationCompleted(object arg) {
            if ((this.setlbvserver_redirecturlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_redirecturlCompleted(this, new setlbvserver_redirecturlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_cacheable(string name, yesnoEnum cacheable) {
            object[] results = this.Invoke("setlbvserver_cacheable", new object[] {
                        name,
                        cacheable});
            return ((simpleResult)(results[0]));
        }
        
        public void setlbvserver_cacheableAsync(string name, yesnoEnum cacheable) {
            this.setlbvserver_cacheableAsync(name, cacheable, null);
        }
        
        public void setlbvserver_cacheableAsync(string name, yesnoEnum cacheable, object userState) {
            if ((this.setlbvserver_cacheableOperationCompleted == null)) {
                this.setlbvserver_cacheableOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_cacheableOperationCompleted);
            }
            // The cacheable value is boxed into the argument array and serialized only when the
            // request is built.
            this.InvokeAsync("setlbvserver_cacheable", new object[] {
                        name,
                        cacheable}, this.setlbvserver_cacheableOperationCompleted, userState);
        }
        
        private void Onsetlbvserver_cacheableOperationCompleted(object arg) {
            if ((this.setlbvserver_cacheableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_cacheableCompleted(this, new setlbvserver_cacheableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_clttimeout(string name, uint clttimeout) {
            object[] results = this.Invoke("setlbvserver_clttimeout", new object[] {
                        name,
                        clttimeout});
            return ((simpleResult)(results[0]));
        }
        
        public void setlbvserver_clttimeoutAsync(string name, uint clttimeout) {
            this.setlbvserver_clttimeoutAsync(name, clttimeout, null);
        }
        
        public void setlbvserver_clttimeoutAsync(string name, uint clttimeout, object userState) {
            // Lazy set-up of the clttimeout completion delegate, shared by every later
            // asynchronous clttimeout call on this instance.
            if ((this.setlbvserver_clttimeoutOperationCompleted == null)) {
                this.setlbvserver_clttimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_clttimeoutOperationCompleted);
            }
            this.InvokeAsync("setlbvserver_clttimeout", new object[] {
                        name,
                        clttimeout}, this.setlbvserver_clttimeoutOperationCompleted, userState);
        }
        
        private void Onsetlbvserver_clttimeoutOperationCompleted(object arg) {
            if ((this.setlbvserver_clttimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_clttimeoutCompleted(this, new setlbvserver_clttimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_somethod(string name, spillovermethodsEnum somethod) {
            object[] results = this.Invoke("setlbvserver_somethod", new object[] {
                        name,
                        somethod});
            return ((simpleResult)(results[0]));
        }
        
        public void setlbvserver_somethodAsync(string name, spillovermethodsEnum somethod) {
            this.setlbvserver_somethodAsync(name, somethod, null);
        }
        
        public void setlbvserver_somethodAsync(string name, spillovermethodsEnum somethod, object userState) {
            if ((this.setlbvserver_somethodOperationCompleted == null)) {
                this.setlbvserver_somethodOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_somethodOperationCompleted);
            }
            this.InvokeAsync("setlbvserver_somethod", new object[] {
                        name,
                        somethod}, this.setlbvserver_somethodOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion bridge for somethod. Error, Cancelled and UserState arrive unchanged in
        /// setlbvserver_somethodCompletedEventArgs.
        /// </summary>
        private void Onsetlbvserver_somethodOperationCompleted(object arg) {
            if ((this.setlbvserver_somethodCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_somethodCompleted(this, new setlbvserver_somethodCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_sopersistence(string name, enabledisabledEnum sopersistence) {
            object[] results = this.Invoke("setlbvserver_sopersistence", new object[] {
                        name,
                        sopersistence});
            return ((simpleResult)(results[0]));
        }
        
        public void setlbvserver_sopersistenceAsync(string name, enabledisabledEnum sopersistence) {
            this.setlbvserver_sopersistenceAsync(name, sopersistence, null);
        }
        
        public void setlbvserver_sopersistenceAsync(string name, enabledisabledEnum sopersistence, object userState) {
            if ((this.setlbvserver_sopersistenceOperationCompleted == null)) {
                this.setlbvserver_sopersistenceOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_sopersistenceOperationCompleted);
            }
            this.InvokeAsync("setlbvserver_sopersistence", new object[] {
                        name,
                        sopersistence}, this.setlbvserver_sopersistenceOperationCompleted, userState);
        }
        
        private void Onsetlbvserver_sopersistenceOperationCompleted(object arg) {
            if ((this.setlbvserver_sopersistenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_sopersistenceCompleted(this, new setlbvserver_sopersistenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_sopersistencetimeout(string name, uint sopersistencetimeout) {
            object[] results = this.Invoke("setlbvserver_sopersistencetimeout", new object[] {
                        name,
                        sopersistencetimeout});
            return ((simpleResult)(results[0]));
        }
        
        public void setlbvserver_sopersistencetimeoutAsync(string name, uint sopersistencetimeout) {
            this.setlbvserver_sopersistencetimeoutAsync(name, sopersistencetimeout, null);
        }
        
        public void setlbvserver_sopersistencetimeoutAsync(string name, uint sopersistencetimeout, object userState) {
            if ((this.setlbvserver_sopersistencetimeoutOperationCompleted == null)) {
                this.setlbvserver_sopersistencetimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_sopersistencetimeoutOperationCompleted);
            }
            this.InvokeAsync("setlbvserver_sopersistencetimeout", new object[] {
                        name,
                        sopersistencetimeout}, this.setlbvserver_sopersistencetimeoutOperationCompleted, userState);
        }
        
        private void Onsetlbvserver_sopersistencetimeoutOperationCompleted(object arg) {
            if ((this.setlbvserver_sopersistencetimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_sopersistencetimeoutCompleted(this, new setlbvserver_sopersistencetimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_sothreshold(string name, uint sothreshold) {
            object[] results = this.Invoke("setlbvserver_sothreshold", new object[] {
                        name,
                        sothreshold});
            return ((simpleResult)(results[0]));
        }
        
        public void setlbvserver_sothresholdAsync(string name, uint sothreshold) {
            this.setlbvserver_sothresholdAsync(name, sothreshold, null);
        }
        
        public void setlbvserver_sothresholdAsync(string name, uint sothreshold, object userState) {
            if ((this.setlbvserver_sothresholdOperationCompleted == null)) {
                this.setlbvserver_sothresholdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_sothresholdOperationCompleted);
            }
            // Queues the sothreshold request under its own operation name and cached callback.
            this.InvokeAsync("setlbvserver_sothreshold", new object[] {
                        name,
                        sothreshold}, this.setlbvserver_sothresholdOperationCompleted, userState);
        }
        
        private void Onsetlbvserver_sothresholdOperationCompleted(object arg) {
            if ((this.setlbvserver_sothresholdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_sothresholdCompleted(this, new setlbvserver_sothresholdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_redirectportrewrite(string name, enabledisabledEnum redirectportrewrite) {
            object[] results = this.Invoke("setlbvserver_redirectportrewrite", new object[] {
                        name,
                        redirectportrewrite});
            return ((simpleResult)(results[0]));
        }
        
        public void setlbvserver_redirectportrewriteAsync(string name, enabledisabledEnum redirectportrewrite) {
            this.setlbvserver_redirectportrewriteAsync(name, redirectportrewrite, null);
        }
        
        public void setlbvserver_redirectportrewriteAsync(string name, enabledisabledEnum redirectportrewrite, object userState) {
            if ((this.setlbvserver_redirectportrewriteOperationCompleted == null)) {
                this.setlbvserver_redirectportrewriteOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_redirectportrewriteOperationCompleted);
            }
            this.InvokeAsync("setlbvserver_redirectportrewrite", new object[] {
                        name,
                        redirectportrewrite}, this.setlbvserver_redirectportrewriteOperationCompleted, userState);
        }
        
        private void Onsetlbvserver_redirectportrewriteOperationCompleted(object arg) {
            if ((this.setlbvserver_redirectportrewriteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_redirectportrewriteCompleted(this, new setlbvserver_redirectportrewriteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_downstateflush(string name, enabledisabledEnum downstateflush) {
            object[] results = this.Invoke("setlbvserver_downstateflush", new object[] {
                        name,
                        downstateflush});
            return ((simpleResult)(results[0]));
        }
        
        public void setlbvserver_downstateflushAsync(string name, enabledisabledEnum downstateflush) {
            this.setlbvserver_downstateflushAsync(name, downstateflush, null);
        }
        
        public void setlbvserver_downstateflushAsync(string name, enabledisabledEnum downstateflush, object userState) {
            if ((this.setlbvserver_downstateflushOperationCompleted == null)) {
                this.setlbvserver_downstateflushOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_downstateflushOperationCompleted);
            }
            this.InvokeAsync("setlbvserver_downstateflush", new object[] {
                        name,
                        downstateflush}, this.setlbvserver_downstateflushOperationCompleted, userState);
        }
        
        private void Onsetlbvserver_downstateflushOperationCompleted(object arg) {
            if ((this.setlbvserver_downstateflushCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_downstateflushCompleted(this, new setlbvserver_downstateflushCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_insertvserveripport(string name, vipinsertEnum insertvserveripport, string vipheader) {
            // The argument array has three elements in signature order: name, insertvserveripport,
            // vipheader. Reordering them would pair values with the wrong parameters during
            // serialization.
            object[] results = this.Invoke("setlbvserver_insertvserveripport", new object[] {
                        name,
                        insertvserveripport,
                        vipheader});
            return ((simpleResult)(results[0]));
        }
        
        public void setlbvserver_insertvserveripportAsync(string name, vipinsertEnum insertvserveripport, string vipheader) {
            this.setlbvserver_insertvserveripportAsync(name, insertvserveripport, vipheader, null);
        }
        
        public void setlbvserver_insertvserveripportAsync(string name, vipinsertEnum insertvserveripport, string vipheader, object userState) {
            if ((this.setlbvserver_insertvserveripportOperationCompleted == null)) {
                this.setlbvserver_insertvserveripportOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_insertvserveripportOperationCompleted);
            }
            // The asynchronous form sends the same three arguments in the same order as the
            // blocking call above.
            this.InvokeAsync("setlbvserver_insertvserveripport", new object[] {
                        name,
                        insertvserveripport,
                        vipheader}, this.setlbvserver_insertvserveripportOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion bridge for the three-argument operation. Its event args are built the same
        /// way as for the two-argument ones.
        /// </summary>
        private void Onsetlbvserver_insertvserveripportOperationCompleted(object arg) {
            if ((this.setlbvserver_insertvserveripportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_insertvserveripportCompleted(this, new setlbvserver_insertvserveripportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbvserver_backupvserver(string name) {
            object[] results = this.Invoke("unsetlbvserver_backupvserver", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetlbvserver_backupvserverAsync(string name) {
            this.unsetlbvserver_backupvserverAsync(name, null);
        }
        
        /// <summary>
        /// Starts the backupvserver clearing request without blocking and reports back through
        /// unsetlbvserver_backupvserverCompleted.
        /// </summary>
        public void unsetlbvserver_backupvserverAsync(string name, object userState) {
            if ((this.unsetlbvserver_backupvserverOperationCompleted == null)) {
                this.unsetlbvserver_backupvserverOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_backupvserverOperationCompleted);
            }
            this.InvokeAsync("unsetlbvserver_backupvserver", new object[] {
                        name}, this.unsetlbvserver_backupvserverOperationCompleted, userState);
        }
        
        private void Onunsetlbvserver_backupvserverOperationCompleted(object arg) {
            if ((this.unsetlbvserver_backupvserverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbvserver_backupvserverCompleted(this, new unsetlbvserver_backupvserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbvserver_redirecturl(string name) {
            object[] results = this.Invoke("unsetlbvserver_redirecturl", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetlbvserver_redirecturlAsync(string name) {
            this.unsetlbvserver_redirecturlAsync(name, null);
        }
        
        public void unsetlbvserver_redirecturlAsync(string name, object userState) {
            if ((this.unsetlbvserver_redirecturlOperationCompleted == null)) {
                this.unsetlbvserver_redirecturlOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_redirecturlOperationCompleted);
            }
            // Queues the redirecturl clearing request. When it finishes, the callback cached in
            // unsetlbvserver_redirecturlOperationCompleted runs, and userState comes back
            // unchanged in its args.
            this.InvokeAsync("unsetlbvserver_redirecturl", new object[] {
                        name}, this.unsetlbvserver_redirecturlOperationCompleted, userState);
        }
    }
}
