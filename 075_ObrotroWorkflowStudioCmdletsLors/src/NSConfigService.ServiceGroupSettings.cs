/*
 * Sends single-setting changes for a named service group to a SOAP endpoint, one remote operation
 * per setting, each offered as a blocking call and as an event-based asynchronous call. A blocking
 * method packs its arguments into an object array in signature order, passes it to the base
 * protocol's Invoke under the operation's name, and casts the first returned element to
 * simpleResult. An asynchronous method creates one callback delegate per operation on first use,
 * keeps it in a field, and passes it to InvokeAsync. When the call ends, that callback raises the
 * operation's own Completed event. The SoapInclude list tells the encoded serializer which types
 * may appear in messages.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(simpleResult))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(locationfile))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsacl))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsip))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsip6))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nshostname))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsfeature))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsconfig))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nspersistencesession))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsconnectiontable))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsversion))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsidletimeout))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsrpcnode))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsratecontrol))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsweblogparam))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nshttpparam))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nstcpparam))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nstcpbufparam))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsspparams))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsmode))]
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
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservicegroup_maxclient(string servicegroupname, uint maxclient) {
            // Invoke finds this method's SOAP metadata by the name string, so the string must
            // match the C# method name exactly; renaming one without the other breaks the call.
            // The array is serialized by position into that method's parameters, so its order must
            // follow the signature. For example, a call with "web-sg" and 500 sends a
            // setservicegroup_maxclient element in urn:NSConfig holding servicegroupname web-sg
            // and maxclient 500, under the SOAPAction urn:NSConfigAction.
            object[] results = this.Invoke("setservicegroup_maxclient", new object[] {
                        servicegroupname,
                        maxclient});
            // Invoke returns the reply's values with the return value, the element named return,
            // at index zero. A SOAP fault is thrown as an exception by Invoke before this line is
            // reached, and a reply of another type fails this cast with InvalidCastException.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setservicegroup_maxclientAsync(string servicegroupname, uint maxclient) {
            // With null user state the caller cannot single this call out for CancelAsync or tell
            // its completion apart from other calls started the same way.
            this.setservicegroup_maxclientAsync(servicegroupname, maxclient, null);
        }

        /// <remarks/>
        public void setservicegroup_maxclientAsync(string servicegroupname, uint maxclient, object userState) {
            // The delegate is built on first use and kept in the field, so every later
            // asynchronous call of this operation reuses the same instance instead of allocating a
            // new one.
            if ((this.setservicegroup_maxclientOperationCompleted == null)) {
                // The callback points at the private handler below, which turns the generic
                // completion into this operation's typed event.
                this.setservicegroup_maxclientOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservicegroup_maxclientOperationCompleted);
            }
            // InvokeAsync returns at once and the request runs in the background. The callback is
            // posted through the synchronization context that is current at this call, so when a
            // UI context is current the event fires on that UI thread.
            this.InvokeAsync("setservicegroup_maxclient", new object[] {
                        servicegroupname,
                        maxclient}, this.setservicegroup_maxclientOperationCompleted, userState);
        }

        // Runs once for each finished asynchronous call of this operation, whether it succeeded,
        // failed or was cancelled; arg is the completion object built by the base protocol.
        private void Onsetservicegroup_maxclientOperationCompleted(object arg) {
            // With no subscriber the outcome is dropped, any error included, because nothing else
            // reads it.
            if ((this.setservicegroup_maxclientCompleted != null)) {
                // The cast holds because InvokeAsync hands its callback an
                // InvokeCompletedEventArgs.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied into the typed arguments in
                // that order. A failed call arrives here with Error set rather than as a thrown
                // exception, so subscribers must check Error and Cancelled themselves.
                this.setservicegroup_maxclientCompleted(this, new setservicegroup_maxclientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservicegroup_maxreq(string servicegroupname, uint maxreq) {
            // Same shape as the maxclient call. Because maxreq is a uint, a negative value cannot
            // be passed and the largest value is 4294967295; any narrower limit is applied by the
            // server, not here.
            object[] results = this.Invoke("setservicegroup_maxreq", new object[] {
                        servicegroupname,
                        maxreq});
            // This method adds no check of the reply's contents, so the caller must inspect the
            // returned simpleResult itself.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setservicegroup_maxreqAsync(string servicegroupname, uint maxreq) {
            // Forwards to the three-argument overload with no user state.
            this.setservicegroup_maxreqAsync(servicegroupname, maxreq, null);
        }

        /// <remarks/>
        public void setservicegroup_maxreqAsync(string servicegroupname, uint maxreq, object userState) {
            // Each operation has its own callback field, so the maxreq and maxclient completions
            // never share a delegate or an event.
            if ((this.setservicegroup_maxreqOperationCompleted == null)) {
                this.setservicegroup_maxreqOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservicegroup_maxreqOperationCompleted);
            }
            // The string chosen here names both the remote operation and the metadata, exactly as
            // in the blocking form, so both must change together.
            this.InvokeAsync("setservicegroup_maxreq", new object[] {
                        servicegroupname,
                        maxreq}, this.setservicegroup_maxreqOperationCompleted, userState);
        }

        private void Onsetservicegroup_maxreqOperationCompleted(object arg) {
            // Only subscribers of setservicegroup_maxreqCompleted see this result; handlers
            // attached to another operation's event are not called.
            if ((this.setservicegroup_maxreqCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The sender passed is this client instance, so one handler can serve several
                // clients and tell them apart by sender.
                this.setservicegroup_maxreqCompleted(this, new setservicegroup_maxreqCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservicegroup_cacheable(string servicegroupname, yesnoEnum cacheable) {
            // The yesnoEnum value is written as its enumeration text, taken from the enum's SOAP
            // mapping, rather than as a number, so the remote side receives the mapped name.
            object[] results = this.Invoke("setservicegroup_cacheable", new object[] {
                        servicegroupname,
                        cacheable});
            // The reply is cast the same way for every setter, because each one returns a
            // simpleResult.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setservicegroup_cacheableAsync(string servicegroupname, yesnoEnum cacheable) {
            // Forwards with null user state, so the completion carries null in UserState.
            this.setservicegroup_cacheableAsync(servicegroupname, cacheable, null);
        }

        /// <remarks/>
        public void setservicegroup_cacheableAsync(string servicegroupname, yesnoEnum cacheable, object userState) {
            // The cacheable field is tested and assigned separately from every other operation's
            // field.
            if ((this.setservicegroup_cacheableOperationCompleted == null)) {
                this.setservicegroup_cacheableOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservicegroup_cacheableOperationCompleted);
            }
            // The enum value is boxed into the array and encoded later, when the request is built
            // in the background.
            this.InvokeAsync("setservicegroup_cacheable", new object[] {
                        servicegroupname,
                        cacheable}, this.setservicegroup_cacheableOperationCompleted, userState);
        }

        private void Onsetservicegroup_cacheableOperationCompleted(object arg) {
            // A completion that arrives while nobody is subscribed is not kept for a later
            // subscriber.
            if ((this.setservicegroup_cacheableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // UserState is handed back unchanged, so the object the caller passed to the
                // asynchronous method comes back here.
                this.setservicegroup_cacheableCompleted(this, new setservicegroup_cacheableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservicegroup_cip(string servicegroupname, enabledisabledEnum cip, string cipheader) {
            // Three values are sent, so the array has three entries: servicegroupname, cip and
            // cipheader in signature order. The encoder expects each slot to hold its own
            // parameter's type, so cip must stay an enabledisabledEnum in the second slot and
            // cipheader a string in the third.
            object[] results = this.Invoke("setservicegroup_cip", new object[] {
                        servicegroupname,
                        cip,
                        cipheader});
            // The reply is read from index zero even though the request carried three parameters.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setservicegroup_cipAsync(string servicegroupname, enabledisabledEnum cip, string cipheader) {
            // Forwards all three values with null user state; cipheader reaches the remote side
            // unchanged.
            this.setservicegroup_cipAsync(servicegroupname, cip, cipheader, null);
        }

        /// <remarks/>
        public void setservicegroup_cipAsync(string servicegroupname, enabledisabledEnum cip, string cipheader, object userState) {
            // Built once per client instance, as for the other operations.
            if ((this.setservicegroup_cipOperationCompleted == null)) {
                this.setservicegroup_cipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservicegroup_cipOperationCompleted);
            }
            // The same three values in the same order as the blocking call, followed by the
            // callback and the caller's state.
            this.InvokeAsync("setservicegroup_cip", new object[] {
                        servicegroupname,
                        cip,
                        cipheader}, this.setservicegroup_cipOperationCompleted, userState);
        }

        private void Onsetservicegroup_cipOperationCompleted(object arg) {
            // The event fires on the context captured at the InvokeAsync call, not on the
            // background thread that ran the request.
            if ((this.setservicegroup_cipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed arguments hold the generic results array, so the reply is still at
                // index zero.
                this.setservicegroup_cipCompleted(this, new setservicegroup_cipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservicegroup_usip(string servicegroupname, yesnoEnum usip) {
            // The usip value is a yesnoEnum and is sent as its mapped text beside the group name.
            object[] results = this.Invoke("setservicegroup_usip", new object[] {
                        servicegroupname,
                        usip});
            // A fault reported by the server has already been thrown as an exception by Invoke, so
            // this line runs only for a normal reply.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setservicegroup_usipAsync(string servicegroupname, yesnoEnum usip) {
            // Forwards to the overload that accepts user state.
            this.setservicegroup_usipAsync(servicegroupname, usip, null);
        }

        /// <remarks/>
        public void setservicegroup_usipAsync(string servicegroupname, yesnoEnum usip, object userState) {
            // The null check means only the first asynchronous usip call creates the delegate.
            if ((this.setservicegroup_usipOperationCompleted == null)) {
                this.setservicegroup_usipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservicegroup_usipOperationCompleted);
            }
            // The operation name string must stay in step with the blocking method's name, since
            // the base protocol resolves it by that name.
            this.InvokeAsync("setservicegroup_usip", new object[] {
                        servicegroupname,
                        usip}, this.setservicegroup_usipOperationCompleted, userState);
        }

        private void Onsetservicegroup_usipOperationCompleted(object arg) {
            // Raising is skipped when nothing is subscribed.
            if ((this.setservicegroup_usipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The Error from the generic completion is passed on unchanged, so a fault raised
                // by the server reaches the subscriber here.
                this.setservicegroup_usipCompleted(this, new setservicegroup_usipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservicegroup_sc(string servicegroupname, onoffEnum sc) {
            // The sc parameter is an onoffEnum rather than a yesnoEnum; each value is encoded with
            // its own enum's mapping.
            object[] results = this.Invoke("setservicegroup_sc", new object[] {
                        servicegroupname,
                        sc});
            // The reply is returned to the caller without any further change.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setservicegroup_scAsync(string servicegroupname, onoffEnum sc) {
            // Forwards with null user state.
            this.setservicegroup_scAsync(servicegroupname, sc, null);
        }

        /// <remarks/>
        public void setservicegroup_scAsync(string servicegroupname, onoffEnum sc, object userState) {
            // The sc field holds its own delegate, separate from the sp field below.
            if ((this.setservicegroup_scOperationCompleted == null)) {
                this.setservicegroup_scOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservicegroup_scOperationCompleted);
            }
            // Two values are sent: the group name first, then the onoffEnum.
            this.InvokeAsync("setservicegroup_sc", new object[] {
                        servicegroupname,
                        sc}, this.setservicegroup_scOperationCompleted, userState);
        }

        private void Onsetservicegroup_scOperationCompleted(object arg) {
            // A cancelled call still passes through here, with Cancelled set to true.
            if ((this.setservicegroup_scCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The sc event receives its own typed arguments, built from the same four
                // completion values.
                this.setservicegroup_scCompleted(this, new setservicegroup_scCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservicegroup_sp(string servicegroupname, onoffEnum sp) {
            // Same shape as the sc call, with a different operation name and its own onoffEnum
            // argument.
            object[] results = this.Invoke("setservicegroup_sp", new object[] {
                        servicegroupname,
                        sp});
            // Invoke has already waited for the reply, so the calling thread blocks until the
            // server answers or the call fails.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setservicegroup_spAsync(string servicegroupname, onoffEnum sp) {
            // Forwards with null user state.
            this.setservicegroup_spAsync(servicegroupname, sp, null);
        }

        /// <remarks/>
        public void setservicegroup_spAsync(string servicegroupname, onoffEnum sp, object userState) {
            // Created once and then reused for every later asynchronous sp call.
            if ((this.setservicegroup_spOperationCompleted == null)) {
                this.setservicegroup_spOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservicegroup_spOperationCompleted);
            }
            // The operation name string picks setservicegroup_sp on the remote side.
            this.InvokeAsync("setservicegroup_sp", new object[] {
                        servicegroupname,
                        sp}, this.setservicegroup_spOperationCompleted, userState);
        }

        private void Onsetservicegroup_spOperationCompleted(object arg) {
            // Only subscribers of setservicegroup_spCompleted are called.
            if ((this.setservicegroup_spCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Cancelled and Error come from the base protocol and are not changed here.
                this.setservicegroup_spCompleted(this, new setservicegroup_spCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservicegroup_clttimeout(string servicegroupname, uint clttimeout) {
            // The code applies no unit or range to clttimeout: for example, 180 is sent as the
            // uint 180 and 0 as 0, and the server interprets the value.
            object[] results = this.Invoke("setservicegroup_clttimeout", new object[] {
                        servicegroupname,
                        clttimeout});
            // The reply element named return is the one returned.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setservicegroup_clttimeoutAsync(string servicegroupname, uint clttimeout) {
            // Forwards with null user state.
            this.setservicegroup_clttimeoutAsync(servicegroupname, clttimeout, null);
        }

        /// <remarks/>
        public void setservicegroup_clttimeoutAsync(string servicegroupname, uint clttimeout, object userState) {
            // The clttimeout field is created only on first use.
            if ((this.setservicegroup_clttimeoutOperationCompleted == null)) {
                this.setservicegroup_clttimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservicegroup_clttimeoutOperationCompleted);
            }
            // The array holds the group name and the timeout value in the order of the signature.
            this.InvokeAsync("setservicegroup_clttimeout", new object[] {
                        servicegroupname,
                        clttimeout}, this.setservicegroup_clttimeoutOperationCompleted, userState);
        }

        private void Onsetservicegroup_clttimeoutOperationCompleted(object arg) {
            // A completion that arrives while nobody is subscribed is dropped.
            if ((this.setservicegroup_clttimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The sender is this client instance.
                this.setservicegroup_clttimeoutCompleted(this, new setservicegroup_clttimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservicegroup_svrtimeout(string servicegroupname, uint svrtimeout) {
            // Mirrors the clttimeout call for svrtimeout. A caller converting from a signed int
            // must keep the value at zero or above, or an unchecked cast wraps it: -1 becomes
            // 4294967295.
            object[] results = this.Invoke("setservicegroup_svrtimeout", new object[] {
                        servicegroupname,
                        svrtimeout});
            // The same simpleResult cast applies.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setservicegroup_svrtimeoutAsync(string servicegroupname, uint svrtimeout) {
            // Forwards with null user state.
            this.setservicegroup_svrtimeoutAsync(servicegroupname, svrtimeout, null);
        }

        /// <remarks/>
        public void setservicegroup_svrtimeoutAsync(string servicegroupname, uint svrtimeout, object userState) {
            // Each timeout operation keeps its own callback field.
            if ((this.setservicegroup_svrtimeoutOperationCompleted == null)) {
                this.setservicegroup_svrtimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservicegroup_svrtimeoutOperationCompleted);
            }
            // The value is boxed as a uint, matching the parameter type the encoder expects.
            this.InvokeAsync("setservicegroup_svrtimeout", new object[] {
                        servicegroupname,
                        svrtimeout}, this.setservicegroup_svrtimeoutOperationCompleted, userState);
        }

        private void Onsetservicegroup_svrtimeoutOperationCompleted(object arg) {
            // The result is dropped when there is no subscriber.
            if ((this.setservicegroup_svrtimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The completion values are passed on in the order Results, Error, Cancelled,
                // UserState.
                this.setservicegroup_svrtimeoutCompleted(this, new setservicegroup_svrtimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservicegroup_cka(string servicegroupname, yesnoEnum cka) {
            // Every operation sends the same SOAPAction, urn:NSConfigAction, so only the request
            // element name, here setservicegroup_cka, tells the server which setting to change.
            object[] results = this.Invoke("setservicegroup_cka", new object[] {
                        servicegroupname,
                        cka});
            // Returns the server's reply as-is.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setservicegroup_ckaAsync(string servicegroupname, yesnoEnum cka) {
            // Forwards with null user state.
            this.setservicegroup_ckaAsync(servicegroupname, cka, null);
        }

        /// <remarks/>
        public void setservicegroup_ckaAsync(string servicegroupname, yesnoEnum cka, object userState) {
            // The delegate is created lazily and kept for reuse.
            if ((this.setservicegroup_ckaOperationCompleted == null)) {
                this.setservicegroup_ckaOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservicegroup_ckaOperationCompleted);
            }
            // The cka value is sent as its yesnoEnum mapping.
            this.InvokeAsync("setservicegroup_cka", new object[] {
                        servicegroupname,
                        cka}, this.setservicegroup_ckaOperationCompleted, userState);
        }

        private void Onsetservicegroup_ckaOperationCompleted(object arg) {
            // The result is dropped when nothing is subscribed.
            if ((this.setservicegroup_ckaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A failed call reaches the handler through Error, not as a thrown exception.
                this.setservicegroup_ckaCompleted(this, new setservicegroup_ckaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservicegroup_tcpb(string servicegroupname, yesnoEnum tcpb) {
            // The tcpb value is a yesnoEnum and is sent next to the group name, in signature
            // order.
            object[] results = this.Invoke("setservicegroup_tcpb", new object[] {
                        servicegroupname,
                        tcpb});
            // The reply is taken from index zero.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setservicegroup_tcpbAsync(string servicegroupname, yesnoEnum tcpb) {
            // Forwards with null user state.
            this.setservicegroup_tcpbAsync(servicegroupname, tcpb, null);
        }

        /// <remarks/>
        public void setservicegroup_tcpbAsync(string servicegroupname, yesnoEnum tcpb, object userState) {
            // The tcpb field is created only on the first asynchronous call.
            if ((this.setservicegroup_tcpbOperationCompleted == null)) {
                this.setservicegroup_tcpbOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservicegroup_tcpbOperationCompleted);
            }
            // The operation name string must match the blocking method's name.
            this.InvokeAsync("setservicegroup_tcpb", new object[] {
                        servicegroupname,
                        tcpb}, this.setservicegroup_tcpbOperationCompleted, userState);
        }

        private void Onsetservicegroup_tcpbOperationCompleted(object arg) {
            // Without a subscriber the completion has no effect.
            if ((this.setservicegroup_tcpbCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The UserState the caller passed in is returned here unchanged.
                this.setservicegroup_tcpbCompleted(this, new setservicegroup_tcpbCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservicegroup_cmp(string servicegroupname, yesnoEnum cmp) {
            // Same pattern as the other yes or no settings, using the operation name
            // setservicegroup_cmp.
            object[] results = this.Invoke("setservicegroup_cmp", new object[] {
                        servicegroupname,
                        cmp});
            // An InvalidCastException here means the reply was not a simpleResult.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setservicegroup_cmpAsync(string servicegroupname, yesnoEnum cmp) {
            // Forwards with null user state.
            this.setservicegroup_cmpAsync(servicegroupname, cmp, null);
        }

        /// <remarks/>
        public void setservicegroup_cmpAsync(string servicegroupname, yesnoEnum cmp, object userState) {
            // Built once per client instance.
            if ((this.setservicegroup_cmpOperationCompleted == null)) {
                this.setservicegroup_cmpOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservicegroup_cmpOperationCompleted);
            }
            // The group name and the cmp value are sent in signature order.
            this.InvokeAsync("setservicegroup_cmp", new object[] {
                        servicegroupname,
                        cmp}, this.setservicegroup_cmpOperationCompleted, userState);
        }

        private void Onsetservicegroup_cmpOperationCompleted(object arg) {
            // The result is dropped when nothing is subscribed.
            if ((this.setservicegroup_cmpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // This raises only setservicegroup_cmpCompleted.
                this.setservicegroup_cmpCompleted(this, new setservicegroup_cmpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservicegroup_maxbandwidth(string servicegroupname, uint maxbandwidth) {
            // A uint caps maxbandwidth at 4294967295. A caller narrowing a long with an unchecked
            // cast sends the wrapped value: 5000000000 becomes 705032704.
            object[] results = this.Invoke("setservicegroup_maxbandwidth", new object[] {
                        servicegroupname,
                        maxbandwidth});
            // The reply is returned without any check of its contents.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setservicegroup_maxbandwidthAsync(string servicegroupname, uint maxbandwidth) {
            // Forwards with null user state.
            this.setservicegroup_maxbandwidthAsync(servicegroupname, maxbandwidth, null);
        }

        /// <remarks/>
        public void setservicegroup_maxbandwidthAsync(string servicegroupname, uint maxbandwidth, object userState) {
            // The delegate is created on first use.
            if ((this.setservicegroup_maxbandwidthOperationCompleted == null)) {
                this.setservicegroup_maxbandwidthOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservicegroup_maxbandwidthOperationCompleted);
            }
            // The value is sent exactly as passed; no conversion or range check is applied here.
            this.InvokeAsync("setservicegroup_maxbandwidth", new object[] {
                        servicegroupname,
                        maxbandwidth}, this.setservicegroup_maxbandwidthOperationCompleted, userState);
        }

        private void Onsetservicegroup_maxbandwidthOperationCompleted(object arg) {
            // The result is dropped when nothing is subscribed.
            if ((this.setservicegroup_maxbandwidthCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed arguments carry the same completion values as the generic ones.
                this.setservicegroup_maxbandwidthCompleted(this, new setservicegroup_maxbandwidthCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservicegroup_monthreshold(string servicegroupname, uint monthreshold) {
            // monthreshold is a uint, so 0 is the smallest value that can be sent and it goes out
            // unchanged.
            object[] results = this.Invoke("setservicegroup_monthreshold", new object[] {
                        servicegroupname,
                        monthreshold});
            // The first returned element is the simpleResult.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setservicegroup_monthresholdAsync(string servicegroupname, uint monthreshold) {
            // Forwards with null user state.
            this.setservicegroup_monthresholdAsync(servicegroupname, monthreshold, null);
        }

        /// <remarks/>
        public void setservicegroup_monthresholdAsync(string servicegroupname, uint monthreshold, object userState) {
            // Each operation's delegate field is tested and set on its own.
            if ((this.setservicegroup_monthresholdOperationCompleted == null)) {
                this.setservicegroup_monthresholdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservicegroup_monthresholdOperationCompleted);
            }
            // Two values are sent, in the order of the signature.
            this.InvokeAsync("setservicegroup_monthreshold", new object[] {
                        servicegroupname,
                        monthreshold}, this.setservicegroup_monthresholdOperationCompleted, userState);
        }

        private void Onsetservicegroup_monthresholdOperationCompleted(object arg) {
            // Without a subscriber the completion is dropped.
            if ((this.setservicegroup_monthresholdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Cancelled is true when the call was cancelled, and Error is set when it failed.
                this.setservicegroup_monthresholdCompleted(this, new setservicegroup_monthresholdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservicegroup_downstateflush(string servicegroupname, enabledisabledEnum downstateflush) {
            // downstateflush uses enabledisabledEnum, like cip, and is sent as that enum's mapped
            // text.
            object[] results = this.Invoke("setservicegroup_downstateflush", new object[] {
                        servicegroupname,
                        downstateflush});
            // Returns the reply element named return.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setservicegroup_downstateflushAsync(string servicegroupname, enabledisabledEnum downstateflush) {
            // Forwards with null user state.
            this.setservicegroup_downstateflushAsync(servicegroupname, downstateflush, null);
        }

        /// <remarks/>
        public void setservicegroup_downstateflushAsync(string servicegroupname, enabledisabledEnum downstateflush, object userState) {
            // The delegate is created once and then reused.
            if ((this.setservicegroup_downstateflushOperationCompleted == null)) {
                this.setservicegroup_downstateflushOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservicegroup_downstateflushOperationCompleted);
            }
            // The operation name string must change together with the method name.
            this.InvokeAsync("setservicegroup_downstateflush", new object[] {
                        servicegroupname,
                        downstateflush}, this.setservicegroup_downstateflushOperationCompleted, userState);
        }

        private void Onsetservicegroup_downstateflushOperationCompleted(object arg) {
            // A completion that arrives while nobody is subscribed is not kept.
            if ((this.setservicegroup_downstateflushCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The sender is this client instance.
                this.setservicegroup_downstateflushCompleted(this, new setservicegroup_downstateflushCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservicegroup_servername(string servicegroupname) {
            // Unset operations carry only the group name, so the array has a single entry; the
            // remote side decides what the setting falls back to.
            object[] results = this.Invoke("unsetservicegroup_servername", new object[] {
                        servicegroupname});
            // The reply has the same simpleResult shape as the setters return.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void unsetservicegroup_servernameAsync(string servicegroupname) {
            // Forwards with null user state.
            this.unsetservicegroup_servernameAsync(servicegroupname, null);
        }

        /// <remarks/>
        public void unsetservicegroup_servernameAsync(string servicegroupname, object userState) {
            // This unset operation keeps its own delegate, separate from any setter's.
            if ((this.unsetservicegroup_servernameOperationCompleted == null)) {
                this.unsetservicegroup_servernameOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservicegroup_servernameOperationCompleted);
            }
            // A one-element array is passed, matching the single parameter.
            this.InvokeAsync("unsetservicegroup_servername", new object[] {
                        servicegroupname}, this.unsetservicegroup_servernameOperationCompleted, userState);
        }

        private void Onunsetservicegroup_servernameOperationCompleted(object arg) {
            // The result is dropped when nothing is subscribed.
            if ((this.unsetservicegroup_servernameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The unset event receives its own typed arguments, built from the generic
                // completion values.
                this.unsetservicegroup_servernameCompleted(this, new unsetservicegroup_servernameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservicegroup_maxclient(string servicegroupname) {
            // Shares its name suffix with setservicegroup_maxclient but is a separate remote
            // operation, selected by this exact string, with its own delegate field and event.
            object[] results = this.Invoke("unsetservicegroup_maxclient", new object[] {
                        servicegroupname});
            // Returns the reply element named return.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void unsetservicegroup_maxclientAsync(string servicegroupname) {
            // Forwards with null user state.
            this.unsetservicegroup_maxclientAsync(servicegroupname, null);
        }

        /// <remarks/>
        public void unsetservicegroup_maxclientAsync(string servicegroupname, object userState) {
            // Uses the unset field, which is independent of the setter's maxclient field.
            if ((this.unsetservicegroup_maxclientOperationCompleted == null)) {
                this.unsetservicegroup_maxclientOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservicegroup_maxclientOperationCompleted);
            }
            // Only the group name is sent; the callback stored in the field handles the
            // completion.
            this.InvokeAsync("unsetservicegroup_maxclient", new object[] {
                        servicegroupname}, this.unsetservicegroup_maxclientOperationCompleted, userState);
        }
    }
}
