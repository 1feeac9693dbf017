/*
 * Sends per-address configuration commands to a SOAP endpoint through the inherited
 * SoapHttpClientProtocol, either setting one field of an address entry or clearing one. Most
 * operations come in three forms. A blocking method calls Invoke with the operation name and an
 * argument array, then casts the first returned element to simpleResult. A short Async overload
 * passes a null user state, and a full Async overload starts InvokeAsync with a SendOrPostCallback
 * that it creates lazily. When a background call ends, the matching private completion method
 * unwraps the InvokeCompletedEventArgs and raises the public Completed event with a typed args
 * object. The SoapInclude list on the class lets the serializer read and write the derived types
 * it names wherever a base type is declared.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    /// <remarks/>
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
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(locationfile))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(location))]
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public void setnsip_vserverrhilevelAsync(string ipaddress, vserverrhilevelEnum vserverrhilevel, object userState) {
            // The callback delegate is created the first time this operation runs asynchronously
            // on this client instance, then reused by every later call. Without it InvokeAsync
            // would have no method to post the finished call back to.
            if ((this.setnsip_vserverrhilevelOperationCompleted == null)) {
                this.setnsip_vserverrhilevelOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip_vserverrhilevelOperationCompleted);
            }
            // InvokeAsync returns at once and the request runs in the background. The callback is
            // posted through the synchronization context captured when this call starts, so in a
            // UI client the handler runs on the UI thread. Blocking that thread while waiting for
            // the event would stop the callback from ever running.
            this.InvokeAsync("setnsip_vserverrhilevel", new object[] {
                        ipaddress,
                        vserverrhilevel}, this.setnsip_vserverrhilevelOperationCompleted, userState);
        }
        
        // Runs once for each started call, whether the call succeeded, failed or was cancelled.
        // arg is the InvokeCompletedEventArgs that the protocol built for that call.
        private void Onsetnsip_vserverrhilevelOperationCompleted(object arg) {
            // With no subscriber, the outcome is silently dropped, including any error. A caller
            // that needs the reply must attach a Completed handler before starting the call.
            if ((this.setnsip_vserverrhilevelCompleted != null)) {
                // Results holds the decoded return values. Error holds the exception if the call
                // failed, for example a SoapException built from a server fault. Cancelled shows
                // whether CancelAsync stopped the call.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Repackages the four values into the operation-specific args type, so handlers
                // receive a typed result together with the user state that was supplied when the
                // call started. The sender is this client.
                this.setnsip_vserverrhilevelCompleted(this, new setnsip_vserverrhilevelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip_ospflsatype(string ipaddress, ospflsatypeEnum ospflsatype) {
            // Invoke blocks until the reply arrives, and it throws on a transport error or a SOAP
            // fault instead of returning. The string must equal this method's own name, because
            // the protocol finds the SoapRpcMethod settings above by that name. Renaming the C#
            // method without changing the string breaks the call.
            object[] results = this.Invoke("setnsip_ospflsatype", new object[] {
                        ipaddress,
                        ospflsatype});
            // The array holds one element per return or out value. This operation has only the
            // return accessor named by the SoapElement attribute, so index 0 is the server's
            // simpleResult. A reply of another type makes the cast throw InvalidCastException.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsip_ospflsatypeAsync(string ipaddress, ospflsatypeEnum ospflsatype) {
            // A null user state means the completion args carry no token. A caller running several
            // of these calls at once then cannot tell the results apart or cancel one on its own
            // with CancelAsync.
            this.setnsip_ospflsatypeAsync(ipaddress, ospflsatype, null);
        }
        
        /// <remarks/>
        public void setnsip_ospflsatypeAsync(string ipaddress, ospflsatypeEnum ospflsatype, object userState) {
            // Testing for null before assigning keeps a single callback per operation for the life
            // of the client, however many asynchronous calls are started.
            if ((this.setnsip_ospflsatypeOperationCompleted == null)) {
                this.setnsip_ospflsatypeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip_ospflsatypeOperationCompleted);
            }
            // The values must go into the array in the same order as the parameters of the
            // synchronous method of the same name, because the protocol maps array positions onto
            // that method's parameter list. The enum is written by its member name in the encoded
            // message.
            this.InvokeAsync("setnsip_ospflsatype", new object[] {
                        ipaddress,
                        ospflsatype}, this.setnsip_ospflsatypeOperationCompleted, userState);
        }
        
        // Only forwards the result and never examines it. A fault from the server therefore
        // reaches the handler through the Error property, not as an exception thrown here.
        private void Onsetnsip_ospflsatypeOperationCompleted(object arg) {
            if ((this.setnsip_ospflsatypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers should check Error and Cancelled before using the result, since a
                // failed or cancelled call carries no server reply.
                this.setnsip_ospflsatypeCompleted(this, new setnsip_ospflsatypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip_ospfarea(string ipaddress, uint ospfarea) {
            // ospfarea is a uint, so only 0 through 4294967295 can be sent and negative numbers
            // cannot be expressed. For example, an area of 0 is written as the text 0 inside the
            // request element named after this method, in the urn:NSConfig namespace.
            object[] results = this.Invoke("setnsip_ospfarea", new object[] {
                        ipaddress,
                        ospfarea});
            // This line is reached only when Invoke decoded a reply. Timeouts, faults and network
            // failures all leave Invoke as exceptions first.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsip_ospfareaAsync(string ipaddress, uint ospfarea) {
            // Same as the three-argument overload with no user state. The area number is passed
            // through unchanged.
            this.setnsip_ospfareaAsync(ipaddress, ospfarea, null);
        }
        
        /// <remarks/>
        public void setnsip_ospfareaAsync(string ipaddress, uint ospfarea, object userState) {
            // Every operation in this class keeps its own callback field, so an asynchronous set
            // of the area never shares a delegate with the other operations.
            if ((this.setnsip_ospfareaOperationCompleted == null)) {
                this.setnsip_ospfareaOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip_ospfareaOperationCompleted);
            }
            // The uint is boxed into the object array. The serializer writes it according to the
            // uint parameter of the synchronous method, not the runtime type of the element.
            this.InvokeAsync("setnsip_ospfarea", new object[] {
                        ipaddress,
                        ospfarea}, this.setnsip_ospfareaOperationCompleted, userState);
        }
        
        // If several handlers are subscribed, each of them receives the same args instance for a
        // given call.
        private void Onsetnsip_ospfareaOperationCompleted(object arg) {
            if ((this.setnsip_ospfareaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsip_ospfareaCompleted(this, new setnsip_ospfareaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip_netmask(string ipaddress) {
            // Clear operations send only the address that identifies the entry. The request body
            // holds a single parameter element, and the reply reports the outcome as a
            // simpleResult.
            object[] results = this.Invoke("unsetnsip_netmask", new object[] {
                        ipaddress});
            // The SOAP action header is urn:NSConfigAction for every operation in this class. The
            // server tells operations apart by the body element name, here unsetnsip_netmask.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsip_netmaskAsync(string ipaddress) {
            // Convenience overload for callers that start at most one such call at a time and need
            // no token in the completion args.
            this.unsetnsip_netmaskAsync(ipaddress, null);
        }
        
        /// <remarks/>
        public void unsetnsip_netmaskAsync(string ipaddress, object userState) {
            // The delegate points at the private completion method below. Every netmask clear on
            // this instance is routed through it.
            if ((this.unsetnsip_netmaskOperationCompleted == null)) {
                this.unsetnsip_netmaskOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip_netmaskOperationCompleted);
            }
            // A new argument array is built on each call. Concurrent asynchronous calls therefore
            // share only the callback delegate, never their parameter data.
            this.InvokeAsync("unsetnsip_netmask", new object[] {
                        ipaddress}, this.unsetnsip_netmaskOperationCompleted, userState);
        }
        
        // Posted through the context captured when the call began, not on the background thread
        // that received the reply.
        private void Onunsetnsip_netmaskOperationCompleted(object arg) {
            if ((this.unsetnsip_netmaskCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A handler that throws does so on the posted context, outside the try scope of
                // whoever started the call.
                this.unsetnsip_netmaskCompleted(this, new unsetnsip_netmaskCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip_arp(string ipaddress) {
            // The blocking call is bounded by the client's Timeout property, which defaults to
            // 100000 milliseconds, or 100 seconds. When that runs out, Invoke throws a
            // WebException and no result is returned.
            object[] results = this.Invoke("unsetnsip_arp", new object[] {
                        ipaddress});
            // The response element defaults to the method name plus Response, so the protocol
            // expects unsetnsip_arpResponse containing a return accessor.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsip_arpAsync(string ipaddress) {
            // Equivalent to passing null as the user state, so this call cannot be singled out
            // later by CancelAsync.
            this.unsetnsip_arpAsync(ipaddress, null);
        }
        
        /// <remarks/>
        public void unsetnsip_arpAsync(string ipaddress, object userState) {
            // If two threads start their first asynchronous arp clear at the same moment, each may
            // create its own delegate. Both delegates target the same method, so completions are
            // routed the same way.
            if ((this.unsetnsip_arpOperationCompleted == null)) {
                this.unsetnsip_arpOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip_arpOperationCompleted);
            }
            // The request is sent to the address held in the client's Url property at the moment
            // of this call. Changing Url afterwards does not redirect a request that is already
            // running.
            this.InvokeAsync("unsetnsip_arp", new object[] {
                        ipaddress}, this.unsetnsip_arpOperationCompleted, userState);
        }
        
        // Turns the untyped callback argument into the typed event for arp clears. The pattern is
        // the same as for every other operation here.
        private void Onunsetnsip_arpOperationCompleted(object arg) {
            if ((this.unsetnsip_arpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The user state supplied when the call started comes back unchanged in the args,
                // which is how a handler matches this completion to its request.
                this.unsetnsip_arpCompleted(this, new unsetnsip_arpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip_icmp(string ipaddress) {
            // Each clear targets one field of the entry identified by the address. Nothing is sent
            // for any other field, so a separate call is needed for every field that should be
            // cleared.
            object[] results = this.Invoke("unsetnsip_icmp", new object[] {
                        ipaddress});
            // The cast trusts the decoded type. The SoapInclude list on the class is what lets the
            // serializer build the declared types when the reply names them.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsip_icmpAsync(string ipaddress) {
            // Delegates to the overload below. Behaviour differs only in that the completion
            // carries a null user state.
            this.unsetnsip_icmpAsync(ipaddress, null);
        }
        
        /// <remarks/>
        public void unsetnsip_icmpAsync(string ipaddress, object userState) {
            // Lazily assigned so that a client used only synchronously never allocates the
            // callback.
            if ((this.unsetnsip_icmpOperationCompleted == null)) {
                this.unsetnsip_icmpOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip_icmpOperationCompleted);
            }
            // Starting this call does not wait for any earlier call on the same client to finish.
            // Replies may come back in a different order from the requests.
            this.InvokeAsync("unsetnsip_icmp", new object[] {
                        ipaddress}, this.unsetnsip_icmpOperationCompleted, userState);
        }
        
        // Raised once per call. Even when the server returns a fault, Completed still fires, with
        // Error set.
        private void Onunsetnsip_icmpOperationCompleted(object arg) {
            if ((this.unsetnsip_icmpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsip_icmpCompleted(this, new unsetnsip_icmpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip_vserver(string ipaddress) {
            // Same RPC shape as the other clears: the one address argument goes in and one
            // simpleResult comes back. A null reply element would leave a null simpleResult.
            object[] results = this.Invoke("unsetnsip_vserver", new object[] {
                        ipaddress});
            // Returning the typed object lets callers inspect the server's status without handling
            // the raw object array.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsip_vserverAsync(string ipaddress) {
            // Callers that need cancellation should use the overload that takes a distinct user
            // state object.
            this.unsetnsip_vserverAsync(ipaddress, null);
        }
        
        /// <remarks/>
        public void unsetnsip_vserverAsync(string ipaddress, object userState) {
            // The field is tied to the completion method for virtual server clears and to no other
            // operation, so events are never crossed between operations.
            if ((this.unsetnsip_vserverOperationCompleted == null)) {
                this.unsetnsip_vserverOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip_vserverOperationCompleted);
            }
            // The operation name string must match the synchronous method's name exactly. The
            // protocol looks up the message layout by that string.
            this.InvokeAsync("unsetnsip_vserver", new object[] {
                        ipaddress}, this.unsetnsip_vserverOperationCompleted, userState);
        }
        
        // Everything the handler needs, including any exception, comes from the args the protocol
        // posted. No other state on the client is read here.
        private void Onunsetnsip_vserverOperationCompleted(object arg) {
            if ((this.unsetnsip_vserverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsip_vserverCompleted(this, new unsetnsip_vserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip_telnet(string ipaddress) {
            // The request and response namespaces are both urn:NSConfig. The server must answer in
            // that namespace, or the protocol cannot decode the return element.
            object[] results = this.Invoke("unsetnsip_telnet", new object[] {
                        ipaddress});
            // Index 0 is the only element because the method has no ref or out parameters that
            // would add entries to the array.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsip_telnetAsync(string ipaddress) {
            // Passes null so that the full overload takes its default path.
            this.unsetnsip_telnetAsync(ipaddress, null);
        }
        
        /// <remarks/>
        public void unsetnsip_telnetAsync(string ipaddress, object userState) {
            // The delegate survives across calls, so the per-call cost is the array allocation and
            // the request itself.
            if ((this.unsetnsip_telnetOperationCompleted == null)) {
                this.unsetnsip_telnetOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip_telnetOperationCompleted);
            }
            // CancelAsync with the same user state as this call aborts it. The completion then
            // fires with Cancelled set to true.
            this.InvokeAsync("unsetnsip_telnet", new object[] {
                        ipaddress}, this.unsetnsip_telnetOperationCompleted, userState);
        }
        
        // Completion for telnet clears. A cancelled call still reaches this method, so subscribers
        // see cancellations too.
        private void Onunsetnsip_telnetOperationCompleted(object arg) {
            if ((this.unsetnsip_telnetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsip_telnetCompleted(this, new unsetnsip_telnetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip_ftp(string ipaddress) {
            // The protocol uses the method's parameter names as element names in the request, so
            // renaming ipaddress changes the message the server receives.
            object[] results = this.Invoke("unsetnsip_ftp", new object[] {
                        ipaddress});
            // Callers get the server's reply object as is; this method applies no checks of its
            // own.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsip_ftpAsync(string ipaddress) {
            // Fire-and-forget unless a Completed handler is attached, because this overload
            // returns nothing.
            this.unsetnsip_ftpAsync(ipaddress, null);
        }
        
        /// <remarks/>
        public void unsetnsip_ftpAsync(string ipaddress, object userState) {
            // Shares the lazy-creation pattern used by every Async overload in this class.
            if ((this.unsetnsip_ftpOperationCompleted == null)) {
                this.unsetnsip_ftpOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip_ftpOperationCompleted);
            }
            // One argument means one parameter element in the encoded body.
            this.InvokeAsync("unsetnsip_ftp", new object[] {
                        ipaddress}, this.unsetnsip_ftpOperationCompleted, userState);
        }
        
        // Its only job is to translate the protocol's generic completion into the typed ftp event.
        private void Onunsetnsip_ftpOperationCompleted(object arg) {
            if ((this.unsetnsip_ftpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsip_ftpCompleted(this, new unsetnsip_ftpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip_gui(string ipaddress) {
            // Blocking variant. On a UI thread it freezes the interface until the reply arrives or
            // the Timeout elapses.
            object[] results = this.Invoke("unsetnsip_gui", new object[] {
                        ipaddress});
            // The returned object reflects only what the server put in the reply element.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsip_guiAsync(string ipaddress) {
            // Suitable when a single gui clear is pending at a time.
            this.unsetnsip_guiAsync(ipaddress, null);
        }
        
        /// <remarks/>
        public void unsetnsip_guiAsync(string ipaddress, object userState) {
            // Created on demand and kept for the lifetime of the client instance.
            if ((this.unsetnsip_guiOperationCompleted == null)) {
                this.unsetnsip_guiOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip_guiOperationCompleted);
            }
            // Exceptions raised while sending or decoding arrive later through the completion
            // args. They are not thrown from this method.
            this.InvokeAsync("unsetnsip_gui", new object[] {
                        ipaddress}, this.unsetnsip_guiOperationCompleted, userState);
        }
        
        // Forwards the results to subscribers of the gui completion event.
        private void Onunsetnsip_guiOperationCompleted(object arg) {
            if ((this.unsetnsip_guiCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsip_guiCompleted(this, new unsetnsip_guiCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip_ssh(string ipaddress) {
            // The protocol serializes the single string into the body element named after this
            // method.
            object[] results = this.Invoke("unsetnsip_ssh", new object[] {
                        ipaddress});
            // Any fault has already been thrown by Invoke, so a value here means the server
            // replied without a fault.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsip_sshAsync(string ipaddress) {
            // No user state, so this call cannot be cancelled individually.
            this.unsetnsip_sshAsync(ipaddress, null);
        }
        
        /// <remarks/>
        public void unsetnsip_sshAsync(string ipaddress, object userState) {
            // A single delegate instance serves every ssh clear started on this client.
            if ((this.unsetnsip_sshOperationCompleted == null)) {
                this.unsetnsip_sshOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip_sshOperationCompleted);
            }
            // The call's own user state travels with the request and is returned in the completion
            // args.
            this.InvokeAsync("unsetnsip_ssh", new object[] {
                        ipaddress}, this.unsetnsip_sshOperationCompleted, userState);
        }
        
        // The handler runs on the captured context, for example the UI thread when the call was
        // started from one.
        private void Onunsetnsip_sshOperationCompleted(object arg) {
            if ((this.unsetnsip_sshCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsip_sshCompleted(this, new unsetnsip_sshCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip_snmp(string ipaddress) {
            // The SOAP action header is identical for every operation. Only the method name inside
            // the body selects snmp.
            object[] results = this.Invoke("unsetnsip_snmp", new object[] {
                        ipaddress});
            // Element 0 of the decoded array holds the reply.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsip_snmpAsync(string ipaddress) {
            // Equivalent to calling with an explicit null user state.
            this.unsetnsip_snmpAsync(ipaddress, null);
        }
        
        /// <remarks/>
        public void unsetnsip_snmpAsync(string ipaddress, object userState) {
            // Lazy initialisation keeps construction of the client cheap.
            if ((this.unsetnsip_snmpOperationCompleted == null)) {
                this.unsetnsip_snmpOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip_snmpOperationCompleted);
            }
            // The call is queued and the method returns immediately.
            this.InvokeAsync("unsetnsip_snmp", new object[] {
                        ipaddress}, this.unsetnsip_snmpOperationCompleted, userState);
        }
        
        // No subscriber means the reply and any error are lost.
        private void Onunsetnsip_snmpOperationCompleted(object arg) {
            if ((this.unsetnsip_snmpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsip_snmpCompleted(this, new unsetnsip_snmpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip_mgmtaccess(string ipaddress) {
            // Clears the mgmtaccess field for the given address. Like the others, the reply is a
            // simpleResult.
            object[] results = this.Invoke("unsetnsip_mgmtaccess", new object[] {
                        ipaddress});
            // The cast to simpleResult matches the declared return type of the RPC.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsip_mgmtaccessAsync(string ipaddress) {
            // Convenience overload that passes no user state.
            this.unsetnsip_mgmtaccessAsync(ipaddress, null);
        }
        
        /// <remarks/>
        public void unsetnsip_mgmtaccessAsync(string ipaddress, object userState) {
            // The delegate is created once and cached in the operation's own field.
            if ((this.unsetnsip_mgmtaccessOperationCompleted == null)) {
                this.unsetnsip_mgmtaccessOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip_mgmtaccessOperationCompleted);
            }
            // The argument order matches the synchronous method's parameters, which here is just
            // the address.
            this.InvokeAsync("unsetnsip_mgmtaccess", new object[] {
                        ipaddress}, this.unsetnsip_mgmtaccessOperationCompleted, userState);
        }
        
        // Copies the results, error, cancellation flag and user state into the typed args.
        private void Onunsetnsip_mgmtaccessOperationCompleted(object arg) {
            if ((this.unsetnsip_mgmtaccessCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsip_mgmtaccessCompleted(this, new unsetnsip_mgmtaccessCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip_ospf(string ipaddress) {
            // Sent as an RPC element named after the method, in the urn:NSConfig namespace.
            object[] results = this.Invoke("unsetnsip_ospf", new object[] {
                        ipaddress});
            // Returns the decoded reply. Errors surface earlier as exceptions from Invoke.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsip_ospfAsync(string ipaddress) {
            // Same as the full overload with a null state.
            this.unsetnsip_ospfAsync(ipaddress, null);
        }
        
        /// <remarks/>
        public void unsetnsip_ospfAsync(string ipaddress, object userState) {
            // Shared callback for every asynchronous ospf clear on this client.
            if ((this.unsetnsip_ospfOperationCompleted == null)) {
                this.unsetnsip_ospfOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip_ospfOperationCompleted);
            }
            // Returns before the server replies.
            this.InvokeAsync("unsetnsip_ospf", new object[] {
                        ipaddress}, this.unsetnsip_ospfOperationCompleted, userState);
        }
        
        // Posts the typed ospf completion to its subscribers.
        private void Onunsetnsip_ospfOperationCompleted(object arg) {
            if ((this.unsetnsip_ospfCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsip_ospfCompleted(this, new unsetnsip_ospfCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip_bgp(string ipaddress) {
            // Blocks until the bgp clear completes or the Timeout elapses.
            object[] results = this.Invoke("unsetnsip_bgp", new object[] {
                        ipaddress});
            // The single return element is read from the decoded array.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsip_bgpAsync(string ipaddress) {
            // Overload without a user state.
            this.unsetnsip_bgpAsync(ipaddress, null);
        }
        
        /// <remarks/>
        public void unsetnsip_bgpAsync(string ipaddress, object userState) {
            // Created only when first needed.
            if ((this.unsetnsip_bgpOperationCompleted == null)) {
                this.unsetnsip_bgpOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip_bgpOperationCompleted);
            }
            // Completion is reported through the cached callback.
            this.InvokeAsync("unsetnsip_bgp", new object[] {
                        ipaddress}, this.unsetnsip_bgpOperationCompleted, userState);
        }
        
        // Forwards the completion to the bgp event.
        private void Onunsetnsip_bgpOperationCompleted(object arg) {
            if ((this.unsetnsip_bgpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsip_bgpCompleted(this, new unsetnsip_bgpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip_rip(string ipaddress) {
            // One address argument, one simpleResult back.
            object[] results = this.Invoke("unsetnsip_rip", new object[] {
                        ipaddress});
            // The cast assumes the reply element decodes to simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsip_ripAsync(string ipaddress) {
            // Passes a null state to the full overload.
            this.unsetnsip_ripAsync(ipaddress, null);
        }
        
        /// <remarks/>
        public void unsetnsip_ripAsync(string ipaddress, object userState) {
            // The field caches the rip completion delegate.
            if ((this.unsetnsip_ripOperationCompleted == null)) {
                this.unsetnsip_ripOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip_ripOperationCompleted);
            }
            // Starts the call without blocking.
            this.InvokeAsync("unsetnsip_rip", new object[] {
                        ipaddress}, this.unsetnsip_ripOperationCompleted, userState);
        }
        
        // A missing subscriber drops the result.
        private void Onunsetnsip_ripOperationCompleted(object arg) {
            if ((this.unsetnsip_ripCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsip_ripCompleted(this, new unsetnsip_ripCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip_hostroute(string ipaddress) {
            // Clears the hostroute field for the address.
            object[] results = this.Invoke("unsetnsip_hostroute", new object[] {
                        ipaddress});
            // Returns the server's reply unchanged.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsip_hostrouteAsync(string ipaddress) {
            // Overload that passes no user state.
            this.unsetnsip_hostrouteAsync(ipaddress, null);
        }
        
        /// <remarks/>
        public void unsetnsip_hostrouteAsync(string ipaddress, object userState) {
            // The delegate is reused across calls.
            if ((this.unsetnsip_hostrouteOperationCompleted == null)) {
                this.unsetnsip_hostrouteOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip_hostrouteOperationCompleted);
            }
            // Queues the request on the background path.
            this.InvokeAsync("unsetnsip_hostroute", new object[] {
                        ipaddress}, this.unsetnsip_hostrouteOperationCompleted, userState);
        }
        
        // Forwards the completion to the hostroute event.
        private void Onunsetnsip_hostrouteOperationCompleted(object arg) {
            if ((this.unsetnsip_hostrouteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsip_hostrouteCompleted(this, new unsetnsip_hostrouteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip_hostrtgw(string ipaddress) {
            // Blocking clear of hostrtgw for the address.
            object[] results = this.Invoke("unsetnsip_hostrtgw", new object[] {
                        ipaddress});
            // Reads the return value from index 0.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsip_hostrtgwAsync(string ipaddress) {
            // Equivalent to passing null as the user state.
            this.unsetnsip_hostrtgwAsync(ipaddress, null);
        }
        
        /// <remarks/>
        public void unsetnsip_hostrtgwAsync(string ipaddress, object userState) {
            // Created on first asynchronous use.
            if ((this.unsetnsip_hostrtgwOperationCompleted == null)) {
                this.unsetnsip_hostrtgwOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip_hostrtgwOperationCompleted);
            }
            // Returns before the reply arrives.
            this.InvokeAsync("unsetnsip_hostrtgw", new object[] {
                        ipaddress}, this.unsetnsip_hostrtgwOperationCompleted, userState);
        }
        
        // Wraps the protocol args into the typed hostrtgw args.
        private void Onunsetnsip_hostrtgwOperationCompleted(object arg) {
            if ((this.unsetnsip_hostrtgwCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsip_hostrtgwCompleted(this, new unsetnsip_hostrtgwCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip_metric(string ipaddress) {
            // Clears the metric field for the address, with the same request shape as every other
            // clear here.
            object[] results = this.Invoke("unsetnsip_metric", new object[] {
                        ipaddress});
            // Index 0 holds the decoded simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsip_metricAsync(string ipaddress) {
            // Convenience overload that passes no user state.
            this.unsetnsip_metricAsync(ipaddress, null);
        }
        
        /// <remarks/>
        public void unsetnsip_metricAsync(string ipaddress, object userState) {
            // The callback is created once and then cached for this operation.
            if ((this.unsetnsip_metricOperationCompleted == null)) {
                this.unsetnsip_metricOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip_metricOperationCompleted);
            }
            // Starts the metric clear in the background. The outcome is reported through the
            // cached callback.
            this.InvokeAsync("unsetnsip_metric", new object[] {
                        ipaddress}, this.unsetnsip_metricOperationCompleted, userState);
        }
    }
}
