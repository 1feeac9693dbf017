/*
 * Wraps a SOAP configuration endpoint as a client proxy. Each remote operation gets three parts: a
 * blocking call, a pair of Async overloads that return at once, and a private relay that runs when
 * the call completes. A blocking call packs its arguments into an object array in signature order,
 * passes the array and the operation name to the inherited Invoke, and casts the first returned
 * element to the result type. The Async overloads build one SendOrPostCallback per operation on
 * first use, keep it in an instance field, and hand it with the arguments and caller state to
 * InvokeAsync. When the call finishes, that callback unpacks the InvokeCompletedEventArgs and
 * raises the operation's Completed event with the results, error, cancel flag and state, so
 * handlers must be attached before the call completes.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservice_sp(string name) {
            // Invoke finds the SOAP metadata by matching this string to the method that carries
            // the SoapRpcMethod attribute, so the string must stay equal to this method's name.
            // The array is serialized by position, so its order must follow the parameter list.
            // The call blocks until the response arrives, and a SOAP fault or transport failure
            // comes back as an exception from here rather than as a result.
            object[] results = this.Invoke("unsetservice_sp", new object[] {
                        name});
            // Index 0 holds the value read from the response element named return, per the return
            // attribute above. If the server sent no value, the cast yields null, so callers
            // should check before reading fields.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetservice_spAsync(string name) {
            // Delegates with a null state, so the Completed handler sees UserState as null. Use
            // the two-argument overload to tag a call when several may run at once or one must be
            // cancelled by its state.
            this.unsetservice_spAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetservice_spAsync(string name, object userState) {
            // The delegate is created only on the first async call of this operation on this
            // instance. Later calls reuse the stored instance instead of allocating a new one each
            // time.
            if ((this.unsetservice_spOperationCompleted == null)) {
                this.unsetservice_spOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservice_spOperationCompleted);
            }
            // InvokeAsync returns immediately. The callback later runs with
            // InvokeCompletedEventArgs, posted through the synchronization context captured at
            // this call, so in a UI application the Completed event fires on the starting thread.
            // A non-null userState must differ from that of any call still pending on this
            // instance.
            this.InvokeAsync("unsetservice_sp", new object[] {
                        name}, this.unsetservice_spOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs after every asynchronous unsetservice_sp call, whether it succeeded, failed or was
        /// cancelled.
        /// </summary>
        private void Onunsetservice_spOperationCompleted(object arg) {
            // The event is read at completion time, not when the call started. If no handler is
            // attached by then, the outcome, including any error, is dropped without notice.
            if ((this.unsetservice_spCompleted != null)) {
                // The base class passes its own InvokeCompletedEventArgs as the callback argument.
                // Its Results is the same kind of array the blocking call reads, with the return
                // value at index 0.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Failures are not thrown here. They travel in Error, alongside Cancelled and the
                // caller's UserState, for the handler to inspect before it uses the result.
                this.unsetservice_spCompleted(this, new unsetservice_spCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservice_serverid(string name) {
            // The wire shape is the same as the blocking unset above; only the operation string
            // differs, and it must track this method's name.
            object[] results = this.Invoke("unsetservice_serverid", new object[] {
                        name});
            // Faults reported by the server throw from Invoke, so reaching this cast means a
            // response body was read.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetservice_serveridAsync(string name) {
            // Null state again: handlers of unsetservice_serveridCompleted cannot tell these calls
            // apart by UserState.
            this.unsetservice_serveridAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetservice_serveridAsync(string name, object userState) {
            // Each operation has its own callback field, so initializing this one leaves the
            // callbacks of other operations untouched.
            if ((this.unsetservice_serveridOperationCompleted == null)) {
                this.unsetservice_serveridOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservice_serveridOperationCompleted);
            }
            // Passing the serverid-specific callback routes completion to
            // unsetservice_serveridCompleted and not to another operation's event.
            this.InvokeAsync("unsetservice_serverid", new object[] {
                        name}, this.unsetservice_serveridOperationCompleted, userState);
        }
        
        private void Onunsetservice_serveridOperationCompleted(object arg) {
            // If no handler is subscribed when the response arrives, the result is discarded.
            if ((this.unsetservice_serveridCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The Results array is handed over as is; the typed event args object reads the
                // simpleResult from it.
                this.unsetservice_serveridCompleted(this, new unsetservice_serveridCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservice_cka(string name) {
            // A single-element array: name is the only argument this operation takes.
            object[] results = this.Invoke("unsetservice_cka", new object[] {
                        name});
            // The response is mapped to simpleResult by the serializer, following the SOAP element
            // attribute on the return value.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetservice_ckaAsync(string name) {
            // Convenience overload; it forwards to the stateful version with state set to null.
            this.unsetservice_ckaAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetservice_ckaAsync(string name, object userState) {
            // The field stays null until the first async cka call; after that the same delegate
            // serves every later call.
            if ((this.unsetservice_ckaOperationCompleted == null)) {
                this.unsetservice_ckaOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservice_ckaOperationCompleted);
            }
            // The call completes later on the captured context; this method does not wait for it
            // and reports nothing itself.
            this.InvokeAsync("unsetservice_cka", new object[] {
                        name}, this.unsetservice_ckaOperationCompleted, userState);
        }
        
        private void Onunsetservice_ckaOperationCompleted(object arg) {
            // Completion with no subscriber is silent, so callers who need errors must attach a
            // handler first.
            if ((this.unsetservice_ckaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error, Cancelled and UserState are copied from the base arguments unchanged.
                this.unsetservice_ckaCompleted(this, new unsetservice_ckaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservice_tcpb(string name) {
            // The SOAPAction header is the same urn:NSConfigAction for every operation here, so
            // the server tells them apart by the RPC body element named from this string.
            object[] results = this.Invoke("unsetservice_tcpb", new object[] {
                        name});
            // Cast of the single returned value; a null element yields a null simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetservice_tcpbAsync(string name) {
            // State is null; use the overload with userState to correlate overlapping tcpb calls.
            this.unsetservice_tcpbAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetservice_tcpbAsync(string name, object userState) {
            // The check and assignment run on the caller's thread before InvokeAsync is reached.
            if ((this.unsetservice_tcpbOperationCompleted == null)) {
                this.unsetservice_tcpbOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservice_tcpbOperationCompleted);
            }
            // Arguments are captured now; changing the variable after this call does not alter
            // what is sent.
            this.InvokeAsync("unsetservice_tcpb", new object[] {
                        name}, this.unsetservice_tcpbOperationCompleted, userState);
        }
        
        private void Onunsetservice_tcpbOperationCompleted(object arg) {
            // Handlers attached after this check runs miss this completion.
            if ((this.unsetservice_tcpbCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A cancelled call still raises the event, with Cancelled set and Error as
                // reported by the base class.
                this.unsetservice_tcpbCompleted(this, new unsetservice_tcpbCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservice_cmp(string name) {
            // The operation string must match this method's name exactly, including the underscore
            // and lower case.
            object[] results = this.Invoke("unsetservice_cmp", new object[] {
                        name});
            // The single return value is taken from position 0 of the results.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetservice_cmpAsync(string name) {
            // Forwards with a null state token.
            this.unsetservice_cmpAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetservice_cmpAsync(string name, object userState) {
            // The delegate is created once and reused for every async cmp call on this instance.
            if ((this.unsetservice_cmpOperationCompleted == null)) {
                this.unsetservice_cmpOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservice_cmpOperationCompleted);
            }
            // Starts the request and returns at once; the outcome arrives only through
            // unsetservice_cmpCompleted.
            this.InvokeAsync("unsetservice_cmp", new object[] {
                        name}, this.unsetservice_cmpOperationCompleted, userState);
        }
        
        private void Onunsetservice_cmpOperationCompleted(object arg) {
            // Without a subscriber, the result and any error are lost.
            if ((this.unsetservice_cmpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args wrap the raw results so handlers can read the simpleResult
                // without casting.
                this.unsetservice_cmpCompleted(this, new unsetservice_cmpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservice_maxbandwidth(string name) {
            // Only the name is sent; this operation carries no value to set.
            object[] results = this.Invoke("unsetservice_maxbandwidth", new object[] {
                        name});
            // The server's simpleResult is returned as is; the proxy applies no checks to its
            // contents.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetservice_maxbandwidthAsync(string name) {
            // Null state, as with the other single-argument async overloads.
            this.unsetservice_maxbandwidthAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetservice_maxbandwidthAsync(string name, object userState) {
            // The callback is built on first use and kept for later maxbandwidth calls.
            if ((this.unsetservice_maxbandwidthOperationCompleted == null)) {
                this.unsetservice_maxbandwidthOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservice_maxbandwidthOperationCompleted);
            }
            // The callback passed here decides which Completed event fires when the call ends.
            this.InvokeAsync("unsetservice_maxbandwidth", new object[] {
                        name}, this.unsetservice_maxbandwidthOperationCompleted, userState);
        }
        
        private void Onunsetservice_maxbandwidthOperationCompleted(object arg) {
            // The check is made when the call finishes; with no handler, nothing further happens.
            if ((this.unsetservice_maxbandwidthCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error is set instead of an exception being thrown when the remote call failed.
                this.unsetservice_maxbandwidthCompleted(this, new unsetservice_maxbandwidthCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservice_accessdown(string name) {
            // Invoke serializes name into the RPC request under the urn:NSConfig request
            // namespace.
            object[] results = this.Invoke("unsetservice_accessdown", new object[] {
                        name});
            // Position 0 carries the response element named return.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetservice_accessdownAsync(string name) {
            // Forwards with a null state token.
            this.unsetservice_accessdownAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetservice_accessdownAsync(string name, object userState) {
            // Reused across calls; only the first accessdown async call creates the delegate.
            if ((this.unsetservice_accessdownOperationCompleted == null)) {
                this.unsetservice_accessdownOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservice_accessdownOperationCompleted);
            }
            // Concurrent calls with the same non-null state are rejected, so pass distinct tokens
            // when overlapping.
            this.InvokeAsync("unsetservice_accessdown", new object[] {
                        name}, this.unsetservice_accessdownOperationCompleted, userState);
        }
        
        private void Onunsetservice_accessdownOperationCompleted(object arg) {
            // A missing subscriber means the completion is dropped.
            if ((this.unsetservice_accessdownCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers receive this proxy as sender and the copied results, error, cancel flag
                // and state.
                this.unsetservice_accessdownCompleted(this, new unsetservice_accessdownCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservice_monthreshold(string name) {
            // The blocking call waits for the full response before returning.
            object[] results = this.Invoke("unsetservice_monthreshold", new object[] {
                        name});
            // A null return element casts to null, without an exception.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetservice_monthresholdAsync(string name) {
            // Forwards with null state.
            this.unsetservice_monthresholdAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetservice_monthresholdAsync(string name, object userState) {
            // Initialized on first use, then shared by every async monthreshold call on this
            // instance.
            if ((this.unsetservice_monthresholdOperationCompleted == null)) {
                this.unsetservice_monthresholdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservice_monthresholdOperationCompleted);
            }
            // Completion is posted back through the synchronization context that was current here.
            this.InvokeAsync("unsetservice_monthreshold", new object[] {
                        name}, this.unsetservice_monthresholdOperationCompleted, userState);
        }
        
        private void Onunsetservice_monthresholdOperationCompleted(object arg) {
            // Evaluated when the call completes, not when it started.
            if ((this.unsetservice_monthresholdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The error from a failed call is delivered in Error for the handler to check.
                this.unsetservice_monthresholdCompleted(this, new unsetservice_monthresholdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservice_clttimeout(string name) {
            // Same single-argument shape; the string must stay equal to this method's name.
            object[] results = this.Invoke("unsetservice_clttimeout", new object[] {
                        name});
            // The result is returned without any local checking of its fields.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetservice_clttimeoutAsync(string name) {
            // Null state is passed through.
            this.unsetservice_clttimeoutAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetservice_clttimeoutAsync(string name, object userState) {
            // One delegate per instance for this operation, created on demand.
            if ((this.unsetservice_clttimeoutOperationCompleted == null)) {
                this.unsetservice_clttimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservice_clttimeoutOperationCompleted);
            }
            // Returns before any network reply; results come only through
            // unsetservice_clttimeoutCompleted.
            this.InvokeAsync("unsetservice_clttimeout", new object[] {
                        name}, this.unsetservice_clttimeoutOperationCompleted, userState);
        }
        
        private void Onunsetservice_clttimeoutOperationCompleted(object arg) {
            // Without a subscriber the call's outcome is not observable.
            if ((this.unsetservice_clttimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed through unchanged.
                this.unsetservice_clttimeoutCompleted(this, new unsetservice_clttimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservice_svrtimeout(string name) {
            // Blocks the caller and throws on a SOAP fault.
            object[] results = this.Invoke("unsetservice_svrtimeout", new object[] {
                        name});
            // The cast relies on the serializer having produced a simpleResult for the return
            // element.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetservice_svrtimeoutAsync(string name) {
            // Forwards with null state.
            this.unsetservice_svrtimeoutAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetservice_svrtimeoutAsync(string name, object userState) {
            // The first async call creates the delegate and later calls reuse it.
            if ((this.unsetservice_svrtimeoutOperationCompleted == null)) {
                this.unsetservice_svrtimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservice_svrtimeoutOperationCompleted);
            }
            // The request is queued with this operation's own completion callback.
            this.InvokeAsync("unsetservice_svrtimeout", new object[] {
                        name}, this.unsetservice_svrtimeoutOperationCompleted, userState);
        }
        
        private void Onunsetservice_svrtimeoutOperationCompleted(object arg) {
            // The completion is dropped if no handler is attached.
            if ((this.unsetservice_svrtimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers should read Error and Cancelled before touching the result.
                this.unsetservice_svrtimeoutCompleted(this, new unsetservice_svrtimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservice_downstateflush(string name) {
            // The string selects the remote operation and must match this method's name.
            object[] results = this.Invoke("unsetservice_downstateflush", new object[] {
                        name});
            // Index 0 is the single declared return value.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetservice_downstateflushAsync(string name) {
            // Null state: overlapping calls are indistinguishable in the handler.
            this.unsetservice_downstateflushAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetservice_downstateflushAsync(string name, object userState) {
            // Built once per instance on first use.
            if ((this.unsetservice_downstateflushOperationCompleted == null)) {
                this.unsetservice_downstateflushOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservice_downstateflushOperationCompleted);
            }
            // The name is captured into the argument array at this point.
            this.InvokeAsync("unsetservice_downstateflush", new object[] {
                        name}, this.unsetservice_downstateflushOperationCompleted, userState);
        }
        
        private void Onunsetservice_downstateflushOperationCompleted(object arg) {
            // The event is checked at completion time.
            if ((this.unsetservice_downstateflushCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Failures arrive in Error rather than as exceptions on this thread.
                this.unsetservice_downstateflushCompleted(this, new unsetservice_downstateflushCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult bindservice_policy(string name, string policyname) {
            // Two arguments, sent in order name then policyname. Both are strings, so swapping
            // them still compiles and goes unnoticed on the client, yet names the wrong objects on
            // the server.
            object[] results = this.Invoke("bindservice_policy", new object[] {
                        name,
                        policyname});
            // The server's answer is read from position 0.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void bindservice_policyAsync(string name, string policyname) {
            // Forwards both names with a null state.
            this.bindservice_policyAsync(name, policyname, null);
        }
        
        /// <remarks/>
        public void bindservice_policyAsync(string name, string policyname, object userState) {
            // The delegate is created only on the first async bind.
            if ((this.bindservice_policyOperationCompleted == null)) {
                this.bindservice_policyOperationCompleted = new System.Threading.SendOrPostCallback(this.Onbindservice_policyOperationCompleted);
            }
            // The argument order here must equal that of the blocking overload and the method
            // signature.
            this.InvokeAsync("bindservice_policy", new object[] {
                        name,
                        policyname}, this.bindservice_policyOperationCompleted, userState);
        }
        
        private void Onbindservice_policyOperationCompleted(object arg) {
            // With no subscriber, the bind outcome is lost.
            if ((this.bindservice_policyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed event args carry the raw results together with the error and cancel
                // flag.
                this.bindservice_policyCompleted(this, new bindservice_policyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unbindservice_policy(string name, string policyname) {
            // Same two-string order as the bind operation: name first, policyname second.
            object[] results = this.Invoke("unbindservice_policy", new object[] {
                        name,
                        policyname});
            // A null return element yields a null simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unbindservice_policyAsync(string name, string policyname) {
            // Forwards with null state.
            this.unbindservice_policyAsync(name, policyname, null);
        }
        
        /// <remarks/>
        public void unbindservice_policyAsync(string name, string policyname, object userState) {
            // Created once and reused for every async unbind on this instance.
            if ((this.unbindservice_policyOperationCompleted == null)) {
                this.unbindservice_policyOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunbindservice_policyOperationCompleted);
            }
            // Returns at once; the result comes only through unbindservice_policyCompleted.
            this.InvokeAsync("unbindservice_policy", new object[] {
                        name,
                        policyname}, this.unbindservice_policyOperationCompleted, userState);
        }
        
        private void Onunbindservice_policyOperationCompleted(object arg) {
            // Checked when the call completes; a handler attached later misses it.
            if ((this.unbindservice_policyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled are passed through for the handler to examine.
                this.unbindservice_policyCompleted(this, new unbindservice_policyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult enableservice(string name) {
            // Sends only the name; the server reports the outcome in the returned simpleResult.
            object[] results = this.Invoke("enableservice", new object[] {
                        name});
            // Index 0 holds the return element.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void enableserviceAsync(string name) {
            // Forwards with a null state.
            this.enableserviceAsync(name, null);
        }
        
        /// <remarks/>
        public void enableserviceAsync(string name, object userState) {
            // The delegate is built on first use and shared by later async enable calls.
            if ((this.enableserviceOperationCompleted == null)) {
                this.enableserviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnenableserviceOperationCompleted);
            }
            // Completion posts back on the context captured at this call.
            this.InvokeAsync("enableservice", new object[] {
                        name}, this.enableserviceOperationCompleted, userState);
        }
        
        private void OnenableserviceOperationCompleted(object arg) {
            // With no handler attached, the outcome is dropped.
            if ((this.enableserviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Any failure is delivered in Error.
                this.enableserviceCompleted(this, new enableserviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult disableservice(string name, uint delay) {
            // delay is a uint, so it cannot be negative: its range is 0 to 4294967295, and it is
            // sent as an unsigned integer after name.
            object[] results = this.Invoke("disableservice", new object[] {
                        name,
                        delay});
            // Blocks until the response arrives; a fault throws from Invoke.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void disableserviceAsync(string name, uint delay) {
            // Forwards name and delay with null state.
            this.disableserviceAsync(name, delay, null);
        }
        
        /// <remarks/>
        public void disableserviceAsync(string name, uint delay, object userState) {
            // Created once per instance for disable calls.
            if ((this.disableserviceOperationCompleted == null)) {
                this.disableserviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OndisableserviceOperationCompleted);
            }
            // The order name, delay must match the signature used by the blocking call.
            this.InvokeAsync("disableservice", new object[] {
                        name,
                        delay}, this.disableserviceOperationCompleted, userState);
        }
        
        private void OndisableserviceOperationCompleted(object arg) {
            // Completion with no subscriber is silent.
            if ((this.disableserviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The delay-based request's outcome reaches handlers only through this event.
                this.disableserviceCompleted(this, new disableserviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getserviceResult getservice(string name, bool all, bool @internal) {
            // @internal escapes the C# keyword; the reflected parameter name, and so the SOAP part
            // name, is internal without the at sign. The order name, all, internal follows the
            // signature.
            object[] results = this.Invoke("getservice", new object[] {
                        name,
                        all,
                        @internal});
            // Unlike the other operations here, the reply is cast to getserviceResult; a null
            // element yields null.
            return ((getserviceResult)(results[0]));
        }
        
        /// <remarks/>
        public void getserviceAsync(string name, bool all, bool @internal) {
            // Forwards all three arguments with null state.
            this.getserviceAsync(name, all, @internal, null);
        }
        
        /// <remarks/>
        public void getserviceAsync(string name, bool all, bool @internal, object userState) {
            // Created on the first async getservice call and reused afterwards.
            if ((this.getserviceOperationCompleted == null)) {
                this.getserviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetserviceOperationCompleted);
            }
            // The three values go in the same order as in the blocking call.
            this.InvokeAsync("getservice", new object[] {
                        name,
                        all,
                        @internal}, this.getserviceOperationCompleted, userState);
        }
        
        private void OngetserviceOperationCompleted(object arg) {
            // No subscriber means the fetched data is discarded.
            if ((this.getserviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args hold the raw results, from which the getserviceResult is read.
                this.getserviceCompleted(this, new getserviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult addservicegroup(string servicegroupname, servicetypeEnum servicetype, cachtypeEnum cachetype, enabledisabledEnum state) {
            // Four arguments in order: name, servicetype, cachetype, state. The three enums are
            // written in their XML text form, not as numbers, by the SOAP serializer.
            object[] results = this.Invoke("addservicegroup", new object[] {
                        servicegroupname,
                        servicetype,
                        cachetype,
                        state});
            // The outcome is reported as a simpleResult at index 0.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void addservicegroupAsync(string servicegroupname, servicetypeEnum servicetype, cachtypeEnum cachetype, enabledisabledEnum state) {
            // Forwards the four arguments with null state.
            this.addservicegroupAsync(servicegroupname, servicetype, cachetype, state, null);
        }
        
        /// <remarks/>
        public void addservicegroupAsync(string servicegroupname, servicetypeEnum servicetype, cachtypeEnum cachetype, enabledisabledEnum state, object userState) {
            // The delegate is built once for this operation on this instance.
            if ((this.addservicegroupOperationCompleted == null)) {
                this.addservicegroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddservicegroupOperationCompleted);
            }
            // The argument order must match the blocking addservicegroup and the signature.
            this.InvokeAsync("addservicegroup", new object[] {
                        servicegroupname,
                        servicetype,
                        cachetype,
                        state}, this.addservicegroupOperationCompleted, userState);
        }
        
        private void OnaddservicegroupOperationCompleted(object arg) {
            // Completion without a handler is dropped.
            if ((this.addservicegroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Errors and cancellation reach the handler through the event args.
                this.addservicegroupCompleted(this, new addservicegroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult rmservicegroup(string servicegroupname) {
            // Only the group name is sent.
            object[] results = this.Invoke("rmservicegroup", new object[] {
                        servicegroupname});
            // A null return element casts to null.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void rmservicegroupAsync(string servicegroupname) {
            // Forwards with null state.
            this.rmservicegroupAsync(servicegroupname, null);
        }
        
        /// <remarks/>
        public void rmservicegroupAsync(string servicegroupname, object userState) {
            // Created on first use and kept for later rmservicegroup calls.
            if ((this.rmservicegroupOperationCompleted == null)) {
                this.rmservicegroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrmservicegroupOperationCompleted);
            }
            // Returns at once; the result comes only through rmservicegroupCompleted.
            this.InvokeAsync("rmservicegroup", new object[] {
                        servicegroupname}, this.rmservicegroupOperationCompleted, userState);
        }
        
        private void OnrmservicegroupOperationCompleted(object arg) {
            // Checked at completion time, not at call time.
            if ((this.rmservicegroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error, Cancelled and UserState are copied from the base arguments.
                this.rmservicegroupCompleted(this, new rmservicegroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservicegroup_server(string servicegroupname, string servername, uint port, uint weight, uint serverid) {
            // Five positional values. For example, ("g1", "s1", 80, 1, 0) is sent as [g1, s1, 80,
            // 1, 0]; because port, weight and serverid are all uint, swapping two of them in this
            // array would compile and silently send the wrong number.
            object[] results = this.Invoke("setservicegroup_server", new object[] {
                        servicegroupname,
                        servername,
                        port,
                        weight,
                        serverid});
            // Faults throw from Invoke, so this line only sees a successfully read reply.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setservicegroup_serverAsync(string servicegroupname, string servername, uint port, uint weight, uint serverid) {
            // Forwards all five values with null state.
            this.setservicegroup_serverAsync(servicegroupname, servername, port, weight, serverid, null);
        }
        
        /// <remarks/>
        public void setservicegroup_serverAsync(string servicegroupname, string servername, uint port, uint weight, uint serverid, object userState) {
            // The delegate is created once per instance for this operation.
            if ((this.setservicegroup_serverOperationCompleted == null)) {
                this.setservicegroup_serverOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservicegroup_serverOperationCompleted);
            }
            // The array must keep the same order as the blocking call: group, server, port,
            // weight, serverid.
            this.InvokeAsync("setservicegroup_server", new object[] {
                        servicegroupname,
                        servername,
                        port,
                        weight,
                        serverid}, this.setservicegroup_serverOperationCompleted, userState);
        }
        
        private void Onsetservicegroup_serverOperationCompleted(object arg) {
            // If no handler is subscribed when the call finishes, the outcome, including any
            // error, is lost.
            if ((this.setservicegroup_serverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The last relay follows the same pattern: raw results plus error, cancel flag and
                // state, wrapped in typed args.
                this.setservicegroup_serverCompleted(this, new setservicegroup_serverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
