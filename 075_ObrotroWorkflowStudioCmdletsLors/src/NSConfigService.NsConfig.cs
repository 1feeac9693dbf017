#pragma warning disable 1591

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Convenience overload that passes null as the user state, so the Completed handler sees
        /// UserState as null.
        /// </summary>
        public void setnsconfig_pmtutimeoutAsync(uint pmtutimeout) {
            this.setnsconfig_pmtutimeoutAsync(pmtutimeout, null);
        }
        
        /// <summary>
        /// Starts the call and returns at once; the outcome arrives only through
        /// setnsconfig_pmtutimeoutCompleted. userState comes back unchanged in the event args and
        /// is the key CancelAsync uses to cancel this particular call.
        /// </summary>
        public void setnsconfig_pmtutimeoutAsync(uint pmtutimeout, object userState) {
            // The callback is created on the first async call of this operation and reused by
            // every later one, so one delegate serves all pending calls and only userState tells
            // them apart.
            if ((this.setnsconfig_pmtutimeoutOperationCompleted == null)) {
                this.setnsconfig_pmtutimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsconfig_pmtutimeoutOperationCompleted);
            }
            // The uint is boxed into the array. InvokeAsync maps array positions onto the
            // parameters of the method named below, so the count, order and types must match that
            // method's signature.
            object[] args_7 = new object[] {
                    pmtutimeout};
            // The name string must equal a method of this class that carries
            // SoapRpcMethodAttribute, because the base class finds serialization metadata by that
            // name. Renaming one without the other fails only at run time.
            this.InvokeAsync("setnsconfig_pmtutimeout", args_7, this.setnsconfig_pmtutimeoutOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when InvokeAsync finishes, with arg being the InvokeCompletedEventArgs built by the
        /// base class. It is posted through the synchronization context captured when the call
        /// started, so a UI subscriber runs on the thread that began the call.
        /// </summary>
        private void Onsetnsconfig_pmtutimeoutOperationCompleted(object arg) {
            // With no subscriber attached, the outcome, including any Error, is dropped without
            // notice.
            if ((this.setnsconfig_pmtutimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied into the typed args, so
                // subscribers should check Error and Cancelled before reading the result.
                this.setnsconfig_pmtutimeoutCompleted(this, new setnsconfig_pmtutimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// RPC style with SOAP encoding: the body element is named after the method in the request
        /// namespace, and the response's return value is read from the element named by the next
        /// attribute.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsconfig_ftpportrange(string ftpportrange) {
            // Blocks the calling thread until the response arrives. A SOAP fault from the server
            // surfaces as a SoapException thrown here, and a transport failure as a WebException.
            object[] results = this.Invoke("setnsconfig_ftpportrange", new object[] {
                        ftpportrange});
            // results[0] holds the deserialized return element. The cast throws
            // InvalidCastException if the response does not map to simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <summary>
        /// Stateless overload, so the completion is reported with UserState null.
        /// </summary>
        public void setnsconfig_ftpportrangeAsync(string ftpportrange) {
            this.setnsconfig_ftpportrangeAsync(ftpportrange, null);
        }
        
        /// <summary>
        /// Same flow as the pmtutimeout Async overload, carrying the port range string through
        /// unchanged; the string's format is not checked on this side.
        /// </summary>
        public void setnsconfig_ftpportrangeAsync(string ftpportrange, object userState) {
            if ((this.setnsconfig_ftpportrangeOperationCompleted == null)) {
                this.setnsconfig_ftpportrangeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsconfig_ftpportrangeOperationCompleted);
            }
            // A single-item array that matches the one string parameter of
            // setnsconfig_ftpportrange.
            object[] args_8 = new object[] {
                    ftpportrange};
            // Control returns before the server replies, and the completion comes back through
            // Onsetnsconfig_ftpportrangeOperationCompleted.
            this.InvokeAsync("setnsconfig_ftpportrange", args_8, this.setnsconfig_ftpportrangeOperationCompleted, userState);
        }
        
        private void Onsetnsconfig_ftpportrangeOperationCompleted(object arg) {
            if ((this.setnsconfig_ftpportrangeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the base-class data in setnsconfig_ftpportrangeCompletedEventArgs so
                // subscribers receive the result typed for this operation.
                this.setnsconfig_ftpportrangeCompleted(this, new setnsconfig_ftpportrangeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The unset operations take no parameters: each sends an empty argument array and expects
        /// one simpleResult back.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsconfig_nsvlan() {
            // For a call without arguments an empty array is passed, not null, matching the
            // zero-parameter signature that Invoke resolves by name.
            object[] results = this.Invoke("unsetnsconfig_nsvlan", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        /// <summary>
        /// Passing null here makes the shared completion path report UserState null.
        /// </summary>
        public void unsetnsconfig_nsvlanAsync() {
            this.unsetnsconfig_nsvlanAsync(null);
        }
        
        public void unsetnsconfig_nsvlanAsync(object userState) {
            // Each operation owns a separate callback field, so the first
            // unsetnsconfig_nsvlanAsync call allocates its delegate even if other operations
            // already created theirs.
            if ((this.unsetnsconfig_nsvlanOperationCompleted == null)) {
                this.unsetnsconfig_nsvlanOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsconfig_nsvlanOperationCompleted);
            }
            // Queues the request and returns; success or failure is reported only to
            // unsetnsconfig_nsvlanCompleted subscribers.
            this.InvokeAsync("unsetnsconfig_nsvlan", new object[0], this.unsetnsconfig_nsvlanOperationCompleted, userState);
        }
        
        private void Onunsetnsconfig_nsvlanOperationCompleted(object arg) {
            if ((this.unsetnsconfig_nsvlanCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The sender is this client instance, letting one handler serve several client
                // objects and tell them apart.
                this.unsetnsconfig_nsvlanCompleted(this, new unsetnsconfig_nsvlanCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsconfig_ftpportrange() {
            // Same empty-argument pattern; the server decides the value the setting returns to.
            object[] results = this.Invoke("unsetnsconfig_ftpportrange", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        public void unsetnsconfig_ftpportrangeAsync() {
            this.unsetnsconfig_ftpportrangeAsync(null);
        }
        
        public void unsetnsconfig_ftpportrangeAsync(object userState) {
            if ((this.unsetnsconfig_ftpportrangeOperationCompleted == null)) {
                this.unsetnsconfig_ftpportrangeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsconfig_ftpportrangeOperationCompleted);
            }
            // Completions of this operation go only to unsetnsconfig_ftpportrangeCompleted, never
            // to subscribers of another unset operation, because each uses its own callback and
            // event.
            this.InvokeAsync("unsetnsconfig_ftpportrange", new object[0], this.unsetnsconfig_ftpportrangeOperationCompleted, userState);
        }
        
        private void Onunsetnsconfig_ftpportrangeOperationCompleted(object arg) {
            if ((this.unsetnsconfig_ftpportrangeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsconfig_ftpportrangeCompleted(this, new unsetnsconfig_ftpportrangeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsconfig_ipaddress() {
            // Sends the unset request for ipaddress synchronously; as with every Invoke call here,
            // faults are thrown, not returned in simpleResult.
            object[] results = this.Invoke("unsetnsconfig_ipaddress", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        public void unsetnsconfig_ipaddressAsync() {
            this.unsetnsconfig_ipaddressAsync(null);
        }
        
        public void unsetnsconfig_ipaddressAsync(object userState) {
            if ((this.unsetnsconfig_ipaddressOperationCompleted == null)) {
                this.unsetnsconfig_ipaddressOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsconfig_ipaddressOperationCompleted);
            }
            // Uses the lazily created unsetnsconfig_ipaddressOperationCompleted callback assigned
            // just above, which is never null at this point.
            this.InvokeAsync("unsetnsconfig_ipaddress", new object[0], this.unsetnsconfig_ipaddressOperationCompleted, userState);
        }
        
        private void Onunsetnsconfig_ipaddressOperationCompleted(object arg) {
            if ((this.unsetnsconfig_ipaddressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsconfig_ipaddressCompleted(this, new unsetnsconfig_ipaddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsconfig_httpport() {
            // Blocking form; use the Async pair instead from a UI thread to avoid freezing it
            // while the request is in flight.
            object[] results = this.Invoke("unsetnsconfig_httpport", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        public void unsetnsconfig_httpportAsync() {
            this.unsetnsconfig_httpportAsync(null);
        }
        
        public void unsetnsconfig_httpportAsync(object userState) {
            if ((this.unsetnsconfig_httpportOperationCompleted == null)) {
                this.unsetnsconfig_httpportOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsconfig_httpportOperationCompleted);
            }
            // userState is passed straight through to InvokeAsync and later to the event args; it
            // is not inspected here.
            this.InvokeAsync("unsetnsconfig_httpport", new object[0], this.unsetnsconfig_httpportOperationCompleted, userState);
        }
        
        private void Onunsetnsconfig_httpportOperationCompleted(object arg) {
            if ((this.unsetnsconfig_httpportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsconfig_httpportCompleted(this, new unsetnsconfig_httpportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsconfig_maxconn() {
            // The returned simpleResult is whatever the server put in the return element; this
            // method adds no checks of its own.
            object[] results = this.Invoke("unsetnsconfig_maxconn", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        public void unsetnsconfig_maxconnAsync() {
            this.unsetnsconfig_maxconnAsync(null);
        }
        
        public void unsetnsconfig_maxconnAsync(object userState) {
            if ((this.unsetnsconfig_maxconnOperationCompleted == null)) {
                this.unsetnsconfig_maxconnOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsconfig_maxconnOperationCompleted);
            }
            // Another zero-argument async call; the pattern matches unsetnsconfig_nsvlanAsync
            // apart from the names.
            this.InvokeAsync("unsetnsconfig_maxconn", new object[0], this.unsetnsconfig_maxconnOperationCompleted, userState);
        }
        
        private void Onunsetnsconfig_maxconnOperationCompleted(object arg) {
            if ((this.unsetnsconfig_maxconnCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsconfig_maxconnCompleted(this, new unsetnsconfig_maxconnCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsconfig_maxreq() {
            // Synchronous unset for maxreq, sharing the attribute values of every other operation
            // here.
            object[] results = this.Invoke("unsetnsconfig_maxreq", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        public void unsetnsconfig_maxreqAsync() {
            this.unsetnsconfig_maxreqAsync(null);
        }
        
        public void unsetnsconfig_maxreqAsync(object userState) {
            if ((this.unsetnsconfig_maxreqOperationCompleted == null)) {
                this.unsetnsconfig_maxreqOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsconfig_maxreqOperationCompleted);
            }
            // The operation name string and the callback must refer to the same operation, or a
            // completion would be raised on the wrong event.
            this.InvokeAsync("unsetnsconfig_maxreq", new object[0], this.unsetnsconfig_maxreqOperationCompleted, userState);
        }
        
        private void Onunsetnsconfig_maxreqOperationCompleted(object arg) {
            if ((this.unsetnsconfig_maxreqCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsconfig_maxreqCompleted(this, new unsetnsconfig_maxreqCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsconfig_cip() {
            // Returns after the server answers; the cast on the next line assumes a simpleResult
            // came back.
            object[] results = this.Invoke("unsetnsconfig_cip", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        public void unsetnsconfig_cipAsync() {
            this.unsetnsconfig_cipAsync(null);
        }
        
        public void unsetnsconfig_cipAsync(object userState) {
            if ((this.unsetnsconfig_cipOperationCompleted == null)) {
                this.unsetnsconfig_cipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsconfig_cipOperationCompleted);
            }
            // Starts unsetnsconfig_cip without blocking; the callback runs later on the captured
            // context.
            this.InvokeAsync("unsetnsconfig_cip", new object[0], this.unsetnsconfig_cipOperationCompleted, userState);
        }
        
        private void Onunsetnsconfig_cipOperationCompleted(object arg) {
            if ((this.unsetnsconfig_cipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsconfig_cipCompleted(this, new unsetnsconfig_cipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsconfig_cipheader() {
            // Same zero-argument shape as unsetnsconfig_cip, under a separate operation name.
            object[] results = this.Invoke("unsetnsconfig_cipheader", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        public void unsetnsconfig_cipheaderAsync() {
            this.unsetnsconfig_cipheaderAsync(null);
        }
        
        public void unsetnsconfig_cipheaderAsync(object userState) {
            if ((this.unsetnsconfig_cipheaderOperationCompleted == null)) {
                this.unsetnsconfig_cipheaderOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsconfig_cipheaderOperationCompleted);
            }
            // Uses the cipheader callback field, which is separate from the one for
            // unsetnsconfig_cip despite the similar names.
            this.InvokeAsync("unsetnsconfig_cipheader", new object[0], this.unsetnsconfig_cipheaderOperationCompleted, userState);
        }
        
        private void Onunsetnsconfig_cipheaderOperationCompleted(object arg) {
            if ((this.unsetnsconfig_cipheaderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsconfig_cipheaderCompleted(this, new unsetnsconfig_cipheaderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsconfig_cookieversion() {
            // Blocking unset of cookieversion; the response decodes through the same return
            // element as the others.
            object[] results = this.Invoke("unsetnsconfig_cookieversion", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        public void unsetnsconfig_cookieversionAsync() {
            this.unsetnsconfig_cookieversionAsync(null);
        }
        
        public void unsetnsconfig_cookieversionAsync(object userState) {
            if ((this.unsetnsconfig_cookieversionOperationCompleted == null)) {
                this.unsetnsconfig_cookieversionOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsconfig_cookieversionOperationCompleted);
            }
            // Empty argument array plus the per-operation callback, following the shared async
            // pattern.
            this.InvokeAsync("unsetnsconfig_cookieversion", new object[0], this.unsetnsconfig_cookieversionOperationCompleted, userState);
        }
        
        private void Onunsetnsconfig_cookieversionOperationCompleted(object arg) {
            if ((this.unsetnsconfig_cookieversionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsconfig_cookieversionCompleted(this, new unsetnsconfig_cookieversionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsconfig_pmtumin() {
            // Synchronous unset for pmtumin; it pairs with the pmtutimeout unset that follows.
            object[] results = this.Invoke("unsetnsconfig_pmtumin", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        public void unsetnsconfig_pmtuminAsync() {
            this.unsetnsconfig_pmtuminAsync(null);
        }
        
        public void unsetnsconfig_pmtuminAsync(object userState) {
            if ((this.unsetnsconfig_pmtuminOperationCompleted == null)) {
                this.unsetnsconfig_pmtuminOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsconfig_pmtuminOperationCompleted);
            }
            // Completion is routed to Onunsetnsconfig_pmtuminOperationCompleted through the
            // callback field initialised above.
            this.InvokeAsync("unsetnsconfig_pmtumin", new object[0], this.unsetnsconfig_pmtuminOperationCompleted, userState);
        }
        
        private void Onunsetnsconfig_pmtuminOperationCompleted(object arg) {
            if ((this.unsetnsconfig_pmtuminCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsconfig_pmtuminCompleted(this, new unsetnsconfig_pmtuminCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsconfig_pmtutimeout() {
            // Zero-argument counterpart of the setnsconfig_pmtutimeout operation whose Async form
            // opens the class.
            object[] results = this.Invoke("unsetnsconfig_pmtutimeout", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        public void unsetnsconfig_pmtutimeoutAsync() {
            this.unsetnsconfig_pmtutimeoutAsync(null);
        }
        
        public void unsetnsconfig_pmtutimeoutAsync(object userState) {
            if ((this.unsetnsconfig_pmtutimeoutOperationCompleted == null)) {
                this.unsetnsconfig_pmtutimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsconfig_pmtutimeoutOperationCompleted);
            }
            // Queues the request; cancellation through CancelAsync needs the same userState object
            // passed here.
            this.InvokeAsync("unsetnsconfig_pmtutimeout", new object[0], this.unsetnsconfig_pmtutimeoutOperationCompleted, userState);
        }
        
        private void Onunsetnsconfig_pmtutimeoutOperationCompleted(object arg) {
            if ((this.unsetnsconfig_pmtutimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsconfig_pmtutimeoutCompleted(this, new unsetnsconfig_pmtutimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult savensconfig() {
            // Takes no arguments, so only the operation name distinguishes this request from the
            // unset operations sharing the SOAPAction.
            object[] results = this.Invoke("savensconfig", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        public void savensconfigAsync() {
            this.savensconfigAsync(null);
        }
        
        public void savensconfigAsync(object userState) {
            if ((this.savensconfigOperationCompleted == null)) {
                this.savensconfigOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsavensconfigOperationCompleted);
            }
            // Async form of savensconfig; completion reaches savensconfigCompleted subscribers
            // only.
            this.InvokeAsync("savensconfig", new object[0], this.savensconfigOperationCompleted, userState);
        }
        
        private void OnsavensconfigOperationCompleted(object arg) {
            if ((this.savensconfigCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event args carry the raw Results array; the typed
                // savensconfigCompletedEventArgs presents element 0 to subscribers.
                this.savensconfigCompleted(this, new savensconfigCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnsconfigResult getnsconfig() {
            // Unlike the set and unset calls, the cast here is to getnsconfigResult, the read
            // operation's own result type.
            object[] results = this.Invoke("getnsconfig", new object[0]);
            // An InvalidCastException here means the response did not deserialize to
            // getnsconfigResult.
            return ((getnsconfigResult)(results[0]));
        }
        
        public void getnsconfigAsync() {
            this.getnsconfigAsync(null);
        }
        
        public void getnsconfigAsync(object userState) {
            if ((this.getnsconfigOperationCompleted == null)) {
                this.getnsconfigOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetnsconfigOperationCompleted);
            }
            // Reading the configuration asynchronously follows the same path as the writes and
            // differs only in the result type the event args expose.
            this.InvokeAsync("getnsconfig", new object[0], this.getnsconfigOperationCompleted, userState);
        }
        
        private void OngetnsconfigOperationCompleted(object arg) {
            if ((this.getnsconfigCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // getnsconfigCompletedEventArgs is built from the same four fields as every other
                // completion.
                this.getnsconfigCompleted(this, new getnsconfigCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnshostname_hostname(string hostname) {
            // The hostname string is sent as the single positional argument without local
            // validation.
            object[] results = this.Invoke("setnshostname_hostname", new object[] {
                        hostname});
            return ((simpleResult)(results[0]));
        }
        
        public void setnshostname_hostnameAsync(string hostname) {
            this.setnshostname_hostnameAsync(hostname, null);
        }
        
        public void setnshostname_hostnameAsync(string hostname, object userState) {
            if ((this.setnshostname_hostnameOperationCompleted == null)) {
                this.setnshostname_hostnameOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnshostname_hostnameOperationCompleted);
            }
            // The local array name differs from the other Async methods but plays the same role:
            // one item per parameter, in declaration order.
            object[] args_21 = new object[] {
                    hostname};
            // Results come back through setnshostname_hostnameCompleted once the server replies.
            this.InvokeAsync("setnshostname_hostname", args_21, this.setnshostname_hostnameOperationCompleted, userState);
        }
        
        private void Onsetnshostname_hostnameOperationCompleted(object arg) {
            if ((this.setnshostname_hostnameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnshostname_hostnameCompleted(this, new setnshostname_hostnameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnshostnameResult getnshostname() {
            // Returns getnshostnameResult, the second read operation alongside getnsconfig.
            object[] results = this.Invoke("getnshostname", new object[0]);
            return ((getnshostnameResult)(results[0]));
        }
        
        public void getnshostnameAsync() {
            this.getnshostnameAsync(null);
        }
        
        public void getnshostnameAsync(object userState) {
            if ((this.getnshostnameOperationCompleted == null)) {
                this.getnshostnameOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetnshostnameOperationCompleted);
            }
            // Zero-argument async read; the callback field is created on the first call.
            this.InvokeAsync("getnshostname", new object[0], this.getnshostnameOperationCompleted, userState);
        }
        
        private void OngetnshostnameOperationCompleted(object arg) {
            if ((this.getnshostnameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getnshostnameCompleted(this, new getnshostnameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult addnsacl(string aclname, extaclactionEnum aclaction, uint ttl, bool established, uint icmptype, uint icmpcode) {
            // Six positional values in declaration order. For example, addnsacl("acl1", a, 60,
            // true, 0, 0) builds {"acl1", a, 60u, true, 0u, 0u}; swapping ttl and icmptype would
            // send values under the wrong parameter, and the compiler would not catch it, since
            // both are uint.
            object[] results = this.Invoke("addnsacl", new object[] {
                        aclname,
                        aclaction,
                        ttl,
                        established,
                        icmptype,
                        icmpcode});
            return ((simpleResult)(results[0]));
        }
        
        /// <summary>
        /// Forwards all six arguments and a null user state to the full overload.
        /// </summary>
        public void addnsaclAsync(string aclname, extaclactionEnum aclaction, uint ttl, bool established, uint icmptype, uint icmpcode) {
            this.addnsaclAsync(aclname, aclaction, ttl, established, icmptype, icmpcode, null);
        }
        
        public void addnsaclAsync(string aclname, extaclactionEnum aclaction, uint ttl, bool established, uint icmptype, uint icmpcode, object userState) {
            if ((this.addnsaclOperationCompleted == null)) {
                this.addnsaclOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddnsaclOperationCompleted);
            }
            // Must mirror the array in addnsacl exactly, since both go through the same named
            // method's parameter list.
            object[] args_19 = new object[] {
                    aclname,
                    aclaction,
                    ttl,
                    established,
                    icmptype,
                    icmpcode};
            // Completion is reported through addnsaclCompleted, with the six inputs not echoed
            // back, so callers needing them should put them in userState.
            this.InvokeAsync("addnsacl", args_19, this.addnsaclOperationCompleted, userState);
        }
        
        private void OnaddnsaclOperationCompleted(object arg) {
            if ((this.addnsaclCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addnsaclCompleted(this, new addnsaclCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult rmnsacl(string aclname) {
            // Removes by name alone: the aclname string is the only argument sent.
            object[] results = this.Invoke("rmnsacl", new object[] {
                        aclname});
            return ((simpleResult)(results[0]));
        }
        
        public void rmnsaclAsync(string aclname) {
            this.rmnsaclAsync(aclname, null);
        }
        
        public void rmnsaclAsync(string aclname, object userState) {
            if ((this.rmnsaclOperationCompleted == null)) {
                this.rmnsaclOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrmnsaclOperationCompleted);
            }
            // The single-item array matches rmnsacl's one string parameter.
            object[] args_20 = new object[] {
                    aclname};
            // Starts the removal asynchronously; any fault appears in Error on the
            // rmnsaclCompleted args and is not thrown.
            this.InvokeAsync("rmnsacl", args_20, this.rmnsaclOperationCompleted, userState);
        }
        
        private void OnrmnsaclOperationCompleted(object arg) {
            if ((this.rmnsaclCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.rmnsaclCompleted(this, new rmnsaclCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsacl_aclaction(string aclname, extaclactionEnum aclaction) {
            // Sends the ACL name followed by the new action, in that order, matching the method
            // signature.
            object[] results = this.Invoke("setnsacl_aclaction", new object[] {
                        aclname,
                        aclaction});
            return ((simpleResult)(results[0]));
        }
        
        public void setnsacl_aclactionAsync(string aclname, extaclactionEnum aclaction) {
            this.setnsacl_aclactionAsync(aclname, aclaction, null);
        }
        
        public void setnsacl_aclactionAsync(string aclname, extaclactionEnum aclaction, object userState) {
            if ((this.setnsacl_aclactionOperationCompleted == null)) {
                this.setnsacl_aclactionOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsacl_aclactionOperationCompleted);
            }
            // Same two items in the same order as the synchronous call builds, so both paths
            // serialize identically.
            object[] args_22 = new object[] {
                    aclname,
                    aclaction};
            // Returns at once; the updated result arrives through
            // Onsetnsacl_aclactionOperationCompleted.
            this.InvokeAsync("setnsacl_aclaction", args_22, this.setnsacl_aclactionOperationCompleted, userState);
        }
        
        private void Onsetnsacl_aclactionOperationCompleted(object arg) {
            if ((this.setnsacl_aclactionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises setnsacl_aclactionCompleted with typed args when at least one handler is
                // attached, and does nothing otherwise.
                this.setnsacl_aclactionCompleted(this, new setnsacl_aclactionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}

#pragma warning restore 1591
