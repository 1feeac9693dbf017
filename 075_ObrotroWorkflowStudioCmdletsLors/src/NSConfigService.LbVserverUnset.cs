/*
 * Sends SOAP RPC calls that each pass a single name string to the remote service under the
 * operation's own name and return a simpleResult. Every operation has three entry points: a
 * blocking method that calls Invoke and casts the first returned element, an Async overload that
 * forwards a null userState, and an Async overload that lazily builds a SendOrPostCallback field
 * and starts InvokeAsync. When an async call finishes, the matching private On…OperationCompleted
 * handler repackages the InvokeCompletedEventArgs and raises that operation's Completed event, if
 * anything subscribed.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        
        /// <summary>
        /// Completion handler for unsetlbvserver_redirecturl; arg is the InvokeCompletedEventArgs
        /// supplied by the base class, and it is only cast when a handler is attached, so with no
        /// subscriber the outcome, including any error, is dropped without notice.
        /// </summary>
        private void Onunsetlbvserver_redirecturlOperationCompleted(object arg) {
            if ((this.unsetlbvserver_redirecturlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied across in that order;
                // UserState is the object given to the Async overload, so a caller running several
                // calls at once can tell which call finished.
                this.unsetlbvserver_redirecturlCompleted(this, new unsetlbvserver_redirecturlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElement("return")]
        public simpleResult unsetlbvserver_persistencetype(string name) {
            // Invoke serializes the one-element argument array as an RPC request in urn:NSConfig,
            // blocks until the reply arrives and returns the decoded values; the string must stay
            // equal to this method's name, because the base class looks up the call's
            // serialization metadata by that name.
            object[] results = this.Invoke("unsetlbvserver_persistencetype", new object[] {
                        name});
            // Index 0 holds the element named by the SoapElement("return") attribute; the cast
            // throws InvalidCastException if the reply decodes to another type, and a missing
            // element gives null.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_persistencetypeAsync(string name) {
            // A null userState means the completion event carries nothing to match it to a
            // particular call.
            this.unsetlbvserver_persistencetypeAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_persistencetypeAsync(string name, object userState) {
            // The delegate is built on the first async call on this instance and reused by every
            // later async call of this operation.
            if ((this.unsetlbvserver_persistencetypeOperationCompleted == null)) {
                this.unsetlbvserver_persistencetypeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_persistencetypeOperationCompleted);
            }
            // Returns at once; the base class later posts the callback through the synchronization
            // context captured when the call began, so on a UI thread the handler runs on that
            // thread.
            this.InvokeAsync("unsetlbvserver_persistencetype", new object[] {
                        name}, this.unsetlbvserver_persistencetypeOperationCompleted, userState);
        }
        
        private void Onunsetlbvserver_persistencetypeOperationCompleted(object arg) {
            // Checked before the cast so that nothing is unpacked when no code listens.
            if ((this.unsetlbvserver_persistencetypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbvserver_persistencetypeCompleted(this, new unsetlbvserver_persistencetypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElement("return")]
        public simpleResult unsetlbvserver_timeout(string name) {
            // A failure the service reports as a SOAP fault surfaces here as a SoapException
            // thrown by Invoke, not as a returned value.
            object[] results = this.Invoke("unsetlbvserver_timeout", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_timeoutAsync(string name) {
            // Example: unsetlbvserver_timeoutAsync("vs1") becomes
            // unsetlbvserver_timeoutAsync("vs1", null) and then one InvokeAsync with the array
            // {"vs1"}.
            this.unsetlbvserver_timeoutAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_timeoutAsync(string name, object userState) {
            // Without this check a new delegate would be allocated on every call; the result would
            // be the same, only the allocation is saved.
            if ((this.unsetlbvserver_timeoutOperationCompleted == null)) {
                this.unsetlbvserver_timeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_timeoutOperationCompleted);
            }
            this.InvokeAsync("unsetlbvserver_timeout", new object[] {
                        name}, this.unsetlbvserver_timeoutOperationCompleted, userState);
        }
        
        private void Onunsetlbvserver_timeoutOperationCompleted(object arg) {
            if ((this.unsetlbvserver_timeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers receive this client as sender, so one handler attached to several of
                // these events can still reach the client that made the call.
                this.unsetlbvserver_timeoutCompleted(this, new unsetlbvserver_timeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElement("return")]
        public simpleResult unsetlbvserver_persistencebackup(string name) {
            // The argument array must list values in the method's parameter order, here only name,
            // because the base class maps them to request parameters by position.
            object[] results = this.Invoke("unsetlbvserver_persistencebackup", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_persistencebackupAsync(string name) {
            this.unsetlbvserver_persistencebackupAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_persistencebackupAsync(string name, object userState) {
            if ((this.unsetlbvserver_persistencebackupOperationCompleted == null)) {
                this.unsetlbvserver_persistencebackupOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_persistencebackupOperationCompleted);
            }
            // The callback and userState travel with the request; the base class holds the state
            // until completion and returns it in InvokeCompletedEventArgs.
            this.InvokeAsync("unsetlbvserver_persistencebackup", new object[] {
                        name}, this.unsetlbvserver_persistencebackupOperationCompleted, userState);
        }
        
        private void Onunsetlbvserver_persistencebackupOperationCompleted(object arg) {
            if ((this.unsetlbvserver_persistencebackupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error is non-null when the call failed in transport or the service returned a
                // fault; the exception is passed along instead of thrown here, so handlers have to
                // inspect it.
                this.unsetlbvserver_persistencebackupCompleted(this, new unsetlbvserver_persistencebackupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElement("return")]
        public simpleResult unsetlbvserver_backuppersistencetimeout(string name) {
            // Same round trip as the other unset operations; only the operation name string
            // differs, and it selects the request element the server receives.
            object[] results = this.Invoke("unsetlbvserver_backuppersistencetimeout", new object[] {
                        name});
            // The method has no out or ref parameters, so the reply array carries just the return
            // value at index 0.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_backuppersistencetimeoutAsync(string name) {
            // Forwarding keeps one code path, so any change to how the call starts belongs only in
            // the two-argument overload.
            this.unsetlbvserver_backuppersistencetimeoutAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_backuppersistencetimeoutAsync(string name, object userState) {
            if ((this.unsetlbvserver_backuppersistencetimeoutOperationCompleted == null)) {
                // The private handler wrapped here is the only link between the base class's
                // completion and the public unsetlbvserver_backuppersistencetimeoutCompleted
                // event.
                this.unsetlbvserver_backuppersistencetimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_backuppersistencetimeoutOperationCompleted);
            }
            this.InvokeAsync("unsetlbvserver_backuppersistencetimeout", new object[] {
                        name}, this.unsetlbvserver_backuppersistencetimeoutOperationCompleted, userState);
        }
        
        private void Onunsetlbvserver_backuppersistencetimeoutOperationCompleted(object arg) {
            if ((this.unsetlbvserver_backuppersistencetimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Cancelled is true when the call was stopped through CancelAsync with the same
                // userState object.
                this.unsetlbvserver_backuppersistencetimeoutCompleted(this, new unsetlbvserver_backuppersistencetimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElement("return")]
        public simpleResult unsetlbvserver_lbmethod(string name) {
            // The SOAPAction from the attribute, urn:NSConfigAction, is the same for every
            // operation here; the server tells operations apart by the RPC body element named from
            // this string.
            object[] results = this.Invoke("unsetlbvserver_lbmethod", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_lbmethodAsync(string name) {
            // Calls the two-argument overload so both overloads share one lazily created callback.
            this.unsetlbvserver_lbmethodAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_lbmethodAsync(string name, object userState) {
            if ((this.unsetlbvserver_lbmethodOperationCompleted == null)) {
                this.unsetlbvserver_lbmethodOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_lbmethodOperationCompleted);
            }
            // Calling again before an earlier call finishes starts a second independent request;
            // both complete through the same handler and differ only by userState.
            this.InvokeAsync("unsetlbvserver_lbmethod", new object[] {
                        name}, this.unsetlbvserver_lbmethodOperationCompleted, userState);
        }
        
        private void Onunsetlbvserver_lbmethodOperationCompleted(object arg) {
            if ((this.unsetlbvserver_lbmethodCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event args object is built per completion, so each handler invocation sees
                // that call's own results and error.
                this.unsetlbvserver_lbmethodCompleted(this, new unsetlbvserver_lbmethodCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElement("return")]
        public simpleResult unsetlbvserver_rule(string name) {
            // Blocks the calling thread for the whole round trip, bounded by the client's Timeout
            // setting, after which Invoke throws.
            object[] results = this.Invoke("unsetlbvserver_rule", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_ruleAsync(string name) {
            // Same forwarding as the other no-state overloads: the call is started with userState
            // set to null.
            this.unsetlbvserver_ruleAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_ruleAsync(string name, object userState) {
            if ((this.unsetlbvserver_ruleOperationCompleted == null)) {
                this.unsetlbvserver_ruleOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_ruleOperationCompleted);
            }
            // The name is placed as the sole element of a new array on every call, so concurrent
            // calls do not share argument storage.
            this.InvokeAsync("unsetlbvserver_rule", new object[] {
                        name}, this.unsetlbvserver_ruleOperationCompleted, userState);
        }
        
        private void Onunsetlbvserver_ruleOperationCompleted(object arg) {
            if ((this.unsetlbvserver_ruleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raised only for completions of unsetlbvserver_rule; other operations have their
                // own events, so one subscription does not see them.
                this.unsetlbvserver_ruleCompleted(this, new unsetlbvserver_ruleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElement("return")]
        public simpleResult unsetlbvserver_persistmask(string name) {
            // results holds the decoded return values of this one call; element 0 is the
            // simpleResult the service returned.
            object[] results = this.Invoke("unsetlbvserver_persistmask", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_persistmaskAsync(string name) {
            this.unsetlbvserver_persistmaskAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_persistmaskAsync(string name, object userState) {
            // First use on an instance stores the delegate; later calls, sync or async, do not
            // touch this field.
            if ((this.unsetlbvserver_persistmaskOperationCompleted == null)) {
                this.unsetlbvserver_persistmaskOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_persistmaskOperationCompleted);
            }
            // The operation name passed here must match a method on this class with serialization
            // attributes, here the blocking unsetlbvserver_persistmask above.
            this.InvokeAsync("unsetlbvserver_persistmask", new object[] {
                        name}, this.unsetlbvserver_persistmaskOperationCompleted, userState);
        }
        
        private void Onunsetlbvserver_persistmaskOperationCompleted(object arg) {
            if ((this.unsetlbvserver_persistmaskCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // No subscriber means the InvokeCompletedEventArgs is never read, so a failed call
                // leaves no trace.
                this.unsetlbvserver_persistmaskCompleted(this, new unsetlbvserver_persistmaskCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElement("return")]
        public simpleResult unsetlbvserver_pq(string name) {
            // Invoke locates the metadata for unsetlbvserver_pq by this exact string; a rename of
            // the method without a rename here makes the lookup fail.
            object[] results = this.Invoke("unsetlbvserver_pq", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_pqAsync(string name) {
            // Example: unsetlbvserver_pqAsync("a") runs as unsetlbvserver_pqAsync("a", null).
            this.unsetlbvserver_pqAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_pqAsync(string name, object userState) {
            if ((this.unsetlbvserver_pqOperationCompleted == null)) {
                this.unsetlbvserver_pqOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_pqOperationCompleted);
            }
            // The callback field is passed by value at this moment, so it must already be set,
            // which the preceding check guarantees.
            this.InvokeAsync("unsetlbvserver_pq", new object[] {
                        name}, this.unsetlbvserver_pqOperationCompleted, userState);
        }
        
        private void Onunsetlbvserver_pqOperationCompleted(object arg) {
            if ((this.unsetlbvserver_pqCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Sender is this client; the remaining arguments come straight from the base-class
                // completion data.
                this.unsetlbvserver_pqCompleted(this, new unsetlbvserver_pqCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElement("return")]
        public simpleResult unsetlbvserver_sc(string name) {
            // Returns whatever simpleResult the service sends back; any success or failure code
            // inside it is left for the caller to read.
            object[] results = this.Invoke("unsetlbvserver_sc", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_scAsync(string name) {
            // Forwards with a null userState.
            this.unsetlbvserver_scAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_scAsync(string name, object userState) {
            if ((this.unsetlbvserver_scOperationCompleted == null)) {
                this.unsetlbvserver_scOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_scOperationCompleted);
            }
            // Starts the request and returns; the simpleResult later arrives through the Results
            // array of the completion data.
            this.InvokeAsync("unsetlbvserver_sc", new object[] {
                        name}, this.unsetlbvserver_scOperationCompleted, userState);
        }
        
        private void Onunsetlbvserver_scOperationCompleted(object arg) {
            if ((this.unsetlbvserver_scCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The cast of arg only happens inside this branch, so a null or unexpected arg
                // goes unnoticed when nothing is subscribed.
                this.unsetlbvserver_scCompleted(this, new unsetlbvserver_scCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElement("return")]
        public simpleResult unsetlbvserver_m(string name) {
            // Same single-argument RPC pattern; the string value is what reaches the server as the
            // operation name.
            object[] results = this.Invoke("unsetlbvserver_m", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_mAsync(string name) {
            this.unsetlbvserver_mAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_mAsync(string name, object userState) {
            // The delegate wraps the private handler below; storing it avoids building a new one
            // per call.
            if ((this.unsetlbvserver_mOperationCompleted == null)) {
                this.unsetlbvserver_mOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_mOperationCompleted);
            }
            // One request is started per call; the method returns before any reply is read.
            this.InvokeAsync("unsetlbvserver_m", new object[] {
                        name}, this.unsetlbvserver_mOperationCompleted, userState);
        }
        
        private void Onunsetlbvserver_mOperationCompleted(object arg) {
            if ((this.unsetlbvserver_mCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is an object array whose element 0, when the call succeeded, is the
                // simpleResult the blocking method would have returned.
                this.unsetlbvserver_mCompleted(this, new unsetlbvserver_mCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElement("return")]
        public simpleResult unsetlbvserver_datalength(string name) {
            // A null name is still placed in the array and sent; how the server treats it is
            // decided there.
            object[] results = this.Invoke("unsetlbvserver_datalength", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_datalengthAsync(string name) {
            // Forwards with a null userState, so completion handlers cannot tell two of these
            // calls apart.
            this.unsetlbvserver_datalengthAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_datalengthAsync(string name, object userState) {
            if ((this.unsetlbvserver_datalengthOperationCompleted == null)) {
                this.unsetlbvserver_datalengthOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_datalengthOperationCompleted);
            }
            // Completion data for this request comes back only through the handler installed in
            // the field just above.
            this.InvokeAsync("unsetlbvserver_datalength", new object[] {
                        name}, this.unsetlbvserver_datalengthOperationCompleted, userState);
        }
        
        private void Onunsetlbvserver_datalengthOperationCompleted(object arg) {
            if ((this.unsetlbvserver_datalengthCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers should check Error and Cancelled before using the results, since both
                // are copied through unchanged.
                this.unsetlbvserver_datalengthCompleted(this, new unsetlbvserver_datalengthCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElement("return")]
        public simpleResult unsetlbvserver_dataoffset(string name) {
            // Sends the one name element and blocks; a SOAP fault throws before the cast is
            // reached.
            object[] results = this.Invoke("unsetlbvserver_dataoffset", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_dataoffsetAsync(string name) {
            this.unsetlbvserver_dataoffsetAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_dataoffsetAsync(string name, object userState) {
            // Shared by every async unsetlbvserver_dataoffset call made on this instance.
            if ((this.unsetlbvserver_dataoffsetOperationCompleted == null)) {
                this.unsetlbvserver_dataoffsetOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_dataoffsetOperationCompleted);
            }
            this.InvokeAsync("unsetlbvserver_dataoffset", new object[] {
                        name}, this.unsetlbvserver_dataoffsetOperationCompleted, userState);
        }
        
        private void Onunsetlbvserver_dataoffsetOperationCompleted(object arg) {
            if ((this.unsetlbvserver_dataoffsetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Built from the same four fields as the other completion handlers, so its shape
                // matches theirs.
                this.unsetlbvserver_dataoffsetCompleted(this, new unsetlbvserver_dataoffsetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElement("return")]
        public simpleResult unsetlbvserver_sessionless(string name) {
            // Returns element 0 of the reply; nothing else in the array is read.
            object[] results = this.Invoke("unsetlbvserver_sessionless", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_sessionlessAsync(string name) {
            this.unsetlbvserver_sessionlessAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_sessionlessAsync(string name, object userState) {
            // Lazily creates the callback on first async use.
            if ((this.unsetlbvserver_sessionlessOperationCompleted == null)) {
                this.unsetlbvserver_sessionlessOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_sessionlessOperationCompleted);
            }
            // The userState given by the caller is passed untouched and comes back on completion.
            this.InvokeAsync("unsetlbvserver_sessionless", new object[] {
                        name}, this.unsetlbvserver_sessionlessOperationCompleted, userState);
        }
        
        private void Onunsetlbvserver_sessionlessOperationCompleted(object arg) {
            if ((this.unsetlbvserver_sessionlessCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises unsetlbvserver_sessionlessCompleted with this client as sender.
                this.unsetlbvserver_sessionlessCompleted(this, new unsetlbvserver_sessionlessCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElement("return")]
        public simpleResult unsetlbvserver_connfailover(string name) {
            // The string, the method name and the server-side operation name must all agree for
            // the call to succeed.
            object[] results = this.Invoke("unsetlbvserver_connfailover", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_connfailoverAsync(string name) {
            this.unsetlbvserver_connfailoverAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_connfailoverAsync(string name, object userState) {
            // Reused on each later call once set.
            if ((this.unsetlbvserver_connfailoverOperationCompleted == null)) {
                this.unsetlbvserver_connfailoverOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_connfailoverOperationCompleted);
            }
            this.InvokeAsync("unsetlbvserver_connfailover", new object[] {
                        name}, this.unsetlbvserver_connfailoverOperationCompleted, userState);
        }
        
        private void Onunsetlbvserver_connfailoverOperationCompleted(object arg) {
            if ((this.unsetlbvserver_connfailoverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error, if set, is the exception from the request; it is handed to handlers, not
                // thrown.
                this.unsetlbvserver_connfailoverCompleted(this, new unsetlbvserver_connfailoverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElement("return")]
        public simpleResult unsetlbvserver_redirecturl2(string name) {
            // Separate from unsetlbvserver_redirecturl: each has its own request name, callback
            // field and event, and the two share no state.
            object[] results = this.Invoke("unsetlbvserver_redirecturl2", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_redirecturl2Async(string name) {
            // Forwards with a null userState.
            this.unsetlbvserver_redirecturl2Async(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_redirecturl2Async(string name, object userState) {
            if ((this.unsetlbvserver_redirecturl2OperationCompleted == null)) {
                this.unsetlbvserver_redirecturl2OperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_redirecturl2OperationCompleted);
            }
            // Starts the call and returns; completion goes through
            // Onunsetlbvserver_redirecturl2OperationCompleted.
            this.InvokeAsync("unsetlbvserver_redirecturl2", new object[] {
                        name}, this.unsetlbvserver_redirecturl2OperationCompleted, userState);
        }
        
        private void Onunsetlbvserver_redirecturl2OperationCompleted(object arg) {
            if ((this.unsetlbvserver_redirecturl2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The state given to the Async overload comes back here as UserState.
                this.unsetlbvserver_redirecturl2Completed(this, new unsetlbvserver_redirecturl2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElement("return")]
        public simpleResult unsetlbvserver_cacheable(string name) {
            // Same blocking call and cast as the other operations, under the name
            // unsetlbvserver_cacheable.
            object[] results = this.Invoke("unsetlbvserver_cacheable", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_cacheableAsync(string name) {
            this.unsetlbvserver_cacheableAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_cacheableAsync(string name, object userState) {
            // Stored once per instance and reused.
            if ((this.unsetlbvserver_cacheableOperationCompleted == null)) {
                this.unsetlbvserver_cacheableOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_cacheableOperationCompleted);
            }
            this.InvokeAsync("unsetlbvserver_cacheable", new object[] {
                        name}, this.unsetlbvserver_cacheableOperationCompleted, userState);
        }
        
        private void Onunsetlbvserver_cacheableOperationCompleted(object arg) {
            if ((this.unsetlbvserver_cacheableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers attached after the call started still run, because the event field is
                // read only when completion arrives.
                this.unsetlbvserver_cacheableCompleted(this, new unsetlbvserver_cacheableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElement("return")]
        public simpleResult unsetlbvserver_somethod(string name) {
            // Sends the name and casts element 0 of the reply to simpleResult.
            object[] results = this.Invoke("unsetlbvserver_somethod", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_somethodAsync(string name) {
            this.unsetlbvserver_somethodAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_somethodAsync(string name, object userState) {
            // Created on first use, reused afterwards.
            if ((this.unsetlbvserver_somethodOperationCompleted == null)) {
                this.unsetlbvserver_somethodOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_somethodOperationCompleted);
            }
            this.InvokeAsync("unsetlbvserver_somethod", new object[] {
                        name}, this.unsetlbvserver_somethodOperationCompleted, userState);
        }
        
        private void Onunsetlbvserver_somethodOperationCompleted(object arg) {
            if ((this.unsetlbvserver_somethodCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Skipped entirely when no handler is attached.
                this.unsetlbvserver_somethodCompleted(this, new unsetlbvserver_somethodCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElement("return")]
        public simpleResult unsetlbvserver_sopersistence(string name) {
            // Blocking call for the last operation here; it follows the same rules on name
            // matching, faults and the index 0 cast as every other one.
            object[] results = this.Invoke("unsetlbvserver_sopersistence", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_sopersistenceAsync(string name) {
            // Forwards with a null userState.
            this.unsetlbvserver_sopersistenceAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_sopersistenceAsync(string name, object userState) {
            if ((this.unsetlbvserver_sopersistenceOperationCompleted == null)) {
                this.unsetlbvserver_sopersistenceOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_sopersistenceOperationCompleted);
            }
            // Returns immediately; the reply reaches callers only through
            // unsetlbvserver_sopersistenceCompleted.
            this.InvokeAsync("unsetlbvserver_sopersistence", new object[] {
                        name}, this.unsetlbvserver_sopersistenceOperationCompleted, userState);
        }
        
        private void Onunsetlbvserver_sopersistenceOperationCompleted(object arg) {
            if ((this.unsetlbvserver_sopersistenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies the four completion values into the event args and raises the event with
                // this client as sender.
                this.unsetlbvserver_sopersistenceCompleted(this, new unsetlbvserver_sopersistenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
