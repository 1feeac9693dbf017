/*
 * Sends configuration operations on service groups to a remote endpoint as SOAP RPC calls, and
 * offers each operation in a blocking form and an event-based asynchronous form on one client
 * object. A blocking method puts its arguments into an object array in signature order, passes it
 * to the base class Invoke under the operation's name, and casts the first returned element to
 * simpleResult. An asynchronous method creates and caches a SendOrPostCallback on first use, then
 * starts InvokeAsync with the same array and an optional user state. The matching private handler
 * later turns the untyped InvokeCompletedEventArgs into a typed Completed event, and discards the
 * outcome when no one has subscribed.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    // These SoapInclude attributes register the listed types with the XML serializer used for
    // SOAP-encoded messages. An instance of any of them can then be written or read where a
    // declared parameter or result type is a base type. The list applies to every operation of the
    // class. Deriving from SoapHttpClientProtocol supplies Url, Credentials, Timeout and the
    // Invoke and InvokeAsync mechanics that every method below relies on.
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
        
        // Runs when an asynchronous unsetservicegroup_maxclient call finishes. InvokeAsync posts
        // this callback through the synchronization context that was current when the call
        // started, so under a UI context the subscribers run on that thread. The handler only
        // converts the untyped completion into the typed event.
        private void Onunsetservicegroup_maxclientOperationCompleted(object arg) {
            // With no subscriber, the result, any error and the cancelled flag are all discarded.
            // A caller that needs to see faults from the Async form must attach to
            // unsetservicegroup_maxclientCompleted, and attaching before starting the call is the
            // dependable order.
            if ((this.unsetservicegroup_maxclientCompleted != null)) {
                // InvokeAsync always hands its callback an InvokeCompletedEventArgs as the state
                // object, so this direct cast holds for every callback it queues.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is the same object array that the blocking form reads, with the return
                // value at index 0. Error holds the exception when the call failed, for example a
                // SoapException carrying a server fault. UserState is the object given to the
                // Async overload, or null.
                this.unsetservicegroup_maxclientCompleted(this, new unsetservicegroup_maxclientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Marks the method as an RPC-style SOAP operation. Every method here sends the same
        // SOAPAction value, so operations differ only by the request element, which is named after
        // the method. Both request and response use the urn:NSConfig namespace. The return
        // attribute binds the response part named return to this method's result.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservicegroup_maxreq(string servicegroupname) {
            // Invoke finds this method's SOAP metadata by the name string, serializes the single
            // argument, posts the request to Url and blocks until the reply arrives. A server
            // fault surfaces as a SoapException and a transport failure as a WebException, not as
            // a result. The string must match the method name exactly, or the lookup fails.
            object[] results = this.Invoke("unsetservicegroup_maxreq", new object[] {
                        servicegroupname});
            // The return value is always the first element of results, and any out parameters
            // would follow it. The cast throws InvalidCastException if the reply decodes to
            // another type. A nil return yields null, so code that reads simpleResult fields
            // should allow for null.
            return ((simpleResult)(results[0]));
        }
        
        // Passes a null user state. Completions of overlapping calls to this operation therefore
        // cannot be told apart by UserState.
        public void unsetservicegroup_maxreqAsync(string servicegroupname) {
            this.unsetservicegroup_maxreqAsync(servicegroupname, null);
        }
        
        // A non-null userState comes back unchanged in the completion event args and is the key
        // that CancelAsync uses to find the call. Reusing a state object that is still tied to a
        // pending call on this instance makes InvokeAsync throw.
        public void unsetservicegroup_maxreqAsync(string servicegroupname, object userState) {
            // The delegate is created on first use and then kept in the field, so every later call
            // of this operation reuses it. The check takes no lock; if two threads race here, each
            // builds an equivalent delegate and either one works.
            if ((this.unsetservicegroup_maxreqOperationCompleted == null)) {
                this.unsetservicegroup_maxreqOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservicegroup_maxreqOperationCompleted);
            }
            // InvokeAsync returns at once and the request runs in the background. The cached
            // callback is invoked exactly once at the end, whether the call succeeded, failed or
            // was cancelled.
            this.InvokeAsync("unsetservicegroup_maxreq", new object[] {
                        servicegroupname}, this.unsetservicegroup_maxreqOperationCompleted, userState);
        }
        
        // Completion handler for unsetservicegroup_maxreq. It does the same conversion as the
        // maxclient handler, so the same subscribe-or-lose rule applies.
        private void Onunsetservicegroup_maxreqOperationCompleted(object arg) {
            if ((this.unsetservicegroup_maxreqCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event fires with this client as sender. A handler that serves several
                // clients can use that argument to tell which one completed.
                this.unsetservicegroup_maxreqCompleted(this, new unsetservicegroup_maxreqCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Same one-argument shape as the other unset operations: servicegroupname is the only
        // value sent. The operation name string alone decides which remote action runs.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservicegroup_cacheable(string servicegroupname) {
            // Nothing here validates servicegroupname. A null or empty name is sent as given, and
            // any rejection comes back in the reply or as a fault.
            object[] results = this.Invoke("unsetservicegroup_cacheable", new object[] {
                        servicegroupname});
            return ((simpleResult)(results[0]));
        }
        
        // Delegates to the two-argument overload with a null state, so both overloads share one
        // code path and one cached callback.
        public void unsetservicegroup_cacheableAsync(string servicegroupname) {
            this.unsetservicegroup_cacheableAsync(servicegroupname, null);
        }
        
        public void unsetservicegroup_cacheableAsync(string servicegroupname, object userState) {
            if ((this.unsetservicegroup_cacheableOperationCompleted == null)) {
                // Created on first use for unsetservicegroup_cacheable only. Each operation keeps
                // its own callback field, so completions never cross between operations.
                this.unsetservicegroup_cacheableOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservicegroup_cacheableOperationCompleted);
            }
            this.InvokeAsync("unsetservicegroup_cacheable", new object[] {
                        servicegroupname}, this.unsetservicegroup_cacheableOperationCompleted, userState);
        }
        
        // Runs through the same captured synchronization context as the other handlers. A
        // subscriber that blocks here holds up that context's thread.
        private void Onunsetservicegroup_cacheableOperationCompleted(object arg) {
            if ((this.unsetservicegroup_cacheableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetservicegroup_cacheableCompleted(this, new unsetservicegroup_cacheableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Another single-key unset call. Its request carries only the group name under the
        // operation name unsetservicegroup_cip.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservicegroup_cip(string servicegroupname) {
            object[] results = this.Invoke("unsetservicegroup_cip", new object[] {
                        servicegroupname});
            // The response is read the same way as for the other unset calls; only the first array
            // slot is used.
            return ((simpleResult)(results[0]));
        }
        
        public void unsetservicegroup_cipAsync(string servicegroupname) {
            this.unsetservicegroup_cipAsync(servicegroupname, null);
        }
        
        // The user state is passed straight to InvokeAsync and comes back unchanged in
        // unsetservicegroup_cipCompletedEventArgs.
        public void unsetservicegroup_cipAsync(string servicegroupname, object userState) {
            if ((this.unsetservicegroup_cipOperationCompleted == null)) {
                this.unsetservicegroup_cipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservicegroup_cipOperationCompleted);
            }
            this.InvokeAsync("unsetservicegroup_cip", new object[] {
                        servicegroupname}, this.unsetservicegroup_cipOperationCompleted, userState);
        }
        
        // If Error is set on the completion, Results may not hold a usable value, so subscribers
        // should check Error and Cancelled before reading the result.
        private void Onunsetservicegroup_cipOperationCompleted(object arg) {
            if ((this.unsetservicegroup_cipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetservicegroup_cipCompleted(this, new unsetservicegroup_cipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservicegroup_usip(string servicegroupname) {
            // The operation name string and this method's name must stay identical, because Invoke
            // resolves the SOAP metadata by that string.
            object[] results = this.Invoke("unsetservicegroup_usip", new object[] {
                        servicegroupname});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetservicegroup_usipAsync(string servicegroupname) {
            this.unsetservicegroup_usipAsync(servicegroupname, null);
        }
        
        public void unsetservicegroup_usipAsync(string servicegroupname, object userState) {
            if ((this.unsetservicegroup_usipOperationCompleted == null)) {
                this.unsetservicegroup_usipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservicegroup_usipOperationCompleted);
            }
            // Starts unsetservicegroup_usip without waiting. Several calls may be outstanding at
            // once as long as their non-null user states differ.
            this.InvokeAsync("unsetservicegroup_usip", new object[] {
                        servicegroupname}, this.unsetservicegroup_usipOperationCompleted, userState);
        }
        
        // Handler for unsetservicegroup_usip. It is reached only through the callback that the
        // Async overload caches.
        private void Onunsetservicegroup_usipOperationCompleted(object arg) {
            if ((this.unsetservicegroup_usipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetservicegroup_usipCompleted(this, new unsetservicegroup_usipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservicegroup_sc(string servicegroupname) {
            // Blocking call. The calling thread waits until a reply arrives or the client's
            // Timeout expires, and a timeout surfaces as an exception.
            object[] results = this.Invoke("unsetservicegroup_sc", new object[] {
                        servicegroupname});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetservicegroup_scAsync(string servicegroupname) {
            this.unsetservicegroup_scAsync(servicegroupname, null);
        }
        
        public void unsetservicegroup_scAsync(string servicegroupname, object userState) {
            if ((this.unsetservicegroup_scOperationCompleted == null)) {
                this.unsetservicegroup_scOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservicegroup_scOperationCompleted);
            }
            // The argument array is rebuilt on every call, so changing the caller's string
            // afterward does not affect a request already started.
            this.InvokeAsync("unsetservicegroup_sc", new object[] {
                        servicegroupname}, this.unsetservicegroup_scOperationCompleted, userState);
        }
        
        private void Onunsetservicegroup_scOperationCompleted(object arg) {
            if ((this.unsetservicegroup_scCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetservicegroup_scCompleted(this, new unsetservicegroup_scCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservicegroup_sp(string servicegroupname) {
            // Same request shape as the other unset calls; only the operation name
            // unsetservicegroup_sp differs.
            object[] results = this.Invoke("unsetservicegroup_sp", new object[] {
                        servicegroupname});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetservicegroup_spAsync(string servicegroupname) {
            this.unsetservicegroup_spAsync(servicegroupname, null);
        }
        
        public void unsetservicegroup_spAsync(string servicegroupname, object userState) {
            if ((this.unsetservicegroup_spOperationCompleted == null)) {
                this.unsetservicegroup_spOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservicegroup_spOperationCompleted);
            }
            // Queues unsetservicegroup_sp with the cached callback. A failure that occurs after
            // this point arrives only through the Completed event's Error.
            this.InvokeAsync("unsetservicegroup_sp", new object[] {
                        servicegroupname}, this.unsetservicegroup_spOperationCompleted, userState);
        }
        
        private void Onunsetservicegroup_spOperationCompleted(object arg) {
            if ((this.unsetservicegroup_spCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetservicegroup_spCompleted(this, new unsetservicegroup_spCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservicegroup_clttimeout(string servicegroupname) {
            // Sends unsetservicegroup_clttimeout with the group name as the only argument and
            // waits for the result.
            object[] results = this.Invoke("unsetservicegroup_clttimeout", new object[] {
                        servicegroupname});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetservicegroup_clttimeoutAsync(string servicegroupname) {
            this.unsetservicegroup_clttimeoutAsync(servicegroupname, null);
        }
        
        public void unsetservicegroup_clttimeoutAsync(string servicegroupname, object userState) {
            if ((this.unsetservicegroup_clttimeoutOperationCompleted == null)) {
                this.unsetservicegroup_clttimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservicegroup_clttimeoutOperationCompleted);
            }
            this.InvokeAsync("unsetservicegroup_clttimeout", new object[] {
                        servicegroupname}, this.unsetservicegroup_clttimeoutOperationCompleted, userState);
        }
        
        // The typed args are built from the four InvokeCompletedEventArgs members in a fixed
        // order: Results, Error, Cancelled, UserState.
        private void Onunsetservicegroup_clttimeoutOperationCompleted(object arg) {
            if ((this.unsetservicegroup_clttimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetservicegroup_clttimeoutCompleted(this, new unsetservicegroup_clttimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservicegroup_svrtimeout(string servicegroupname) {
            // Same pattern as the clttimeout call; the string passed to Invoke selects the
            // server-side operation.
            object[] results = this.Invoke("unsetservicegroup_svrtimeout", new object[] {
                        servicegroupname});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetservicegroup_svrtimeoutAsync(string servicegroupname) {
            this.unsetservicegroup_svrtimeoutAsync(servicegroupname, null);
        }
        
        public void unsetservicegroup_svrtimeoutAsync(string servicegroupname, object userState) {
            if ((this.unsetservicegroup_svrtimeoutOperationCompleted == null)) {
                this.unsetservicegroup_svrtimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservicegroup_svrtimeoutOperationCompleted);
            }
            // Reuses the unsetservicegroup_svrtimeout callback created on the first asynchronous
            // call of this instance.
            this.InvokeAsync("unsetservicegroup_svrtimeout", new object[] {
                        servicegroupname}, this.unsetservicegroup_svrtimeoutOperationCompleted, userState);
        }
        
        private void Onunsetservicegroup_svrtimeoutOperationCompleted(object arg) {
            if ((this.unsetservicegroup_svrtimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetservicegroup_svrtimeoutCompleted(this, new unsetservicegroup_svrtimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservicegroup_cka(string servicegroupname) {
            // Single-argument unset request for unsetservicegroup_cka; the result is cast from
            // index 0.
            object[] results = this.Invoke("unsetservicegroup_cka", new object[] {
                        servicegroupname});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetservicegroup_ckaAsync(string servicegroupname) {
            this.unsetservicegroup_ckaAsync(servicegroupname, null);
        }
        
        public void unsetservicegroup_ckaAsync(string servicegroupname, object userState) {
            if ((this.unsetservicegroup_ckaOperationCompleted == null)) {
                this.unsetservicegroup_ckaOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservicegroup_ckaOperationCompleted);
            }
            this.InvokeAsync("unsetservicegroup_cka", new object[] {
                        servicegroupname}, this.unsetservicegroup_ckaOperationCompleted, userState);
        }
        
        private void Onunsetservicegroup_ckaOperationCompleted(object arg) {
            if ((this.unsetservicegroup_ckaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetservicegroup_ckaCompleted(this, new unsetservicegroup_ckaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservicegroup_tcpb(string servicegroupname) {
            // Single-argument unset request for unsetservicegroup_tcpb, with the same
            // SoapRpcMethod settings as the rest of the class.
            object[] results = this.Invoke("unsetservicegroup_tcpb", new object[] {
                        servicegroupname});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetservicegroup_tcpbAsync(string servicegroupname) {
            this.unsetservicegroup_tcpbAsync(servicegroupname, null);
        }
        
        public void unsetservicegroup_tcpbAsync(string servicegroupname, object userState) {
            if ((this.unsetservicegroup_tcpbOperationCompleted == null)) {
                this.unsetservicegroup_tcpbOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservicegroup_tcpbOperationCompleted);
            }
            this.InvokeAsync("unsetservicegroup_tcpb", new object[] {
                        servicegroupname}, this.unsetservicegroup_tcpbOperationCompleted, userState);
        }
        
        private void Onunsetservicegroup_tcpbOperationCompleted(object arg) {
            if ((this.unsetservicegroup_tcpbCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetservicegroup_tcpbCompleted(this, new unsetservicegroup_tcpbCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservicegroup_cmp(string servicegroupname) {
            // Single-argument unset request for unsetservicegroup_cmp.
            object[] results = this.Invoke("unsetservicegroup_cmp", new object[] {
                        servicegroupname});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetservicegroup_cmpAsync(string servicegroupname) {
            this.unsetservicegroup_cmpAsync(servicegroupname, null);
        }
        
        public void unsetservicegroup_cmpAsync(string servicegroupname, object userState) {
            if ((this.unsetservicegroup_cmpOperationCompleted == null)) {
                this.unsetservicegroup_cmpOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservicegroup_cmpOperationCompleted);
            }
            // Nothing is awaited here. Control returns to the caller before any network traffic
            // completes.
            this.InvokeAsync("unsetservicegroup_cmp", new object[] {
                        servicegroupname}, this.unsetservicegroup_cmpOperationCompleted, userState);
        }
        
        private void Onunsetservicegroup_cmpOperationCompleted(object arg) {
            if ((this.unsetservicegroup_cmpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetservicegroup_cmpCompleted(this, new unsetservicegroup_cmpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservicegroup_maxbandwidth(string servicegroupname) {
            // Single-argument unset request for unsetservicegroup_maxbandwidth.
            object[] results = this.Invoke("unsetservicegroup_maxbandwidth", new object[] {
                        servicegroupname});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetservicegroup_maxbandwidthAsync(string servicegroupname) {
            this.unsetservicegroup_maxbandwidthAsync(servicegroupname, null);
        }
        
        public void unsetservicegroup_maxbandwidthAsync(string servicegroupname, object userState) {
            if ((this.unsetservicegroup_maxbandwidthOperationCompleted == null)) {
                this.unsetservicegroup_maxbandwidthOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservicegroup_maxbandwidthOperationCompleted);
            }
            this.InvokeAsync("unsetservicegroup_maxbandwidth", new object[] {
                        servicegroupname}, this.unsetservicegroup_maxbandwidthOperationCompleted, userState);
        }
        
        // Handler for unsetservicegroup_maxbandwidth. A cancelled call still arrives here, with
        // Cancelled set.
        private void Onunsetservicegroup_maxbandwidthOperationCompleted(object arg) {
            if ((this.unsetservicegroup_maxbandwidthCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetservicegroup_maxbandwidthCompleted(this, new unsetservicegroup_maxbandwidthCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservicegroup_monthreshold(string servicegroupname) {
            // Single-argument unset request for unsetservicegroup_monthreshold.
            object[] results = this.Invoke("unsetservicegroup_monthreshold", new object[] {
                        servicegroupname});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetservicegroup_monthresholdAsync(string servicegroupname) {
            this.unsetservicegroup_monthresholdAsync(servicegroupname, null);
        }
        
        public void unsetservicegroup_monthresholdAsync(string servicegroupname, object userState) {
            if ((this.unsetservicegroup_monthresholdOperationCompleted == null)) {
                this.unsetservicegroup_monthresholdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservicegroup_monthresholdOperationCompleted);
            }
            this.InvokeAsync("unsetservicegroup_monthreshold", new object[] {
                        servicegroupname}, this.unsetservicegroup_monthresholdOperationCompleted, userState);
        }
        
        // Handler for unsetservicegroup_monthreshold, following the same null-check-then-raise
        // pattern as the other handlers.
        private void Onunsetservicegroup_monthresholdOperationCompleted(object arg) {
            if ((this.unsetservicegroup_monthresholdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetservicegroup_monthresholdCompleted(this, new unsetservicegroup_monthresholdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservicegroup_downstateflush(string servicegroupname) {
            // Single-argument unset request for unsetservicegroup_downstateflush, the last of the
            // one-argument unset operations.
            object[] results = this.Invoke("unsetservicegroup_downstateflush", new object[] {
                        servicegroupname});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetservicegroup_downstateflushAsync(string servicegroupname) {
            this.unsetservicegroup_downstateflushAsync(servicegroupname, null);
        }
        
        public void unsetservicegroup_downstateflushAsync(string servicegroupname, object userState) {
            if ((this.unsetservicegroup_downstateflushOperationCompleted == null)) {
                this.unsetservicegroup_downstateflushOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservicegroup_downstateflushOperationCompleted);
            }
            // Starts unsetservicegroup_downstateflush with the cached callback and the caller's
            // state.
            this.InvokeAsync("unsetservicegroup_downstateflush", new object[] {
                        servicegroupname}, this.unsetservicegroup_downstateflushOperationCompleted, userState);
        }
        
        private void Onunsetservicegroup_downstateflushOperationCompleted(object arg) {
            if ((this.unsetservicegroup_downstateflushCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetservicegroup_downstateflushCompleted(this, new unsetservicegroup_downstateflushCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Binds a member to the group. It is the only operation here with seven arguments: port,
        // weight and serverid are unsigned, so negative values cannot be passed, and state is an
        // enum, which the serializer writes by name rather than by number.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult bindservicegroup_ip(string servicegroupname, string ip, string servername, uint port, uint weight, uint serverid, enabledisabledEnum state) {
            // Arguments go into the array in exactly the signature order, because Invoke maps them
            // by position onto this method's parameters. For example, a call with "web", an ip
            // string, "srv1", 8080, 2, 0 and a state value builds {"web", ip, "srv1", 8080u, 2u,
            // 0u, state}, with the uint values boxed. Nothing here limits port or weight; any uint
            // is sent as given.
            object[] results = this.Invoke("bindservicegroup_ip", new object[] {
                        servicegroupname,
                        ip,
                        servername,
                        port,
                        weight,
                        serverid,
                        state});
            // The result is read from slot 0 exactly as for the single-argument operations, so the
            // response format does not depend on how many arguments were sent.
            return ((simpleResult)(results[0]));
        }
        
        // Forwards all seven arguments plus a null state, so the parameter order must match the
        // state-taking overload exactly.
        public void bindservicegroup_ipAsync(string servicegroupname, string ip, string servername, uint port, uint weight, uint serverid, enabledisabledEnum state) {
            this.bindservicegroup_ipAsync(servicegroupname, ip, servername, port, weight, serverid, state, null);
        }
        
        // Asynchronous form of bindservicegroup_ip. It creates and caches the callback on first
        // use and carries the caller's state through to the Completed event.
        public void bindservicegroup_ipAsync(string servicegroupname, string ip, string servername, uint port, uint weight, uint serverid, enabledisabledEnum state, object userState) {
            if ((this.bindservicegroup_ipOperationCompleted == null)) {
                this.bindservicegroup_ipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onbindservicegroup_ipOperationCompleted);
            }
            // The array layout must match the one in the blocking form. Reordering either array
            // without the other would send values under the wrong parameter names.
            this.InvokeAsync("bindservicegroup_ip", new object[] {
                        servicegroupname,
                        ip,
                        servername,
                        port,
                        weight,
                        serverid,
                        state}, this.bindservicegroup_ipOperationCompleted, userState);
        }
        
        // Handler for bindservicegroup_ip. The typed args take the Results array unchanged, so the
        // return value stays at index 0.
        private void Onbindservicegroup_ipOperationCompleted(object arg) {
            if ((this.bindservicegroup_ipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.bindservicegroup_ipCompleted(this, new bindservicegroup_ipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Removes a binding. Only the group name, ip, servername and port are sent; weight,
        // serverid and state are not part of this request.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unbindservicegroup_ip(string servicegroupname, string ip, string servername, uint port) {
            // Four values in signature order. For example, "web", an ip string, "srv1" and 8080
            // become {"web", ip, "srv1", 8080u}. A null ip or servername is sent as given.
            object[] results = this.Invoke("unbindservicegroup_ip", new object[] {
                        servicegroupname,
                        ip,
                        servername,
                        port});
            return ((simpleResult)(results[0]));
        }
        
        // Forwards the four arguments and a null state to the full overload.
        public void unbindservicegroup_ipAsync(string servicegroupname, string ip, string servername, uint port) {
            this.unbindservicegroup_ipAsync(servicegroupname, ip, servername, port, null);
        }
        
        // The same four-value array as the blocking form, started with the cached
        // unbindservicegroup_ip callback.
        public void unbindservicegroup_ipAsync(string servicegroupname, string ip, string servername, uint port, object userState) {
            if ((this.unbindservicegroup_ipOperationCompleted == null)) {
                this.unbindservicegroup_ipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunbindservicegroup_ipOperationCompleted);
            }
            this.InvokeAsync("unbindservicegroup_ip", new object[] {
                        servicegroupname,
                        ip,
                        servername,
                        port}, this.unbindservicegroup_ipOperationCompleted, userState);
        }
        
        // Handler for unbindservicegroup_ip. It is a no-op when unbindservicegroup_ipCompleted has
        // no subscribers.
        private void Onunbindservicegroup_ipOperationCompleted(object arg) {
            if ((this.unbindservicegroup_ipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unbindservicegroup_ipCompleted(this, new unbindservicegroup_ipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Takes a group name, servername and port but no ip, so the member is identified only by
        // these three values as sent.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult enableservicegroup(string servicegroupname, string servername, uint port) {
            // The three values go into the array in signature order, for example {"web", "srv1",
            // 8080u}.
            object[] results = this.Invoke("enableservicegroup", new object[] {
                        servicegroupname,
                        servername,
                        port});
            return ((simpleResult)(results[0]));
        }
        
        // Forwards the three arguments with a null state.
        public void enableservicegroupAsync(string servicegroupname, string servername, uint port) {
            this.enableservicegroupAsync(servicegroupname, servername, port, null);
        }
        
        // Creates the enableservicegroup callback on first use and caches it for later calls on
        // this instance.
        public void enableservicegroupAsync(string servicegroupname, string servername, uint port, object userState) {
            if ((this.enableservicegroupOperationCompleted == null)) {
                this.enableservicegroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnenableservicegroupOperationCompleted);
            }
            // The three values are queued in the same order as in the blocking form, together with
            // the caller's state.
            this.InvokeAsync("enableservicegroup", new object[] {
                        servicegroupname,
                        servername,
                        port}, this.enableservicegroupOperationCompleted, userState);
        }
        
        // Final completion handler. Like the others, it runs on the captured context and raises
        // enableservicegroupCompleted only when a subscriber exists.
        private void OnenableservicegroupOperationCompleted(object arg) {
            if ((this.enableservicegroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args wrap the untyped completion without inspecting Error, so each
                // subscriber decides how to handle a failed or cancelled call.
                this.enableservicegroupCompleted(this, new enableservicegroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
    
}
