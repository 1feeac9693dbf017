/*
 * Wraps remote SOAP operations on a configuration service: entries keyed by aclname, features
 * chosen from featureEnum, and addresses given as strings with optional scope, type and map
 * values. Each operation comes as a blocking call plus an event-based asynchronous pair. The
 * blocking method puts its arguments into an object array in parameter order, passes that array
 * and the operation name to the inherited Invoke, and casts the first element of the reply to the
 * expected result type. Each asynchronous method creates its completion callback once, caches it
 * in a field, and starts the request through InvokeAsync with an optional caller token. When the
 * request finishes, a private handler turns the base class's completion data into an
 * operation-specific event argument and raises the matching event if it has subscribers. The
 * operations share only these cached callback fields and the inherited client settings such as the
 * endpoint.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public void unsetnsacl_protocolAsync(string aclname, object userState) {
            // The callback delegate is built on first use and then kept in the field, so later
            // calls reuse one SendOrPostCallback and do not allocate a new one each time. It is
            // bound to this instance, so completions always come back through this proxy's
            // handler.
            if ((this.unsetnsacl_protocolOperationCompleted == null)) {
                this.unsetnsacl_protocolOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsacl_protocolOperationCompleted);
            }
            // InvokeAsync returns at once and the request runs in the background. The cached
            // callback is later posted through the synchronization context captured at this call,
            // so a caller on a UI thread gets the completion on that thread. userState is handed
            // back unchanged in the event data, which lets callers tell overlapping requests
            // apart.
            this.InvokeAsync("unsetnsacl_protocol", new object[] {
                        aclname}, this.unsetnsacl_protocolOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when an asynchronous unsetnsacl_protocol call ends, whether it succeeded, failed or
        /// was cancelled. The base class always supplies an InvokeCompletedEventArgs here, which is
        /// why the cast below is unchecked.
        /// </summary>
        private void Onunsetnsacl_protocolOperationCompleted(object arg) {
            // With no subscriber the outcome is dropped, and so is any error. A caller that starts
            // the operation without handling the event never learns of a failure.
            if ((this.unsetnsacl_protocolCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied unchanged into the typed
                // event arguments, so the subscriber receives the reply, any fault and its own
                // token in one object.
                this.unsetnsacl_protocolCompleted(this, new unsetnsacl_protocolCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsacl_protocolnumber(string aclname) {
            // Invoke blocks until the reply arrives. The one-element array carries aclname as the
            // only parameter, and a SOAP fault or transport error comes out here as an exception,
            // not as a result object.
            object[] results = this.Invoke("unsetnsacl_protocolnumber", new object[] {
                        aclname});
            // The reply has a single return part, so index 0 holds the deserialized simpleResult.
            // The direct cast throws if the reply deserializes to any other type.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsacl_protocolnumberAsync(string aclname) {
            // Forwards with a null userState, so completion events started from this overload
            // carry no token and cannot be told apart by it while several are pending.
            this.unsetnsacl_protocolnumberAsync(aclname, null);
        }
        
        /// <remarks/>
        public void unsetnsacl_protocolnumberAsync(string aclname, object userState) {
            // The callback field is specific to unsetnsacl_protocolnumber, so its completions
            // reach only this operation's event and never another operation's handler.
            if ((this.unsetnsacl_protocolnumberOperationCompleted == null)) {
                this.unsetnsacl_protocolnumberOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsacl_protocolnumberOperationCompleted);
            }
            // The operation name must match the one used by the blocking unsetnsacl_protocolnumber
            // method, so that both variants call the same remote action and return the same
            // simpleResult shape.
            this.InvokeAsync("unsetnsacl_protocolnumber", new object[] {
                        aclname}, this.unsetnsacl_protocolnumberOperationCompleted, userState);
        }
        
        /// <summary>
        /// Called on the captured context after the request finishes. Any exception from the
        /// request is not thrown here; it travels inside invokeArgs.Error to the subscriber.
        /// </summary>
        private void Onunsetnsacl_protocolnumberOperationCompleted(object arg) {
            if ((this.unsetnsacl_protocolnumberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsacl_protocolnumberCompleted(this, new unsetnsacl_protocolnumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsacl_icmptype(string aclname) {
            // Same blocking pattern: aclname is the single parameter, and the call waits for the
            // remote unsetnsacl_icmptype response before returning.
            object[] results = this.Invoke("unsetnsacl_icmptype", new object[] {
                        aclname});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsacl_icmptypeAsync(string aclname) {
            this.unsetnsacl_icmptypeAsync(aclname, null);
        }
        
        /// <remarks/>
        public void unsetnsacl_icmptypeAsync(string aclname, object userState) {
            // Created on first use and cached for later calls. Calls that run at the same time can
            // each see null and both assign a delegate; both delegates point to the same handler,
            // so either one works.
            if ((this.unsetnsacl_icmptypeOperationCompleted == null)) {
                this.unsetnsacl_icmptypeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsacl_icmptypeOperationCompleted);
            }
            this.InvokeAsync("unsetnsacl_icmptype", new object[] {
                        aclname}, this.unsetnsacl_icmptypeOperationCompleted, userState);
        }
        
        private void Onunsetnsacl_icmptypeOperationCompleted(object arg) {
            // The handler checks the event before building the typed arguments, so nothing is
            // allocated when no one listens.
            if ((this.unsetnsacl_icmptypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsacl_icmptypeCompleted(this, new unsetnsacl_icmptypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsacl_vlan(string aclname) {
            // Sends aclname as the only parameter of unsetnsacl_vlan. The reply element is bound
            // through the SoapElement return attribute to the name "return" and cast to
            // simpleResult.
            object[] results = this.Invoke("unsetnsacl_vlan", new object[] {
                        aclname});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsacl_vlanAsync(string aclname) {
            // Delegates to the two-argument overload with a null token, so all setup and dispatch
            // logic exists only once per operation.
            this.unsetnsacl_vlanAsync(aclname, null);
        }
        
        /// <remarks/>
        public void unsetnsacl_vlanAsync(string aclname, object userState) {
            if ((this.unsetnsacl_vlanOperationCompleted == null)) {
                this.unsetnsacl_vlanOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsacl_vlanOperationCompleted);
            }
            // The argument array order must follow the parameter order of the blocking method,
            // because the base class matches array elements to that method's parameters by
            // position.
            this.InvokeAsync("unsetnsacl_vlan", new object[] {
                        aclname}, this.unsetnsacl_vlanOperationCompleted, userState);
        }
        
        private void Onunsetnsacl_vlanOperationCompleted(object arg) {
            // A missing subscriber does not end the request early; the reply has already been
            // received and is simply not delivered.
            if ((this.unsetnsacl_vlanCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsacl_vlanCompleted(this, new unsetnsacl_vlanCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsacl_interface(string aclname) {
            // Blocks until unsetnsacl_interface replies. As with every blocking method here,
            // faults surface as exceptions and the result object is returned only on success.
            object[] results = this.Invoke("unsetnsacl_interface", new object[] {
                        aclname});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsacl_interfaceAsync(string aclname) {
            this.unsetnsacl_interfaceAsync(aclname, null);
        }
        
        /// <remarks/>
        public void unsetnsacl_interfaceAsync(string aclname, object userState) {
            // Lazy creation of the unsetnsacl_interface callback. The check keeps one delegate per
            // operation no matter how many requests are started.
            if ((this.unsetnsacl_interfaceOperationCompleted == null)) {
                this.unsetnsacl_interfaceOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsacl_interfaceOperationCompleted);
            }
            this.InvokeAsync("unsetnsacl_interface", new object[] {
                        aclname}, this.unsetnsacl_interfaceOperationCompleted, userState);
        }
        
        private void Onunsetnsacl_interfaceOperationCompleted(object arg) {
            // Raised on the context captured when the request started. Handlers that touch UI
            // elements can rely on this only if the request was started from that UI thread.
            if ((this.unsetnsacl_interfaceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsacl_interfaceCompleted(this, new unsetnsacl_interfaceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsacl_priority(string aclname) {
            // Sends aclname to unsetnsacl_priority and casts the single returned element to
            // simpleResult.
            object[] results = this.Invoke("unsetnsacl_priority", new object[] {
                        aclname});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsacl_priorityAsync(string aclname) {
            this.unsetnsacl_priorityAsync(aclname, null);
        }
        
        /// <remarks/>
        public void unsetnsacl_priorityAsync(string aclname, object userState) {
            // Every request started here shares this one cached callback. The userState passed in
            // is what tells the completions apart.
            if ((this.unsetnsacl_priorityOperationCompleted == null)) {
                this.unsetnsacl_priorityOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsacl_priorityOperationCompleted);
            }
            this.InvokeAsync("unsetnsacl_priority", new object[] {
                        aclname}, this.unsetnsacl_priorityOperationCompleted, userState);
        }
        
        private void Onunsetnsacl_priorityOperationCompleted(object arg) {
            // Cancelled and Error are passed through as reported, so subscribers must check them
            // before reading any result.
            if ((this.unsetnsacl_priorityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsacl_priorityCompleted(this, new unsetnsacl_priorityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsacl_state(string aclname) {
            // Blocking call for unsetnsacl_state; the reply is read from index 0 because the RPC
            // response has exactly one part.
            object[] results = this.Invoke("unsetnsacl_state", new object[] {
                        aclname});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsacl_stateAsync(string aclname) {
            this.unsetnsacl_stateAsync(aclname, null);
        }
        
        /// <remarks/>
        public void unsetnsacl_stateAsync(string aclname, object userState) {
            // Caches the unsetnsacl_state callback on first use and reuses it for all later
            // asynchronous calls on this instance.
            if ((this.unsetnsacl_stateOperationCompleted == null)) {
                this.unsetnsacl_stateOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsacl_stateOperationCompleted);
            }
            this.InvokeAsync("unsetnsacl_state", new object[] {
                        aclname}, this.unsetnsacl_stateOperationCompleted, userState);
        }
        
        private void Onunsetnsacl_stateOperationCompleted(object arg) {
            // If no one is subscribed when the request completes, the handler does nothing;
            // subscribing after the request ends does not replay the outcome.
            if ((this.unsetnsacl_stateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsacl_stateCompleted(this, new unsetnsacl_stateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult enablensacl(string aclname) {
            // Sends aclname to the remote enablensacl action. The only outcome returned here is
            // the simpleResult from the reply, and a fault raises an exception.
            object[] results = this.Invoke("enablensacl", new object[] {
                        aclname});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void enablensaclAsync(string aclname) {
            this.enablensaclAsync(aclname, null);
        }
        
        /// <remarks/>
        public void enablensaclAsync(string aclname, object userState) {
            // Same lazy callback setup as the other operations, keyed to enablensacl so enable and
            // disable completions stay on separate events.
            if ((this.enablensaclOperationCompleted == null)) {
                this.enablensaclOperationCompleted = new System.Threading.SendOrPostCallback(this.OnenablensaclOperationCompleted);
            }
            this.InvokeAsync("enablensacl", new object[] {
                        aclname}, this.enablensaclOperationCompleted, userState);
        }
        
        private void OnenablensaclOperationCompleted(object arg) {
            if ((this.enablensaclCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.enablensaclCompleted(this, new enablensaclCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult disablensacl(string aclname) {
            // Counterpart of enablensacl with the same single parameter and simpleResult return;
            // the two differ only in the remote operation name.
            object[] results = this.Invoke("disablensacl", new object[] {
                        aclname});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void disablensaclAsync(string aclname) {
            this.disablensaclAsync(aclname, null);
        }
        
        /// <remarks/>
        public void disablensaclAsync(string aclname, object userState) {
            // The disablensacl callback is cached in its own field, so this completion never fires
            // the enablensacl event.
            if ((this.disablensaclOperationCompleted == null)) {
                this.disablensaclOperationCompleted = new System.Threading.SendOrPostCallback(this.OndisablensaclOperationCompleted);
            }
            this.InvokeAsync("disablensacl", new object[] {
                        aclname}, this.disablensaclOperationCompleted, userState);
        }
        
        private void OndisablensaclOperationCompleted(object arg) {
            if ((this.disablensaclCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.disablensaclCompleted(this, new disablensaclCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnsaclResult getnsacl(string aclname) {
            // Unlike the unset, enable and disable calls, this one returns getnsaclResult. The
            // cast at index 0 expects the reply to deserialize to that type rather than to
            // simpleResult.
            object[] results = this.Invoke("getnsacl", new object[] {
                        aclname});
            return ((getnsaclResult)(results[0]));
        }
        
        /// <remarks/>
        public void getnsaclAsync(string aclname) {
            this.getnsaclAsync(aclname, null);
        }
        
        /// <remarks/>
        public void getnsaclAsync(string aclname, object userState) {
            // The asynchronous getnsacl result comes back only through the event arguments, so the
            // caller has to subscribe to read it.
            if ((this.getnsaclOperationCompleted == null)) {
                this.getnsaclOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetnsaclOperationCompleted);
            }
            this.InvokeAsync("getnsacl", new object[] {
                        aclname}, this.getnsaclOperationCompleted, userState);
        }
        
        private void OngetnsaclOperationCompleted(object arg) {
            // Results holds the deserialized getnsaclResult in the same position as in the
            // blocking call. The typed event arguments receive the whole array.
            if ((this.getnsaclCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getnsaclCompleted(this, new getnsaclCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult enablensfeature(featureEnum feature) {
            // The featureEnum value is passed boxed in the array and written by the XML serializer
            // as an enum value, not as free text.
            object[] results = this.Invoke("enablensfeature", new object[] {
                        feature});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void enablensfeatureAsync(featureEnum feature) {
            this.enablensfeatureAsync(feature, null);
        }
        
        /// <remarks/>
        public void enablensfeatureAsync(featureEnum feature, object userState) {
            // Caches the enablensfeature callback the first time an asynchronous feature enable is
            // requested.
            if ((this.enablensfeatureOperationCompleted == null)) {
                this.enablensfeatureOperationCompleted = new System.Threading.SendOrPostCallback(this.OnenablensfeatureOperationCompleted);
            }
            this.InvokeAsync("enablensfeature", new object[] {
                        feature}, this.enablensfeatureOperationCompleted, userState);
        }
        
        private void OnenablensfeatureOperationCompleted(object arg) {
            if ((this.enablensfeatureCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.enablensfeatureCompleted(this, new enablensfeatureCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult disablensfeature(featureEnum feature) {
            // Mirrors enablensfeature with the same single featureEnum argument and simpleResult
            // return.
            object[] results = this.Invoke("disablensfeature", new object[] {
                        feature});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void disablensfeatureAsync(featureEnum feature) {
            this.disablensfeatureAsync(feature, null);
        }
        
        /// <remarks/>
        public void disablensfeatureAsync(featureEnum feature, object userState) {
            // Separate cached callback for disablensfeature, so enable and disable feature
            // completions raise different events.
            if ((this.disablensfeatureOperationCompleted == null)) {
                this.disablensfeatureOperationCompleted = new System.Threading.SendOrPostCallback(this.OndisablensfeatureOperationCompleted);
            }
            this.InvokeAsync("disablensfeature", new object[] {
                        feature}, this.disablensfeatureOperationCompleted, userState);
        }
        
        private void OndisablensfeatureOperationCompleted(object arg) {
            if ((this.disablensfeatureCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.disablensfeatureCompleted(this, new disablensfeatureCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnsfeatureResult getnsfeature() {
            // The operation takes no parameters, so an empty array is passed as the argument list;
            // its length must match the method's zero parameters.
            object[] results = this.Invoke("getnsfeature", new object[0]);
            return ((getnsfeatureResult)(results[0]));
        }
        
        /// <remarks/>
        public void getnsfeatureAsync() {
            // With no arguments other than the token, the shorter overload passes null, which
            // matches the single object parameter of the overload below.
            this.getnsfeatureAsync(null);
        }
        
        /// <remarks/>
        public void getnsfeatureAsync(object userState) {
            if ((this.getnsfeatureOperationCompleted == null)) {
                this.getnsfeatureOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetnsfeatureOperationCompleted);
            }
            // The empty argument array is built again on each call. The cached callback and
            // userState are handled the same way as in the operations that take parameters.
            this.InvokeAsync("getnsfeature", new object[0], this.getnsfeatureOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the getnsfeatureResult through the typed event arguments when a subscriber
        /// exists.
        /// </summary>
        private void OngetnsfeatureOperationCompleted(object arg) {
            if ((this.getnsfeatureCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getnsfeatureCompleted(this, new getnsfeatureCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult addnsip6(string ipv6address, ipv6scopeEnum scope, ipv6typeEnum type, string map) {
            // Four parameters go out in declared order: address, scope, type, map. Changing the
            // order of the array without changing the signature would pair values with the wrong
            // parameters.
            object[] results = this.Invoke("addnsip6", new object[] {
                        ipv6address,
                        scope,
                        type,
                        map});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void addnsip6Async(string ipv6address, ipv6scopeEnum scope, ipv6typeEnum type, string map) {
            // Forwards all four values unchanged and adds a null token.
            this.addnsip6Async(ipv6address, scope, type, map, null);
        }
        
        /// <remarks/>
        public void addnsip6Async(string ipv6address, ipv6scopeEnum scope, ipv6typeEnum type, string map, object userState) {
            if ((this.addnsip6OperationCompleted == null)) {
                this.addnsip6OperationCompleted = new System.Threading.SendOrPostCallback(this.Onaddnsip6OperationCompleted);
            }
            // The array for the asynchronous call must list the same four values, in the same
            // order, as the blocking addnsip6 call, so both variants send identical requests.
            this.InvokeAsync("addnsip6", new object[] {
                        ipv6address,
                        scope,
                        type,
                        map}, this.addnsip6OperationCompleted, userState);
        }
        
        private void Onaddnsip6OperationCompleted(object arg) {
            if ((this.addnsip6Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addnsip6Completed(this, new addnsip6CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult rmnsip6(string ipv6address) {
            // Sends only the address, which identifies the entry to remove. The reply is cast to
            // simpleResult the same way as for the add operation.
            object[] results = this.Invoke("rmnsip6", new object[] {
                        ipv6address});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void rmnsip6Async(string ipv6address) {
            this.rmnsip6Async(ipv6address, null);
        }
        
        /// <remarks/>
        public void rmnsip6Async(string ipv6address, object userState) {
            // Cached callback for rmnsip6. Adds and removes completing at the same time report
            // through separate events.
            if ((this.rmnsip6OperationCompleted == null)) {
                this.rmnsip6OperationCompleted = new System.Threading.SendOrPostCallback(this.Onrmnsip6OperationCompleted);
            }
            this.InvokeAsync("rmnsip6", new object[] {
                        ipv6address}, this.rmnsip6OperationCompleted, userState);
        }
        
        private void Onrmnsip6OperationCompleted(object arg) {
            if ((this.rmnsip6Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.rmnsip6Completed(this, new rmnsip6CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip6_type(string ipv6address, ipv6typeEnum type) {
            // Two parameters, the address first and the ipv6typeEnum value second, match the
            // remote setnsip6_type signature by position.
            object[] results = this.Invoke("setnsip6_type", new object[] {
                        ipv6address,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsip6_typeAsync(string ipv6address, ipv6typeEnum type) {
            this.setnsip6_typeAsync(ipv6address, type, null);
        }
        
        /// <remarks/>
        public void setnsip6_typeAsync(string ipv6address, ipv6typeEnum type, object userState) {
            if ((this.setnsip6_typeOperationCompleted == null)) {
                this.setnsip6_typeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip6_typeOperationCompleted);
            }
            this.InvokeAsync("setnsip6_type", new object[] {
                        ipv6address,
                        type}, this.setnsip6_typeOperationCompleted, userState);
        }
        
        private void Onsetnsip6_typeOperationCompleted(object arg) {
            if ((this.setnsip6_typeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsip6_typeCompleted(this, new setnsip6_typeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip6_map(string ipv6address, string map) {
            // Like setnsip6_type, but the second value is the plain map string, passed through
            // without checks.
            object[] results = this.Invoke("setnsip6_map", new object[] {
                        ipv6address,
                        map});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsip6_mapAsync(string ipv6address, string map) {
            this.setnsip6_mapAsync(ipv6address, map, null);
        }
        
        /// <remarks/>
        public void setnsip6_mapAsync(string ipv6address, string map, object userState) {
            // Caches the setnsip6_map callback; userState goes to InvokeAsync and comes back in
            // the completion event.
            if ((this.setnsip6_mapOperationCompleted == null)) {
                this.setnsip6_mapOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip6_mapOperationCompleted);
            }
            this.InvokeAsync("setnsip6_map", new object[] {
                        ipv6address,
                        map}, this.setnsip6_mapOperationCompleted, userState);
        }
        
        private void Onsetnsip6_mapOperationCompleted(object arg) {
            if ((this.setnsip6_mapCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsip6_mapCompleted(this, new setnsip6_mapCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip6_type(string ipv6address) {
            // Only the address is sent, so this call needs no type value to clear it.
            object[] results = this.Invoke("unsetnsip6_type", new object[] {
                        ipv6address});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsip6_typeAsync(string ipv6address) {
            this.unsetnsip6_typeAsync(ipv6address, null);
        }
        
        /// <remarks/>
        public void unsetnsip6_typeAsync(string ipv6address, object userState) {
            if ((this.unsetnsip6_typeOperationCompleted == null)) {
                this.unsetnsip6_typeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip6_typeOperationCompleted);
            }
            this.InvokeAsync("unsetnsip6_type", new object[] {
                        ipv6address}, this.unsetnsip6_typeOperationCompleted, userState);
        }
        
        private void Onunsetnsip6_typeOperationCompleted(object arg) {
            if ((this.unsetnsip6_typeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsip6_typeCompleted(this, new unsetnsip6_typeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnsip6Result getnsip6(string ipv6address) {
            // Returns getnsip6Result rather than simpleResult; the blocking call returns whatever
            // the reply deserializes to at index 0.
            object[] results = this.Invoke("getnsip6", new object[] {
                        ipv6address});
            return ((getnsip6Result)(results[0]));
        }
        
        /// <remarks/>
        public void getnsip6Async(string ipv6address) {
            this.getnsip6Async(ipv6address, null);
        }
        
        /// <remarks/>
        public void getnsip6Async(string ipv6address, object userState) {
            // Cached callback for getnsip6, which delivers the typed result through the completion
            // event.
            if ((this.getnsip6OperationCompleted == null)) {
                this.getnsip6OperationCompleted = new System.Threading.SendOrPostCallback(this.Ongetnsip6OperationCompleted);
            }
            this.InvokeAsync("getnsip6", new object[] {
                        ipv6address}, this.getnsip6OperationCompleted, userState);
        }
        
        private void Ongetnsip6OperationCompleted(object arg) {
            if ((this.getnsip6Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getnsip6Completed(this, new getnsip6CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult addnsip(string ipaddress, string netmask, iptypeEnum type) {
            // Three parameters, address, netmask and iptypeEnum, are sent in that order; the reply
            // is cast to simpleResult as in the other add operations.
            object[] results = this.Invoke("addnsip", new object[] {
                        ipaddress,
                        netmask,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void addnsipAsync(string ipaddress, string netmask, iptypeEnum type) {
            // Forwards the three values with a null token, so completions from this overload carry
            // no caller state.
            this.addnsipAsync(ipaddress, netmask, type, null);
        }
        
        /// <remarks/>
        public void addnsipAsync(string ipaddress, string netmask, iptypeEnum type, object userState) {
            // Caches the addnsip callback on first use; the request below then starts in the
            // background and reports through it.
            if ((this.addnsipOperationCompleted == null)) {
                this.addnsipOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddnsipOperationCompleted);
            }
            this.InvokeAsync("addnsip", new object[] {
                        ipaddress,
                        netmask,
                        type}, this.addnsipOperationCompleted, userState);
        }
    }
}
