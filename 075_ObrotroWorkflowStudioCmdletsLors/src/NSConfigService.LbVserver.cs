/*
 * Client wrappers for route and virtual-server operations of a SOAP RPC service, each offered as a
 * blocking call and as an event-based asynchronous pair. A blocking method packs its arguments in
 * declared order into an object array, sends them through the base protocol's Invoke under the
 * operation's name, and casts the first element of the reply to the result type. The asynchronous
 * overload without a state forwards null to the overload with a state. That overload creates the
 * operation's SendOrPostCallback on first use and passes everything to InvokeAsync. When the reply
 * arrives, the matching private handler unwraps InvokeCompletedEventArgs and raises the
 * operation's Completed event, so a subscriber must attach before starting the call. All methods
 * share the endpoint URL, credentials and timeout held by the one client instance.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;

    
    // These entries name the concrete types the encoded-SOAP serializer must know in advance, so a
    // value declared as a base type in a message can be written and read as one of them. The
    // attribute allows many instances, so this list merges with the one on the class's other part.
    // A type missing from both lists makes the serializer reject it when it appears in place of
    // its base type.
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
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(locationfile))]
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
        
        // Starts getlbmonitor without blocking the caller. The reply reaches the program only
        // through the getlbmonitorCompleted event, and userState comes back unchanged in the event
        // arguments so a handler can match each reply to its call.
        public void getlbmonitorAsync(string monitorname, string type, object userState) {
            // The callback delegate is built on the first asynchronous call and kept in the field.
            // Later calls reuse that one instance instead of allocating a new delegate each time.
            if ((this.getlbmonitorOperationCompleted == null)) {
                this.getlbmonitorOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetlbmonitorOperationCompleted);
            }
            // Invoke and InvokeAsync use this name string to find, by reflection over this client
            // class, the method whose SOAP attributes describe the message. The string must
            // therefore match that method's name exactly, and the array must follow its parameter
            // order, here monitorname and then type.
            this.InvokeAsync("getlbmonitor", new object[] {
                        monitorname,
                        type}, this.getlbmonitorOperationCompleted, userState);
        }
        
        // Runs when InvokeAsync finishes. It is posted to the synchronization context that was
        // current when the call began, such as a UI thread, and it turns the generic completion
        // data into this operation's typed event arguments.
        private void OngetlbmonitorOperationCompleted(object arg) {
            // If nobody is subscribed, the outcome is dropped without any signal, including any
            // Error. An asynchronous caller has no other way to learn that the call failed.
            if ((this.getlbmonitorCompleted != null)) {
                // InvokeAsync always hands this callback an InvokeCompletedEventArgs, so the cast
                // holds. Subscribers must check Error and Cancelled before trusting Results.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes the four completion values straight into the typed event arguments, with
                // this client as the sender.
                this.getlbmonitorCompleted(this, new getlbmonitorCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // The action and both namespaces are written into the RPC request and expected in the
        // response. Every operation here repeats the same SOAPAction, so the server can tell
        // operations apart only by the request element, which takes its name from the method.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult addlbroute(string network, string netmask, string gatewayname) {
            // Blocks the calling thread until the reply is parsed or the client's timeout expires.
            // A SOAP fault from the server surfaces as a SoapException and a transport failure as
            // a WebException, so no result is returned in either case.
            object[] results = this.Invoke("addlbroute", new object[] {
                        network,
                        netmask,
                        gatewayname});
            // The reply has a single return part, named return by the attribute above, so element
            // zero is the whole result. A reply of any other type makes this cast throw
            // InvalidCastException.
            return ((simpleResult)(results[0]));
        }
        
        // Use this overload when no caller state is needed. The null userState means handlers of
        // addlbrouteCompleted cannot tell overlapping addlbroute calls apart by their state.
        public void addlbrouteAsync(string network, string netmask, string gatewayname) {
            this.addlbrouteAsync(network, netmask, gatewayname, null);
        }
        
        // Sends the same three values as the blocking addlbroute. The userState object never
        // travels to the server; it only comes back in the completion event.
        public void addlbrouteAsync(string network, string netmask, string gatewayname, object userState) {
            // Lazily creates the callback for this operation on first use, like every other
            // asynchronous method here.
            if ((this.addlbrouteOperationCompleted == null)) {
                this.addlbrouteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddlbrouteOperationCompleted);
            }
            // The order network, netmask, gatewayname must match the blocking method's parameter
            // list. Swapping two strings would still compile and send, but to the wrong parameter
            // slots.
            this.InvokeAsync("addlbroute", new object[] {
                        network,
                        netmask,
                        gatewayname}, this.addlbrouteOperationCompleted, userState);
        }
        
        // Converts the completion data of an asynchronous addlbroute into
        // addlbrouteCompletedEventArgs and raises addlbrouteCompleted if it has any subscriber.
        private void OnaddlbrouteOperationCompleted(object arg) {
            if ((this.addlbrouteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addlbrouteCompleted(this, new addlbrouteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Uses the same RPC action and namespaces as every other operation here; only the method
        // name distinguishes this request.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult rmlbroute(string network, string netmask) {
            // Removing a route takes only network and netmask; no gateway is sent. The pair must
            // identify the route on the server side.
            object[] results = this.Invoke("rmlbroute", new object[] {
                        network,
                        netmask});
            // Like addlbroute, the single return value is cast to simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        // Forwards a null userState to the three-argument overload.
        public void rmlbrouteAsync(string network, string netmask) {
            this.rmlbrouteAsync(network, netmask, null);
        }
        
        // Non-blocking form of rmlbroute. Its result is delivered through rmlbrouteCompleted on
        // the context captured when the call started.
        public void rmlbrouteAsync(string network, string netmask, object userState) {
            // Created only once per client instance, then reused by every later rmlbroute call.
            if ((this.rmlbrouteOperationCompleted == null)) {
                this.rmlbrouteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrmlbrouteOperationCompleted);
            }
            // Two arguments in the order network, netmask, matching the blocking signature.
            this.InvokeAsync("rmlbroute", new object[] {
                        network,
                        netmask}, this.rmlbrouteOperationCompleted, userState);
        }
        
        // Raises rmlbrouteCompleted with the outcome; does nothing when nobody is subscribed.
        private void OnrmlbrouteOperationCompleted(object arg) {
            if ((this.rmlbrouteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.rmlbrouteCompleted(this, new rmlbrouteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // This query returns getlbrouteResult rather than simpleResult, so the return part carries
        // the route data and not just a status.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getlbrouteResult getlbroute(string network, string netmask) {
            // Sends the network and netmask used to select which routes are reported.
            object[] results = this.Invoke("getlbroute", new object[] {
                        network,
                        netmask});
            // The cast targets getlbrouteResult, so the serializer must have mapped the return
            // part to that type; any other type throws here.
            return ((getlbrouteResult)(results[0]));
        }

        // Convenience overload that passes null as the user state.
        public void getlbrouteAsync(string network, string netmask) {
            this.getlbrouteAsync(network, netmask, null);
        }
        
        // Asynchronous getlbroute; the result object is reached through
        // getlbrouteCompletedEventArgs once the call completes.
        public void getlbrouteAsync(string network, string netmask, object userState) {
            // Lazy one-time creation of the completion callback for getlbroute.
            if ((this.getlbrouteOperationCompleted == null)) {
                this.getlbrouteOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetlbrouteOperationCompleted);
            }
            // Argument order network then netmask, identical to the synchronous call.
            this.InvokeAsync("getlbroute", new object[] {
                        network,
                        netmask}, this.getlbrouteOperationCompleted, userState);
        }
        
        // Builds getlbrouteCompletedEventArgs from the raw completion data and raises
        // getlbrouteCompleted.
        private void OngetlbrouteOperationCompleted(object arg) {
            if ((this.getlbrouteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getlbrouteCompleted(this, new getlbrouteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // Creates a virtual server in one request carrying seven parts. The enum parameters are
        // written as their serialized member names, not as numbers.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult addlbvserver(string name, vservicetypeEnum servicetype, string ipaddress, uint port, uint range, enabledisabledEnum state, string vipheader) {
            // The array holds seven entries, and its indexes 0 to 6 must follow the parameter
            // order exactly. For example, name vs1 with port 80 and range 1 gives index 0 = vs1,
            // index 3 = 80u and index 4 = 1u. port and range are uint, so negative values cannot
            // be passed, and no upper bound is checked before sending.
            object[] results = this.Invoke("addlbvserver", new object[] {
                        name,
                        servicetype,
                        ipaddress,
                        port,
                        range,
                        state,
                        vipheader});
            // The created server is not returned; only the simpleResult status comes back.
            return ((simpleResult)(results[0]));
        }
        
        // Seven-argument form that adds a null userState.
        public void addlbvserverAsync(string name, vservicetypeEnum servicetype, string ipaddress, uint port, uint range, enabledisabledEnum state, string vipheader) {
            this.addlbvserverAsync(name, servicetype, ipaddress, port, range, state, vipheader, null);
        }
        
        // Asynchronous add of a virtual server, taking the same seven values plus the state object
        // echoed back in addlbvserverCompleted.
        public void addlbvserverAsync(string name, vservicetypeEnum servicetype, string ipaddress, uint port, uint range, enabledisabledEnum state, string vipheader, object userState) {
            // The callback field is filled on the first call only, so repeated asynchronous adds
            // share one delegate.
            if ((this.addlbvserverOperationCompleted == null)) {
                this.addlbvserverOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddlbvserverOperationCompleted);
            }
            // Same seven-entry layout as the blocking call. Keep both arrays in step if a
            // parameter is ever added or reordered.
            this.InvokeAsync("addlbvserver", new object[] {
                        name,
                        servicetype,
                        ipaddress,
                        port,
                        range,
                        state,
                        vipheader}, this.addlbvserverOperationCompleted, userState);
        }
        
        // Wraps the outcome of an asynchronous add in addlbvserverCompletedEventArgs and raises
        // addlbvserverCompleted when it has subscribers.
        private void OnaddlbvserverOperationCompleted(object arg) {
            if ((this.addlbvserverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addlbvserverCompleted(this, new addlbvserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Deletes a virtual server, identified only by its name.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult rmlbvserver(string name) {
            // A one-element array holding the server name.
            object[] results = this.Invoke("rmlbvserver", new object[] {
                        name});
            // Status of the removal, cast from the single return part.
            return ((simpleResult)(results[0]));
        }
        
        // Passes null as the user state.
        public void rmlbvserverAsync(string name) {
            this.rmlbvserverAsync(name, null);
        }
        
        // Non-blocking removal; completion is reported through rmlbvserverCompleted.
        public void rmlbvserverAsync(string name, object userState) {
            // One-time creation of the rmlbvserver callback.
            if ((this.rmlbvserverOperationCompleted == null)) {
                this.rmlbvserverOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrmlbvserverOperationCompleted);
            }
            // Sends the name as the only argument.
            this.InvokeAsync("rmlbvserver", new object[] {
                        name}, this.rmlbvserverOperationCompleted, userState);
        }
        
        // Raises rmlbvserverCompleted with the results, error and cancel flag of the finished
        // call.
        private void OnrmlbvserverOperationCompleted(object arg) {
            if ((this.rmlbvserverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.rmlbvserverCompleted(this, new rmlbvserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // The setlbvserver_ group changes one property per request on a virtual server named by
        // its first argument. Each request carries only the value being changed, so changing
        // several properties takes several round trips.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_ipaddress(string name, string ipaddress) {
            // name at index 0 and the new ipaddress at index 1.
            object[] results = this.Invoke("setlbvserver_ipaddress", new object[] {
                        name,
                        ipaddress});
            // Only success or failure comes back; the new address is not echoed.
            return ((simpleResult)(results[0]));
        }
        
        // Adds a null user state and delegates.
        public void setlbvserver_ipaddressAsync(string name, string ipaddress) {
            this.setlbvserver_ipaddressAsync(name, ipaddress, null);
        }
        
        // Asynchronous address change; the state object returns in
        // setlbvserver_ipaddressCompleted.
        public void setlbvserver_ipaddressAsync(string name, string ipaddress, object userState) {
            // Lazily creates the delegate for this operation only.
            if ((this.setlbvserver_ipaddressOperationCompleted == null)) {
                this.setlbvserver_ipaddressOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_ipaddressOperationCompleted);
            }
            // Same two-entry order as the blocking form.
            this.InvokeAsync("setlbvserver_ipaddress", new object[] {
                        name,
                        ipaddress}, this.setlbvserver_ipaddressOperationCompleted, userState);
        }
        
        // Raises setlbvserver_ipaddressCompleted if there is a subscriber.
        private void Onsetlbvserver_ipaddressOperationCompleted(object arg) {
            if ((this.setlbvserver_ipaddressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_ipaddressCompleted(this, new setlbvserver_ipaddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Unlike most setters here, this one takes a third value, servicename, so the weight is
        // sent together with the service it belongs to.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_weight(string name, uint weight, string servicename) {
            // Order name, weight, servicename. For example, weight 5 for service s1 on server vs1
            // becomes the array vs1, 5u, s1. weight is uint, so zero is the smallest value that
            // can be sent.
            object[] results = this.Invoke("setlbvserver_weight", new object[] {
                        name,
                        weight,
                        servicename});
            // Status only; the stored weight is not returned.
            return ((simpleResult)(results[0]));
        }
        
        // Delegates with a null user state.
        public void setlbvserver_weightAsync(string name, uint weight, string servicename) {
            this.setlbvserver_weightAsync(name, weight, servicename, null);
        }
        
        // Asynchronous weight change with the same three values.
        public void setlbvserver_weightAsync(string name, uint weight, string servicename, object userState) {
            // One delegate per operation, created on first use.
            if ((this.setlbvserver_weightOperationCompleted == null)) {
                this.setlbvserver_weightOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_weightOperationCompleted);
            }
            // Three entries in the same order as the synchronous call.
            this.InvokeAsync("setlbvserver_weight", new object[] {
                        name,
                        weight,
                        servicename}, this.setlbvserver_weightOperationCompleted, userState);
        }
        
        // Delivers the outcome through setlbvserver_weightCompleted.
        private void Onsetlbvserver_weightOperationCompleted(object arg) {
            if ((this.setlbvserver_weightCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_weightCompleted(this, new setlbvserver_weightCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // Sets the persistence type from lbpersisttypeEnum; the chosen member is written by its
        // serialized name.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_persistencetype(string name, lbpersisttypeEnum persistencetype) {
            // name followed by the enum value.
            object[] results = this.Invoke("setlbvserver_persistencetype", new object[] {
                        name,
                        persistencetype});
            // The single return part, cast to simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        // Null user state overload.
        public void setlbvserver_persistencetypeAsync(string name, lbpersisttypeEnum persistencetype) {
            this.setlbvserver_persistencetypeAsync(name, persistencetype, null);
        }
        
        // Asynchronous persistence-type change.
        public void setlbvserver_persistencetypeAsync(string name, lbpersisttypeEnum persistencetype, object userState) {
            // Delegate created once and then cached in the field.
            if ((this.setlbvserver_persistencetypeOperationCompleted == null)) {
                this.setlbvserver_persistencetypeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_persistencetypeOperationCompleted);
            }
            // Two arguments, in the same order as above.
            this.InvokeAsync("setlbvserver_persistencetype", new object[] {
                        name,
                        persistencetype}, this.setlbvserver_persistencetypeOperationCompleted, userState);
        }
        
        // Raises setlbvserver_persistencetypeCompleted with the results.
        private void Onsetlbvserver_persistencetypeOperationCompleted(object arg) {
            if ((this.setlbvserver_persistencetypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_persistencetypeCompleted(this, new setlbvserver_persistencetypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // Takes timeout as a uint, so negative values cannot be expressed and zero is a valid
        // value to send.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_timeout(string name, uint timeout) {
            // name and timeout, in that order.
            object[] results = this.Invoke("setlbvserver_timeout", new object[] {
                        name,
                        timeout});
            // Status of the change.
            return ((simpleResult)(results[0]));
        }
        
        // Passes null as the user state.
        public void setlbvserver_timeoutAsync(string name, uint timeout) {
            this.setlbvserver_timeoutAsync(name, timeout, null);
        }
        
        // Non-blocking timeout change.
        public void setlbvserver_timeoutAsync(string name, uint timeout, object userState) {
            // First-use creation of the callback.
            if ((this.setlbvserver_timeoutOperationCompleted == null)) {
                this.setlbvserver_timeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_timeoutOperationCompleted);
            }
            // Same two-entry array as the blocking call.
            this.InvokeAsync("setlbvserver_timeout", new object[] {
                        name,
                        timeout}, this.setlbvserver_timeoutOperationCompleted, userState);
        }
        
        // Raises setlbvserver_timeoutCompleted if it has a subscriber.
        private void Onsetlbvserver_timeoutOperationCompleted(object arg) {
            if ((this.setlbvserver_timeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_timeoutCompleted(this, new setlbvserver_timeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // The backup persistence choice uses its own enum, bkplbpersisttypeEnum, separate from the
        // primary persistence-type enum; the two cannot be passed in place of each other.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_persistencebackup(string name, bkplbpersisttypeEnum persistencebackup) {
            // name, then the backup persistence value.
            object[] results = this.Invoke("setlbvserver_persistencebackup", new object[] {
                        name,
                        persistencebackup});
            // Status result only.
            return ((simpleResult)(results[0]));
        }
        
        // Delegates with a null user state.
        public void setlbvserver_persistencebackupAsync(string name, bkplbpersisttypeEnum persistencebackup) {
            this.setlbvserver_persistencebackupAsync(name, persistencebackup, null);
        }
        
        // Asynchronous backup-persistence change.
        public void setlbvserver_persistencebackupAsync(string name, bkplbpersisttypeEnum persistencebackup, object userState) {
            // The delegate is cached after the first call.
            if ((this.setlbvserver_persistencebackupOperationCompleted == null)) {
                this.setlbvserver_persistencebackupOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_persistencebackupOperationCompleted);
            }
            // Two arguments, in declared order.
            this.InvokeAsync("setlbvserver_persistencebackup", new object[] {
                        name,
                        persistencebackup}, this.setlbvserver_persistencebackupOperationCompleted, userState);
        }
        
        // Raises setlbvserver_persistencebackupCompleted with the outcome.
        private void Onsetlbvserver_persistencebackupOperationCompleted(object arg) {
            if ((this.setlbvserver_persistencebackupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_persistencebackupCompleted(this, new setlbvserver_persistencebackupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // Sets the backup persistence timeout as a uint, sent in a request of its own apart from
        // the backup persistence type.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_backuppersistencetimeout(string name, uint backuppersistencetimeout) {
            // name and the timeout value.
            object[] results = this.Invoke("setlbvserver_backuppersistencetimeout", new object[] {
                        name,
                        backuppersistencetimeout});
            // Returns the simpleResult status.
            return ((simpleResult)(results[0]));
        }
        
        // Null user state overload.
        public void setlbvserver_backuppersistencetimeoutAsync(string name, uint backuppersistencetimeout) {
            this.setlbvserver_backuppersistencetimeoutAsync(name, backuppersistencetimeout, null);
        }
        
        // Asynchronous form of the backup timeout change.
        public void setlbvserver_backuppersistencetimeoutAsync(string name, uint backuppersistencetimeout, object userState) {
            // One-time delegate creation.
            if ((this.setlbvserver_backuppersistencetimeoutOperationCompleted == null)) {
                this.setlbvserver_backuppersistencetimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_backuppersistencetimeoutOperationCompleted);
            }
            // Same order as the synchronous call.
            this.InvokeAsync("setlbvserver_backuppersistencetimeout", new object[] {
                        name,
                        backuppersistencetimeout}, this.setlbvserver_backuppersistencetimeoutOperationCompleted, userState);
        }
        
        // Raises setlbvserver_backuppersistencetimeoutCompleted.
        private void Onsetlbvserver_backuppersistencetimeoutOperationCompleted(object arg) {
            if ((this.setlbvserver_backuppersistencetimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_backuppersistencetimeoutCompleted(this, new setlbvserver_backuppersistencetimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // Sets the method together with hashlength and netmask in one request. All four values are
        // always sent, whichever lbmethodEnum member is chosen, so callers must supply something
        // for the last two even when the chosen method ignores them.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_lbmethod(string name, lbmethodEnum lbmethod, uint hashlength, string netmask) {
            // Four entries: name, lbmethod, hashlength, netmask. Reordering hashlength and netmask
            // would not compile, because one is uint and the other string, but the two strings
            // name and netmask could be swapped without a compile error.
            object[] results = this.Invoke("setlbvserver_lbmethod", new object[] {
                        name,
                        lbmethod,
                        hashlength,
                        netmask});
            // Status of the change.
            return ((simpleResult)(results[0]));
        }
        
        // Passes null as the user state.
        public void setlbvserver_lbmethodAsync(string name, lbmethodEnum lbmethod, uint hashlength, string netmask) {
            this.setlbvserver_lbmethodAsync(name, lbmethod, hashlength, netmask, null);
        }
        
        // Asynchronous method change with the same four values.
        public void setlbvserver_lbmethodAsync(string name, lbmethodEnum lbmethod, uint hashlength, string netmask, object userState) {
            // Callback created once per client instance.
            if ((this.setlbvserver_lbmethodOperationCompleted == null)) {
                this.setlbvserver_lbmethodOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_lbmethodOperationCompleted);
            }
            // Four-entry array matching the blocking call.
            this.InvokeAsync("setlbvserver_lbmethod", new object[] {
                        name,
                        lbmethod,
                        hashlength,
                        netmask}, this.setlbvserver_lbmethodOperationCompleted, userState);
        }
        
        // Raises setlbvserver_lbmethodCompleted with the outcome.
        private void Onsetlbvserver_lbmethodOperationCompleted(object arg) {
            if ((this.setlbvserver_lbmethodCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_lbmethodCompleted(this, new setlbvserver_lbmethodCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // Sends the rule as an opaque string; the client does not parse or check it.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_rule(string name, string rule) {
            // name and rule, in that order.
            object[] results = this.Invoke("setlbvserver_rule", new object[] {
                        name,
                        rule});
            // Status only.
            return ((simpleResult)(results[0]));
        }
        
        // Null user state overload.
        public void setlbvserver_ruleAsync(string name, string rule) {
            this.setlbvserver_ruleAsync(name, rule, null);
        }
        
        // Asynchronous rule change.
        public void setlbvserver_ruleAsync(string name, string rule, object userState) {
            // Lazily creates the delegate.
            if ((this.setlbvserver_ruleOperationCompleted == null)) {
                this.setlbvserver_ruleOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_ruleOperationCompleted);
            }
            // Same two entries as the blocking call.
            this.InvokeAsync("setlbvserver_rule", new object[] {
                        name,
                        rule}, this.setlbvserver_ruleOperationCompleted, userState);
        }
        
        // Raises setlbvserver_ruleCompleted.
        private void Onsetlbvserver_ruleOperationCompleted(object arg) {
            if ((this.setlbvserver_ruleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_ruleCompleted(this, new setlbvserver_ruleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // persistmask is sent as a string, so its format is left entirely to the server.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_persistmask(string name, string persistmask) {
            // name, then persistmask.
            object[] results = this.Invoke("setlbvserver_persistmask", new object[] {
                        name,
                        persistmask});
            // Status of the change.
            return ((simpleResult)(results[0]));
        }
        
        // Delegates with a null user state.
        public void setlbvserver_persistmaskAsync(string name, string persistmask) {
            this.setlbvserver_persistmaskAsync(name, persistmask, null);
        }
        
        // Non-blocking persistmask change.
        public void setlbvserver_persistmaskAsync(string name, string persistmask, object userState) {
            // Delegate cached after first use.
            if ((this.setlbvserver_persistmaskOperationCompleted == null)) {
                this.setlbvserver_persistmaskOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_persistmaskOperationCompleted);
            }
            // Two-entry array, in order.
            this.InvokeAsync("setlbvserver_persistmask", new object[] {
                        name,
                        persistmask}, this.setlbvserver_persistmaskOperationCompleted, userState);
        }
        
        // Raises setlbvserver_persistmaskCompleted.
        private void Onsetlbvserver_persistmaskOperationCompleted(object arg) {
            if ((this.setlbvserver_persistmaskCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_persistmaskCompleted(this, new setlbvserver_persistmaskCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // Toggles pq with onoffEnum, so only the members of that enum can be sent.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_pq(string name, onoffEnum pq) {
            // name and the on/off value.
            object[] results = this.Invoke("setlbvserver_pq", new object[] {
                        name,
                        pq});
            // Returns status only.
            return ((simpleResult)(results[0]));
        }
        
        // Passes null as the user state.
        public void setlbvserver_pqAsync(string name, onoffEnum pq) {
            this.setlbvserver_pqAsync(name, pq, null);
        }
        
        // Asynchronous pq toggle.
        public void setlbvserver_pqAsync(string name, onoffEnum pq, object userState) {
            // First-call creation of the callback.
            if ((this.setlbvserver_pqOperationCompleted == null)) {
                this.setlbvserver_pqOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_pqOperationCompleted);
            }
            // Same two entries as the synchronous form.
            this.InvokeAsync("setlbvserver_pq", new object[] {
                        name,
                        pq}, this.setlbvserver_pqOperationCompleted, userState);
        }
        
        // Raises setlbvserver_pqCompleted.
        private void Onsetlbvserver_pqOperationCompleted(object arg) {
            if ((this.setlbvserver_pqCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_pqCompleted(this, new setlbvserver_pqCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // Same on/off pattern as setlbvserver_pq, applied to sc.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_sc(string name, onoffEnum sc) {
            // name and sc, in that order.
            object[] results = this.Invoke("setlbvserver_sc", new object[] {
                        name,
                        sc});
            // Status result.
            return ((simpleResult)(results[0]));
        }
        
        // Null user state overload.
        public void setlbvserver_scAsync(string name, onoffEnum sc) {
            this.setlbvserver_scAsync(name, sc, null);
        }
        
        // Asynchronous sc toggle.
        public void setlbvserver_scAsync(string name, onoffEnum sc, object userState) {
            // Delegate created once and reused.
            if ((this.setlbvserver_scOperationCompleted == null)) {
                this.setlbvserver_scOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_scOperationCompleted);
            }
            // Same two entries as the blocking call.
            this.InvokeAsync("setlbvserver_sc", new object[] {
                        name,
                        sc}, this.setlbvserver_scOperationCompleted, userState);
        }
        
        // Raises setlbvserver_scCompleted when subscribed.
        private void Onsetlbvserver_scOperationCompleted(object arg) {
            if ((this.setlbvserver_scCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbvserver_scCompleted(this, new setlbvserver_scCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // Sets m from redirmodeEnum; the parameter name m is also the name of its part in the SOAP
        // request.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbvserver_m(string name, redirmodeEnum m) {
            // name, then m.
            object[] results = this.Invoke("setlbvserver_m", new object[] {
                        name,
                        m});
            // Status of the change.
            return ((simpleResult)(results[0]));
        }
        
        // Delegates with a null user state.
        public void setlbvserver_mAsync(string name, redirmodeEnum m) {
            this.setlbvserver_mAsync(name, m, null);
        }
        
        // Asynchronous change of m. Its completion goes through the
        // Onsetlbvserver_mOperationCompleted callback and the setlbvserver_mCompleted event, in
        // the same way as the other operations.
        public void setlbvserver_mAsync(string name, redirmodeEnum m, object userState) {
            // Creates the callback on the first call and caches it for later ones.
            if ((this.setlbvserver_mOperationCompleted == null)) {
                this.setlbvserver_mOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbvserver_mOperationCompleted);
            }
            // Same two-entry array as the blocking setlbvserver_m.
            this.InvokeAsync("setlbvserver_m", new object[] {
                        name,
                        m}, this.setlbvserver_mOperationCompleted, userState);
        }

    }
}
