/*
 * Client-side SOAP proxy calls that change or clear one setting of a named service on a remote
 * NSConfig endpoint. Each operation comes in three forms. The blocking call hands its arguments to
 * Invoke and casts the first returned value to simpleResult. An Async pair starts the same request
 * through InvokeAsync. On the Async path, each operation lazily builds one SendOrPostCallback,
 * keeps it in its own instance field and reuses it. The matching private completion handler wraps
 * the outcome in an operation-specific event args object and raises that operation's Completed
 * event. Set calls send the service name plus one value (setservice_weight also sends a monitor
 * name), and unset calls send only the name.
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
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservice_sc(string name, onoffEnum sc) {
            // Invoke uses this string to find the method's SOAP metadata, so it must stay
            // identical to the method name. The array is serialized by position, so name then sc
            // must follow the parameter order. Every operation here shares the SOAPAction
            // urn:NSConfigAction, so the server tells them apart only by the body element built
            // from this name. A SOAP fault from the server comes out of Invoke as a thrown
            // exception rather than as a simpleResult.
            object[] results = this.Invoke("setservice_sc", new object[] {
                        name,
                        sc});
            // results holds the decoded return values in order, and index 0 is the part tagged
            // return by the attribute above. If that slot is null the cast passes null on to the
            // caller; if it decoded to another type the cast throws InvalidCastException.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setservice_scAsync(string name, onoffEnum sc) {
            // The short overload passes a null userState. A handler on setservice_scCompleted
            // therefore receives no caller token to tell overlapping setservice_sc requests apart.
            this.setservice_scAsync(name, sc, null);
        }
        
        /// <remarks/>
        public void setservice_scAsync(string name, onoffEnum sc, object userState) {
            // The delegate is built only on the first async call and then kept in the field, so
            // later calls reuse it instead of allocating a new one each time. It always targets
            // Onsetservice_scOperationCompleted on this same proxy instance.
            if ((this.setservice_scOperationCompleted == null)) {
                this.setservice_scOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservice_scOperationCompleted);
            }
            // InvokeAsync returns at once. When the request finishes, the stored callback is
            // posted through the synchronization context captured at this call, so the completion
            // is handled on that context (for example a UI thread) rather than on a network
            // thread.
            this.InvokeAsync("setservice_sc", new object[] {
                        name,
                        sc}, this.setservice_scOperationCompleted, userState);
        }
        
        // Receives the object that InvokeAsync posts on completion. The cast below assumes it is
        // an InvokeCompletedEventArgs, carrying either the same results array the blocking call
        // would return or the error or cancellation instead.
        private void Onsetservice_scOperationCompleted(object arg) {
            // With no subscriber to setservice_scCompleted, the outcome is dropped silently,
            // including any server fault or transport error held in Error.
            if ((this.setservice_scCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed across in that order so the
                // typed event args can give handlers the server's reply. The sender is this proxy
                // instance.
                this.setservice_scCompleted(this, new setservice_scCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservice_sp(string name, onoffEnum sp) {
            // Same request shape as setservice_sc: the string names the remote operation and must
            // match this method's name. The onoffEnum value is written by the serializer as an
            // enumeration value rather than as a number.
            object[] results = this.Invoke("setservice_sp", new object[] {
                        name,
                        sp});
            // Only the first element of results is read, because the method declares a single
            // return part and no out parameters.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setservice_spAsync(string name, onoffEnum sp) {
            // Delegates to the three-argument overload with a null state. To match completions to
            // requests when several setservice_sp calls run at once, use the other overload with a
            // distinct state per call.
            this.setservice_spAsync(name, sp, null);
        }
        
        /// <remarks/>
        public void setservice_spAsync(string name, onoffEnum sp, object userState) {
            // The callback is created on demand rather than up front. The first async
            // setservice_sp call on each proxy instance builds the delegate, and every later call
            // reuses it.
            if ((this.setservice_spOperationCompleted == null)) {
                this.setservice_spOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservice_spOperationCompleted);
            }
            // The argument array mirrors the blocking method's array exactly, so both paths
            // produce the same SOAP request for the same name and sp.
            this.InvokeAsync("setservice_sp", new object[] {
                        name,
                        sp}, this.setservice_spOperationCompleted, userState);
        }
        
        // Runs on the context captured when setservice_spAsync started the request, so handlers on
        // setservice_spCompleted may touch objects owned by that context.
        private void Onsetservice_spOperationCompleted(object arg) {
            if ((this.setservice_spCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds setservice_spCompletedEventArgs from the raw untyped results. These typed
                // args are the only route by which an async caller reaches the simpleResult.
                this.setservice_spCompleted(this, new setservice_spCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservice_clttimeout(string name, uint clttimeout) {
            // clttimeout is a uint, so a negative value cannot be passed. Anything from 0 to
            // 4294967295 is forwarded unchanged, with no range check made on this side.
            object[] results = this.Invoke("setservice_clttimeout", new object[] {
                        name,
                        clttimeout});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setservice_clttimeoutAsync(string name, uint clttimeout) {
            this.setservice_clttimeoutAsync(name, clttimeout, null);
        }
        
        /// <remarks/>
        public void setservice_clttimeoutAsync(string name, uint clttimeout, object userState) {
            // Each operation keeps its own callback field and its own handler. A
            // setservice_clttimeout completion therefore never reaches another operation's event,
            // even when several kinds of call are outstanding.
            if ((this.setservice_clttimeoutOperationCompleted == null)) {
                this.setservice_clttimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservice_clttimeoutOperationCompleted);
            }
            // userState goes to InvokeAsync unchanged and returns in the completion's UserState,
            // which is how a caller matches this timeout change to its reply.
            this.InvokeAsync("setservice_clttimeout", new object[] {
                        name,
                        clttimeout}, this.setservice_clttimeoutOperationCompleted, userState);
        }
        
        private void Onsetservice_clttimeoutOperationCompleted(object arg) {
            // Like the other completion handlers, this one only raises
            // setservice_clttimeoutCompleted. No result is stored on the proxy, so a caller who
            // did not subscribe before starting the call cannot read it later.
            if ((this.setservice_clttimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setservice_clttimeoutCompleted(this, new setservice_clttimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservice_svrtimeout(string name, uint svrtimeout) {
            // Mirrors setservice_clttimeout but sends the operation name setservice_svrtimeout. A
            // value of 0 is forwarded like any other; this code gives it no special meaning.
            object[] results = this.Invoke("setservice_svrtimeout", new object[] {
                        name,
                        svrtimeout});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setservice_svrtimeoutAsync(string name, uint svrtimeout) {
            this.setservice_svrtimeoutAsync(name, svrtimeout, null);
        }
        
        /// <remarks/>
        public void setservice_svrtimeoutAsync(string name, uint svrtimeout, object userState) {
            if ((this.setservice_svrtimeoutOperationCompleted == null)) {
                this.setservice_svrtimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservice_svrtimeoutOperationCompleted);
            }
            // Name and svrtimeout go in the same order as in the blocking call, so the server sees
            // identical requests whichever path started them.
            this.InvokeAsync("setservice_svrtimeout", new object[] {
                        name,
                        svrtimeout}, this.setservice_svrtimeoutOperationCompleted, userState);
        }
        
        private void Onsetservice_svrtimeoutOperationCompleted(object arg) {
            if ((this.setservice_svrtimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setservice_svrtimeoutCompleted(this, new setservice_svrtimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservice_serverid(string name, uint serverid) {
            // serverid is sent as an unsigned 32-bit value. For example, a call with name web1 and
            // serverid 7 produces a setservice_serverid request whose body carries web1 then 7.
            object[] results = this.Invoke("setservice_serverid", new object[] {
                        name,
                        serverid});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setservice_serveridAsync(string name, uint serverid) {
            this.setservice_serveridAsync(name, serverid, null);
        }
        
        /// <remarks/>
        public void setservice_serveridAsync(string name, uint serverid, object userState) {
            // Checks the field for null before building the callback, so repeated async calls on
            // one proxy keep reusing a single delegate for this operation.
            if ((this.setservice_serveridOperationCompleted == null)) {
                this.setservice_serveridOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservice_serveridOperationCompleted);
            }
            this.InvokeAsync("setservice_serverid", new object[] {
                        name,
                        serverid}, this.setservice_serveridOperationCompleted, userState);
        }
        
        private void Onsetservice_serveridOperationCompleted(object arg) {
            if ((this.setservice_serveridCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event is raised synchronously inside this handler, so a slow handler delays
                // other work queued on the same synchronization context.
                this.setservice_serveridCompleted(this, new setservice_serveridCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservice_cka(string name, yesnoEnum cka) {
            // yesnoEnum is a different enumeration from the onoffEnum taken by setservice_sc and
            // setservice_sp. The compiler rejects passing one where the other is expected unless
            // it is explicitly cast.
            object[] results = this.Invoke("setservice_cka", new object[] {
                        name,
                        cka});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setservice_ckaAsync(string name, yesnoEnum cka) {
            this.setservice_ckaAsync(name, cka, null);
        }
        
        /// <remarks/>
        public void setservice_ckaAsync(string name, yesnoEnum cka, object userState) {
            if ((this.setservice_ckaOperationCompleted == null)) {
                this.setservice_ckaOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservice_ckaOperationCompleted);
            }
            // Two-element array in the blocking call's order. A completion's Results then hold the
            // same single simpleResult that setservice_cka would return.
            this.InvokeAsync("setservice_cka", new object[] {
                        name,
                        cka}, this.setservice_ckaOperationCompleted, userState);
        }
        
        private void Onsetservice_ckaOperationCompleted(object arg) {
            // The null check guards the invocation only; the request has already been sent and
            // processed whether or not anyone is listening.
            if ((this.setservice_ckaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setservice_ckaCompleted(this, new setservice_ckaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservice_tcpb(string name, yesnoEnum tcpb) {
            // Same yesnoEnum parameter type as setservice_cka, sent under its own operation name.
            // Only that name selects which remote setting changes.
            object[] results = this.Invoke("setservice_tcpb", new object[] {
                        name,
                        tcpb});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setservice_tcpbAsync(string name, yesnoEnum tcpb) {
            this.setservice_tcpbAsync(name, tcpb, null);
        }
        
        /// <remarks/>
        public void setservice_tcpbAsync(string name, yesnoEnum tcpb, object userState) {
            if ((this.setservice_tcpbOperationCompleted == null)) {
                this.setservice_tcpbOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservice_tcpbOperationCompleted);
            }
            // Starts the request with the shared per-operation callback. The completion arrives
            // through Onsetservice_tcpbOperationCompleted and then setservice_tcpbCompleted.
            this.InvokeAsync("setservice_tcpb", new object[] {
                        name,
                        tcpb}, this.setservice_tcpbOperationCompleted, userState);
        }
        
        private void Onsetservice_tcpbOperationCompleted(object arg) {
            if ((this.setservice_tcpbCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setservice_tcpbCompleted(this, new setservice_tcpbCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservice_cmp(string name, yesnoEnum cmp) {
            // Follows the yes/no pattern of setservice_cka and setservice_tcpb: one name and one
            // yesnoEnum value, with the reply read from position 0 of the results.
            object[] results = this.Invoke("setservice_cmp", new object[] {
                        name,
                        cmp});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setservice_cmpAsync(string name, yesnoEnum cmp) {
            this.setservice_cmpAsync(name, cmp, null);
        }
        
        /// <remarks/>
        public void setservice_cmpAsync(string name, yesnoEnum cmp, object userState) {
            // Builds the delegate at most once in the usual case and keeps it for later
            // setservice_cmpAsync calls on this instance.
            if ((this.setservice_cmpOperationCompleted == null)) {
                this.setservice_cmpOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservice_cmpOperationCompleted);
            }
            this.InvokeAsync("setservice_cmp", new object[] {
                        name,
                        cmp}, this.setservice_cmpOperationCompleted, userState);
        }
        
        private void Onsetservice_cmpOperationCompleted(object arg) {
            if ((this.setservice_cmpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setservice_cmpCompleted(this, new setservice_cmpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservice_maxbandwidth(string name, uint maxbandwidth) {
            // A uint again: a value such as 1000 is forwarded as the number 1000, with no unit
            // conversion or scaling on this side.
            object[] results = this.Invoke("setservice_maxbandwidth", new object[] {
                        name,
                        maxbandwidth});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setservice_maxbandwidthAsync(string name, uint maxbandwidth) {
            this.setservice_maxbandwidthAsync(name, maxbandwidth, null);
        }
        
        /// <remarks/>
        public void setservice_maxbandwidthAsync(string name, uint maxbandwidth, object userState) {
            if ((this.setservice_maxbandwidthOperationCompleted == null)) {
                this.setservice_maxbandwidthOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservice_maxbandwidthOperationCompleted);
            }
            // The async request carries the same two values as the blocking one. Only completion
            // delivery differs, going through the callback instead of a return value.
            this.InvokeAsync("setservice_maxbandwidth", new object[] {
                        name,
                        maxbandwidth}, this.setservice_maxbandwidthOperationCompleted, userState);
        }
        
        private void Onsetservice_maxbandwidthOperationCompleted(object arg) {
            if ((this.setservice_maxbandwidthCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setservice_maxbandwidthCompleted(this, new setservice_maxbandwidthCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservice_accessdown(string name, yesnoEnum accessdown) {
            // accessdown takes yesnoEnum, so only that enumeration's members can be sent. The
            // chosen member reaches the server as written by the serializer.
            object[] results = this.Invoke("setservice_accessdown", new object[] {
                        name,
                        accessdown});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setservice_accessdownAsync(string name, yesnoEnum accessdown) {
            this.setservice_accessdownAsync(name, accessdown, null);
        }
        
        /// <remarks/>
        public void setservice_accessdownAsync(string name, yesnoEnum accessdown, object userState) {
            if ((this.setservice_accessdownOperationCompleted == null)) {
                this.setservice_accessdownOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservice_accessdownOperationCompleted);
            }
            // userState is passed through untouched. A null state, as supplied by the two-argument
            // overload, comes back as null in UserState.
            this.InvokeAsync("setservice_accessdown", new object[] {
                        name,
                        accessdown}, this.setservice_accessdownOperationCompleted, userState);
        }
        
        private void Onsetservice_accessdownOperationCompleted(object arg) {
            if ((this.setservice_accessdownCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setservice_accessdownCompleted(this, new setservice_accessdownCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservice_monthreshold(string name, uint monthreshold) {
            // monthreshold is another unsigned value sent without local validation. A value of 0
            // is forwarded like any other.
            object[] results = this.Invoke("setservice_monthreshold", new object[] {
                        name,
                        monthreshold});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setservice_monthresholdAsync(string name, uint monthreshold) {
            this.setservice_monthresholdAsync(name, monthreshold, null);
        }
        
        /// <remarks/>
        public void setservice_monthresholdAsync(string name, uint monthreshold, object userState) {
            if ((this.setservice_monthresholdOperationCompleted == null)) {
                this.setservice_monthresholdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservice_monthresholdOperationCompleted);
            }
            // Uses this operation's own callback field, so its completion is reported only through
            // setservice_monthresholdCompleted.
            this.InvokeAsync("setservice_monthreshold", new object[] {
                        name,
                        monthreshold}, this.setservice_monthresholdOperationCompleted, userState);
        }
        
        private void Onsetservice_monthresholdOperationCompleted(object arg) {
            if ((this.setservice_monthresholdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setservice_monthresholdCompleted(this, new setservice_monthresholdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservice_weight(string name, uint weight, string monitorname) {
            // The only set operation here with three parameters. The array must list name, weight
            // and monitorname in that order, and monitorname is passed to the serializer as given,
            // including null.
            object[] results = this.Invoke("setservice_weight", new object[] {
                        name,
                        weight,
                        monitorname});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setservice_weightAsync(string name, uint weight, string monitorname) {
            // Forwards all three values plus a null state, keeping the same parameter order as the
            // blocking call.
            this.setservice_weightAsync(name, weight, monitorname, null);
        }
        
        /// <remarks/>
        public void setservice_weightAsync(string name, uint weight, string monitorname, object userState) {
            if ((this.setservice_weightOperationCompleted == null)) {
                this.setservice_weightOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservice_weightOperationCompleted);
            }
            // Three-element array matching setservice_weight. A completion's Results hold the same
            // single simpleResult the blocking call returns.
            this.InvokeAsync("setservice_weight", new object[] {
                        name,
                        weight,
                        monitorname}, this.setservice_weightOperationCompleted, userState);
        }
        
        private void Onsetservice_weightOperationCompleted(object arg) {
            if ((this.setservice_weightCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Hands the raw results to setservice_weightCompletedEventArgs. Handlers read the
                // reply from that object, not from the proxy.
                this.setservice_weightCompleted(this, new setservice_weightCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservice_downstateflush(string name, enabledisabledEnum downstateflush) {
            // Takes enabledisabledEnum, a third two-state enumeration. The parameter types make
            // the compiler reject the wrong enumeration for each operation.
            object[] results = this.Invoke("setservice_downstateflush", new object[] {
                        name,
                        downstateflush});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setservice_downstateflushAsync(string name, enabledisabledEnum downstateflush) {
            this.setservice_downstateflushAsync(name, downstateflush, null);
        }
        
        /// <remarks/>
        public void setservice_downstateflushAsync(string name, enabledisabledEnum downstateflush, object userState) {
            if ((this.setservice_downstateflushOperationCompleted == null)) {
                this.setservice_downstateflushOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservice_downstateflushOperationCompleted);
            }
            // Sends name and downstateflush in blocking-call order, with the shared callback for
            // this operation.
            this.InvokeAsync("setservice_downstateflush", new object[] {
                        name,
                        downstateflush}, this.setservice_downstateflushOperationCompleted, userState);
        }
        
        private void Onsetservice_downstateflushOperationCompleted(object arg) {
            if ((this.setservice_downstateflushCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setservice_downstateflushCompleted(this, new setservice_downstateflushCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservice_maxclient(string name) {
            // Unset operations send only the service name. Which setting is cleared is chosen
            // solely by the operation name string, so that string must match exactly.
            object[] results = this.Invoke("unsetservice_maxclient", new object[] {
                        name});
            // Unset calls return the same simpleResult type as the set calls, read from position 0
            // of the results.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetservice_maxclientAsync(string name) {
            this.unsetservice_maxclientAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetservice_maxclientAsync(string name, object userState) {
            if ((this.unsetservice_maxclientOperationCompleted == null)) {
                this.unsetservice_maxclientOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservice_maxclientOperationCompleted);
            }
            // One-element argument array: only the name is sent, and no value for the setting
            // itself.
            this.InvokeAsync("unsetservice_maxclient", new object[] {
                        name}, this.unsetservice_maxclientOperationCompleted, userState);
        }
        
        private void Onunsetservice_maxclientOperationCompleted(object arg) {
            if ((this.unsetservice_maxclientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetservice_maxclientCompleted(this, new unsetservice_maxclientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservice_maxreq(string name) {
            // Same single-name request shape as unsetservice_maxclient, naming the remote
            // operation unsetservice_maxreq.
            object[] results = this.Invoke("unsetservice_maxreq", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetservice_maxreqAsync(string name) {
            this.unsetservice_maxreqAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetservice_maxreqAsync(string name, object userState) {
            if ((this.unsetservice_maxreqOperationCompleted == null)) {
                this.unsetservice_maxreqOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservice_maxreqOperationCompleted);
            }
            // Reuses the stored callback after the first call, so each unsetservice_maxreqAsync
            // request costs only the InvokeAsync call and its argument array.
            this.InvokeAsync("unsetservice_maxreq", new object[] {
                        name}, this.unsetservice_maxreqOperationCompleted, userState);
        }
        
        private void Onunsetservice_maxreqOperationCompleted(object arg) {
            if ((this.unsetservice_maxreqCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetservice_maxreqCompleted(this, new unsetservice_maxreqCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservice_cacheable(string name) {
            // Sends only the name. Any argument added here would need a matching parameter,
            // because Invoke serializes the array against this method's signature.
            object[] results = this.Invoke("unsetservice_cacheable", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetservice_cacheableAsync(string name) {
            this.unsetservice_cacheableAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetservice_cacheableAsync(string name, object userState) {
            if ((this.unsetservice_cacheableOperationCompleted == null)) {
                this.unsetservice_cacheableOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservice_cacheableOperationCompleted);
            }
            this.InvokeAsync("unsetservice_cacheable", new object[] {
                        name}, this.unsetservice_cacheableOperationCompleted, userState);
        }
        
        private void Onunsetservice_cacheableOperationCompleted(object arg) {
            if ((this.unsetservice_cacheableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetservice_cacheableCompleted(this, new unsetservice_cacheableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservice_cip(string name) {
            // One more name-only unset call; its reply is cast the same way as every other call in
            // this class.
            object[] results = this.Invoke("unsetservice_cip", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetservice_cipAsync(string name) {
            this.unsetservice_cipAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetservice_cipAsync(string name, object userState) {
            if ((this.unsetservice_cipOperationCompleted == null)) {
                this.unsetservice_cipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservice_cipOperationCompleted);
            }
            this.InvokeAsync("unsetservice_cip", new object[] {
                        name}, this.unsetservice_cipOperationCompleted, userState);
        }
        
        private void Onunsetservice_cipOperationCompleted(object arg) {
            if ((this.unsetservice_cipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetservice_cipCompleted(this, new unsetservice_cipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservice_usip(string name) {
            // The name is the sole request value, and a null name is passed to the serializer
            // unchanged.
            object[] results = this.Invoke("unsetservice_usip", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetservice_usipAsync(string name) {
            this.unsetservice_usipAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetservice_usipAsync(string name, object userState) {
            if ((this.unsetservice_usipOperationCompleted == null)) {
                this.unsetservice_usipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservice_usipOperationCompleted);
            }
            this.InvokeAsync("unsetservice_usip", new object[] {
                        name}, this.unsetservice_usipOperationCompleted, userState);
        }
        
        private void Onunsetservice_usipOperationCompleted(object arg) {
            if ((this.unsetservice_usipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetservice_usipCompleted(this, new unsetservice_usipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetservice_sc(string name) {
            // Clears what setservice_sc sets. The two are separate remote operations with separate
            // callback fields and events, so their async completions are reported independently.
            object[] results = this.Invoke("unsetservice_sc", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetservice_scAsync(string name) {
            this.unsetservice_scAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetservice_scAsync(string name, object userState) {
            if ((this.unsetservice_scOperationCompleted == null)) {
                this.unsetservice_scOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetservice_scOperationCompleted);
            }
            // With a null state from the short overload, several outstanding unsetservice_sc
            // requests cannot be told apart in their completions.
            this.InvokeAsync("unsetservice_sc", new object[] {
                        name}, this.unsetservice_scOperationCompleted, userState);
        }
        
        private void Onunsetservice_scOperationCompleted(object arg) {
            if ((this.unsetservice_scCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards the outcome to subscribers and does nothing else, matching every other
                // completion handler for these operations.
                this.unsetservice_scCompleted(this, new unsetservice_scCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
