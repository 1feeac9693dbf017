/*
 * Wraps a set of remote operations as SOAP RPC calls over HTTP, one group per operation name
 * (vlan, vrid, route6, nd6, ipv6, nsns and nsacls variants). Each blocking method packs its
 * arguments into an object array in parameter order, hands it to Invoke with the operation name,
 * and casts the first returned element to the declared result type. Each Async pair starts the
 * same request without blocking: the short overload forwards with a null userState, and the full
 * overload creates a per-operation SendOrPostCallback on first use and stores it in a field of
 * this instance. When the response arrives, that callback converts the library's
 * InvokeCompletedEventArgs into the operation's own completed-args type and raises the operation's
 * Completed event, with this client as sender.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <remarks/>
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public void rmvlanAsync(uint id, object userState) {
            // The callback delegate is built only on the first asynchronous rmvlan call made
            // through this instance and is reused for every later one; it is bound to
            // OnrmvlanOperationCompleted, which is the only route by which asynchronous results
            // reach callers.
            if ((this.rmvlanOperationCompleted == null)) {
                this.rmvlanOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrmvlanOperationCompleted);
            }
            // InvokeAsync returns at once. The library reads the request shape from the method on
            // this class whose name matches the string, so the string and the method name must
            // stay identical. When the call ends, the callback is posted to the synchronization
            // context that was current here, so a call started on a UI thread completes on that
            // thread.
            this.InvokeAsync("rmvlan", new object[] {
                        id}, this.rmvlanOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the finished rmvlan call from the library as a plain object, whether the call
        /// succeeded, failed or was cancelled.
        /// </summary>
        private void OnrmvlanOperationCompleted(object arg) {
            // When nothing is subscribed to rmvlanCompleted, the outcome is discarded, including
            // any Error. A failed asynchronous call therefore goes unnoticed unless a handler is
            // attached before the call completes.
            if ((this.rmvlanCompleted != null)) {
                // The library hands this callback an InvokeCompletedEventArgs, which is why the
                // downcast from object holds.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed through unchanged, so a
                // handler can match the reply to the userState it supplied and must check Error
                // and Cancelled before trusting Results.
                this.rmvlanCompleted(this, new rmvlanCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult bindvlan_ifnum(uint id, string ifnum, bool tagged) {
            // Invoke blocks the calling thread until the response is read and maps the array
            // positionally onto this method's parameters. Keeping the order id, ifnum, tagged is
            // required: swapping entries would serialise values under the wrong parameter names or
            // fail on type. A SOAP fault from the server is thrown as SoapException here, before
            // any cast runs.
            object[] results = this.Invoke("bindvlan_ifnum", new object[] {
                        id,
                        ifnum,
                        tagged});
            // Element 0 holds the value the response carries under the element name "return", as
            // set by the return attribute above. The cast throws InvalidCastException if the reply
            // deserialises to a different type.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void bindvlan_ifnumAsync(uint id, string ifnum, bool tagged) {
            // A null userState is fine for a single outstanding call. To cancel this call or to
            // tell concurrent calls apart in the Completed handler, callers need the overload that
            // takes their own state object.
            this.bindvlan_ifnumAsync(id, ifnum, tagged, null);
        }
        
        /// <remarks/>
        public void bindvlan_ifnumAsync(uint id, string ifnum, bool tagged, object userState) {
            if ((this.bindvlan_ifnumOperationCompleted == null)) {
                // Same lazy, once-per-instance creation as the other operations; the field stays
                // set for the client's lifetime, so no delegate is allocated on later calls.
                this.bindvlan_ifnumOperationCompleted = new System.Threading.SendOrPostCallback(this.Onbindvlan_ifnumOperationCompleted);
            }
            // The argument order matches the blocking bindvlan_ifnum exactly, because both paths
            // resolve parameters from the same method's signature. The userState given here is
            // returned in the completed args and is the key CancelAsync uses to find this call.
            this.InvokeAsync("bindvlan_ifnum", new object[] {
                        id,
                        ifnum,
                        tagged}, this.bindvlan_ifnumOperationCompleted, userState);
        }
        
        private void Onbindvlan_ifnumOperationCompleted(object arg) {
            // Without a subscriber, the reply and any error from bindvlan_ifnum are discarded.
            if ((this.bindvlan_ifnumCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The sender is this client instance, so one handler can serve several clients by
                // checking the sender.
                this.bindvlan_ifnumCompleted(this, new bindvlan_ifnumCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult bindvlan_ipaddress(uint id, string ipaddress, string netmask) {
            // For example, bindvlan_ipaddress(10, a, m) sends the array {10u, a, m}. The uint is
            // serialised as an unsigned integer, and the two strings are sent as given without any
            // local validation of address or mask format.
            object[] results = this.Invoke("bindvlan_ipaddress", new object[] {
                        id,
                        ipaddress,
                        netmask});
            // The operation carries no out parameters, so every element after index 0 is ignored;
            // only the single "return" value is read.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void bindvlan_ipaddressAsync(uint id, string ipaddress, string netmask) {
            // Delegates to the four-argument overload, so both overloads share one completion path
            // and one event.
            this.bindvlan_ipaddressAsync(id, ipaddress, netmask, null);
        }
        
        /// <remarks/>
        public void bindvlan_ipaddressAsync(uint id, string ipaddress, string netmask, object userState) {
            if ((this.bindvlan_ipaddressOperationCompleted == null)) {
                // Binding to the completion method happens once; later calls reuse the stored
                // delegate.
                this.bindvlan_ipaddressOperationCompleted = new System.Threading.SendOrPostCallback(this.Onbindvlan_ipaddressOperationCompleted);
            }
            // Returns before the server answers. Any transport or SOAP error is not thrown here
            // but arrives later in the Error of the completed args.
            this.InvokeAsync("bindvlan_ipaddress", new object[] {
                        id,
                        ipaddress,
                        netmask}, this.bindvlan_ipaddressOperationCompleted, userState);
        }
        
        private void Onbindvlan_ipaddressOperationCompleted(object arg) {
            // Dropping the result when no handler is attached is deliberate: asynchronous calls
            // without a subscriber act as fire-and-forget.
            if ((this.bindvlan_ipaddressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.bindvlan_ipaddressCompleted(this, new bindvlan_ipaddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unbindvlan_ifnum(uint id, string ifnum, bool tagged) {
            // Same parameter list and order as bindvlan_ifnum, so the two can be called with
            // identical arguments to undo each other's request. The server, not this method,
            // decides whether the pair is actually reversible.
            object[] results = this.Invoke("unbindvlan_ifnum", new object[] {
                        id,
                        ifnum,
                        tagged});
            // The reply type is simpleResult, like the other bind and unbind operations here, so
            // callers can handle them the same way.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unbindvlan_ifnumAsync(uint id, string ifnum, bool tagged) {
            this.unbindvlan_ifnumAsync(id, ifnum, tagged, null);
        }
        
        /// <remarks/>
        public void unbindvlan_ifnumAsync(uint id, string ifnum, bool tagged, object userState) {
            // The cached delegate belongs to this operation alone; each operation keeps its own
            // field, so completions of different operations never cross.
            if ((this.unbindvlan_ifnumOperationCompleted == null)) {
                this.unbindvlan_ifnumOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunbindvlan_ifnumOperationCompleted);
            }
            // The order id, ifnum, tagged must match the blocking unbindvlan_ifnum signature that
            // the library reads.
            this.InvokeAsync("unbindvlan_ifnum", new object[] {
                        id,
                        ifnum,
                        tagged}, this.unbindvlan_ifnumOperationCompleted, userState);
        }
        
        private void Onunbindvlan_ifnumOperationCompleted(object arg) {
            // When no subscriber exists at completion time, the outcome is lost even if a handler
            // is attached later.
            if ((this.unbindvlan_ifnumCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unbindvlan_ifnumCompleted(this, new unbindvlan_ifnumCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unbindvlan_ipaddress(uint id, string ipaddress, string netmask) {
            // Mirrors bindvlan_ipaddress argument for argument; the request body differs only in
            // the operation element name.
            object[] results = this.Invoke("unbindvlan_ipaddress", new object[] {
                        id,
                        ipaddress,
                        netmask});
            // A SOAP fault means Invoke throws before this line, so reaching the cast implies the
            // server returned a normal response.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unbindvlan_ipaddressAsync(uint id, string ipaddress, string netmask) {
            this.unbindvlan_ipaddressAsync(id, ipaddress, netmask, null);
        }
        
        /// <remarks/>
        public void unbindvlan_ipaddressAsync(uint id, string ipaddress, string netmask, object userState) {
            // First use for this operation installs its callback; all later asynchronous calls
            // reuse it.
            if ((this.unbindvlan_ipaddressOperationCompleted == null)) {
                this.unbindvlan_ipaddressOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunbindvlan_ipaddressOperationCompleted);
            }
            this.InvokeAsync("unbindvlan_ipaddress", new object[] {
                        id,
                        ipaddress,
                        netmask}, this.unbindvlan_ipaddressOperationCompleted, userState);
        }
        
        private void Onunbindvlan_ipaddressOperationCompleted(object arg) {
            // Results are forwarded only to unbindvlan_ipaddressCompleted subscribers; other
            // events never see them.
            if ((this.unbindvlan_ipaddressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unbindvlan_ipaddressCompleted(this, new unbindvlan_ipaddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getvlanResult getvlan(uint id) {
            // A read operation: only id is sent, and the answer is a getvlanResult rather than
            // simpleResult.
            object[] results = this.Invoke("getvlan", new object[] {
                        id});
            // Returns whatever object the response deserialised into. For example, getvlan(7)
            // sends {7u} and hands back element 0 of the reply.
            return ((getvlanResult)(results[0]));
        }
        
        /// <remarks/>
        public void getvlanAsync(uint id) {
            // Forwarding null keeps a single completion path for both getvlanAsync overloads.
            this.getvlanAsync(id, null);
        }
        
        /// <remarks/>
        public void getvlanAsync(uint id, object userState) {
            if ((this.getvlanOperationCompleted == null)) {
                this.getvlanOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetvlanOperationCompleted);
            }
            // The id is boxed into the array just as in the blocking form, so the request body is
            // identical whichever path is used.
            this.InvokeAsync("getvlan", new object[] {
                        id}, this.getvlanOperationCompleted, userState);
        }
        
        private void OngetvlanOperationCompleted(object arg) {
            // The typed result is reachable only through getvlanCompleted; the asynchronous path
            // has no return value.
            if ((this.getvlanCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getvlanCompleted(this, new getvlanCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult addvrid(uint id) {
            // Sends only id. The reply type is simpleResult, as with the other state-changing
            // calls in this group.
            object[] results = this.Invoke("addvrid", new object[] {
                        id});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void addvridAsync(uint id) {
            // Equivalent to addvridAsync(id, null).
            this.addvridAsync(id, null);
        }
        
        /// <remarks/>
        public void addvridAsync(uint id, object userState) {
            if ((this.addvridOperationCompleted == null)) {
                // Lazily created, then reused for every later addvridAsync on this instance.
                this.addvridOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddvridOperationCompleted);
            }
            this.InvokeAsync("addvrid", new object[] {
                        id}, this.addvridOperationCompleted, userState);
        }
        
        private void OnaddvridOperationCompleted(object arg) {
            // With no subscriber, errors from an asynchronous addvrid are dropped.
            if ((this.addvridCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addvridCompleted(this, new addvridCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult rmvrid(uint id, bool all) {
            // The bool is sent as a second positional argument after id. For example, rmvrid(5,
            // true) sends {5u, true}. Its effect on the server side is not defined by this client.
            object[] results = this.Invoke("rmvrid", new object[] {
                        id,
                        all});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void rmvridAsync(uint id, bool all) {
            // Forwards both arguments and a null state, preserving their order.
            this.rmvridAsync(id, all, null);
        }
        
        /// <remarks/>
        public void rmvridAsync(uint id, bool all, object userState) {
            if ((this.rmvridOperationCompleted == null)) {
                this.rmvridOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrmvridOperationCompleted);
            }
            // Array order id, all must stay aligned with the blocking rmvrid signature.
            this.InvokeAsync("rmvrid", new object[] {
                        id,
                        all}, this.rmvridOperationCompleted, userState);
        }
        
        private void OnrmvridOperationCompleted(object arg) {
            // Completed args are built only when someone is listening on rmvridCompleted.
            if ((this.rmvridCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.rmvridCompleted(this, new rmvridCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult bindvrid_ifnum(uint id, string ifnum) {
            // Two arguments: id first, then the ifnum string, matching the method's parameter
            // order.
            object[] results = this.Invoke("bindvrid_ifnum", new object[] {
                        id,
                        ifnum});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void bindvrid_ifnumAsync(uint id, string ifnum) {
            this.bindvrid_ifnumAsync(id, ifnum, null);
        }
        
        /// <remarks/>
        public void bindvrid_ifnumAsync(uint id, string ifnum, object userState) {
            // The callback for bindvrid_ifnum is created once per client instance.
            if ((this.bindvrid_ifnumOperationCompleted == null)) {
                this.bindvrid_ifnumOperationCompleted = new System.Threading.SendOrPostCallback(this.Onbindvrid_ifnumOperationCompleted);
            }
            this.InvokeAsync("bindvrid_ifnum", new object[] {
                        id,
                        ifnum}, this.bindvrid_ifnumOperationCompleted, userState);
        }
        
        private void Onbindvrid_ifnumOperationCompleted(object arg) {
            // Outcomes are routed to bindvrid_ifnumCompleted and nowhere else.
            if ((this.bindvrid_ifnumCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.bindvrid_ifnumCompleted(this, new bindvrid_ifnumCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unbindvrid_ifnum(uint id, string ifnum) {
            // Takes the same arguments, in the same order, as bindvrid_ifnum.
            object[] results = this.Invoke("unbindvrid_ifnum", new object[] {
                        id,
                        ifnum});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unbindvrid_ifnumAsync(uint id, string ifnum) {
            this.unbindvrid_ifnumAsync(id, ifnum, null);
        }
        
        /// <remarks/>
        public void unbindvrid_ifnumAsync(uint id, string ifnum, object userState) {
            // The stored delegate is reused, so repeated calls do not rebind the completion
            // method.
            if ((this.unbindvrid_ifnumOperationCompleted == null)) {
                this.unbindvrid_ifnumOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunbindvrid_ifnumOperationCompleted);
            }
            this.InvokeAsync("unbindvrid_ifnum", new object[] {
                        id,
                        ifnum}, this.unbindvrid_ifnumOperationCompleted, userState);
        }
        
        private void Onunbindvrid_ifnumOperationCompleted(object arg) {
            // No subscriber means the result of the asynchronous unbind is silently discarded.
            if ((this.unbindvrid_ifnumCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unbindvrid_ifnumCompleted(this, new unbindvrid_ifnumCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getvridResult getvrid(uint id) {
            // Read operation keyed by id alone; the reply deserialises to getvridResult.
            object[] results = this.Invoke("getvrid", new object[] {
                        id});
            // The cast fails with InvalidCastException if element 0 is not a getvridResult.
            return ((getvridResult)(results[0]));
        }
        
        /// <remarks/>
        public void getvridAsync(uint id) {
            this.getvridAsync(id, null);
        }
        
        /// <remarks/>
        public void getvridAsync(uint id, object userState) {
            // One delegate per operation, created on demand.
            if ((this.getvridOperationCompleted == null)) {
                this.getvridOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetvridOperationCompleted);
            }
            this.InvokeAsync("getvrid", new object[] {
                        id}, this.getvridOperationCompleted, userState);
        }
        
        private void OngetvridOperationCompleted(object arg) {
            // The typed reply is exposed only through the event args built below.
            if ((this.getvridCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getvridCompleted(this, new getvridCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult addroute6(string network, string gateway, uint vlan) {
            // The first two arguments are strings and the third is a uint, sent in the order
            // network, gateway, vlan. For example, addroute6(n, g, 0) sends {n, g, 0u}. Zero is
            // passed through unchanged; no local check is made.
            object[] results = this.Invoke("addroute6", new object[] {
                        network,
                        gateway,
                        vlan});
            // As with the other state-changing calls, the outcome is reported in a simpleResult
            // rather than by an exception, unless the server raises a SOAP fault.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void addroute6Async(string network, string gateway, uint vlan) {
            this.addroute6Async(network, gateway, vlan, null);
        }
        
        /// <remarks/>
        public void addroute6Async(string network, string gateway, uint vlan, object userState) {
            // First asynchronous addroute6 call on this instance sets up its callback.
            if ((this.addroute6OperationCompleted == null)) {
                this.addroute6OperationCompleted = new System.Threading.SendOrPostCallback(this.Onaddroute6OperationCompleted);
            }
            // Array order network, gateway, vlan matches the blocking form exactly.
            this.InvokeAsync("addroute6", new object[] {
                        network,
                        gateway,
                        vlan}, this.addroute6OperationCompleted, userState);
        }
        
        private void Onaddroute6OperationCompleted(object arg) {
            // No subscriber means a failed asynchronous addroute6 leaves no trace.
            if ((this.addroute6Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addroute6Completed(this, new addroute6CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult rmroute6(string network, string gateway, uint vlan) {
            // Same three arguments as addroute6, so a route added with given values is removed by
            // passing those same values.
            object[] results = this.Invoke("rmroute6", new object[] {
                        network,
                        gateway,
                        vlan});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void rmroute6Async(string network, string gateway, uint vlan) {
            this.rmroute6Async(network, gateway, vlan, null);
        }
        
        /// <remarks/>
        public void rmroute6Async(string network, string gateway, uint vlan, object userState) {
            // Creates the rmroute6 callback once and keeps it for the client's lifetime.
            if ((this.rmroute6OperationCompleted == null)) {
                this.rmroute6OperationCompleted = new System.Threading.SendOrPostCallback(this.Onrmroute6OperationCompleted);
            }
            this.InvokeAsync("rmroute6", new object[] {
                        network,
                        gateway,
                        vlan}, this.rmroute6OperationCompleted, userState);
        }
        
        private void Onrmroute6OperationCompleted(object arg) {
            // The completion is raised only for rmroute6Completed subscribers.
            if ((this.rmroute6Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.rmroute6Completed(this, new rmroute6CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getroute6Result getroute6(string network, string gateway, uint vlan) {
            // The lookup uses all three values as the request arguments and returns a
            // getroute6Result instead of simpleResult.
            object[] results = this.Invoke("getroute6", new object[] {
                        network,
                        gateway,
                        vlan});
            // Element 0 is the deserialised "return" element, cast to getroute6Result.
            return ((getroute6Result)(results[0]));
        }
        
        /// <remarks/>
        public void getroute6Async(string network, string gateway, uint vlan) {
            this.getroute6Async(network, gateway, vlan, null);
        }
        
        /// <remarks/>
        public void getroute6Async(string network, string gateway, uint vlan, object userState) {
            // Lazily bound callback, as for every other operation here.
            if ((this.getroute6OperationCompleted == null)) {
                this.getroute6OperationCompleted = new System.Threading.SendOrPostCallback(this.Ongetroute6OperationCompleted);
            }
            this.InvokeAsync("getroute6", new object[] {
                        network,
                        gateway,
                        vlan}, this.getroute6OperationCompleted, userState);
        }
        
        private void Ongetroute6OperationCompleted(object arg) {
            // The typed reply is available to callers only inside getroute6Completed.
            if ((this.getroute6Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getroute6Completed(this, new getroute6CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnd6Result getnd6() {
            // An empty array sends a request element with no parameters; Invoke still needs the
            // array, even when it holds nothing.
            object[] results = this.Invoke("getnd6", new object[0]);
            // The single reply value is cast to getnd6Result.
            return ((getnd6Result)(results[0]));
        }
        
        /// <remarks/>
        public void getnd6Async() {
            // Forwards a null state to the overload that does the work.
            this.getnd6Async(null);
        }
        
        /// <remarks/>
        public void getnd6Async(object userState) {
            if ((this.getnd6OperationCompleted == null)) {
                this.getnd6OperationCompleted = new System.Threading.SendOrPostCallback(this.Ongetnd6OperationCompleted);
            }
            // The parameterless call still passes a fresh empty array, matching the blocking form.
            this.InvokeAsync("getnd6", new object[0], this.getnd6OperationCompleted, userState);
        }
        
        private void Ongetnd6OperationCompleted(object arg) {
            // With no subscriber, the getnd6 reply is discarded.
            if ((this.getnd6Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getnd6Completed(this, new getnd6CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setipv6_ralearning(enabledisabledEnum ralearning) {
            // The enum is serialised by its member name in the SOAP-encoded body, so renaming enum
            // members would change what the server receives.
            object[] results = this.Invoke("setipv6_ralearning", new object[] {
                        ralearning});
            // State changes here report back through simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setipv6_ralearningAsync(enabledisabledEnum ralearning) {
            this.setipv6_ralearningAsync(ralearning, null);
        }
        
        /// <remarks/>
        public void setipv6_ralearningAsync(enabledisabledEnum ralearning, object userState) {
            // Callback created on first use and reused thereafter.
            if ((this.setipv6_ralearningOperationCompleted == null)) {
                this.setipv6_ralearningOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetipv6_ralearningOperationCompleted);
            }
            this.InvokeAsync("setipv6_ralearning", new object[] {
                        ralearning}, this.setipv6_ralearningOperationCompleted, userState);
        }
        
        private void Onsetipv6_ralearningOperationCompleted(object arg) {
            // Only setipv6_ralearningCompleted subscribers see this result.
            if ((this.setipv6_ralearningCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setipv6_ralearningCompleted(this, new setipv6_ralearningCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetipv6_ralearning() {
            // Takes no arguments; it is the parameterless counterpart of setipv6_ralearning.
            object[] results = this.Invoke("unsetipv6_ralearning", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetipv6_ralearningAsync() {
            // Forwards to the userState overload with null.
            this.unsetipv6_ralearningAsync(null);
        }
        
        /// <remarks/>
        public void unsetipv6_ralearningAsync(object userState) {
            if ((this.unsetipv6_ralearningOperationCompleted == null)) {
                this.unsetipv6_ralearningOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetipv6_ralearningOperationCompleted);
            }
            // Sends an empty argument array, as the blocking form does.
            this.InvokeAsync("unsetipv6_ralearning", new object[0], this.unsetipv6_ralearningOperationCompleted, userState);
        }
        
        private void Onunsetipv6_ralearningOperationCompleted(object arg) {
            // If nothing is subscribed, the outcome is dropped.
            if ((this.unsetipv6_ralearningCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetipv6_ralearningCompleted(this, new unsetipv6_ralearningCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getipv6Result getipv6() {
            // Parameterless read whose reply deserialises to getipv6Result.
            object[] results = this.Invoke("getipv6", new object[0]);
            // The cast throws if element 0 is of another type.
            return ((getipv6Result)(results[0]));
        }
        
        /// <remarks/>
        public void getipv6Async() {
            this.getipv6Async(null);
        }
        
        /// <remarks/>
        public void getipv6Async(object userState) {
            if ((this.getipv6OperationCompleted == null)) {
                this.getipv6OperationCompleted = new System.Threading.SendOrPostCallback(this.Ongetipv6OperationCompleted);
            }
            // Starts the parameterless getipv6 request without blocking.
            this.InvokeAsync("getipv6", new object[0], this.getipv6OperationCompleted, userState);
        }
        
        private void Ongetipv6OperationCompleted(object arg) {
            // The typed reply reaches callers only through getipv6Completed.
            if ((this.getipv6Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getipv6Completed(this, new getipv6CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnsnsResult getnsns() {
            // Parameterless read; the reply is cast to getnsnsResult.
            object[] results = this.Invoke("getnsns", new object[0]);
            return ((getnsnsResult)(results[0]));
        }
        
        /// <remarks/>
        public void getnsnsAsync() {
            this.getnsnsAsync(null);
        }
        
        /// <remarks/>
        public void getnsnsAsync(object userState) {
            if ((this.getnsnsOperationCompleted == null)) {
                this.getnsnsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetnsnsOperationCompleted);
            }
            // Sends an empty array and returns immediately.
            this.InvokeAsync("getnsns", new object[0], this.getnsnsOperationCompleted, userState);
        }
        
        private void OngetnsnsOperationCompleted(object arg) {
            // Without a subscriber, the getnsns reply is lost.
            if ((this.getnsnsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getnsnsCompleted(this, new getnsnsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult renumbernsacls() {
            // No arguments; the server reports the outcome in a simpleResult.
            object[] results = this.Invoke("renumbernsacls", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void renumbernsaclsAsync() {
            // Equivalent to renumbernsaclsAsync(null).
            this.renumbernsaclsAsync(null);
        }
        
        /// <remarks/>
        public void renumbernsaclsAsync(object userState) {
            if ((this.renumbernsaclsOperationCompleted == null)) {
                this.renumbernsaclsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrenumbernsaclsOperationCompleted);
            }
            // Empty argument array, same as the blocking renumbernsacls.
            this.InvokeAsync("renumbernsacls", new object[0], this.renumbernsaclsOperationCompleted, userState);
        }
        
        private void OnrenumbernsaclsOperationCompleted(object arg) {
            // Results reach only renumbernsaclsCompleted subscribers.
            if ((this.renumbernsaclsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.renumbernsaclsCompleted(this, new renumbernsaclsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult clearnsacls() {
            // Parameterless state-changing call; a SOAP fault throws from Invoke, otherwise the
            // outcome comes back in a simpleResult.
            object[] results = this.Invoke("clearnsacls", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void clearnsaclsAsync() {
            // Passes a null userState, so this call cannot be singled out later by CancelAsync or
            // by state in a completed handler.
            this.clearnsaclsAsync(null);
        }
    }
}
