/*
 * Exposes SOAP RPC operations of a remote configuration service as methods on a partial
 * SoapHttpClientProtocol client. Each operation comes in a blocking form and an event-based
 * asynchronous form. The blocking form passes the operation name and a positional argument array
 * to Invoke, which sends the request, waits for the reply and returns the decoded values; element
 * zero is then cast to the declared result type. The asynchronous form lazily creates a
 * per-operation SendOrPostCallback, hands it to InvokeAsync, and that callback later repackages
 * the framework's InvokeCompletedEventArgs into a typed args object raised through a per-operation
 * Completed event. The operations unset lbvserver options, bind to, unbind from, enable, disable
 * and read an lbvserver by name, and set lbsipparameters values.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.Xml;
    
    
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Every operation here carries the same SoapRpcMethod attribute: the action URI and both
        /// namespaces are shared. Invoke finds the operation's SOAP metadata by the name string it
        /// is given, so that string must match the C# method name exactly. The SoapElement
        /// attribute names the response part that becomes the return value.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbvserver_sopersistencetimeout(string name) {
            // Invoke blocks until the response arrives or the call fails. A SOAP fault from the
            // server is thrown here as a SoapException and a transport failure as a WebException,
            // so in those cases the caller gets no simpleResult at all.
            object[] results = this.Invoke("unsetlbvserver_sopersistencetimeout", new object[] {
                        name});
            // Invoke returns the return value first, followed by any out values, so element zero
            // is the "return" part. If the decoded value were null, the cast would pass the null
            // straight through to the caller.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_sopersistencetimeoutAsync(string name) {
            // A null userState means this call cannot be singled out later by CancelAsync or
            // recognised by its state in the Completed handler. The overload below does all the
            // work.
            this.unsetlbvserver_sopersistencetimeoutAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_sopersistencetimeoutAsync(string name, object userState) {
            // The callback delegate is created on the first asynchronous call and kept in this
            // field, so later calls reuse the same instance instead of allocating a new one each
            // time.
            if ((this.unsetlbvserver_sopersistencetimeoutOperationCompleted == null)) {
                this.unsetlbvserver_sopersistencetimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_sopersistencetimeoutOperationCompleted);
            }
            // InvokeAsync returns at once. When the reply or an error arrives, the framework posts
            // the stored callback through the synchronization context captured at this call, so
            // the Completed event is raised on the caller's context, such as the UI thread in a
            // forms application.
            this.InvokeAsync("unsetlbvserver_sopersistencetimeout", new object[] {
                        name}, this.unsetlbvserver_sopersistencetimeoutOperationCompleted, userState);
        }
        
        /// <summary>
        /// Relays the framework's completion data, received as a plain object, to the typed
        /// Completed event. It runs once for each finished asynchronous call, including failed and
        /// cancelled ones.
        /// </summary>
        private void Onunsetlbvserver_sopersistencetimeoutOperationCompleted(object arg) {
            // With no subscriber, the outcome of the call is dropped here, including any error.
            // Handlers must therefore be attached before the call can finish, or nothing will
            // report a failure.
            if ((this.unsetlbvserver_sopersistencetimeoutCompleted != null)) {
                // The framework hands this callback an InvokeCompletedEventArgs, and the cast
                // relies on that.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied across unchanged, with this
                // client as sender. The caller tells concurrent calls apart only by UserState.
                this.unsetlbvserver_sopersistencetimeoutCompleted(this, new unsetlbvserver_sopersistencetimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbvserver_sothreshold(string name) {
            // Same request shape as the operation above: a single name argument sent under the
            // operation's name string. Renaming the method without changing the string, or the
            // other way round, breaks the metadata lookup in Invoke.
            object[] results = this.Invoke("unsetlbvserver_sothreshold", new object[] {
                        name});
            // Element zero holds the "return" part, cast to simpleResult as in every unset
            // operation here.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_sothresholdAsync(string name) {
            // Forwards with a null userState, so the call cannot be cancelled or identified
            // individually later.
            this.unsetlbvserver_sothresholdAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_sothresholdAsync(string name, object userState) {
            // Each operation keeps its own callback field bound to its own handler, so completions
            // of this operation raise only this operation's Completed event.
            if ((this.unsetlbvserver_sothresholdOperationCompleted == null)) {
                this.unsetlbvserver_sothresholdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_sothresholdOperationCompleted);
            }
            // The single name is the whole request, and the completion is routed back through the
            // callback field set just above.
            this.InvokeAsync("unsetlbvserver_sothreshold", new object[] {
                        name}, this.unsetlbvserver_sothresholdOperationCompleted, userState);
        }
        
        /// <summary>
        /// The handler has the same shape as the others: it checks for subscribers, casts the
        /// argument, and raises the typed event with the four copied values.
        /// </summary>
        private void Onunsetlbvserver_sothresholdOperationCompleted(object arg) {
            if ((this.unsetlbvserver_sothresholdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbvserver_sothresholdCompleted(this, new unsetlbvserver_sothresholdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbvserver_redirectportrewrite(string name) {
            // Sends only the name. The reply carries no option values, only the simpleResult
            // outcome of the unset request.
            object[] results = this.Invoke("unsetlbvserver_redirectportrewrite", new object[] {
                        name});
            // Any SOAP fault has already been thrown by Invoke, so reaching this cast means the
            // server sent a normal response.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_redirectportrewriteAsync(string name) {
            // A convenience overload for callers that do not need to tell concurrent calls apart.
            this.unsetlbvserver_redirectportrewriteAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_redirectportrewriteAsync(string name, object userState) {
            // The null check makes the delegate creation a one-time step per client instance. Two
            // threads starting the first call together could both create a delegate; either one
            // works, because each points at the same handler.
            if ((this.unsetlbvserver_redirectportrewriteOperationCompleted == null)) {
                this.unsetlbvserver_redirectportrewriteOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_redirectportrewriteOperationCompleted);
            }
            // The positional array here must match the parameter list of the synchronous method
            // with this name, because InvokeAsync looks up the same metadata.
            this.InvokeAsync("unsetlbvserver_redirectportrewrite", new object[] {
                        name}, this.unsetlbvserver_redirectportrewriteOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on the synchronization context captured when the call was started, so handlers can
        /// touch objects tied to that context.
        /// </summary>
        private void Onunsetlbvserver_redirectportrewriteOperationCompleted(object arg) {
            if ((this.unsetlbvserver_redirectportrewriteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbvserver_redirectportrewriteCompleted(this, new unsetlbvserver_redirectportrewriteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbvserver_downstateflush(string name) {
            // Same single-name request as the other unset operations, with a distinct operation
            // name.
            object[] results = this.Invoke("unsetlbvserver_downstateflush", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_downstateflushAsync(string name) {
            this.unsetlbvserver_downstateflushAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_downstateflushAsync(string name, object userState) {
            // The delegate is lazily created and reused for every later asynchronous call of this
            // operation on this client.
            if ((this.unsetlbvserver_downstateflushOperationCompleted == null)) {
                this.unsetlbvserver_downstateflushOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_downstateflushOperationCompleted);
            }
            // Passing userState through lets the Completed handler, or CancelAsync, tie this
            // particular request back to the code that started it.
            this.InvokeAsync("unsetlbvserver_downstateflush", new object[] {
                        name}, this.unsetlbvserver_downstateflushOperationCompleted, userState);
        }
        
        /// <summary>
        /// A cancelled call still arrives here, with Cancelled set, so handlers should check
        /// Cancelled and Error before using the result.
        /// </summary>
        private void Onunsetlbvserver_downstateflushOperationCompleted(object arg) {
            if ((this.unsetlbvserver_downstateflushCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbvserver_downstateflushCompleted(this, new unsetlbvserver_downstateflushCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbvserver_insertvserveripport(string name) {
            // The last of the single-name unset operations. Its request and result shapes are the
            // same as those of the four before it.
            object[] results = this.Invoke("unsetlbvserver_insertvserveripport", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbvserver_insertvserveripportAsync(string name) {
            this.unsetlbvserver_insertvserveripportAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbvserver_insertvserveripportAsync(string name, object userState) {
            // Same lazy, one-time callback setup as the other operations.
            if ((this.unsetlbvserver_insertvserveripportOperationCompleted == null)) {
                this.unsetlbvserver_insertvserveripportOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbvserver_insertvserveripportOperationCompleted);
            }
            // The name is boxed into the object array, and the completion is reported through the
            // callback created above.
            this.InvokeAsync("unsetlbvserver_insertvserveripport", new object[] {
                        name}, this.unsetlbvserver_insertvserveripportOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the framework's completion data for this operation's Completed event subscribers.
        /// </summary>
        private void Onunsetlbvserver_insertvserveripportOperationCompleted(object arg) {
            if ((this.unsetlbvserver_insertvserveripportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbvserver_insertvserveripportCompleted(this, new unsetlbvserver_insertvserveripportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult bindlbvserver_service(string name, string servicename, uint weight) {
            // The array is positional: name, servicename and weight must appear in the order of
            // this method's parameters, because Invoke serializes the values against the parameter
            // list it holds for this method name. The uint weight is boxed into the array.
            object[] results = this.Invoke("bindlbvserver_service", new object[] {
                        name,
                        servicename,
                        weight});
            // The bind outcome is reported only through simpleResult. There is no bound-object
            // data in the reply.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void bindlbvserver_serviceAsync(string name, string servicename, uint weight) {
            // Forwards all three values unchanged, adding a null userState.
            this.bindlbvserver_serviceAsync(name, servicename, weight, null);
        }
        
        /// <remarks/>
        public void bindlbvserver_serviceAsync(string name, string servicename, uint weight, object userState) {
            // Bind calls keep their own callback field, so their completions cannot be confused
            // with unbind completions.
            if ((this.bindlbvserver_serviceOperationCompleted == null)) {
                this.bindlbvserver_serviceOperationCompleted = new System.Threading.SendOrPostCallback(this.Onbindlbvserver_serviceOperationCompleted);
            }
            // This argument order must match the synchronous method's parameters, not this
            // overload's. Here the two lists agree.
            this.InvokeAsync("bindlbvserver_service", new object[] {
                        name,
                        servicename,
                        weight}, this.bindlbvserver_serviceOperationCompleted, userState);
        }
        
        /// <summary>
        /// Relays the completion as bindlbvserver_serviceCompletedEventArgs, and only when a
        /// handler is attached.
        /// </summary>
        private void Onbindlbvserver_serviceOperationCompleted(object arg) {
            if ((this.bindlbvserver_serviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.bindlbvserver_serviceCompleted(this, new bindlbvserver_serviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult bindlbvserver_servicegroup(string name, string servicegroupname) {
            // Unlike bindlbvserver_service, no weight is sent; the request holds only the two
            // names.
            object[] results = this.Invoke("bindlbvserver_servicegroup", new object[] {
                        name,
                        servicegroupname});
            // Element zero is cast to simpleResult, the same result type as the other bind
            // operations.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void bindlbvserver_servicegroupAsync(string name, string servicegroupname) {
            // Forwards both names with a null userState.
            this.bindlbvserver_servicegroupAsync(name, servicegroupname, null);
        }
        
        /// <remarks/>
        public void bindlbvserver_servicegroupAsync(string name, string servicegroupname, object userState) {
            // Same lazy callback creation, kept per operation.
            if ((this.bindlbvserver_servicegroupOperationCompleted == null)) {
                this.bindlbvserver_servicegroupOperationCompleted = new System.Threading.SendOrPostCallback(this.Onbindlbvserver_servicegroupOperationCompleted);
            }
            // Both names are sent in parameter order, with the shared callback and the caller's
            // userState.
            this.InvokeAsync("bindlbvserver_servicegroup", new object[] {
                        name,
                        servicegroupname}, this.bindlbvserver_servicegroupOperationCompleted, userState);
        }
        
        /// <summary>
        /// A failed call surfaces here through Error, not as an exception on the caller's thread.
        /// </summary>
        private void Onbindlbvserver_servicegroupOperationCompleted(object arg) {
            if ((this.bindlbvserver_servicegroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.bindlbvserver_servicegroupCompleted(this, new bindlbvserver_servicegroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult bindlbvserver_policy(string name, string policyname, uint priority, string gotopriorityexpression, vserverbindpointEnum type, bool invoke, policylabelinvoketypeEnum labeltype, string labelname) {
            // Eight arguments go in declaration order. The two enums and the bool are boxed into
            // the array, and reordering the array without reordering the parameters would misalign
            // the serialized request.
            object[] results = this.Invoke("bindlbvserver_policy", new object[] {
                        name,
                        policyname,
                        priority,
                        gotopriorityexpression,
                        type,
                        invoke,
                        labeltype,
                        labelname});
            // Like the other bind calls, only the simpleResult outcome comes back.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void bindlbvserver_policyAsync(string name, string policyname, uint priority, string gotopriorityexpression, vserverbindpointEnum type, bool invoke, policylabelinvoketypeEnum labeltype, string labelname) {
            // All eight values pass through unchanged, with a null userState appended.
            this.bindlbvserver_policyAsync(name, policyname, priority, gotopriorityexpression, type, invoke, labeltype, labelname, null);
        }
        
        /// <remarks/>
        public void bindlbvserver_policyAsync(string name, string policyname, uint priority, string gotopriorityexpression, vserverbindpointEnum type, bool invoke, policylabelinvoketypeEnum labeltype, string labelname, object userState) {
            // The callback field for this operation is created on first asynchronous use only.
            if ((this.bindlbvserver_policyOperationCompleted == null)) {
                this.bindlbvserver_policyOperationCompleted = new System.Threading.SendOrPostCallback(this.Onbindlbvserver_policyOperationCompleted);
            }
            // The array repeats the synchronous method's eight parameters in the same order, since
            // InvokeAsync uses the metadata registered under this name.
            this.InvokeAsync("bindlbvserver_policy", new object[] {
                        name,
                        policyname,
                        priority,
                        gotopriorityexpression,
                        type,
                        invoke,
                        labeltype,
                        labelname}, this.bindlbvserver_policyOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises bindlbvserver_policyCompleted with the copied results, error, cancel flag and
        /// state.
        /// </summary>
        private void Onbindlbvserver_policyOperationCompleted(object arg) {
            if ((this.bindlbvserver_policyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.bindlbvserver_policyCompleted(this, new bindlbvserver_policyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unbindlbvserver_service(string name, string servicename) {
            // Unbinding sends the lbvserver name and the service name only. Unlike the matching
            // bind, there is no weight.
            object[] results = this.Invoke("unbindlbvserver_service", new object[] {
                        name,
                        servicename});
            // The outcome comes back as a simpleResult, the same type as the bind call.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unbindlbvserver_serviceAsync(string name, string servicename) {
            // Forwards with a null userState to the overload that also takes userState.
            this.unbindlbvserver_serviceAsync(name, servicename, null);
        }
        
        /// <remarks/>
        public void unbindlbvserver_serviceAsync(string name, string servicename, object userState) {
            // Created on first use, then reused for later asynchronous unbind-service calls on
            // this client.
            if ((this.unbindlbvserver_serviceOperationCompleted == null)) {
                this.unbindlbvserver_serviceOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunbindlbvserver_serviceOperationCompleted);
            }
            // Both names are sent in parameter order, together with the caller's userState.
            this.InvokeAsync("unbindlbvserver_service", new object[] {
                        name,
                        servicename}, this.unbindlbvserver_serviceOperationCompleted, userState);
        }
        
        /// <summary>
        /// Fires only if someone has subscribed; otherwise the outcome is lost.
        /// </summary>
        private void Onunbindlbvserver_serviceOperationCompleted(object arg) {
            if ((this.unbindlbvserver_serviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unbindlbvserver_serviceCompleted(this, new unbindlbvserver_serviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unbindlbvserver_servicegroup(string name, string servicegroupname) {
            // Sends the two names, mirroring bindlbvserver_servicegroup, which takes exactly the
            // same pair.
            object[] results = this.Invoke("unbindlbvserver_servicegroup", new object[] {
                        name,
                        servicegroupname});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unbindlbvserver_servicegroupAsync(string name, string servicegroupname) {
            // The same pass-through pattern with a null userState.
            this.unbindlbvserver_servicegroupAsync(name, servicegroupname, null);
        }
        
        /// <remarks/>
        public void unbindlbvserver_servicegroupAsync(string name, string servicegroupname, object userState) {
            // One delegate per operation, built lazily on the first asynchronous call.
            if ((this.unbindlbvserver_servicegroupOperationCompleted == null)) {
                this.unbindlbvserver_servicegroupOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunbindlbvserver_servicegroupOperationCompleted);
            }
            // The completion comes back through the callback above on the captured synchronization
            // context.
            this.InvokeAsync("unbindlbvserver_servicegroup", new object[] {
                        name,
                        servicegroupname}, this.unbindlbvserver_servicegroupOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the four completion values into unbindlbvserver_servicegroupCompletedEventArgs.
        /// </summary>
        private void Onunbindlbvserver_servicegroupOperationCompleted(object arg) {
            if ((this.unbindlbvserver_servicegroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unbindlbvserver_servicegroupCompleted(this, new unbindlbvserver_servicegroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unbindlbvserver_policy(string name, string policyname) {
            // Unlike bindlbvserver_policy, only the two names are sent. Priority, goto expression,
            // bind point and label settings are not part of this request.
            object[] results = this.Invoke("unbindlbvserver_policy", new object[] {
                        name,
                        policyname});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unbindlbvserver_policyAsync(string name, string policyname) {
            // Forwards both names with a null userState.
            this.unbindlbvserver_policyAsync(name, policyname, null);
        }
        
        /// <remarks/>
        public void unbindlbvserver_policyAsync(string name, string policyname, object userState) {
            // Lazily creates this operation's own completion delegate.
            if ((this.unbindlbvserver_policyOperationCompleted == null)) {
                this.unbindlbvserver_policyOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunbindlbvserver_policyOperationCompleted);
            }
            // The two names are sent in the order of the synchronous method's parameters.
            this.InvokeAsync("unbindlbvserver_policy", new object[] {
                        name,
                        policyname}, this.unbindlbvserver_policyOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the outcome of the unbind-policy call to subscribers, if any exist.
        /// </summary>
        private void Onunbindlbvserver_policyOperationCompleted(object arg) {
            if ((this.unbindlbvserver_policyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unbindlbvserver_policyCompleted(this, new unbindlbvserver_policyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unbindlbvserver_type(string name, vserverbindpointEnum type) {
            // Sends the name together with a vserverbindpointEnum value. The same enum type is the
            // type argument of bindlbvserver_policy, and it is boxed into the array here.
            object[] results = this.Invoke("unbindlbvserver_type", new object[] {
                        name,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unbindlbvserver_typeAsync(string name, vserverbindpointEnum type) {
            // Forwards the name and bind point with a null userState.
            this.unbindlbvserver_typeAsync(name, type, null);
        }
        
        /// <remarks/>
        public void unbindlbvserver_typeAsync(string name, vserverbindpointEnum type, object userState) {
            // One-time creation of this operation's callback delegate.
            if ((this.unbindlbvserver_typeOperationCompleted == null)) {
                this.unbindlbvserver_typeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunbindlbvserver_typeOperationCompleted);
            }
            // The enum value is boxed into the array in the same position as in the synchronous
            // call.
            this.InvokeAsync("unbindlbvserver_type", new object[] {
                        name,
                        type}, this.unbindlbvserver_typeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raised with unbindlbvserver_typeCompletedEventArgs when the call ends, whether it
        /// succeeded, failed or was cancelled.
        /// </summary>
        private void Onunbindlbvserver_typeOperationCompleted(object arg) {
            if ((this.unbindlbvserver_typeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unbindlbvserver_typeCompleted(this, new unbindlbvserver_typeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult enablelbvserver(string name) {
            // A single-name request, like the unset operations. The reply is again only a
            // simpleResult.
            object[] results = this.Invoke("enablelbvserver", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void enablelbvserverAsync(string name) {
            // Forwards with a null userState to the overload that also takes userState.
            this.enablelbvserverAsync(name, null);
        }
        
        /// <remarks/>
        public void enablelbvserverAsync(string name, object userState) {
            // Reuses the delegate on later calls, so repeated asynchronous enables do not allocate
            // a new callback each time.
            if ((this.enablelbvserverOperationCompleted == null)) {
                this.enablelbvserverOperationCompleted = new System.Threading.SendOrPostCallback(this.OnenablelbvserverOperationCompleted);
            }
            // Returns before the server acts; completion is reported only through
            // enablelbvserverCompleted.
            this.InvokeAsync("enablelbvserver", new object[] {
                        name}, this.enablelbvserverOperationCompleted, userState);
        }
        
        /// <summary>
        /// Relays completion data to enablelbvserverCompleted subscribers.
        /// </summary>
        private void OnenablelbvserverOperationCompleted(object arg) {
            if ((this.enablelbvserverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.enablelbvserverCompleted(this, new enablelbvserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult disablelbvserver(string name) {
            // The counterpart of enablelbvserver, with the same request and result shape.
            object[] results = this.Invoke("disablelbvserver", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void disablelbvserverAsync(string name) {
            // Forwards with a null userState to the overload that also takes userState.
            this.disablelbvserverAsync(name, null);
        }
        
        /// <remarks/>
        public void disablelbvserverAsync(string name, object userState) {
            // Keeps a callback separate from the enable operation, so their completions raise
            // different events.
            if ((this.disablelbvserverOperationCompleted == null)) {
                this.disablelbvserverOperationCompleted = new System.Threading.SendOrPostCallback(this.OndisablelbvserverOperationCompleted);
            }
            // Starts the call and returns at once; results come through the callback stored above.
            this.InvokeAsync("disablelbvserver", new object[] {
                        name}, this.disablelbvserverOperationCompleted, userState);
        }
        
        /// <summary>
        /// Drops the outcome if no handler is attached to disablelbvserverCompleted.
        /// </summary>
        private void OndisablelbvserverOperationCompleted(object arg) {
            if ((this.disablelbvserverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.disablelbvserverCompleted(this, new disablelbvserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getlbvserverResult getlbvserver(string name) {
            // The only read operation here: the same single-name request, but the return part is
            // decoded as getlbvserverResult instead of simpleResult.
            object[] results = this.Invoke("getlbvserver", new object[] {
                        name});
            // The cast targets getlbvserverResult, matching the declared return type of this
            // method.
            return ((getlbvserverResult)(results[0]));
        }
        
        /// <remarks/>
        public void getlbvserverAsync(string name) {
            // Forwards with a null userState.
            this.getlbvserverAsync(name, null);
        }
        
        /// <remarks/>
        public void getlbvserverAsync(string name, object userState) {
            // Lazily creates the callback for asynchronous reads.
            if ((this.getlbvserverOperationCompleted == null)) {
                this.getlbvserverOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetlbvserverOperationCompleted);
            }
            // The name is the whole request. The decoded getlbvserverResult reaches subscribers
            // inside Results.
            this.InvokeAsync("getlbvserver", new object[] {
                        name}, this.getlbvserverOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getlbvserverCompleted, whose args type is specific to this operation's result.
        /// </summary>
        private void OngetlbvserverOperationCompleted(object arg) {
            if ((this.getlbvserverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getlbvserverCompleted(this, new getlbvserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbsipparameters_rnatsrcport(uint rnatsrcport) {
            // Takes no lbvserver name; the uint is the only argument, so this request does not
            // name any object.
            object[] results = this.Invoke("setlbsipparameters_rnatsrcport", new object[] {
                        rnatsrcport});
            // The outcome is the same simpleResult shape used by the set and unset operations
            // above.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbsipparameters_rnatsrcportAsync(uint rnatsrcport) {
            // Forwards the port value with a null userState.
            this.setlbsipparameters_rnatsrcportAsync(rnatsrcport, null);
        }
        
        /// <remarks/>
        public void setlbsipparameters_rnatsrcportAsync(uint rnatsrcport, object userState) {
            // Same lazy callback setup, in a field kept for this setter.
            if ((this.setlbsipparameters_rnatsrcportOperationCompleted == null)) {
                this.setlbsipparameters_rnatsrcportOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbsipparameters_rnatsrcportOperationCompleted);
            }
            // The single uint is boxed into the array and sent with the caller's userState.
            this.InvokeAsync("setlbsipparameters_rnatsrcport", new object[] {
                        rnatsrcport}, this.setlbsipparameters_rnatsrcportOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the outcome of the setter to setlbsipparameters_rnatsrcportCompleted
        /// subscribers.
        /// </summary>
        private void Onsetlbsipparameters_rnatsrcportOperationCompleted(object arg) {
            if ((this.setlbsipparameters_rnatsrcportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbsipparameters_rnatsrcportCompleted(this, new setlbsipparameters_rnatsrcportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbsipparameters_rnatdstport(uint rnatdstport) {
            // The same shape as the source-port setter: one uint and no name.
            object[] results = this.Invoke("setlbsipparameters_rnatdstport", new object[] {
                        rnatdstport});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbsipparameters_rnatdstportAsync(uint rnatdstport) {
            // Forwards with a null userState to the overload that also takes userState.
            this.setlbsipparameters_rnatdstportAsync(rnatdstport, null);
        }
        
        /// <remarks/>
        public void setlbsipparameters_rnatdstportAsync(uint rnatdstport, object userState) {
            // Callback created on first use and reused afterwards.
            if ((this.setlbsipparameters_rnatdstportOperationCompleted == null)) {
                this.setlbsipparameters_rnatdstportOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbsipparameters_rnatdstportOperationCompleted);
            }
            // The value goes out alone in the argument array, in the position of the method's only
            // parameter.
            this.InvokeAsync("setlbsipparameters_rnatdstport", new object[] {
                        rnatdstport}, this.setlbsipparameters_rnatdstportOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the completion for setlbsipparameters_rnatdstportCompleted.
        /// </summary>
        private void Onsetlbsipparameters_rnatdstportOperationCompleted(object arg) {
            if ((this.setlbsipparameters_rnatdstportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbsipparameters_rnatdstportCompleted(this, new setlbsipparameters_rnatdstportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbsipparameters_retrydur(int retrydur) {
            // retrydur is a signed int, unlike the uint ports above. No range check happens on the
            // client, so a negative value is sent as it is.
            object[] results = this.Invoke("setlbsipparameters_retrydur", new object[] {
                        retrydur});
            // Any rejection by the server arrives as a SoapException from Invoke, not as a special
            // simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbsipparameters_retrydurAsync(int retrydur) {
            // Forwards with a null userState to the overload of this operation that also takes
            // userState.
            this.setlbsipparameters_retrydurAsync(retrydur, null);
        }
    }
}
