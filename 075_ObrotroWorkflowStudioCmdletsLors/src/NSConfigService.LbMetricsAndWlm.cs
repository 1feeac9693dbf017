/*
 * Sends named configuration operations for SIP parameters, metric tables, WLM entries, IPv6
 * neighbour data and VLANs to a SOAP RPC endpoint, and returns what the endpoint replies. Each
 * operation has a blocking form and Async forms. The blocking form passes the operation name and
 * an argument array to Invoke, then casts the first result to the declared return type. The Async
 * forms pass the same name and arguments to InvokeAsync with a completion callback that is created
 * once and kept in a field. When the call ends, that callback wraps the outcome in
 * operation-specific event args and raises the matching Completed event, but only if a handler is
 * attached.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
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
        
        /// <remarks/>
        public void setlbsipparameters_retrydurAsync(int retrydur, object userState) {
            // The completion delegate is built on the first asynchronous call and kept in a field,
            // so every later call of this operation reuses the same SendOrPostCallback instead of
            // allocating a new one.
            if ((this.setlbsipparameters_retrydurOperationCompleted == null)) {
                this.setlbsipparameters_retrydurOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbsipparameters_retrydurOperationCompleted);
            }
            // InvokeAsync returns at once. The retrydur value travels as the only element of the
            // argument array, and userState comes back unchanged in the completion event args,
            // which lets a handler match a result to the call that started it.
            this.InvokeAsync("setlbsipparameters_retrydur", new object[] {
                        retrydur}, this.setlbsipparameters_retrydurOperationCompleted, userState);
        }
        
        // Runs through the stored callback when the asynchronous call ends; arg is the
        // InvokeCompletedEventArgs that the base class built for this call, holding results,
        // error, cancel flag and user state.
        private void Onsetlbsipparameters_retrydurOperationCompleted(object arg) {
            // With no subscriber the outcome is silently dropped, including any Error, so a caller
            // of the Async form must attach a handler before calling to see failures or results.
            if ((this.setlbsipparameters_retrydurCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // All four parts of the base event args are copied into the operation-specific
                // type, and that type is what handlers of this event receive.
                this.setlbsipparameters_retrydurCompleted(this, new setlbsipparameters_retrydurCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbsipparameters_addrportvip(enabledisabledEnum addrportvip) {
            // Invoke finds the SOAP method metadata by this name string through reflection on the
            // client type, so the string must equal the C# method name exactly; renaming the
            // method alone breaks the call. Invoke blocks until the reply arrives and throws on a
            // SOAP fault or transport failure.
            object[] results = this.Invoke("setlbsipparameters_addrportvip", new object[] {
                        addrportvip});
            // results[0] holds the part named "return", as declared by the return attribute above;
            // if the reply carries a different type, this cast throws InvalidCastException instead
            // of returning null.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbsipparameters_addrportvipAsync(enabledisabledEnum addrportvip) {
            // The short overload passes null as userState, so its completion event args carry no
            // caller state to tell concurrent calls apart.
            this.setlbsipparameters_addrportvipAsync(addrportvip, null);
        }
        
        /// <remarks/>
        public void setlbsipparameters_addrportvipAsync(enabledisabledEnum addrportvip, object userState) {
            // Same lazy setup as the other Async methods: a null field means no asynchronous call
            // of this operation has run yet on this instance.
            if ((this.setlbsipparameters_addrportvipOperationCompleted == null)) {
                this.setlbsipparameters_addrportvipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbsipparameters_addrportvipOperationCompleted);
            }
            // The enum argument is serialized by its SOAP enumeration name, not its numeric value,
            // so the names in enabledisabledEnum must match what the endpoint accepts.
            this.InvokeAsync("setlbsipparameters_addrportvip", new object[] {
                        addrportvip}, this.setlbsipparameters_addrportvipOperationCompleted, userState);
        }
        
        private void Onsetlbsipparameters_addrportvipOperationCompleted(object arg) {
            // The event is checked before the cast, so when nothing is subscribed arg is never
            // inspected at all.
            if ((this.setlbsipparameters_addrportvipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is passed on as the raw object array, so any typed access to the
                // returned simpleResult has to go through the event args type rather than this
                // method.
                this.setlbsipparameters_addrportvipCompleted(this, new setlbsipparameters_addrportvipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbsipparameters_rnatsrcport() {
            // The unset operation takes no parameters, so an empty array is sent and the request
            // carries only the operation name.
            object[] results = this.Invoke("unsetlbsipparameters_rnatsrcport", new object[0]);
            // Unset calls still return a simpleResult, which is read from the first result slot
            // just as the set calls do.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbsipparameters_rnatsrcportAsync() {
            // Forwards with a null userState; callers who need to identify the call later should
            // use the overload that takes a state object.
            this.unsetlbsipparameters_rnatsrcportAsync(null);
        }
        
        /// <remarks/>
        public void unsetlbsipparameters_rnatsrcportAsync(object userState) {
            // Guarding on null keeps one delegate per operation for the life of this client
            // object.
            if ((this.unsetlbsipparameters_rnatsrcportOperationCompleted == null)) {
                this.unsetlbsipparameters_rnatsrcportOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbsipparameters_rnatsrcportOperationCompleted);
            }
            // The empty array here must match the empty parameter list of
            // unsetlbsipparameters_rnatsrcport, because InvokeAsync resolves that method by name
            // to build the request.
            this.InvokeAsync("unsetlbsipparameters_rnatsrcport", new object[0], this.unsetlbsipparameters_rnatsrcportOperationCompleted, userState);
        }
        
        private void Onunsetlbsipparameters_rnatsrcportOperationCompleted(object arg) {
            // Handlers attached after the call started still receive the completion, because the
            // check happens only when the callback runs.
            if ((this.unsetlbsipparameters_rnatsrcportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Cancelled is copied as given; a cancelled call still reaches handlers, and they
                // must check that flag before reading results.
                this.unsetlbsipparameters_rnatsrcportCompleted(this, new unsetlbsipparameters_rnatsrcportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbsipparameters_rnatdstport() {
            // Same shape as the other unset calls: no arguments, with the operation name alone
            // selecting which setting the endpoint resets.
            object[] results = this.Invoke("unsetlbsipparameters_rnatdstport", new object[0]);
            // If Invoke throws, this line is never reached, so a returned simpleResult always
            // means the endpoint answered with a valid reply.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbsipparameters_rnatdstportAsync() {
            // Parameterless Async form; it exists so callers need not pass a state object they do
            // not use.
            this.unsetlbsipparameters_rnatdstportAsync(null);
        }
        
        /// <remarks/>
        public void unsetlbsipparameters_rnatdstportAsync(object userState) {
            // The completion field is specific to this operation, so callbacks of different
            // operations never mix.
            if ((this.unsetlbsipparameters_rnatdstportOperationCompleted == null)) {
                this.unsetlbsipparameters_rnatdstportOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbsipparameters_rnatdstportOperationCompleted);
            }
            // The returned value is not available here; it arrives only through the rnatdst
            // completion event.
            this.InvokeAsync("unsetlbsipparameters_rnatdstport", new object[0], this.unsetlbsipparameters_rnatdstportOperationCompleted, userState);
        }
        
        private void Onunsetlbsipparameters_rnatdstportOperationCompleted(object arg) {
            // The event field is read here on the thread the base class chooses for the callback,
            // so handlers run there too.
            if ((this.unsetlbsipparameters_rnatdstportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error is passed through as received; a failed call does not throw from this
                // method, and handlers must test Error themselves.
                this.unsetlbsipparameters_rnatdstportCompleted(this, new unsetlbsipparameters_rnatdstportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbsipparameters_retrydur() {
            // Resets retrydur, the counterpart of setlbsipparameters_retrydurAsync above; the set
            // form takes an int while this form takes nothing.
            object[] results = this.Invoke("unsetlbsipparameters_retrydur", new object[0]);
            // Casting results[0] assumes the reply has at least one result part; an empty results
            // array would throw IndexOutOfRangeException.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbsipparameters_retrydurAsync() {
            // Delegates to the state-taking overload, so both share one completion path and one
            // event.
            this.unsetlbsipparameters_retrydurAsync(null);
        }
        
        /// <remarks/>
        public void unsetlbsipparameters_retrydurAsync(object userState) {
            // The delegate is created on the calling thread on first use; later calls only read
            // the field.
            if ((this.unsetlbsipparameters_retrydurOperationCompleted == null)) {
                this.unsetlbsipparameters_retrydurOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbsipparameters_retrydurOperationCompleted);
            }
            // The same operation name is used by the synchronous form, so both paths build
            // identical requests.
            this.InvokeAsync("unsetlbsipparameters_retrydur", new object[0], this.unsetlbsipparameters_retrydurOperationCompleted, userState);
        }
        
        private void Onunsetlbsipparameters_retrydurOperationCompleted(object arg) {
            // No handler attached means the unset result is never observed by anyone.
            if ((this.unsetlbsipparameters_retrydurCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args are built only when a handler exists, so nothing is allocated
                // otherwise.
                this.unsetlbsipparameters_retrydurCompleted(this, new unsetlbsipparameters_retrydurCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbsipparameters_addrportvip() {
            // Undoes setlbsipparameters_addrportvip; unlike the set form, no enum value is sent.
            object[] results = this.Invoke("unsetlbsipparameters_addrportvip", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbsipparameters_addrportvipAsync() {
            // A null state object is used, so this call cannot be singled out from other pending
            // calls by state.
            this.unsetlbsipparameters_addrportvipAsync(null);
        }
        
        /// <remarks/>
        public void unsetlbsipparameters_addrportvipAsync(object userState) {
            // First-call initialization of the completion delegate for this unset operation.
            if ((this.unsetlbsipparameters_addrportvipOperationCompleted == null)) {
                this.unsetlbsipparameters_addrportvipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbsipparameters_addrportvipOperationCompleted);
            }
            // Requests with no parameters always go out with an empty array.
            this.InvokeAsync("unsetlbsipparameters_addrportvip", new object[0], this.unsetlbsipparameters_addrportvipOperationCompleted, userState);
        }
        
        private void Onunsetlbsipparameters_addrportvipOperationCompleted(object arg) {
            // Completion is routed only to the addrportvip unset event, never to the matching set
            // event.
            if ((this.unsetlbsipparameters_addrportvipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbsipparameters_addrportvipCompleted(this, new unsetlbsipparameters_addrportvipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getlbsipparametersResult getlbsipparameters() {
            // Unlike the set and unset calls, this read returns getlbsipparametersResult, and the
            // cast follows that declared type; a simpleResult reply would fail the cast.
            object[] results = this.Invoke("getlbsipparameters", new object[0]);
            // The whole parameter set comes back as one object in the first result slot, not as
            // separate result parts.
            return ((getlbsipparametersResult)(results[0]));
        }
        
        /// <remarks/>
        public void getlbsipparametersAsync() {
            // Starts the read without a state object; the settings reach the caller only through
            // getlbsipparametersCompleted.
            this.getlbsipparametersAsync(null);
        }
        
        /// <remarks/>
        public void getlbsipparametersAsync(object userState) {
            // The lazily created callback is shared by every asynchronous read of the SIP
            // parameters on this instance.
            if ((this.getlbsipparametersOperationCompleted == null)) {
                this.getlbsipparametersOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetlbsipparametersOperationCompleted);
            }
            // No arguments are needed because the read returns the whole parameter set.
            this.InvokeAsync("getlbsipparameters", new object[0], this.getlbsipparametersOperationCompleted, userState);
        }
        
        private void OngetlbsipparametersOperationCompleted(object arg) {
            // A read whose completion nobody handles is wasted, since the fetched settings are
            // dropped right here.
            if ((this.getlbsipparametersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The fetched settings sit inside Results and are handed to handlers through
                // getlbsipparametersCompletedEventArgs.
                this.getlbsipparametersCompleted(this, new getlbsipparametersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult addlbmetrictable(string metrictable) {
            // The table name is the only argument; the reply is a simpleResult rather than the
            // created table.
            object[] results = this.Invoke("addlbmetrictable", new object[] {
                        metrictable});
            // Callers have to inspect the returned simpleResult to learn whether the add took
            // effect, because a non-fault reply does not throw.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void addlbmetrictableAsync(string metrictable) {
            // Convenience overload with a null userState.
            this.addlbmetrictableAsync(metrictable, null);
        }
        
        /// <remarks/>
        public void addlbmetrictableAsync(string metrictable, object userState) {
            if ((this.addlbmetrictableOperationCompleted == null)) {
                // Built once and reused for every asynchronous add of a metric table.
                this.addlbmetrictableOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddlbmetrictableOperationCompleted);
            }
            // The metrictable string is sent exactly as given; no trimming or checking happens on
            // this side.
            this.InvokeAsync("addlbmetrictable", new object[] {
                        metrictable}, this.addlbmetrictableOperationCompleted, userState);
        }
        
        private void OnaddlbmetrictableOperationCompleted(object arg) {
            // If no handler is attached, a failed add in the Async form goes unnoticed.
            if ((this.addlbmetrictableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addlbmetrictableCompleted(this, new addlbmetrictableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult rmlbmetrictable(string metrictable) {
            // Removes the table named by metrictable; sent as a single-element argument array.
            object[] results = this.Invoke("rmlbmetrictable", new object[] {
                        metrictable});
            // As with add, the outcome is reported in the simpleResult, not by an exception,
            // unless the endpoint returns a SOAP fault.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void rmlbmetrictableAsync(string metrictable) {
            // Passes null for userState to the full overload.
            this.rmlbmetrictableAsync(metrictable, null);
        }
        
        /// <remarks/>
        public void rmlbmetrictableAsync(string metrictable, object userState) {
            if ((this.rmlbmetrictableOperationCompleted == null)) {
                // The delegate points at OnrmlbmetrictableOperationCompleted, which raises
                // rmlbmetrictableCompleted.
                this.rmlbmetrictableOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrmlbmetrictableOperationCompleted);
            }
            // Remove and add use different operation names, so their completions go to separate
            // events.
            this.InvokeAsync("rmlbmetrictable", new object[] {
                        metrictable}, this.rmlbmetrictableOperationCompleted, userState);
        }
        
        private void OnrmlbmetrictableOperationCompleted(object arg) {
            // The handler check guards against a NullReferenceException when raising an event with
            // no subscribers.
            if ((this.rmlbmetrictableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.rmlbmetrictableCompleted(this, new rmlbmetrictableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult bindlbmetrictable_metric(string metrictable, string metric, string snmpoid) {
            // Invoke maps the array onto the SOAP parameters by position, so the order
            // metrictable, metric, snmpoid must stay as declared; for example, ("t1","m1","o1")
            // sends {"t1","m1","o1"}, and swapping two entries would bind the values to the wrong
            // parameters.
            object[] results = this.Invoke("bindlbmetrictable_metric", new object[] {
                        metrictable,
                        metric,
                        snmpoid});
            // The bind result is a simpleResult; the binding itself is not returned.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void bindlbmetrictable_metricAsync(string metrictable, string metric, string snmpoid) {
            // Forwards all three strings in the same order plus a null userState.
            this.bindlbmetrictable_metricAsync(metrictable, metric, snmpoid, null);
        }
        
        /// <remarks/>
        public void bindlbmetrictable_metricAsync(string metrictable, string metric, string snmpoid, object userState) {
            if ((this.bindlbmetrictable_metricOperationCompleted == null)) {
                // One callback per operation also holds for the three-argument binding.
                this.bindlbmetrictable_metricOperationCompleted = new System.Threading.SendOrPostCallback(this.Onbindlbmetrictable_metricOperationCompleted);
            }
            // The asynchronous form must build the array in the same positional order as the
            // synchronous form.
            this.InvokeAsync("bindlbmetrictable_metric", new object[] {
                        metrictable,
                        metric,
                        snmpoid}, this.bindlbmetrictable_metricOperationCompleted, userState);
        }
        
        private void Onbindlbmetrictable_metricOperationCompleted(object arg) {
            // Bind completions are raised on bindlbmetrictable_metricCompleted only.
            if ((this.bindlbmetrictable_metricCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.bindlbmetrictable_metricCompleted(this, new bindlbmetrictable_metricCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unbindlbmetrictable_metric(string metrictable, string metric) {
            // Unbinding needs only the table and metric names; the snmpoid given at bind time is
            // not sent again.
            object[] results = this.Invoke("unbindlbmetrictable_metric", new object[] {
                        metrictable,
                        metric});
            // The unbind outcome is read from the first result slot like the other calls.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unbindlbmetrictable_metricAsync(string metrictable, string metric) {
            // Two-string Async overload that adds a null userState.
            this.unbindlbmetrictable_metricAsync(metrictable, metric, null);
        }
        
        /// <remarks/>
        public void unbindlbmetrictable_metricAsync(string metrictable, string metric, object userState) {
            if ((this.unbindlbmetrictable_metricOperationCompleted == null)) {
                // Lazily created callback for asynchronous unbind calls.
                this.unbindlbmetrictable_metricOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunbindlbmetrictable_metricOperationCompleted);
            }
            // Array order is metrictable then metric, matching the synchronous unbind.
            this.InvokeAsync("unbindlbmetrictable_metric", new object[] {
                        metrictable,
                        metric}, this.unbindlbmetrictable_metricOperationCompleted, userState);
        }
        
        private void Onunbindlbmetrictable_metricOperationCompleted(object arg) {
            // Results are delivered only when a handler for unbind completion exists.
            if ((this.unbindlbmetrictable_metricCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unbindlbmetrictable_metricCompleted(this, new unbindlbmetrictable_metricCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getlbmetrictableResult getlbmetrictable(string metrictable) {
            // Reads one table by name and returns getlbmetrictableResult; the cast throws if the
            // reply holds another type.
            object[] results = this.Invoke("getlbmetrictable", new object[] {
                        metrictable});
            // The table contents arrive as a single object in results[0].
            return ((getlbmetrictableResult)(results[0]));
        }
        
        /// <remarks/>
        public void getlbmetrictableAsync(string metrictable) {
            // Null userState overload for the asynchronous table read.
            this.getlbmetrictableAsync(metrictable, null);
        }
        
        /// <remarks/>
        public void getlbmetrictableAsync(string metrictable, object userState) {
            if ((this.getlbmetrictableOperationCompleted == null)) {
                // The completion delegate for table reads is kept for reuse.
                this.getlbmetrictableOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetlbmetrictableOperationCompleted);
            }
            // Only the table name is sent, and the reply is delivered later through
            // getlbmetrictableCompleted.
            this.InvokeAsync("getlbmetrictable", new object[] {
                        metrictable}, this.getlbmetrictableOperationCompleted, userState);
        }
        
        private void OngetlbmetrictableOperationCompleted(object arg) {
            // Handlers attached after this point miss the completion of a call that has already
            // finished.
            if ((this.getlbmetrictableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getlbmetrictableCompleted(this, new getlbmetrictableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult addlbwlm(string wlmname, string ipaddress, uint port, string lbuid) {
            // Four positional arguments: name, address string, port and id. port is a uint, so
            // negative values cannot be passed, and it is serialized as an unsigned integer. For
            // example, ("w1","a1",80,"u1") sends {"w1","a1",80u,"u1"}.
            object[] results = this.Invoke("addlbwlm", new object[] {
                        wlmname,
                        ipaddress,
                        port,
                        lbuid});
            // The add reply is a simpleResult; the created entry must be read back with getlbwlm.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void addlbwlmAsync(string wlmname, string ipaddress, uint port, string lbuid) {
            // Passes the four values through unchanged with a null userState.
            this.addlbwlmAsync(wlmname, ipaddress, port, lbuid, null);
        }
        
        /// <remarks/>
        public void addlbwlmAsync(string wlmname, string ipaddress, uint port, string lbuid, object userState) {
            if ((this.addlbwlmOperationCompleted == null)) {
                // The same delegate serves every asynchronous addlbwlm call on this instance.
                this.addlbwlmOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddlbwlmOperationCompleted);
            }
            // The port is boxed as uint in the object array, and that type decides how it is
            // encoded in the request.
            this.InvokeAsync("addlbwlm", new object[] {
                        wlmname,
                        ipaddress,
                        port,
                        lbuid}, this.addlbwlmOperationCompleted, userState);
        }
        
        private void OnaddlbwlmOperationCompleted(object arg) {
            // Add completions are raised on addlbwlmCompleted only when a handler is attached.
            if ((this.addlbwlmCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addlbwlmCompleted(this, new addlbwlmCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult rmlbwlm(string wlmname) {
            // Removes an entry by name only; address and port are not needed.
            object[] results = this.Invoke("rmlbwlm", new object[] {
                        wlmname});
            // The removal result comes back as a simpleResult from the first result slot.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void rmlbwlmAsync(string wlmname) {
            // Forwards wlmname with a null userState.
            this.rmlbwlmAsync(wlmname, null);
        }
        
        /// <remarks/>
        public void rmlbwlmAsync(string wlmname, object userState) {
            if ((this.rmlbwlmOperationCompleted == null)) {
                // Created once, then reused for later asynchronous removals.
                this.rmlbwlmOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrmlbwlmOperationCompleted);
            }
            // Removal sends a one-element array holding the name.
            this.InvokeAsync("rmlbwlm", new object[] {
                        wlmname}, this.rmlbwlmOperationCompleted, userState);
        }
        
        private void OnrmlbwlmOperationCompleted(object arg) {
            // A removal that fails asynchronously is reported only through Error in the event
            // args.
            if ((this.rmlbwlmCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.rmlbwlmCompleted(this, new rmlbwlmCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbwlm_katimeout(string wlmname, uint katimeout) {
            // Sets the keep-alive timeout named by katimeout for one entry; the uint type keeps
            // the value non-negative, so the range is 0 to 4294967295.
            object[] results = this.Invoke("setlbwlm_katimeout", new object[] {
                        wlmname,
                        katimeout});
            // The outcome of setting the timeout is reported in the simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbwlm_katimeoutAsync(string wlmname, uint katimeout) {
            // Null userState overload that keeps the argument order wlmname, katimeout.
            this.setlbwlm_katimeoutAsync(wlmname, katimeout, null);
        }
        
        /// <remarks/>
        public void setlbwlm_katimeoutAsync(string wlmname, uint katimeout, object userState) {
            if ((this.setlbwlm_katimeoutOperationCompleted == null)) {
                // Lazy creation of the callback for timeout updates.
                this.setlbwlm_katimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbwlm_katimeoutOperationCompleted);
            }
            // The name comes first and the timeout second, matching the synchronous form.
            this.InvokeAsync("setlbwlm_katimeout", new object[] {
                        wlmname,
                        katimeout}, this.setlbwlm_katimeoutOperationCompleted, userState);
        }
        
        private void Onsetlbwlm_katimeoutOperationCompleted(object arg) {
            // No subscriber means the timeout update result is discarded.
            if ((this.setlbwlm_katimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbwlm_katimeoutCompleted(this, new setlbwlm_katimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbwlm_katimeout(string wlmname) {
            // Unsetting needs only the entry name, not a timeout value.
            object[] results = this.Invoke("unsetlbwlm_katimeout", new object[] {
                        wlmname});
            // The reset outcome is read like every other simpleResult here.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbwlm_katimeoutAsync(string wlmname) {
            // Convenience overload that passes no state object.
            this.unsetlbwlm_katimeoutAsync(wlmname, null);
        }
        
        /// <remarks/>
        public void unsetlbwlm_katimeoutAsync(string wlmname, object userState) {
            if ((this.unsetlbwlm_katimeoutOperationCompleted == null)) {
                // Stored delegate for asynchronous timeout resets.
                this.unsetlbwlm_katimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbwlm_katimeoutOperationCompleted);
            }
            // One-element array with the entry name.
            this.InvokeAsync("unsetlbwlm_katimeout", new object[] {
                        wlmname}, this.unsetlbwlm_katimeoutOperationCompleted, userState);
        }
        
        private void Onunsetlbwlm_katimeoutOperationCompleted(object arg) {
            // Resets are reported on unsetlbwlm_katimeoutCompleted.
            if ((this.unsetlbwlm_katimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbwlm_katimeoutCompleted(this, new unsetlbwlm_katimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getlbwlmResult getlbwlm(string wlmname) {
            // Reads one entry by name and casts the first result to getlbwlmResult.
            object[] results = this.Invoke("getlbwlm", new object[] {
                        wlmname});
            // An unexpected reply type makes this cast throw InvalidCastException.
            return ((getlbwlmResult)(results[0]));
        }
        
        /// <remarks/>
        public void getlbwlmAsync(string wlmname) {
            // Asynchronous read without a userState.
            this.getlbwlmAsync(wlmname, null);
        }
        
        /// <remarks/>
        public void getlbwlmAsync(string wlmname, object userState) {
            if ((this.getlbwlmOperationCompleted == null)) {
                // The completion callback for entry reads is built once per instance.
                this.getlbwlmOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetlbwlmOperationCompleted);
            }
            // The entry data is delivered later through getlbwlmCompleted.
            this.InvokeAsync("getlbwlm", new object[] {
                        wlmname}, this.getlbwlmOperationCompleted, userState);
        }
        
        private void OngetlbwlmOperationCompleted(object arg) {
            // Read results are dropped when no handler is attached.
            if ((this.getlbwlmCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getlbwlmCompleted(this, new getlbwlmCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult clearnd6() {
            // Takes no arguments and returns only a simpleResult, so callers learn whether the
            // clear succeeded but not what was removed.
            object[] results = this.Invoke("clearnd6", new object[0]);
            // The clear outcome comes from the first result slot.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void clearnd6Async() {
            // Parameterless Async overload for the clear call.
            this.clearnd6Async(null);
        }
        
        /// <remarks/>
        public void clearnd6Async(object userState) {
            if ((this.clearnd6OperationCompleted == null)) {
                // Created on the first asynchronous clear and reused afterward.
                this.clearnd6OperationCompleted = new System.Threading.SendOrPostCallback(this.Onclearnd6OperationCompleted);
            }
            // The request carries just the operation name.
            this.InvokeAsync("clearnd6", new object[0], this.clearnd6OperationCompleted, userState);
        }
        
        private void Onclearnd6OperationCompleted(object arg) {
            // A completed clear is visible only to subscribers of clearnd6Completed.
            if ((this.clearnd6Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.clearnd6Completed(this, new clearnd6CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult addvlan(uint id) {
            // The VLAN id is a uint, so it cannot be negative; its allowed range is left for the
            // endpoint to enforce.
            object[] results = this.Invoke("addvlan", new object[] {
                        id});
            // Whether the VLAN was added is reported in the simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void addvlanAsync(uint id) {
            // Forwards id with a null userState.
            this.addvlanAsync(id, null);
        }
        
        /// <remarks/>
        public void addvlanAsync(uint id, object userState) {
            if ((this.addvlanOperationCompleted == null)) {
                // One reusable callback for asynchronous VLAN adds.
                this.addvlanOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddvlanOperationCompleted);
            }
            // The id is boxed as uint, which decides its encoding in the request.
            this.InvokeAsync("addvlan", new object[] {
                        id}, this.addvlanOperationCompleted, userState);
        }
        
        private void OnaddvlanOperationCompleted(object arg) {
            // Add results reach callers only through addvlanCompleted.
            if ((this.addvlanCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addvlanCompleted(this, new addvlanCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult rmvlan(uint id) {
            // Removes the VLAN with this id; the reply is a simpleResult rather than the removed
            // VLAN.
            object[] results = this.Invoke("rmvlan", new object[] {
                        id});
            // The removal outcome is taken from results[0].
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void rmvlanAsync(uint id) {
            // Delegates to the overload that takes a state object, passing null.
            this.rmvlanAsync(id, null);
        }
    }
}
