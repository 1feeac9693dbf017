/*
 * Sends configuration requests for a named access list to a remote SOAP endpoint, with one
 * operation per ACL setting that either sets a value or clears it. Each operation has three
 * shapes. The blocking method packs its arguments into an object array, hands it to the inherited
 * Invoke and casts the first returned element to simpleResult. A short async overload forwards
 * with a null userState. A full async overload lazily builds a SendOrPostCallback and starts
 * InvokeAsync. When an async exchange ends, the matching private handler wraps the library's
 * InvokeCompletedEventArgs in an operation-specific event argument and raises that operation's
 * Completed event if anyone subscribed. The only per-operation state is the cached callback
 * delegate and the event's subscriber list.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    // Lists every type XmlSerializer may meet in the SOAP-encoded messages this client exchanges.
    // Values of these types can then be written and read even where a member is declared with a
    // broader type. Dropping an entry leaves the serializer with no mapping for that type.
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
        // Binds the method as an RPC-style SOAP call. The request carries the SOAPAction
        // urn:NSConfigAction, and both the request and response wrappers use the urn:NSConfig
        // namespace. The result is read from the response element named return, as the next
        // attribute states.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsacl_srcip(string aclname, bool srcip, xacloperatorEnum operatoR, string srcipval) {
            // Invoke finds this method's SOAP metadata by the name string, so the string must
            // match the method's own name exactly. The array must list the arguments in
            // declaration order: for a call with aclname a1, srcip true, an operator and value v,
            // the array is a1, true, operator, v.
            object[] results = this.Invoke("setnsacl_srcip", new object[] {
                        aclname,
                        srcip,
                        operatoR,
                        srcipval});
            // The response array holds one entry, the deserialized return element. A SOAP fault is
            // thrown from Invoke as an exception before this cast runs, so a returned simpleResult
            // means the exchange itself completed.
            return ((simpleResult)(results[0]));
        }
        
        // Forwards with a null userState, so the UserState of the completion arguments for this
        // call is null.
        public void setnsacl_srcipAsync(string aclname, bool srcip, xacloperatorEnum operatoR, string srcipval) {
            this.setnsacl_srcipAsync(aclname, srcip, operatoR, srcipval, null);
        }
        
        // Starts the same exchange without blocking. userState travels with the request and comes
        // back in the completion arguments, which lets a caller tell several calls in flight apart
        // or cancel one through the inherited CancelAsync.
        public void setnsacl_srcipAsync(string aclname, bool srcip, xacloperatorEnum operatoR, string srcipval, object userState) {
            // The delegate is built on the first async call and reused by every later one for this
            // operation, so repeated calls share a single callback instead of allocating a new one
            // each time.
            if ((this.setnsacl_srcipOperationCompleted == null)) {
                this.setnsacl_srcipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsacl_srcipOperationCompleted);
            }
            // Uses the same name and argument order as the blocking call. InvokeAsync returns at
            // once and later posts the callback to the synchronization context current at this
            // moment, so the Completed event fires on that context, such as a UI thread. Failures
            // arrive in Error instead of being thrown here.
            this.InvokeAsync("setnsacl_srcip", new object[] {
                        aclname,
                        srcip,
                        operatoR,
                        srcipval}, this.setnsacl_srcipOperationCompleted, userState);
        }
        
        // Runs once per async exchange when it finishes, whether it succeeded, faulted or was
        // cancelled.
        private void Onsetnsacl_srcipOperationCompleted(object arg) {
            // With no subscriber, the outcome, including any Error, is discarded without notice.
            if ((this.setnsacl_srcipCompleted != null)) {
                // The argument is the InvokeCompletedEventArgs built by InvokeAsync. Its Results
                // array has the same layout the blocking call reads.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState pass through unchanged, so a subscriber
                // sees exactly what the library reported, with this client as the sender.
                this.setnsacl_srcipCompleted(this, new setnsacl_srcipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Uses the same RPC binding, action and namespaces as every other operation here; only the
        // operation name and parameter list differ.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsacl_srcport(string aclname, bool srcport, xacloperatorEnum operatoR, string srcportval) {
            // Four arguments in declaration order: ACL name, flag, operator and a value string.
            // The value is sent as text exactly as given, with no parsing or range check on the
            // client.
            object[] results = this.Invoke("setnsacl_srcport", new object[] {
                        aclname,
                        srcport,
                        operatoR,
                        srcportval});
            // The cast takes the single return element. If the server answered with another type,
            // the cast would throw InvalidCastException here instead of returning.
            return ((simpleResult)(results[0]));
        }
        
        // Forwards to the full overload with a null userState.
        public void setnsacl_srcportAsync(string aclname, bool srcport, xacloperatorEnum operatoR, string srcportval) {
            this.setnsacl_srcportAsync(aclname, srcport, operatoR, srcportval, null);
        }
        
        // Mirrors setnsacl_srcipAsync but uses its own callback field and its own event, so
        // completions of the two operations never reach each other's subscribers.
        public void setnsacl_srcportAsync(string aclname, bool srcport, xacloperatorEnum operatoR, string srcportval, object userState) {
            // Built lazily on first use, then shared by all later setnsacl_srcport async calls.
            if ((this.setnsacl_srcportOperationCompleted == null)) {
                this.setnsacl_srcportOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsacl_srcportOperationCompleted);
            }
            // The operation name must stay identical to the blocking method's name, because the
            // library resolves the SOAP metadata from it.
            this.InvokeAsync("setnsacl_srcport", new object[] {
                        aclname,
                        srcport,
                        operatoR,
                        srcportval}, this.setnsacl_srcportOperationCompleted, userState);
        }
        
        // Raised on the context captured when the call started. Without a subscriber nothing
        // happens.
        private void Onsetnsacl_srcportOperationCompleted(object arg) {
            if ((this.setnsacl_srcportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the library's completion data in the setnsacl_srcport-specific argument
                // type.
                this.setnsacl_srcportCompleted(this, new setnsacl_srcportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsacl_destip(string aclname, bool destip, xacloperatorEnum operatoR, string destipval) {
            // Same four-argument shape as setnsacl_srcip. Whatever the value string contains is
            // serialized as given, and any rejection comes back from the server as a fault or in
            // the result.
            object[] results = this.Invoke("setnsacl_destip", new object[] {
                        aclname,
                        destip,
                        operatoR,
                        destipval});
            // A fault throws from Invoke before this line, so reaching the cast means the server
            // answered.
            return ((simpleResult)(results[0]));
        }
        
        public void setnsacl_destipAsync(string aclname, bool destip, xacloperatorEnum operatoR, string destipval) {
            this.setnsacl_destipAsync(aclname, destip, operatoR, destipval, null);
        }
        
        // Asynchronous form. Its result and any error reach the setnsacl_destip Completed event
        // instead of the caller.
        public void setnsacl_destipAsync(string aclname, bool destip, xacloperatorEnum operatoR, string destipval, object userState) {
            // One delegate per operation, created on the first async call and kept for the life of
            // the client.
            if ((this.setnsacl_destipOperationCompleted == null)) {
                this.setnsacl_destipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsacl_destipOperationCompleted);
            }
            this.InvokeAsync("setnsacl_destip", new object[] {
                        aclname,
                        destip,
                        operatoR,
                        destipval}, this.setnsacl_destipOperationCompleted, userState);
        }
        
        // Checks for a subscriber first. With none, the completed exchange is ignored.
        private void Onsetnsacl_destipOperationCompleted(object arg) {
            if ((this.setnsacl_destipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsacl_destipCompleted(this, new setnsacl_destipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsacl_destport(string aclname, bool destport, xacloperatorEnum operatoR, string destportval) {
            // Arguments in declaration order: ACL name, flag, operator, value string. Swapping the
            // flag and the operator would fail to compile, because their types differ.
            object[] results = this.Invoke("setnsacl_destport", new object[] {
                        aclname,
                        destport,
                        operatoR,
                        destportval});
            return ((simpleResult)(results[0]));
        }
        
        public void setnsacl_destportAsync(string aclname, bool destport, xacloperatorEnum operatoR, string destportval) {
            this.setnsacl_destportAsync(aclname, destport, operatoR, destportval, null);
        }
        
        // Starts the exchange and returns at once. userState may be null and is handed back
        // unchanged in the completion arguments.
        public void setnsacl_destportAsync(string aclname, bool destport, xacloperatorEnum operatoR, string destportval, object userState) {
            // Lazily creates the shared callback for this operation.
            if ((this.setnsacl_destportOperationCompleted == null)) {
                this.setnsacl_destportOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsacl_destportOperationCompleted);
            }
            this.InvokeAsync("setnsacl_destport", new object[] {
                        aclname,
                        destport,
                        operatoR,
                        destportval}, this.setnsacl_destportOperationCompleted, userState);
        }
        
        // Converts the untyped completion argument into the setnsacl_destport event arguments
        // before raising the event.
        private void Onsetnsacl_destportOperationCompleted(object arg) {
            if ((this.setnsacl_destportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsacl_destportCompleted(this, new setnsacl_destportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsacl_srcmac(string aclname, string srcmac) {
            // Sends only two arguments, the ACL name and the value string, with no flag or
            // operator.
            object[] results = this.Invoke("setnsacl_srcmac", new object[] {
                        aclname,
                        srcmac});
            return ((simpleResult)(results[0]));
        }
        
        public void setnsacl_srcmacAsync(string aclname, string srcmac) {
            this.setnsacl_srcmacAsync(aclname, srcmac, null);
        }
        
        // userState is returned unchanged in the completion arguments and can be passed to
        // CancelAsync to stop this call.
        public void setnsacl_srcmacAsync(string aclname, string srcmac, object userState) {
            if ((this.setnsacl_srcmacOperationCompleted == null)) {
                this.setnsacl_srcmacOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsacl_srcmacOperationCompleted);
            }
            this.InvokeAsync("setnsacl_srcmac", new object[] {
                        aclname,
                        srcmac}, this.setnsacl_srcmacOperationCompleted, userState);
        }
        
        // Ignores the completion when no handler is attached to the setnsacl_srcmac event.
        private void Onsetnsacl_srcmacOperationCompleted(object arg) {
            if ((this.setnsacl_srcmacCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsacl_srcmacCompleted(this, new setnsacl_srcmacCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsacl_protocol(string aclname, extaclprotoenumEnum protocol) {
            // The enum goes into the SOAP-encoded message as its serialized text form, not as a
            // number. A value outside the enum's defined members cannot be mapped and fails during
            // serialization.
            object[] results = this.Invoke("setnsacl_protocol", new object[] {
                        aclname,
                        protocol});
            return ((simpleResult)(results[0]));
        }
        
        public void setnsacl_protocolAsync(string aclname, extaclprotoenumEnum protocol) {
            this.setnsacl_protocolAsync(aclname, protocol, null);
        }
        
        // Same lazy-callback pattern as the other async operations, keyed to setnsacl_protocol.
        public void setnsacl_protocolAsync(string aclname, extaclprotoenumEnum protocol, object userState) {
            if ((this.setnsacl_protocolOperationCompleted == null)) {
                this.setnsacl_protocolOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsacl_protocolOperationCompleted);
            }
            this.InvokeAsync("setnsacl_protocol", new object[] {
                        aclname,
                        protocol}, this.setnsacl_protocolOperationCompleted, userState);
        }
        
        // Forwards the library's results, error, cancel flag and user state to setnsacl_protocol
        // subscribers.
        private void Onsetnsacl_protocolOperationCompleted(object arg) {
            if ((this.setnsacl_protocolCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsacl_protocolCompleted(this, new setnsacl_protocolCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsacl_protocolnumber(string aclname, uint protocolnumber) {
            // Any uint from 0 to 4294967295 is accepted and sent as is. Range checks, if any,
            // happen on the server.
            object[] results = this.Invoke("setnsacl_protocolnumber", new object[] {
                        aclname,
                        protocolnumber});
            return ((simpleResult)(results[0]));
        }
        
        public void setnsacl_protocolnumberAsync(string aclname, uint protocolnumber) {
            this.setnsacl_protocolnumberAsync(aclname, protocolnumber, null);
        }
        
        // Async form. The uint is boxed into the argument array, just as in the blocking call.
        public void setnsacl_protocolnumberAsync(string aclname, uint protocolnumber, object userState) {
            if ((this.setnsacl_protocolnumberOperationCompleted == null)) {
                this.setnsacl_protocolnumberOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsacl_protocolnumberOperationCompleted);
            }
            this.InvokeAsync("setnsacl_protocolnumber", new object[] {
                        aclname,
                        protocolnumber}, this.setnsacl_protocolnumberOperationCompleted, userState);
        }
        
        // With no subscriber, the outcome of the exchange is dropped.
        private void Onsetnsacl_protocolnumberOperationCompleted(object arg) {
            if ((this.setnsacl_protocolnumberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsacl_protocolnumberCompleted(this, new setnsacl_protocolnumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsacl_icmptype(string aclname, uint icmptype, uint icmpcode) {
            // Three arguments, type before code. Both are uint, so swapping them still compiles
            // and silently sends each value in the other's place.
            object[] results = this.Invoke("setnsacl_icmptype", new object[] {
                        aclname,
                        icmptype,
                        icmpcode});
            return ((simpleResult)(results[0]));
        }
        
        public void setnsacl_icmptypeAsync(string aclname, uint icmptype, uint icmpcode) {
            this.setnsacl_icmptypeAsync(aclname, icmptype, icmpcode, null);
        }
        
        // The userState overload. The argument array must keep the same three-item order as the
        // blocking call.
        public void setnsacl_icmptypeAsync(string aclname, uint icmptype, uint icmpcode, object userState) {
            if ((this.setnsacl_icmptypeOperationCompleted == null)) {
                this.setnsacl_icmptypeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsacl_icmptypeOperationCompleted);
            }
            this.InvokeAsync("setnsacl_icmptype", new object[] {
                        aclname,
                        icmptype,
                        icmpcode}, this.setnsacl_icmptypeOperationCompleted, userState);
        }
        
        // Raises setnsacl_icmptypeCompleted only when a handler is attached.
        private void Onsetnsacl_icmptypeOperationCompleted(object arg) {
            if ((this.setnsacl_icmptypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsacl_icmptypeCompleted(this, new setnsacl_icmptypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsacl_vlan(string aclname, uint vlan) {
            // Sends the uint unchecked. A value of 0, for example, is transmitted just like any
            // other number.
            object[] results = this.Invoke("setnsacl_vlan", new object[] {
                        aclname,
                        vlan});
            return ((simpleResult)(results[0]));
        }
        
        public void setnsacl_vlanAsync(string aclname, uint vlan) {
            this.setnsacl_vlanAsync(aclname, vlan, null);
        }
        
        // Starts the exchange. The lazily built callback is shared with every later setnsacl_vlan
        // async call.
        public void setnsacl_vlanAsync(string aclname, uint vlan, object userState) {
            if ((this.setnsacl_vlanOperationCompleted == null)) {
                this.setnsacl_vlanOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsacl_vlanOperationCompleted);
            }
            this.InvokeAsync("setnsacl_vlan", new object[] {
                        aclname,
                        vlan}, this.setnsacl_vlanOperationCompleted, userState);
        }
        
        // Wraps and forwards completion data for the setnsacl_vlan event.
        private void Onsetnsacl_vlanOperationCompleted(object arg) {
            if ((this.setnsacl_vlanCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsacl_vlanCompleted(this, new setnsacl_vlanCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsacl_interface(string aclname, string interfacE) {
            // Two strings: the ACL name and the value, sent exactly as given.
            object[] results = this.Invoke("setnsacl_interface", new object[] {
                        aclname,
                        interfacE});
            return ((simpleResult)(results[0]));
        }
        
        public void setnsacl_interfaceAsync(string aclname, string interfacE) {
            this.setnsacl_interfaceAsync(aclname, interfacE, null);
        }
        
        // Async form with a caller-chosen userState that is echoed back on completion.
        public void setnsacl_interfaceAsync(string aclname, string interfacE, object userState) {
            if ((this.setnsacl_interfaceOperationCompleted == null)) {
                this.setnsacl_interfaceOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsacl_interfaceOperationCompleted);
            }
            this.InvokeAsync("setnsacl_interface", new object[] {
                        aclname,
                        interfacE}, this.setnsacl_interfaceOperationCompleted, userState);
        }
        
        // With no handler attached, completion is a no-op.
        private void Onsetnsacl_interfaceOperationCompleted(object arg) {
            if ((this.setnsacl_interfaceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsacl_interfaceCompleted(this, new setnsacl_interfaceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsacl_priority(string aclname, uint priority) {
            // Any uint passes. The client applies no ordering or bounds.
            object[] results = this.Invoke("setnsacl_priority", new object[] {
                        aclname,
                        priority});
            return ((simpleResult)(results[0]));
        }
        
        public void setnsacl_priorityAsync(string aclname, uint priority) {
            this.setnsacl_priorityAsync(aclname, priority, null);
        }
        
        // Lazily creates and caches the callback, then starts the non-blocking exchange.
        public void setnsacl_priorityAsync(string aclname, uint priority, object userState) {
            if ((this.setnsacl_priorityOperationCompleted == null)) {
                this.setnsacl_priorityOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsacl_priorityOperationCompleted);
            }
            this.InvokeAsync("setnsacl_priority", new object[] {
                        aclname,
                        priority}, this.setnsacl_priorityOperationCompleted, userState);
        }
        
        // Forwards all four completion values to setnsacl_priorityCompleted subscribers.
        private void Onsetnsacl_priorityOperationCompleted(object arg) {
            if ((this.setnsacl_priorityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsacl_priorityCompleted(this, new setnsacl_priorityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsacl_state(string aclname, xaclenabledisabledEnum state) {
            // The enum travels as its serialized text form, like the protocol enum above.
            object[] results = this.Invoke("setnsacl_state", new object[] {
                        aclname,
                        state});
            return ((simpleResult)(results[0]));
        }
        
        public void setnsacl_stateAsync(string aclname, xaclenabledisabledEnum state) {
            this.setnsacl_stateAsync(aclname, state, null);
        }
        
        // Starts the async state change. Its outcome is reported through setnsacl_stateCompleted.
        public void setnsacl_stateAsync(string aclname, xaclenabledisabledEnum state, object userState) {
            if ((this.setnsacl_stateOperationCompleted == null)) {
                this.setnsacl_stateOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsacl_stateOperationCompleted);
            }
            this.InvokeAsync("setnsacl_state", new object[] {
                        aclname,
                        state}, this.setnsacl_stateOperationCompleted, userState);
        }
        
        // Completion handler for setnsacl_state. It does nothing when the event has no subscriber.
        private void Onsetnsacl_stateOperationCompleted(object arg) {
            if ((this.setnsacl_stateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsacl_stateCompleted(this, new setnsacl_stateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsacl_srcip(string aclname) {
            // Sends only the ACL name; the operation name alone selects what the server does.
            // Calling it twice sends two identical requests, and how the server answers the second
            // is reported in its simpleResult.
            object[] results = this.Invoke("unsetnsacl_srcip", new object[] {
                        aclname});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetnsacl_srcipAsync(string aclname) {
            this.unsetnsacl_srcipAsync(aclname, null);
        }
        
        // Single-argument async form. The array still needs its own element so the argument count
        // matches the method signature.
        public void unsetnsacl_srcipAsync(string aclname, object userState) {
            if ((this.unsetnsacl_srcipOperationCompleted == null)) {
                this.unsetnsacl_srcipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsacl_srcipOperationCompleted);
            }
            this.InvokeAsync("unsetnsacl_srcip", new object[] {
                        aclname}, this.unsetnsacl_srcipOperationCompleted, userState);
        }
        
        // Raises unsetnsacl_srcipCompleted with the library's completion data when a handler is
        // attached.
        private void Onunsetnsacl_srcipOperationCompleted(object arg) {
            if ((this.unsetnsacl_srcipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsacl_srcipCompleted(this, new unsetnsacl_srcipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsacl_srcport(string aclname) {
            // One-argument request. The response is read the same way as every setter's.
            object[] results = this.Invoke("unsetnsacl_srcport", new object[] {
                        aclname});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetnsacl_srcportAsync(string aclname) {
            this.unsetnsacl_srcportAsync(aclname, null);
        }
        
        // Builds the callback on first use and reuses it for every unsetnsacl_srcport async call.
        public void unsetnsacl_srcportAsync(string aclname, object userState) {
            if ((this.unsetnsacl_srcportOperationCompleted == null)) {
                this.unsetnsacl_srcportOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsacl_srcportOperationCompleted);
            }
            this.InvokeAsync("unsetnsacl_srcport", new object[] {
                        aclname}, this.unsetnsacl_srcportOperationCompleted, userState);
        }
        
        // With no subscriber, the result and any error are dropped.
        private void Onunsetnsacl_srcportOperationCompleted(object arg) {
            if ((this.unsetnsacl_srcportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsacl_srcportCompleted(this, new unsetnsacl_srcportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsacl_destip(string aclname) {
            // Only the ACL name is sent. A null name is passed to the serializer unchanged.
            object[] results = this.Invoke("unsetnsacl_destip", new object[] {
                        aclname});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetnsacl_destipAsync(string aclname) {
            this.unsetnsacl_destipAsync(aclname, null);
        }
        
        // Async counterpart. Errors come back in the event arguments instead of being thrown.
        public void unsetnsacl_destipAsync(string aclname, object userState) {
            if ((this.unsetnsacl_destipOperationCompleted == null)) {
                this.unsetnsacl_destipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsacl_destipOperationCompleted);
            }
            this.InvokeAsync("unsetnsacl_destip", new object[] {
                        aclname}, this.unsetnsacl_destipOperationCompleted, userState);
        }
        
        // Wraps the completion for unsetnsacl_destip subscribers.
        private void Onunsetnsacl_destipOperationCompleted(object arg) {
            if ((this.unsetnsacl_destipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsacl_destipCompleted(this, new unsetnsacl_destipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsacl_destport(string aclname) {
            // The name string must match this method's name for Invoke to find the SOAP binding.
            object[] results = this.Invoke("unsetnsacl_destport", new object[] {
                        aclname});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetnsacl_destportAsync(string aclname) {
            this.unsetnsacl_destportAsync(aclname, null);
        }
        
        // Lazily caches the callback, then starts the exchange and returns at once.
        public void unsetnsacl_destportAsync(string aclname, object userState) {
            if ((this.unsetnsacl_destportOperationCompleted == null)) {
                this.unsetnsacl_destportOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsacl_destportOperationCompleted);
            }
            this.InvokeAsync("unsetnsacl_destport", new object[] {
                        aclname}, this.unsetnsacl_destportOperationCompleted, userState);
        }
        
        // Forwards completion to unsetnsacl_destportCompleted if anyone subscribed.
        private void Onunsetnsacl_destportOperationCompleted(object arg) {
            if ((this.unsetnsacl_destportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsacl_destportCompleted(this, new unsetnsacl_destportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsacl_srcmac(string aclname) {
            // Sends the ACL name alone and casts the single returned element to simpleResult.
            object[] results = this.Invoke("unsetnsacl_srcmac", new object[] {
                        aclname});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetnsacl_srcmacAsync(string aclname) {
            this.unsetnsacl_srcmacAsync(aclname, null);
        }
        
        // Async form. userState comes back unchanged and can identify this call among others.
        public void unsetnsacl_srcmacAsync(string aclname, object userState) {
            if ((this.unsetnsacl_srcmacOperationCompleted == null)) {
                this.unsetnsacl_srcmacOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsacl_srcmacOperationCompleted);
            }
            this.InvokeAsync("unsetnsacl_srcmac", new object[] {
                        aclname}, this.unsetnsacl_srcmacOperationCompleted, userState);
        }
        
        // With no handler, the completion of unsetnsacl_srcmac is discarded.
        private void Onunsetnsacl_srcmacOperationCompleted(object arg) {
            if ((this.unsetnsacl_srcmacCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsacl_srcmacCompleted(this, new unsetnsacl_srcmacCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsacl_protocol(string aclname) {
            // Same one-argument shape as the other unset operations, here for unsetnsacl_protocol.
            object[] results = this.Invoke("unsetnsacl_protocol", new object[] {
                        aclname});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetnsacl_protocolAsync(string aclname) {
            // Passes a null userState to the two-argument overload, which handles the callback and
            // the actual start.
            this.unsetnsacl_protocolAsync(aclname, null);
        }
    }
}
