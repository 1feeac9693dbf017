/*
 * Exposes remote configuration operations as SOAP RPC calls: reading HTTP, rate-control, web-log
 * and RPC-node settings, and setting or unsetting single values such as TCP, UDP and ICMP
 * thresholds, a web-log buffer size, a TCP server idle timeout, and RPC-node address, password,
 * source address and secure flag. Each operation has three public methods. A blocking method
 * passes the operation name and its ordered arguments to Invoke and casts the first result. Two
 * Async overloads call InvokeAsync with a per-instance callback that is created once. That
 * callback raises the matching Completed event only when a handler is attached.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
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
        public getnshttpparamResult getnshttpparam() {
            // Invoke encodes an empty argument array as an RPC request in the urn:NSConfig
            // namespace and blocks until the response arrives. A SOAP fault or transport failure
            // surfaces as an exception, so no result is returned in that case.
            object[] results = this.Invoke("getnshttpparam", new object[0]);
            // The operation's return value sits at index 0 of the response array. The cast throws
            // InvalidCastException if the server sends back an element that deserializes to
            // another type.
            return ((getnshttpparamResult)(results[0]));
        }
        
        /// <remarks/>
        public void getnshttpparamAsync() {
            // Delegates to the overload with a null user state, so handlers of
            // getnshttpparamCompleted see null in UserState for calls started this way.
            this.getnshttpparamAsync(null);
        }
        
        /// <remarks/>
        public void getnshttpparamAsync(object userState) {
            // The completion delegate is built on the first async call only, and every later call
            // on this instance reuses it, so repeated requests do not allocate a new delegate each
            // time.
            if ((this.getnshttpparamOperationCompleted == null)) {
                // The delegate points at the private handler below. InvokeAsync posts to it
                // through the synchronization context captured when the call starts, so in a UI
                // application the handler comes back on the starting thread.
                this.getnshttpparamOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetnshttpparamOperationCompleted);
            }
            // InvokeAsync returns at once and sends the request in the background. Its outcome,
            // including any fault or cancellation, reaches the callback rather than this caller.
            this.InvokeAsync("getnshttpparam", new object[0], this.getnshttpparamOperationCompleted, userState);
        }
        
        // Runs once for each finished async getnshttpparam call. Its parameter is typed as object
        // because SendOrPostCallback carries a single untyped state value.
        private void OngetnshttpparamOperationCompleted(object arg) {
            // If no handler is subscribed, the response and any error are dropped silently, so
            // callers of the async form must attach to the event before starting the call.
            if ((this.getnshttpparamCompleted != null)) {
                // The cast holds because InvokeAsync hands its callback an
                // InvokeCompletedEventArgs holding the response values, any error, the cancelled
                // flag and the caller's state.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The four completion values are passed on unchanged, with this client instance as
                // the sender, so a handler can match the reply to its request through UserState.
                this.getnshttpparamCompleted(this, new getnshttpparamCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsratecontrol_tcpthreshold(uint tcpthreshold) {
            // The threshold is the single positional argument. As a uint it ranges from 0 to
            // 4294967295, and this method checks no range of its own before sending it.
            object[] results = this.Invoke("setnsratecontrol_tcpthreshold", new object[] {
                        tcpthreshold});
            // Every set and unset call in this class casts index 0 of the response to
            // simpleResult, so they all share one result shape however their arguments differ.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsratecontrol_tcpthresholdAsync(uint tcpthreshold) {
            // The value is forwarded untouched and only the user state defaults to null. A caller
            // that needs to tell overlapping threshold updates apart must use the two-argument
            // overload.
            this.setnsratecontrol_tcpthresholdAsync(tcpthreshold, null);
        }
        
        /// <remarks/>
        public void setnsratecontrol_tcpthresholdAsync(uint tcpthreshold, object userState) {
            if ((this.setnsratecontrol_tcpthresholdOperationCompleted == null)) {
                // As with the other operations, the callback field is filled lazily. A null check
                // is all that guards it, so two threads starting the first call together may each
                // build a delegate, and either one ends up stored.
                this.setnsratecontrol_tcpthresholdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsratecontrol_tcpthresholdOperationCompleted);
            }
            // The threshold is captured into the argument array at the moment of the call.
            // Changing the caller's variable afterwards does not alter the request already queued.
            this.InvokeAsync("setnsratecontrol_tcpthreshold", new object[] {
                        tcpthreshold}, this.setnsratecontrol_tcpthresholdOperationCompleted, userState);
        }
        
        // Finishes a background TCP threshold update and turns the untyped completion state into
        // the typed setnsratecontrol_tcpthresholdCompleted event.
        private void Onsetnsratecontrol_tcpthresholdOperationCompleted(object arg) {
            if ((this.setnsratecontrol_tcpthresholdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled are carried across as-is, so a handler must inspect them
                // before trusting Results. A failed update still raises this event rather than
                // throwing on the worker.
                this.setnsratecontrol_tcpthresholdCompleted(this, new setnsratecontrol_tcpthresholdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsratecontrol_udpthreshold(uint udpthreshold) {
            // Follows the same pattern as the TCP threshold. The only differences are the
            // operation name sent to the server and the argument name udpthreshold.
            object[] results = this.Invoke("setnsratecontrol_udpthreshold", new object[] {
                        udpthreshold});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsratecontrol_udpthresholdAsync(uint udpthreshold) {
            // Forwards with null user state. Completion is reported through
            // setnsratecontrol_udpthresholdCompleted, not through a return value.
            this.setnsratecontrol_udpthresholdAsync(udpthreshold, null);
        }
        
        /// <remarks/>
        public void setnsratecontrol_udpthresholdAsync(uint udpthreshold, object userState) {
            if ((this.setnsratecontrol_udpthresholdOperationCompleted == null)) {
                this.setnsratecontrol_udpthresholdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsratecontrol_udpthresholdOperationCompleted);
            }
            // The operation name string must match the remote operation exactly. A typo here would
            // surface only as a fault at run time, since nothing ties it to the method name when
            // compiling.
            this.InvokeAsync("setnsratecontrol_udpthreshold", new object[] {
                        udpthreshold}, this.setnsratecontrol_udpthresholdOperationCompleted, userState);
        }
        
        private void Onsetnsratecontrol_udpthresholdOperationCompleted(object arg) {
            // With no subscriber attached, the completion of the UDP update is ignored, including
            // any error it carried.
            if ((this.setnsratecontrol_udpthresholdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsratecontrol_udpthresholdCompleted(this, new setnsratecontrol_udpthresholdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsratecontrol_icmpthreshold(uint icmpthreshold) {
            // Sends the ICMP threshold as one uint argument. A value of 0 is sent like any other
            // value, since this method applies no special handling to zero.
            object[] results = this.Invoke("setnsratecontrol_icmpthreshold", new object[] {
                        icmpthreshold});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsratecontrol_icmpthresholdAsync(uint icmpthreshold) {
            this.setnsratecontrol_icmpthresholdAsync(icmpthreshold, null);
        }
        
        /// <remarks/>
        public void setnsratecontrol_icmpthresholdAsync(uint icmpthreshold, object userState) {
            // The cached delegate is specific to the ICMP threshold operation. It must not be
            // shared with the TCP or UDP calls, because each handler raises a different event.
            if ((this.setnsratecontrol_icmpthresholdOperationCompleted == null)) {
                this.setnsratecontrol_icmpthresholdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsratecontrol_icmpthresholdOperationCompleted);
            }
            this.InvokeAsync("setnsratecontrol_icmpthreshold", new object[] {
                        icmpthreshold}, this.setnsratecontrol_icmpthresholdOperationCompleted, userState);
        }
        
        private void Onsetnsratecontrol_icmpthresholdOperationCompleted(object arg) {
            // Raises setnsratecontrol_icmpthresholdCompleted only when someone is listening. The
            // unpacking of the completion values matches the other handlers.
            if ((this.setnsratecontrol_icmpthresholdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsratecontrol_icmpthresholdCompleted(this, new setnsratecontrol_icmpthresholdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsratecontrol_tcpthreshold() {
            // An unset call carries an empty argument array. The operation name alone tells the
            // server which value to clear.
            object[] results = this.Invoke("unsetnsratecontrol_tcpthreshold", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsratecontrol_tcpthresholdAsync() {
            // Passes null as user state. Unset calls have no other input to forward.
            this.unsetnsratecontrol_tcpthresholdAsync(null);
        }
        
        /// <remarks/>
        public void unsetnsratecontrol_tcpthresholdAsync(object userState) {
            if ((this.unsetnsratecontrol_tcpthresholdOperationCompleted == null)) {
                // Builds the callback for unsetting the TCP threshold once, then reuses it for
                // every later unset of that threshold on this instance.
                this.unsetnsratecontrol_tcpthresholdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsratecontrol_tcpthresholdOperationCompleted);
            }
            this.InvokeAsync("unsetnsratecontrol_tcpthreshold", new object[0], this.unsetnsratecontrol_tcpthresholdOperationCompleted, userState);
        }
        
        private void Onunsetnsratecontrol_tcpthresholdOperationCompleted(object arg) {
            // If no handler is attached, a failed unset goes unnoticed in the async path, whereas
            // the blocking form would have thrown.
            if ((this.unsetnsratecontrol_tcpthresholdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsratecontrol_tcpthresholdCompleted(this, new unsetnsratecontrol_tcpthresholdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsratecontrol_udpthreshold() {
            // Clears the UDP threshold with no arguments and returns the same simpleResult shape
            // as the matching set call.
            object[] results = this.Invoke("unsetnsratecontrol_udpthreshold", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsratecontrol_udpthresholdAsync() {
            this.unsetnsratecontrol_udpthresholdAsync(null);
        }
        
        /// <remarks/>
        public void unsetnsratecontrol_udpthresholdAsync(object userState) {
            if ((this.unsetnsratecontrol_udpthresholdOperationCompleted == null)) {
                // The lazy delegate creation mirrors the set operation but uses its own field and
                // handler, so set and unset completions never cross.
                this.unsetnsratecontrol_udpthresholdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsratecontrol_udpthresholdOperationCompleted);
            }
            this.InvokeAsync("unsetnsratecontrol_udpthreshold", new object[0], this.unsetnsratecontrol_udpthresholdOperationCompleted, userState);
        }
        
        private void Onunsetnsratecontrol_udpthresholdOperationCompleted(object arg) {
            if ((this.unsetnsratecontrol_udpthresholdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the raw completion into unsetnsratecontrol_udpthresholdCompletedEventArgs
                // and hands it to subscribers synchronously within this handler.
                this.unsetnsratecontrol_udpthresholdCompleted(this, new unsetnsratecontrol_udpthresholdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsratecontrol_icmpthreshold() {
            // Clears the ICMP threshold. Like every blocking method here, it ties up the calling
            // thread until the server answers or the request times out.
            object[] results = this.Invoke("unsetnsratecontrol_icmpthreshold", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsratecontrol_icmpthresholdAsync() {
            this.unsetnsratecontrol_icmpthresholdAsync(null);
        }
        
        /// <remarks/>
        public void unsetnsratecontrol_icmpthresholdAsync(object userState) {
            if ((this.unsetnsratecontrol_icmpthresholdOperationCompleted == null)) {
                this.unsetnsratecontrol_icmpthresholdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsratecontrol_icmpthresholdOperationCompleted);
            }
            // Queues the unset with no parameters. The user state is the only value the caller
            // supplies, and it comes back unchanged in the event.
            this.InvokeAsync("unsetnsratecontrol_icmpthreshold", new object[0], this.unsetnsratecontrol_icmpthresholdOperationCompleted, userState);
        }
        
        private void Onunsetnsratecontrol_icmpthresholdOperationCompleted(object arg) {
            // The event is read once for the null test and again for the call, so a handler
            // removed on another thread between the two could cause a NullReferenceException.
            if ((this.unsetnsratecontrol_icmpthresholdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsratecontrol_icmpthresholdCompleted(this, new unsetnsratecontrol_icmpthresholdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnsratecontrolResult getnsratecontrol() {
            // Reads the rate-control settings as a whole. The getnsratecontrolResult returned is
            // the first element of the response, cast directly.
            object[] results = this.Invoke("getnsratecontrol", new object[0]);
            // Reading this result after a set call shows the value stored remotely, which lets a
            // caller confirm that a threshold change was applied.
            return ((getnsratecontrolResult)(results[0]));
        }
        
        /// <remarks/>
        public void getnsratecontrolAsync() {
            this.getnsratecontrolAsync(null);
        }
        
        /// <remarks/>
        public void getnsratecontrolAsync(object userState) {
            // Creates the rate-control read callback on first use. Later reads of the same
            // settings reuse the cached delegate.
            if ((this.getnsratecontrolOperationCompleted == null)) {
                this.getnsratecontrolOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetnsratecontrolOperationCompleted);
            }
            this.InvokeAsync("getnsratecontrol", new object[0], this.getnsratecontrolOperationCompleted, userState);
        }
        
        private void OngetnsratecontrolOperationCompleted(object arg) {
            // Skips event construction entirely when nothing is subscribed, so an unobserved async
            // read costs only the network round trip.
            if ((this.getnsratecontrolCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers receive getnsratecontrolCompletedEventArgs carrying the same four
                // values InvokeAsync reported, with nothing filtered or retried.
                this.getnsratecontrolCompleted(this, new getnsratecontrolCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnsweblogparamResult getnsweblogparam() {
            // Fetches the web-log parameters with an empty argument list and casts the first
            // response element to getnsweblogparamResult.
            object[] results = this.Invoke("getnsweblogparam", new object[0]);
            return ((getnsweblogparamResult)(results[0]));
        }
        
        /// <remarks/>
        public void getnsweblogparamAsync() {
            this.getnsweblogparamAsync(null);
        }
        
        /// <remarks/>
        public void getnsweblogparamAsync(object userState) {
            if ((this.getnsweblogparamOperationCompleted == null)) {
                this.getnsweblogparamOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetnsweblogparamOperationCompleted);
            }
            // Starts the web-log read in the background. Failures appear in the completion event's
            // Error, not as an exception here.
            this.InvokeAsync("getnsweblogparam", new object[0], this.getnsweblogparamOperationCompleted, userState);
        }
        
        private void OngetnsweblogparamOperationCompleted(object arg) {
            // Raises getnsweblogparamCompleted only when a handler exists. The user state passed
            // to the Async overload is returned in the args.
            if ((this.getnsweblogparamCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getnsweblogparamCompleted(this, new getnsweblogparamCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsweblogparam_buffersizemb(uint buffersizemb) {
            // Sends the web-log buffer size as a uint. The unit is fixed by the remote operation,
            // and the number is passed through without conversion.
            object[] results = this.Invoke("setnsweblogparam_buffersizemb", new object[] {
                        buffersizemb});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsweblogparam_buffersizembAsync(uint buffersizemb) {
            // Uses null user state, so the overloads differ only in whether the caller can tag the
            // request.
            this.setnsweblogparam_buffersizembAsync(buffersizemb, null);
        }
        
        /// <remarks/>
        public void setnsweblogparam_buffersizembAsync(uint buffersizemb, object userState) {
            if ((this.setnsweblogparam_buffersizembOperationCompleted == null)) {
                this.setnsweblogparam_buffersizembOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsweblogparam_buffersizembOperationCompleted);
            }
            // Boxes the uint into the argument array, and the SOAP serializer writes it as an
            // unsigned integer element in the request.
            this.InvokeAsync("setnsweblogparam_buffersizemb", new object[] {
                        buffersizemb}, this.setnsweblogparam_buffersizembOperationCompleted, userState);
        }
        
        private void Onsetnsweblogparam_buffersizembOperationCompleted(object arg) {
            if ((this.setnsweblogparam_buffersizembCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Completion of the buffer-size update is surfaced as
                // setnsweblogparam_buffersizembCompletedEventArgs with this instance as sender.
                this.setnsweblogparam_buffersizembCompleted(this, new setnsweblogparam_buffersizembCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsidletimeout_tcpsvr(uint tcpsvr) {
            // Sets the TCP server idle timeout from one uint argument. No lower or upper limit is
            // checked before the request is sent.
            object[] results = this.Invoke("setnsidletimeout_tcpsvr", new object[] {
                        tcpsvr});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsidletimeout_tcpsvrAsync(uint tcpsvr) {
            this.setnsidletimeout_tcpsvrAsync(tcpsvr, null);
        }
        
        /// <remarks/>
        public void setnsidletimeout_tcpsvrAsync(uint tcpsvr, object userState) {
            if ((this.setnsidletimeout_tcpsvrOperationCompleted == null)) {
                this.setnsidletimeout_tcpsvrOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsidletimeout_tcpsvrOperationCompleted);
            }
            // The timeout value travels in a single-element array, matching the single parameter
            // the remote operation takes.
            this.InvokeAsync("setnsidletimeout_tcpsvr", new object[] {
                        tcpsvr}, this.setnsidletimeout_tcpsvrOperationCompleted, userState);
        }
        
        private void Onsetnsidletimeout_tcpsvrOperationCompleted(object arg) {
            // When subscribed, the handler receives the idle timeout update's outcome, and a fault
            // appears in Error rather than in Results.
            if ((this.setnsidletimeout_tcpsvrCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsidletimeout_tcpsvrCompleted(this, new setnsidletimeout_tcpsvrCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsrpcnode_ipaddress(string ipaddress) {
            // Sends the address as a plain string. This method does no parsing or format check, so
            // any string, including an empty one, reaches the server as given.
            object[] results = this.Invoke("setnsrpcnode_ipaddress", new object[] {
                        ipaddress});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsrpcnode_ipaddressAsync(string ipaddress) {
            this.setnsrpcnode_ipaddressAsync(ipaddress, null);
        }
        
        /// <remarks/>
        public void setnsrpcnode_ipaddressAsync(string ipaddress, object userState) {
            if ((this.setnsrpcnode_ipaddressOperationCompleted == null)) {
                this.setnsrpcnode_ipaddressOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsrpcnode_ipaddressOperationCompleted);
            }
            // A null ipaddress is not rejected here. It is serialized as a nil element and left
            // for the server to handle.
            this.InvokeAsync("setnsrpcnode_ipaddress", new object[] {
                        ipaddress}, this.setnsrpcnode_ipaddressOperationCompleted, userState);
        }
        
        private void Onsetnsrpcnode_ipaddressOperationCompleted(object arg) {
            // Relays the completion of the address change to setnsrpcnode_ipaddressCompleted
            // subscribers, if any.
            if ((this.setnsrpcnode_ipaddressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsrpcnode_ipaddressCompleted(this, new setnsrpcnode_ipaddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsrpcnode_password(string password) {
            // The string is passed on unchanged as the only parameter of the request, and the
            // server's verdict comes back as a simpleResult.
            object[] results = this.Invoke("setnsrpcnode_password", new object[] {
                        password});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsrpcnode_passwordAsync(string password) {
            // Forwards the same string with null user state. The value is held only in the
            // argument array until the request is serialized.
            this.setnsrpcnode_passwordAsync(password, null);
        }
        
        /// <remarks/>
        public void setnsrpcnode_passwordAsync(string password, object userState) {
            if ((this.setnsrpcnode_passwordOperationCompleted == null)) {
                this.setnsrpcnode_passwordOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsrpcnode_passwordOperationCompleted);
            }
            // Each call builds a fresh single-element array around the string, so concurrent async
            // calls do not share argument storage.
            this.InvokeAsync("setnsrpcnode_password", new object[] {
                        password}, this.setnsrpcnode_passwordOperationCompleted, userState);
        }
        
        private void Onsetnsrpcnode_passwordOperationCompleted(object arg) {
            if ((this.setnsrpcnode_passwordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Reports the outcome of the password change through
                // setnsrpcnode_passwordCompletedEventArgs. UserState lets the caller match it to
                // its request.
                this.setnsrpcnode_passwordCompleted(this, new setnsrpcnode_passwordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsrpcnode_srcip(string srcip) {
            // Sets the source address as a string argument. Like the node address, it is neither
            // trimmed nor validated before sending.
            object[] results = this.Invoke("setnsrpcnode_srcip", new object[] {
                        srcip});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsrpcnode_srcipAsync(string srcip) {
            this.setnsrpcnode_srcipAsync(srcip, null);
        }
        
        /// <remarks/>
        public void setnsrpcnode_srcipAsync(string srcip, object userState) {
            if ((this.setnsrpcnode_srcipOperationCompleted == null)) {
                this.setnsrpcnode_srcipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsrpcnode_srcipOperationCompleted);
            }
            // Queues the source address update. The cached callback routes its completion to the
            // srcip handler only.
            this.InvokeAsync("setnsrpcnode_srcip", new object[] {
                        srcip}, this.setnsrpcnode_srcipOperationCompleted, userState);
        }
        
        private void Onsetnsrpcnode_srcipOperationCompleted(object arg) {
            if ((this.setnsrpcnode_srcipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Packages the source address update's completion for setnsrpcnode_srcipCompleted
                // handlers without inspecting the result.
                this.setnsrpcnode_srcipCompleted(this, new setnsrpcnode_srcipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsrpcnode_secure(yesnoEnum secure) {
            // The yesnoEnum value is written by its enum member name. A value cast from an integer
            // outside the defined members fails during serialization before anything is sent.
            object[] results = this.Invoke("setnsrpcnode_secure", new object[] {
                        secure});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsrpcnode_secureAsync(yesnoEnum secure) {
            // Passes the enum through with null user state.
            this.setnsrpcnode_secureAsync(secure, null);
        }
        
        /// <remarks/>
        public void setnsrpcnode_secureAsync(yesnoEnum secure, object userState) {
            if ((this.setnsrpcnode_secureOperationCompleted == null)) {
                this.setnsrpcnode_secureOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsrpcnode_secureOperationCompleted);
            }
            // The enum is boxed into the argument array as-is, and the same serialization rule for
            // undefined values applies on the async path, except that the error is reported
            // through the completion event.
            this.InvokeAsync("setnsrpcnode_secure", new object[] {
                        secure}, this.setnsrpcnode_secureOperationCompleted, userState);
        }
        
        private void Onsetnsrpcnode_secureOperationCompleted(object arg) {
            // Only an attached setnsrpcnode_secureCompleted handler learns whether the secure flag
            // change succeeded.
            if ((this.setnsrpcnode_secureCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsrpcnode_secureCompleted(this, new setnsrpcnode_secureCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsrpcnode_password() {
            // Clears the stored password with no arguments. Afterwards getnsrpcnode reflects
            // whatever value the server keeps once it is unset.
            object[] results = this.Invoke("unsetnsrpcnode_password", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsrpcnode_passwordAsync() {
            this.unsetnsrpcnode_passwordAsync(null);
        }
        
        /// <remarks/>
        public void unsetnsrpcnode_passwordAsync(object userState) {
            // The unset-password callback has its own cached delegate, separate from the
            // set-password one, so their completions raise different events.
            if ((this.unsetnsrpcnode_passwordOperationCompleted == null)) {
                this.unsetnsrpcnode_passwordOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsrpcnode_passwordOperationCompleted);
            }
            this.InvokeAsync("unsetnsrpcnode_password", new object[0], this.unsetnsrpcnode_passwordOperationCompleted, userState);
        }
        
        private void Onunsetnsrpcnode_passwordOperationCompleted(object arg) {
            // Raises unsetnsrpcnode_passwordCompleted with the four completion values copied
            // straight from the base class's args.
            if ((this.unsetnsrpcnode_passwordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsrpcnode_passwordCompleted(this, new unsetnsrpcnode_passwordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsrpcnode_srcip() {
            // Clears the source address. The empty argument array means no address value is sent,
            // only the operation name.
            object[] results = this.Invoke("unsetnsrpcnode_srcip", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsrpcnode_srcipAsync() {
            this.unsetnsrpcnode_srcipAsync(null);
        }
        
        /// <remarks/>
        public void unsetnsrpcnode_srcipAsync(object userState) {
            if ((this.unsetnsrpcnode_srcipOperationCompleted == null)) {
                this.unsetnsrpcnode_srcipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsrpcnode_srcipOperationCompleted);
            }
            // Starts the source address unset in the background. The reply arrives through the
            // callback built just above.
            this.InvokeAsync("unsetnsrpcnode_srcip", new object[0], this.unsetnsrpcnode_srcipOperationCompleted, userState);
        }
        
        private void Onunsetnsrpcnode_srcipOperationCompleted(object arg) {
            // Unsubscribed completions of the source address unset are discarded, errors included.
            if ((this.unsetnsrpcnode_srcipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsrpcnode_srcipCompleted(this, new unsetnsrpcnode_srcipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsrpcnode_secure() {
            // Clears the secure flag rather than setting it to a yesnoEnum member. Whatever value
            // the server then holds can be read back with getnsrpcnode.
            object[] results = this.Invoke("unsetnsrpcnode_secure", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsrpcnode_secureAsync() {
            this.unsetnsrpcnode_secureAsync(null);
        }
        
        /// <remarks/>
        public void unsetnsrpcnode_secureAsync(object userState) {
            if ((this.unsetnsrpcnode_secureOperationCompleted == null)) {
                this.unsetnsrpcnode_secureOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsrpcnode_secureOperationCompleted);
            }
            // Queues the secure flag unset with an empty parameter list and the caller's state for
            // later matching.
            this.InvokeAsync("unsetnsrpcnode_secure", new object[0], this.unsetnsrpcnode_secureOperationCompleted, userState);
        }
        
        private void Onunsetnsrpcnode_secureOperationCompleted(object arg) {
            // Converts the completion into unsetnsrpcnode_secureCompletedEventArgs only when a
            // handler will receive it.
            if ((this.unsetnsrpcnode_secureCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsrpcnode_secureCompleted(this, new unsetnsrpcnode_secureCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnsrpcnodeResult getnsrpcnode() {
            // Reads the whole RPC-node configuration in one request. It is the natural check after
            // any of the set or unset calls above.
            object[] results = this.Invoke("getnsrpcnode", new object[0]);
            // The result is the first and only element the response yields for this operation,
            // cast to getnsrpcnodeResult.
            return ((getnsrpcnodeResult)(results[0]));
        }
        
        /// <remarks/>
        public void getnsrpcnodeAsync() {
            this.getnsrpcnodeAsync(null);
        }
        
        /// <remarks/>
        public void getnsrpcnodeAsync(object userState) {
            // Lazily creates the RPC-node read callback, the last of the per-operation delegates
            // this class caches.
            if ((this.getnsrpcnodeOperationCompleted == null)) {
                this.getnsrpcnodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetnsrpcnodeOperationCompleted);
            }
            // The request carries no arguments. Overlapping reads are told apart only by the
            // userState each one was given.
            this.InvokeAsync("getnsrpcnode", new object[0], this.getnsrpcnodeOperationCompleted, userState);
        }
        
        private void OngetnsrpcnodeOperationCompleted(object arg) {
            // If getnsrpcnodeCompleted has no subscribers, the fetched configuration is dropped
            // and nothing else observes it.
            if ((this.getnsrpcnodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Hands the read outcome to subscribers with this client as sender. The typed
                // result is carried inside getnsrpcnodeCompletedEventArgs.
                this.getnsrpcnodeCompleted(this, new getnsrpcnodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
