/*
 * Exposes remote load-balancer monitor operations as SOAP RPC calls over HTTP. Each synchronous
 * method packs its arguments into an object array in parameter order, passes it with the operation
 * name to the inherited Invoke, and casts element 0 of the reply to the result type, so server
 * faults reach the caller as exceptions. Each asynchronous pair forwards to a userState overload.
 * That overload creates a per-operation SendOrPostCallback on first use and starts InvokeAsync,
 * and the callback's handler later raises a typed Completed event. The only shared state is those
 * cached delegates, the event subscriptions and the base class's list of pending calls.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    // Each SoapInclude registers a type with the SOAP-encoded XmlSerializer, so values of that
    // type can be written and read with an xsi:type marker wherever a more general type is
    // declared. If a type that travels this way is absent from the list, serialization fails at
    // run time with an error that asks for the type to be included.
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
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(locationfile))]
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        // RPC style with SOAP encoding: the request element takes the method name, in the
        // urn:NSConfig namespace. Every operation in this class sends the same SOAPAction,
        // urn:NSConfigAction, so the server can tell them apart only by that element name. The
        // reply's value is read from an element named return.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getlbmonitorResult getlbmonitor(string monitorname, string type) {
            // Invoke finds this method's serialization metadata by the name string, so the string
            // must equal the C# method name. It then sends the request and blocks the thread until
            // the reply arrives or the base class's Timeout elapses, and it throws SoapException
            // if the server answers with a fault.
            object[] results = this.Invoke("getlbmonitor", new object[] {
                        monitorname,
                        type});
            // Index 0 of the reply array holds the return value. No parameter is ref or out, so
            // none of the arguments come back in the array.
            return ((getlbmonitorResult)(results[0]));
        }
        
        // Passes null as userState, so this completion can't be told apart from any other
        // null-state request started on the same instance.
        public void getlbmonitorAsync(string monitorname, string type) {
            this.getlbmonitorAsync(monitorname, type, null);
        }
        
        // Shortcut that supplies null for userState. The base class keys pending asynchronous
        // calls by userState, null included, so a second null-state call started on this instance
        // before the first finishes is refused rather than queued; pass distinct states to overlap
        // calls.
        public void unsetlbmonitor_binddnAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_binddnAsync(monitorname, type, null);
        }
        
        // userState comes back unchanged in the completion arguments, so a handler can match a
        // reply to its request. It is also the key for cancelling this pending call through the
        // base class's CancelAsync.
        public void unsetlbmonitor_binddnAsync(string monitorname, monitortypeEnum type, object userState) {
            // The delegate is built on the first asynchronous call and kept in a field, so later
            // calls reuse it instead of allocating a new one each time.
            if ((this.unsetlbmonitor_binddnOperationCompleted == null)) {
                this.unsetlbmonitor_binddnOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_binddnOperationCompleted);
            }
            // InvokeAsync returns at once and the HTTP exchange proceeds in the background. The
            // callback is posted through the synchronization context captured at this call, so a
            // caller on a UI thread receives the completion on that thread.
            this.InvokeAsync("unsetlbmonitor_binddn", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_binddnOperationCompleted, userState);
        }
        
        // Runs once for every finished call, whether it succeeded, failed or was cancelled.
        private void Onunsetlbmonitor_binddnOperationCompleted(object arg) {
            // The subscription is checked at completion time, so a handler attached after the call
            // starts but before it ends still sees the result. With no subscriber, the outcome,
            // including any error, is dropped without trace.
            if ((this.unsetlbmonitor_binddnCompleted != null)) {
                // The base class always posts an InvokeCompletedEventArgs here, and its Results
                // array mirrors the synchronous reply, with the return value at index 0.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Failures are not thrown on this path: a fault or transport error arrives in
                // Error and a cancellation sets Cancelled, so a handler should check both before
                // using the results.
                this.unsetlbmonitor_binddnCompleted(this, new unsetlbmonitor_binddnCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Same wire shape as every unset operation in this class: the monitor name and its type
        // enum as two RPC parameters, answered with a simpleResult.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_filter(string monitorname, monitortypeEnum type) {
            // getlbmonitor sends type as free text, but this call sends a monitortypeEnum, which
            // the serializer writes as the member's XML name rather than its integer value.
            object[] results = this.Invoke("unsetlbmonitor_filter", new object[] {
                        monitorname,
                        type});
            // A null return element yields a null result here rather than an exception, so callers
            // reading fields of the result should expect that case.
            return ((simpleResult)(results[0]));
        }
        
        public void unsetlbmonitor_filterAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_filterAsync(monitorname, type, null);
        }
        
        // Each operation has its own cached callback and its own Completed event, so a handler for
        // the filter operation never receives results of the other operations.
        public void unsetlbmonitor_filterAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_filterOperationCompleted == null)) {
                this.unsetlbmonitor_filterOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_filterOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_filter", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_filterOperationCompleted, userState);
        }
        
        // Copies the four base-class values into the typed arguments in the order the constructor
        // takes them: results, error, cancelled flag, then state.
        private void Onunsetlbmonitor_filterOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_filterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_filterCompleted(this, new unsetlbmonitor_filterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Differs from unsetlbmonitor_filter only in the operation name, which is the sole thing
        // that changes the request element the server receives.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_attribute(string monitorname, monitortypeEnum type) {
            // The string passed here and the method name must change together. A mismatch leaves
            // Invoke unable to find serialization metadata for the call, and it fails before
            // anything is sent.
            object[] results = this.Invoke("unsetlbmonitor_attribute", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetlbmonitor_attributeAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_attributeAsync(monitorname, type, null);
        }
        
        // The base class keeps one pending list for all operations on this instance, not one per
        // operation. This call and another unset call both started with a null state therefore
        // still collide.
        public void unsetlbmonitor_attributeAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_attributeOperationCompleted == null)) {
                this.unsetlbmonitor_attributeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_attributeOperationCompleted);
            }
            // The completion delegate is passed on every call, but the base class only stores it
            // with this request, so there is no cross-talk with concurrent calls to other
            // operations.
            this.InvokeAsync("unsetlbmonitor_attribute", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_attributeOperationCompleted, userState);
        }
        
        private void Onunsetlbmonitor_attributeOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_attributeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers receive this client as the sender, which lets one handler serve several
                // client instances and still know which one finished.
                this.unsetlbmonitor_attributeCompleted(this, new unsetlbmonitor_attributeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Sends no new value: the monitor name and type are the whole request, and the reply
        // reports only the simpleResult outcome.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_database(string monitorname, monitortypeEnum type) {
            // A null monitorname is serialized as a nil element rather than rejected locally; any
            // complaint about it comes back from the server as a fault.
            object[] results = this.Invoke("unsetlbmonitor_database", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetlbmonitor_databaseAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_databaseAsync(monitorname, type, null);
        }
        
        // Calling this again with the same non-null userState while an earlier request with that
        // state is still pending is refused by the base class. Reuse a state object only after its
        // completion has been raised.
        public void unsetlbmonitor_databaseAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_databaseOperationCompleted == null)) {
                this.unsetlbmonitor_databaseOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_databaseOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_database", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_databaseOperationCompleted, userState);
        }
        
        // The typed arguments object is built only when someone is subscribed, so an unobserved
        // completion costs no extra allocation.
        private void Onunsetlbmonitor_databaseOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_databaseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_databaseCompleted(this, new unsetlbmonitor_databaseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Follows the same two-parameter unset pattern. A failure here throws synchronously from
        // Invoke, whereas the Async overloads report the same failure through the Completed event.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_sqlquery(string monitorname, monitortypeEnum type) {
            // The argument array is built fresh for each call, and the serializer reads it in
            // order: element 0 pairs with monitorname and element 1 with type.
            object[] results = this.Invoke("unsetlbmonitor_sqlquery", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetlbmonitor_sqlqueryAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_sqlqueryAsync(monitorname, type, null);
        }
        
        // Disposing the client or calling CancelAsync with this userState before completion leads
        // to a completion marked Cancelled instead of a result.
        public void unsetlbmonitor_sqlqueryAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_sqlqueryOperationCompleted == null)) {
                this.unsetlbmonitor_sqlqueryOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_sqlqueryOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_sqlquery", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_sqlqueryOperationCompleted, userState);
        }
        
        // Posted back on the captured context, so a handler that touches UI controls runs on the
        // thread that started the call.
        private void Onunsetlbmonitor_sqlqueryOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_sqlqueryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_sqlqueryCompleted(this, new unsetlbmonitor_sqlqueryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Like its neighbours, this operation sends only the two identifying parameters. The
        // operation name carries all the meaning of what is unset.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_snmpoid(string monitorname, monitortypeEnum type) {
            // The enum argument is boxed into the object array, and the serializer recovers its
            // declared type from the method signature, not from the boxed value.
            object[] results = this.Invoke("unsetlbmonitor_snmpoid", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetlbmonitor_snmpoidAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_snmpoidAsync(monitorname, type, null);
        }
        
        // The lazy check on the delegate field runs on every call, but the delegate is created
        // only the first time; later calls reuse the stored instance.
        public void unsetlbmonitor_snmpoidAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_snmpoidOperationCompleted == null)) {
                this.unsetlbmonitor_snmpoidOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_snmpoidOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_snmpoid", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_snmpoidOperationCompleted, userState);
        }
        
        // An exception thrown by a subscribed handler propagates on the posting context's thread,
        // not into this client's request code.
        private void Onunsetlbmonitor_snmpoidOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_snmpoidCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_snmpoidCompleted(this, new unsetlbmonitor_snmpoidCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Identical request shape to the snmpoid operation. Only the name string in Invoke and the
        // method name differ.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_snmpcommunity(string monitorname, monitortypeEnum type) {
            // Blocks the calling thread for the whole round trip; use the Async overloads to avoid
            // freezing a UI thread.
            object[] results = this.Invoke("unsetlbmonitor_snmpcommunity", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetlbmonitor_snmpcommunityAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_snmpcommunityAsync(monitorname, type, null);
        }
        
        // The three-argument overload is the one the two-argument form forwards to, so it holds
        // all the asynchronous setup for this operation.
        public void unsetlbmonitor_snmpcommunityAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_snmpcommunityOperationCompleted == null)) {
                this.unsetlbmonitor_snmpcommunityOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_snmpcommunityOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_snmpcommunity", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_snmpcommunityOperationCompleted, userState);
        }
        
        // Raises unsetlbmonitor_snmpcommunityCompleted with typed arguments, so a subscriber
        // doesn't need to unpack the raw object array.
        private void Onunsetlbmonitor_snmpcommunityOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_snmpcommunityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_snmpcommunityCompleted(this, new unsetlbmonitor_snmpcommunityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Same unset pattern. The returned simpleResult is whatever the server put in the return
        // element, deserialized without checks here.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_snmpthreshold(string monitorname, monitortypeEnum type) {
            // Any HTTP-level failure, such as a refused connection or a timeout, surfaces from
            // Invoke as a WebException rather than a SoapException.
            object[] results = this.Invoke("unsetlbmonitor_snmpthreshold", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetlbmonitor_snmpthresholdAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_snmpthresholdAsync(monitorname, type, null);
        }
        
        // Starting this operation doesn't wait for or cancel any other pending call on the
        // instance, as long as their userState values differ.
        public void unsetlbmonitor_snmpthresholdAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_snmpthresholdOperationCompleted == null)) {
                this.unsetlbmonitor_snmpthresholdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_snmpthresholdOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_snmpthreshold", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_snmpthresholdOperationCompleted, userState);
        }
        
        // Runs once per request started by the Async overloads, never for a synchronous
        // unsetlbmonitor_snmpthreshold call.
        private void Onunsetlbmonitor_snmpthresholdOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_snmpthresholdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_snmpthresholdCompleted(this, new unsetlbmonitor_snmpthresholdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Same two-parameter unset request. The enum value sent is whatever member the caller
        // passes, with no local validation against the monitor's actual type.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_snmpversion(string monitorname, monitortypeEnum type) {
            // Operation names are matched case-sensitively against the method, so the string must
            // keep exactly this lowercase and underscore spelling.
            object[] results = this.Invoke("unsetlbmonitor_snmpversion", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetlbmonitor_snmpversionAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_snmpversionAsync(monitorname, type, null);
        }
        
        // The cached delegate always targets this instance's handler, so completions are raised on
        // the client that started the call.
        public void unsetlbmonitor_snmpversionAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_snmpversionOperationCompleted == null)) {
                this.unsetlbmonitor_snmpversionOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_snmpversionOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_snmpversion", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_snmpversionOperationCompleted, userState);
        }
        
        // The Completed event for snmpversion is read once per completion, so subscribing or
        // unsubscribing while a call is in flight takes effect for that call.
        private void Onunsetlbmonitor_snmpversionOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_snmpversionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_snmpversionCompleted(this, new unsetlbmonitor_snmpversionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Last of the unset operations here. The same two identifying parameters go out, and a
        // simpleResult comes back.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_metrictable(string monitorname, monitortypeEnum type) {
            // No ref or out parameters exist, so the reply array for this call has exactly one
            // meaningful element, the return value.
            object[] results = this.Invoke("unsetlbmonitor_metrictable", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }
        
        public void unsetlbmonitor_metrictableAsync(string monitorname, monitortypeEnum type) {
            this.unsetlbmonitor_metrictableAsync(monitorname, type, null);
        }
        
        // Both the convenience form and this overload send through the single InvokeAsync call
        // below, so any change to the request belongs here.
        public void unsetlbmonitor_metrictableAsync(string monitorname, monitortypeEnum type, object userState) {
            if ((this.unsetlbmonitor_metrictableOperationCompleted == null)) {
                this.unsetlbmonitor_metrictableOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_metrictableOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_metrictable", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_metrictableOperationCompleted, userState);
        }
        
        // The event args wrap the base-class Results array as-is; reading the result from it is
        // left to the typed args class.
        private void Onunsetlbmonitor_metrictableOperationCompleted(object arg) {
            if ((this.unsetlbmonitor_metrictableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_metrictableCompleted(this, new unsetlbmonitor_metrictableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Sends four arguments in order: monitor name, service name, enable/disable state and
        // weight. weight is a uint written as xsd:unsignedInt, so it ranges from 0 to 4294967295,
        // and a negative number can't be passed at all.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult bindlbmonitor_service(string monitorname, string servicename, enabledisabledEnum state, uint weight) {
            // Invoke pairs array elements with parameters by position, so this array must keep the
            // signature's order: name, service, state, weight.
            object[] results = this.Invoke("bindlbmonitor_service", new object[] {
                        monitorname,
                        servicename,
                        state,
                        weight});
            return ((simpleResult)(results[0]));
        }
        
        // Forwards all four values unchanged and adds a null userState. Two overlapping calls of
        // this form therefore collide in the base class's pending list.
        public void bindlbmonitor_serviceAsync(string monitorname, string servicename, enabledisabledEnum state, uint weight) {
            this.bindlbmonitor_serviceAsync(monitorname, servicename, state, weight, null);
        }
        
        // Takes the same four values as the synchronous call plus userState, which is used only
        // for tracking and doesn't travel in the request.
        public void bindlbmonitor_serviceAsync(string monitorname, string servicename, enabledisabledEnum state, uint weight, object userState) {
            if ((this.bindlbmonitor_serviceOperationCompleted == null)) {
                this.bindlbmonitor_serviceOperationCompleted = new System.Threading.SendOrPostCallback(this.Onbindlbmonitor_serviceOperationCompleted);
            }
            this.InvokeAsync("bindlbmonitor_service", new object[] {
                        monitorname,
                        servicename,
                        state,
                        weight}, this.bindlbmonitor_serviceOperationCompleted, userState);
        }
        
        // Raises bindlbmonitor_serviceCompleted only for calls started through the Async
        // overloads; the synchronous bind returns its result directly.
        private void Onbindlbmonitor_serviceOperationCompleted(object arg) {
            if ((this.bindlbmonitor_serviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.bindlbmonitor_serviceCompleted(this, new bindlbmonitor_serviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // In RPC style, parameter names become request element names, so state2 and weight2 are
        // sent under exactly those names; renaming the C# parameters changes the request the
        // server receives.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult bindlbmonitor_servicegroup(string monitorname, string servicegroupname, enabledisabledEnum state2, uint weight2) {
            // Same four-slot layout as the service binding, with the service group name in slot 1
            // and the state2 and weight2 values in slots 2 and 3.
            object[] results = this.Invoke("bindlbmonitor_servicegroup", new object[] {
                        monitorname,
                        servicegroupname,
                        state2,
                        weight2});
            return ((simpleResult)(results[0]));
        }
        
        public void bindlbmonitor_servicegroupAsync(string monitorname, string servicegroupname, enabledisabledEnum state2, uint weight2) {
            this.bindlbmonitor_servicegroupAsync(monitorname, servicegroupname, state2, weight2, null);
        }
        
        // Uses its own cached delegate and event, separate from the service binding, even though
        // the argument layout matches.
        public void bindlbmonitor_servicegroupAsync(string monitorname, string servicegroupname, enabledisabledEnum state2, uint weight2, object userState) {
            if ((this.bindlbmonitor_servicegroupOperationCompleted == null)) {
                this.bindlbmonitor_servicegroupOperationCompleted = new System.Threading.SendOrPostCallback(this.Onbindlbmonitor_servicegroupOperationCompleted);
            }
            this.InvokeAsync("bindlbmonitor_servicegroup", new object[] {
                        monitorname,
                        servicegroupname,
                        state2,
                        weight2}, this.bindlbmonitor_servicegroupOperationCompleted, userState);
        }
        
        // The typed args are built from the same four base-class values as every other handler in
        // this class, in the same order.
        private void Onbindlbmonitor_servicegroupOperationCompleted(object arg) {
            if ((this.bindlbmonitor_servicegroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.bindlbmonitor_servicegroupCompleted(this, new bindlbmonitor_servicegroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // metricthreshold is a ulong written as xsd:unsignedLong, ranging from 0 to
        // 18446744073709551615, while metricweight is a uint. Both are boxed into the object
        // array, and the serializer picks each XML type from the parameter declaration.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult bindlbmonitor_metric(string monitorname, string metric, ulong metricthreshold, uint metricweight) {
            // Element order matters here as well: threshold in slot 2 and weight in slot 3.
            // Swapping the variables would still compile, because the array holds plain objects.
            object[] results = this.Invoke("bindlbmonitor_metric", new object[] {
                        monitorname,
                        metric,
                        metricthreshold,
                        metricweight});
            return ((simpleResult)(results[0]));
        }
        
        public void bindlbmonitor_metricAsync(string monitorname, string metric, ulong metricthreshold, uint metricweight) {
            this.bindlbmonitor_metricAsync(monitorname, metric, metricthreshold, metricweight, null);
        }
        
        // Same five parameters as the other Async overloads of this operation, with userState
        // last; the signature only wraps across two lines.
        public void bindlbmonitor_metricAsync(string monitorname, string metric, ulong metricthreshold, 
                uint metricweight, object userState) {
            if ((this.bindlbmonitor_metricOperationCompleted == null)) {
                this.bindlbmonitor_metricOperationCompleted = new System.Threading.SendOrPostCallback(this.Onbindlbmonitor_metricOperationCompleted);
            }
            // The request carries the threshold and weight exactly as given, and nothing here
            // checks their ranges beyond what the unsigned types allow.
            this.InvokeAsync("bindlbmonitor_metric", new object[] {
                        monitorname,
                        metric,
                        metricthreshold,
                        metricweight}, this.bindlbmonitor_metricOperationCompleted, userState);
        }
        
        // Posted once per request, whether the metric was bound, rejected by the server or
        // cancelled.
        private void Onbindlbmonitor_metricOperationCompleted(object arg) {
            if ((this.bindlbmonitor_metricCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.bindlbmonitor_metricCompleted(this, new bindlbmonitor_metricCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Unbinding sends only the two names that identify the binding; no state or weight is
        // sent.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unbindlbmonitor_service(string monitorname, string servicename) {
            // A two-element array matching the two parameters. A name the server doesn't know
            // comes back as a fault, which Invoke throws.
            object[] results = this.Invoke("unbindlbmonitor_service", new object[] {
                        monitorname,
                        servicename});
            return ((simpleResult)(results[0]));
        }
        
        public void unbindlbmonitor_serviceAsync(string monitorname, string servicename) {
            this.unbindlbmonitor_serviceAsync(monitorname, servicename, null);
        }
        
        // Tracks the request under userState like every asynchronous call here; a null state
        // occupies the single null slot in the pending list until this call completes.
        public void unbindlbmonitor_serviceAsync(string monitorname, string servicename, object userState) {
            if ((this.unbindlbmonitor_serviceOperationCompleted == null)) {
                this.unbindlbmonitor_serviceOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunbindlbmonitor_serviceOperationCompleted);
            }
            this.InvokeAsync("unbindlbmonitor_service", new object[] {
                        monitorname,
                        servicename}, this.unbindlbmonitor_serviceOperationCompleted, userState);
        }
        
        // Raises unbindlbmonitor_serviceCompleted. Its Error property carries the fault that the
        // synchronous form would have thrown.
        private void Onunbindlbmonitor_serviceOperationCompleted(object arg) {
            if ((this.unbindlbmonitor_serviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unbindlbmonitor_serviceCompleted(this, new unbindlbmonitor_serviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Service-group counterpart of unbindlbmonitor_service, with the same two-parameter
        // request and a simpleResult reply.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unbindlbmonitor_servicegroup(string monitorname, string servicegroupname) {
            // The group name goes in slot 1, under the element name servicegroupname taken from
            // the parameter.
            object[] results = this.Invoke("unbindlbmonitor_servicegroup", new object[] {
                        monitorname,
                        servicegroupname});
            return ((simpleResult)(results[0]));
        }
        
        public void unbindlbmonitor_servicegroupAsync(string monitorname, string servicegroupname) {
            this.unbindlbmonitor_servicegroupAsync(monitorname, servicegroupname, null);
        }
        
        // The completion for this call is delivered only to unbindlbmonitor_servicegroupCompleted
        // subscribers and never to the service unbind event.
        public void unbindlbmonitor_servicegroupAsync(string monitorname, string servicegroupname, object userState) {
            if ((this.unbindlbmonitor_servicegroupOperationCompleted == null)) {
                this.unbindlbmonitor_servicegroupOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunbindlbmonitor_servicegroupOperationCompleted);
            }
            this.InvokeAsync("unbindlbmonitor_servicegroup", new object[] {
                        monitorname,
                        servicegroupname}, this.unbindlbmonitor_servicegroupOperationCompleted, userState);
        }
        
        // Drops the outcome if nobody is subscribed. The server-side change may still have
        // happened even though nothing here reports it.
        private void Onunbindlbmonitor_servicegroupOperationCompleted(object arg) {
            if ((this.unbindlbmonitor_servicegroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unbindlbmonitor_servicegroupCompleted(this, new unbindlbmonitor_servicegroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Removes a metric binding identified by monitor name and metric name. The threshold and
        // weight used when binding are not needed to unbind.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unbindlbmonitor_metric(string monitorname, string metric) {
            // Sends the metric name as plain text, so it must match the name the server stored for
            // the binding.
            object[] results = this.Invoke("unbindlbmonitor_metric", new object[] {
                        monitorname,
                        metric});
            return ((simpleResult)(results[0]));
        }
        
        public void unbindlbmonitor_metricAsync(string monitorname, string metric) {
            this.unbindlbmonitor_metricAsync(monitorname, metric, null);
        }
        
        // A metric unbind can overlap with a metric bind on the same instance only if the two
        // calls use different userState values.
        public void unbindlbmonitor_metricAsync(string monitorname, string metric, object userState) {
            if ((this.unbindlbmonitor_metricOperationCompleted == null)) {
                this.unbindlbmonitor_metricOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunbindlbmonitor_metricOperationCompleted);
            }
            this.InvokeAsync("unbindlbmonitor_metric", new object[] {
                        monitorname,
                        metric}, this.unbindlbmonitor_metricOperationCompleted, userState);
        }
        
        // Final handler in this class. It follows the same pattern as the others: it checks for a
        // subscriber, casts the argument, then raises the typed event.
        private void Onunbindlbmonitor_metricOperationCompleted(object arg) {
            if ((this.unbindlbmonitor_metricCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The sender passed to the handler is this client, and the userState passed when
                // the call was started comes back unchanged in the arguments.
                this.unbindlbmonitor_metricCompleted(this, new unbindlbmonitor_metricCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
