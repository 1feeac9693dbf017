/*
 * Wraps the location-table and location-parameter operations of a SOAP configuration service as
 * client calls, each offered in a blocking form and an event-based asynchronous form. A blocking
 * method packs its arguments, in parameter order, into an object array, passes it to the base
 * class Invoke under the operation's name, and casts element zero of the reply. An asynchronous
 * method creates one SendOrPostCallback per operation the first time it is used, keeps it in a
 * field, and hands it with the same arguments to InvokeAsync. When the call ends that callback
 * wraps the InvokeCompletedEventArgs in an operation-specific event-args object and raises the
 * matching Completed event. The SoapInclude list lets the SOAP serializer handle values of each
 * listed type wherever a base type is declared in a message.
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
        public event setnsidletimeout_tcpcltCompletedEventHandler setnsidletimeout_tcpcltCompleted;
        
        /// <remarks/>
        public event setnsidletimeout_nontcpsvrcltCompletedEventHandler setnsidletimeout_nontcpsvrcltCompleted;
        
        /// <remarks/>
        public event unsetnsidletimeout_tcpsvrCompletedEventHandler unsetnsidletimeout_tcpsvrCompleted;
        
        /// <remarks/>
        public event unsetnsidletimeout_tcpcltCompletedEventHandler unsetnsidletimeout_tcpcltCompleted;
        
        /// <remarks/>
        public event unsetnsidletimeout_nontcpsvrcltCompletedEventHandler unsetnsidletimeout_nontcpsvrcltCompleted;
        
        /// <remarks/>
        public event getnsidletimeoutCompletedEventHandler getnsidletimeoutCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult clearlocationdata() {
            // Invoke looks up this method's SOAP metadata by the name string, so the string must
            // stay equal to the C# method name. The empty array means no SOAP parameters are sent.
            // The call blocks until the reply arrives, and a fault reply is thrown as an exception
            // instead of being returned.
            object[] results = this.Invoke("clearlocationdata", new object[0]);
            // Element zero holds the value deserialized from the element named "return". The cast
            // throws InvalidCastException if that value is of another type.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void clearlocationdataAsync() {
            // With a null userState the call has no key, so CancelAsync cannot single it out, and
            // its Completed event reports null as UserState.
            this.clearlocationdataAsync(null);
        }
        
        /// <remarks/>
        public void clearlocationdataAsync(object userState) {
            // The delegate is built only on the first asynchronous call on this instance and then
            // reused, so later calls don't allocate a new one.
            if ((this.clearlocationdataOperationCompleted == null)) {
                this.clearlocationdataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnclearlocationdataOperationCompleted);
            }
            // InvokeAsync returns at once, and the cached callback handles the reply later. The
            // base class posts that callback through the synchronization context current at this
            // call, so a caller on a UI thread gets the event on that thread. A non-null userState
            // keys the pending call, and the base class rejects a state object that another
            // pending call on this instance still uses.
            this.InvokeAsync("clearlocationdata", new object[0], this.clearlocationdataOperationCompleted, userState);
        }
        
        // Runs once for each asynchronous clearlocationdata call, whether the call succeeded,
        // failed or was cancelled.
        private void OnclearlocationdataOperationCompleted(object arg) {
            // If no handler is subscribed, the outcome is dropped, including any error, and
            // nothing is reported.
            if ((this.clearlocationdataCompleted != null)) {
                // The only caller is the InvokeAsync path, which supplies
                // InvokeCompletedEventArgs. Its Results field is the same object array that the
                // blocking form reads.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error, Cancelled and UserState are passed on unchanged. A handler can therefore
                // tell a failed or cancelled call from a good one and match it to the userState it
                // started with.
                this.clearlocationdataCompleted(this, new clearlocationdataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult addlocation(string ipfrom, string ipto, string preferredlocation) {
            // The three values go into the array in the same order as the parameters. RPC-style
            // serialization pairs each slot with the parameter at that position, so reordering
            // only the array or only the signature would send values under the wrong names. For
            // example, addlocation(a, b, c) sends ipfrom=a, ipto=b and preferredlocation=c.
            object[] results = this.Invoke("addlocation", new object[] {
                        ipfrom,
                        ipto,
                        preferredlocation});
            // No argument is checked on the client. Empty or null strings go out as given, and any
            // rejection comes back from the service as a thrown fault, not as a simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void addlocationAsync(string ipfrom, string ipto, string preferredlocation) {
            // Forwards with a null state, so both overloads share one cached callback and raise
            // one Completed event.
            this.addlocationAsync(ipfrom, ipto, preferredlocation, null);
        }
        
        /// <remarks/>
        public void addlocationAsync(string ipfrom, string ipto, string preferredlocation, object userState) {
            // The cached field belongs to this client instance, so separate NSConfigService
            // objects each build their own callback.
            if ((this.addlocationOperationCompleted == null)) {
                this.addlocationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddlocationOperationCompleted);
            }
            // The array order must match the blocking form, because InvokeAsync serializes with
            // the same metadata it finds under the name "addlocation".
            this.InvokeAsync("addlocation", new object[] {
                        ipfrom,
                        ipto,
                        preferredlocation}, this.addlocationOperationCompleted, userState);
        }
        
        // This is the completion path for addlocation. The results array it wraps has the
        // simpleResult in slot zero, as in the blocking form.
        private void OnaddlocationOperationCompleted(object arg) {
            if ((this.addlocationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The raw results array is passed on without a cast. Turning it into a typed value
                // is left to addlocationCompletedEventArgs.
                this.addlocationCompleted(this, new addlocationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult rmlocation(string ipfrom, string ipto) {
            // Removal sends only the two range bounds, ipfrom first and then ipto, with no
            // preferredlocation as addlocation has. The order has to match the method signature
            // for the same reason as in addlocation.
            object[] results = this.Invoke("rmlocation", new object[] {
                        ipfrom,
                        ipto});
            // A fault for a range the service rejects surfaces from Invoke as an exception, so
            // this cast only runs on a reply without a fault.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void rmlocationAsync(string ipfrom, string ipto) {
            // Null state: this rmlocation call cannot be cancelled on its own, and its event
            // reports no UserState.
            this.rmlocationAsync(ipfrom, ipto, null);
        }
        
        /// <remarks/>
        public void rmlocationAsync(string ipfrom, string ipto, object userState) {
            // The callback is created at most once per instance, on the first rmlocationAsync
            // call.
            if ((this.rmlocationOperationCompleted == null)) {
                this.rmlocationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrmlocationOperationCompleted);
            }
            // Same two-element array as the blocking rmlocation. The completion is delivered later
            // to OnrmlocationOperationCompleted.
            this.InvokeAsync("rmlocation", new object[] {
                        ipfrom,
                        ipto}, this.rmlocationOperationCompleted, userState);
        }
        
        // Receives the outcome of each asynchronous rmlocation call and turns it into an
        // rmlocationCompleted event.
        private void OnrmlocationOperationCompleted(object arg) {
            if ((this.rmlocationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A handler must check Error and Cancelled first, because the Results array is
                // only meaningful when the call succeeded.
                this.rmlocationCompleted(this, new rmlocationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getlocationResult getlocation(string ipfrom) {
            // A single-element array carries ipfrom. The operation takes no upper bound, unlike
            // addlocation and rmlocation.
            object[] results = this.Invoke("getlocation", new object[] {
                        ipfrom});
            // Unlike the other operations here, the reply is cast to getlocationResult, so callers
            // read the looked-up data from that type and not from simpleResult.
            return ((getlocationResult)(results[0]));
        }
        
        /// <remarks/>
        public void getlocationAsync(string ipfrom) {
            // Delegates with a null state, so the event's UserState is null and CancelAsync cannot
            // target this call.
            this.getlocationAsync(ipfrom, null);
        }
        
        /// <remarks/>
        public void getlocationAsync(string ipfrom, object userState) {
            // Lazy creation of the getlocation callback. Like the others, it is shared by every
            // asynchronous getlocation call on this instance.
            if ((this.getlocationOperationCompleted == null)) {
                this.getlocationOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetlocationOperationCompleted);
            }
            // ipfrom is the only argument, and InvokeAsync serializes it with the metadata found
            // under "getlocation".
            this.InvokeAsync("getlocation", new object[] {
                        ipfrom}, this.getlocationOperationCompleted, userState);
        }
        
        // Completion handler for getlocation. The results array it forwards holds the
        // getlocationResult in slot zero when no error occurred.
        private void OngetlocationOperationCompleted(object arg) {
            if ((this.getlocationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // getlocationCompletedEventArgs gets the results array, error, cancel flag and
                // state exactly as the base class reported them.
                this.getlocationCompleted(this, new getlocationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlocationparameter_context(proximitycontextEnum context) {
            // The enum value goes into the array as is, and the serializer writes it as its
            // enumeration text. An integer cast to proximitycontextEnum that matches no declared
            // member fails during serialization, before anything is sent.
            object[] results = this.Invoke("setlocationparameter_context", new object[] {
                        context});
            // The service answers a parameter change with the same simpleResult shape that
            // addlocation and rmlocation use.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlocationparameter_contextAsync(proximitycontextEnum context) {
            // Passes a null state, so completion is reported through
            // setlocationparameter_contextCompleted without a caller key.
            this.setlocationparameter_contextAsync(context, null);
        }
        
        /// <remarks/>
        public void setlocationparameter_contextAsync(proximitycontextEnum context, object userState) {
            // One cached callback per operation: this field is separate from those of the label
            // setters that follow.
            if ((this.setlocationparameter_contextOperationCompleted == null)) {
                this.setlocationparameter_contextOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlocationparameter_contextOperationCompleted);
            }
            // Sends the single enum argument under the name "setlocationparameter_context", which
            // must match the C# method name for the metadata lookup to succeed.
            this.InvokeAsync("setlocationparameter_context", new object[] {
                        context}, this.setlocationparameter_contextOperationCompleted, userState);
        }
        
        // Raises setlocationparameter_contextCompleted once the asynchronous context change has
        // finished or failed.
        private void Onsetlocationparameter_contextOperationCompleted(object arg) {
            if ((this.setlocationparameter_contextCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The outcome is passed on unchanged. An error from the service is reported
                // through the Error field, not thrown here.
                this.setlocationparameter_contextCompleted(this, new setlocationparameter_contextCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlocationparameter_q1label(string q1label) {
            // The first of six label setters with the same shape. Each sends one string under its
            // own operation name, so the name string, the method name and the parameter must be
            // changed together.
            object[] results = this.Invoke("setlocationparameter_q1label", new object[] {
                        q1label});
            // The simpleResult cast assumes the reply's return element deserializes to that type,
            // as in the other setters.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlocationparameter_q1labelAsync(string q1label) {
            // Null-state overload for the q1label setter, sharing its callback and event.
            this.setlocationparameter_q1labelAsync(q1label, null);
        }
        
        /// <remarks/>
        public void setlocationparameter_q1labelAsync(string q1label, object userState) {
            // The callback for q1label is built once and kept for every later asynchronous q1label
            // call on this instance.
            if ((this.setlocationparameter_q1labelOperationCompleted == null)) {
                this.setlocationparameter_q1labelOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlocationparameter_q1labelOperationCompleted);
            }
            // The one-element array holds q1label. The service receives the string exactly as
            // passed, since the client does no trimming or checking.
            this.InvokeAsync("setlocationparameter_q1label", new object[] {
                        q1label}, this.setlocationparameter_q1labelOperationCompleted, userState);
        }
        
        // Completion handler for the q1label setter. It only acts when
        // setlocationparameter_q1labelCompleted has subscribers.
        private void Onsetlocationparameter_q1labelOperationCompleted(object arg) {
            if ((this.setlocationparameter_q1labelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event-args object is built from the four completion fields in the order that
                // its constructor takes them.
                this.setlocationparameter_q1labelCompleted(this, new setlocationparameter_q1labelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlocationparameter_q2label(string q2label) {
            // Second label setter. It differs from the q1label one only in the operation name and
            // the parameter it carries.
            object[] results = this.Invoke("setlocationparameter_q2label", new object[] {
                        q2label});
            // Element zero of the reply becomes the simpleResult status for the q2label change.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlocationparameter_q2labelAsync(string q2label) {
            // With no state object, this call's completion cannot be told apart from another
            // pending q2label call by UserState.
            this.setlocationparameter_q2labelAsync(q2label, null);
        }
        
        /// <remarks/>
        public void setlocationparameter_q2labelAsync(string q2label, object userState) {
            // Lazily creates the q2label callback, so one delegate serves every asynchronous
            // q2label call.
            if ((this.setlocationparameter_q2labelOperationCompleted == null)) {
                this.setlocationparameter_q2labelOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlocationparameter_q2labelOperationCompleted);
            }
            // Sends q2label under "setlocationparameter_q2label". A typo in the string would make
            // the metadata lookup fail at call time, not at compile time.
            this.InvokeAsync("setlocationparameter_q2label", new object[] {
                        q2label}, this.setlocationparameter_q2labelOperationCompleted, userState);
        }
        
        // Turns the base class completion for q2label into a setlocationparameter_q2labelCompleted
        // event.
        private void Onsetlocationparameter_q2labelOperationCompleted(object arg) {
            if ((this.setlocationparameter_q2labelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Cancelled stays true only for calls stopped through CancelAsync with their
                // userState, so handlers should check it before reading results.
                this.setlocationparameter_q2labelCompleted(this, new setlocationparameter_q2labelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlocationparameter_q3label(string q3label) {
            // Third label setter. It follows the same one-string pattern, under the name
            // "setlocationparameter_q3label".
            object[] results = this.Invoke("setlocationparameter_q3label", new object[] {
                        q3label});
            // If the service replies with a fault, Invoke throws and this cast is never reached.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlocationparameter_q3labelAsync(string q3label) {
            // Forwards to the overload that takes a state, so there is a single code path for
            // asynchronous q3label calls.
            this.setlocationparameter_q3labelAsync(q3label, null);
        }
        
        /// <remarks/>
        public void setlocationparameter_q3labelAsync(string q3label, object userState) {
            // Per-instance, first-use creation of the q3label callback, matching the other
            // operations.
            if ((this.setlocationparameter_q3labelOperationCompleted == null)) {
                this.setlocationparameter_q3labelOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlocationparameter_q3labelOperationCompleted);
            }
            // The q3label string travels alone in the parameter array, in the position of the
            // method's only parameter.
            this.InvokeAsync("setlocationparameter_q3label", new object[] {
                        q3label}, this.setlocationparameter_q3labelOperationCompleted, userState);
        }
        
        // Completion path for q3label. With no subscriber, even a failed call goes unreported.
        private void Onsetlocationparameter_q3labelOperationCompleted(object arg) {
            if ((this.setlocationparameter_q3labelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers of setlocationparameter_q3labelCompleted receive this client as sender,
                // so one handler can serve several client instances.
                this.setlocationparameter_q3labelCompleted(this, new setlocationparameter_q3labelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlocationparameter_q4label(string q4label) {
            // Fourth label setter. The operation name and the parameter name carry the same index,
            // which keeps the pattern easy to extend.
            object[] results = this.Invoke("setlocationparameter_q4label", new object[] {
                        q4label});
            // The status reply is cast the same way as for the other label setters.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlocationparameter_q4labelAsync(string q4label) {
            // Null state, so the event for this q4label call reports no UserState to match
            // against.
            this.setlocationparameter_q4labelAsync(q4label, null);
        }
        
        /// <remarks/>
        public void setlocationparameter_q4labelAsync(string q4label, object userState) {
            // The q4label callback is built on the first use and reused after that.
            if ((this.setlocationparameter_q4labelOperationCompleted == null)) {
                this.setlocationparameter_q4labelOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlocationparameter_q4labelOperationCompleted);
            }
            // Arguments and callback go to InvokeAsync together. The callback runs after the
            // reply, not before this method returns.
            this.InvokeAsync("setlocationparameter_q4label", new object[] {
                        q4label}, this.setlocationparameter_q4labelOperationCompleted, userState);
        }
        
        // Raises setlocationparameter_q4labelCompleted with whatever the base class reported for
        // the finished call.
        private void Onsetlocationparameter_q4labelOperationCompleted(object arg) {
            if ((this.setlocationparameter_q4labelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are wrapped without inspection, so error
                // handling is entirely up to the subscriber.
                this.setlocationparameter_q4labelCompleted(this, new setlocationparameter_q4labelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlocationparameter_q5label(string q5label) {
            // Fifth label setter, sending q5label as its only argument.
            object[] results = this.Invoke("setlocationparameter_q5label", new object[] {
                        q5label});
            // The simpleResult returned here reports the outcome of setting q5label.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlocationparameter_q5labelAsync(string q5label) {
            // Delegates to the state-taking form with null, the same as the other
            // parameterless-state overloads.
            this.setlocationparameter_q5labelAsync(q5label, null);
        }
        
        /// <remarks/>
        public void setlocationparameter_q5labelAsync(string q5label, object userState) {
            // A separate cached callback for q5label. Sharing a field between operations would
            // route completions to the wrong event.
            if ((this.setlocationparameter_q5labelOperationCompleted == null)) {
                this.setlocationparameter_q5labelOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlocationparameter_q5labelOperationCompleted);
            }
            // The name string selects the q5label operation, and the array supplies its single
            // value.
            this.InvokeAsync("setlocationparameter_q5label", new object[] {
                        q5label}, this.setlocationparameter_q5labelOperationCompleted, userState);
        }
        
        // Completion handler for q5label. Nothing is raised when
        // setlocationparameter_q5labelCompleted has no handlers.
        private void Onsetlocationparameter_q5labelOperationCompleted(object arg) {
            if ((this.setlocationparameter_q5labelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event-args type for q5label is built from the completion data exactly as for
                // the other setters.
                this.setlocationparameter_q5labelCompleted(this, new setlocationparameter_q5labelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlocationparameter_q6label(string q6label) {
            // Last of the six label setters. It sends q6label under
            // "setlocationparameter_q6label".
            object[] results = this.Invoke("setlocationparameter_q6label", new object[] {
                        q6label});
            // Element zero of the reply is the status for the q6label change.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlocationparameter_q6labelAsync(string q6label) {
            // Starts an asynchronous q6label change with no caller key.
            this.setlocationparameter_q6labelAsync(q6label, null);
        }
        
        /// <remarks/>
        public void setlocationparameter_q6labelAsync(string q6label, object userState) {
            // The q6label callback is cached after the first asynchronous call on this instance.
            if ((this.setlocationparameter_q6labelOperationCompleted == null)) {
                this.setlocationparameter_q6labelOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlocationparameter_q6labelOperationCompleted);
            }
            // Passes q6label and the cached callback. The method returns before the service has
            // answered.
            this.InvokeAsync("setlocationparameter_q6label", new object[] {
                        q6label}, this.setlocationparameter_q6labelOperationCompleted, userState);
        }
        
        // Delivers the end of an asynchronous q6label call to
        // setlocationparameter_q6labelCompleted subscribers.
        private void Onsetlocationparameter_q6labelOperationCompleted(object arg) {
            if ((this.setlocationparameter_q6labelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled travel with the results, so a subscriber sees failures only
                // by checking them.
                this.setlocationparameter_q6labelCompleted(this, new setlocationparameter_q6labelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlocationparameter_context() {
            // The unset operations carry no arguments, so an empty array is sent, and the
            // operation name alone selects the context setting to unset.
            object[] results = this.Invoke("unsetlocationparameter_context", new object[0]);
            // The status of the unset comes back as a simpleResult, the same as for the setters.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlocationparameter_contextAsync() {
            // Null state for the asynchronous context unset.
            this.unsetlocationparameter_contextAsync(null);
        }
        
        /// <remarks/>
        public void unsetlocationparameter_contextAsync(object userState) {
            // The unset operation has its own cached callback, separate from the one used by
            // setlocationparameter_context.
            if ((this.unsetlocationparameter_contextOperationCompleted == null)) {
                this.unsetlocationparameter_contextOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlocationparameter_contextOperationCompleted);
            }
            // Sends the parameterless unset request and returns at once, and the reply is handled
            // by the cached callback.
            this.InvokeAsync("unsetlocationparameter_context", new object[0], this.unsetlocationparameter_contextOperationCompleted, userState);
        }
        
        // Raises unsetlocationparameter_contextCompleted when the asynchronous unset finishes,
        // fails or is cancelled.
        private void Onunsetlocationparameter_contextOperationCompleted(object arg) {
            if ((this.unsetlocationparameter_contextCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Completion data is forwarded unchanged in the event args.
                this.unsetlocationparameter_contextCompleted(this, new unsetlocationparameter_contextCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlocationparameter_q1label() {
            // Parameterless unset for q1label. The empty array and the operation name are all the
            // request carries.
            object[] results = this.Invoke("unsetlocationparameter_q1label", new object[0]);
            // Returns the service's status for clearing the q1label setting.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlocationparameter_q1labelAsync() {
            // Asynchronous q1label unset with no state object.
            this.unsetlocationparameter_q1labelAsync(null);
        }
        
        /// <remarks/>
        public void unsetlocationparameter_q1labelAsync(object userState) {
            // Builds the q1label-unset callback once per instance.
            if ((this.unsetlocationparameter_q1labelOperationCompleted == null)) {
                this.unsetlocationparameter_q1labelOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlocationparameter_q1labelOperationCompleted);
            }
            // No arguments are sent, and the name string must match this class's method name for
            // InvokeAsync to find its metadata.
            this.InvokeAsync("unsetlocationparameter_q1label", new object[0], this.unsetlocationparameter_q1labelOperationCompleted, userState);
        }
        
        // Completion handler that raises unsetlocationparameter_q1labelCompleted if any handler is
        // attached.
        private void Onunsetlocationparameter_q1labelOperationCompleted(object arg) {
            if ((this.unsetlocationparameter_q1labelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the finished call's results, error, cancel flag and state for the
                // subscriber.
                this.unsetlocationparameter_q1labelCompleted(this, new unsetlocationparameter_q1labelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlocationparameter_q2label() {
            // Unsets the q2label setting. Like the other unset calls it sends no value.
            object[] results = this.Invoke("unsetlocationparameter_q2label", new object[0]);
            // The reply's return element is cast to simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlocationparameter_q2labelAsync() {
            // Null-state form of the q2label unset.
            this.unsetlocationparameter_q2labelAsync(null);
        }
        
        /// <remarks/>
        public void unsetlocationparameter_q2labelAsync(object userState) {
            // One-time creation of the q2label-unset callback.
            if ((this.unsetlocationparameter_q2labelOperationCompleted == null)) {
                this.unsetlocationparameter_q2labelOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlocationparameter_q2labelOperationCompleted);
            }
            // Starts the parameterless q2label unset without waiting for the reply.
            this.InvokeAsync("unsetlocationparameter_q2label", new object[0], this.unsetlocationparameter_q2labelOperationCompleted, userState);
        }
        
        // Raises unsetlocationparameter_q2labelCompleted when the asynchronous call ends.
        private void Onunsetlocationparameter_q2labelOperationCompleted(object arg) {
            if ((this.unsetlocationparameter_q2labelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers receive the outcome unchanged, including any error from the service.
                this.unsetlocationparameter_q2labelCompleted(this, new unsetlocationparameter_q2labelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlocationparameter_q3label() {
            // Unsets the q3label setting with an empty parameter array.
            object[] results = this.Invoke("unsetlocationparameter_q3label", new object[0]);
            // A fault reply makes Invoke throw, so this cast only runs on a normal reply.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlocationparameter_q3labelAsync() {
            // Asynchronous q3label unset with no caller key.
            this.unsetlocationparameter_q3labelAsync(null);
        }
        
        /// <remarks/>
        public void unsetlocationparameter_q3labelAsync(object userState) {
            // The q3label-unset callback is cached in its own field after the first call.
            if ((this.unsetlocationparameter_q3labelOperationCompleted == null)) {
                this.unsetlocationparameter_q3labelOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlocationparameter_q3labelOperationCompleted);
            }
            // Sends the request by name with no arguments and returns before the reply arrives.
            this.InvokeAsync("unsetlocationparameter_q3label", new object[0], this.unsetlocationparameter_q3labelOperationCompleted, userState);
        }
        
        // Forwards the end of an asynchronous q3label unset to its Completed event.
        private void Onunsetlocationparameter_q3labelOperationCompleted(object arg) {
            if ((this.unsetlocationparameter_q3labelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Cancelled and Error tell a subscriber whether the Results array can be used.
                this.unsetlocationparameter_q3labelCompleted(this, new unsetlocationparameter_q3labelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlocationparameter_q4label() {
            // Unsets the q4label setting. The request body holds only the operation element.
            object[] results = this.Invoke("unsetlocationparameter_q4label", new object[0]);
            // Element zero is the simpleResult status of the unset.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlocationparameter_q4labelAsync() {
            // Null-state overload for the q4label unset.
            this.unsetlocationparameter_q4labelAsync(null);
        }
        
        /// <remarks/>
        public void unsetlocationparameter_q4labelAsync(object userState) {
            // Builds the q4label-unset callback on the first asynchronous use.
            if ((this.unsetlocationparameter_q4labelOperationCompleted == null)) {
                this.unsetlocationparameter_q4labelOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlocationparameter_q4labelOperationCompleted);
            }
            // Parameterless asynchronous request, completed later through the cached callback.
            this.InvokeAsync("unsetlocationparameter_q4label", new object[0], this.unsetlocationparameter_q4labelOperationCompleted, userState);
        }
        
        // Raises unsetlocationparameter_q4labelCompleted when handlers are attached.
        private void Onunsetlocationparameter_q4labelOperationCompleted(object arg) {
            if ((this.unsetlocationparameter_q4labelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The completion values are copied into the operation-specific event args.
                this.unsetlocationparameter_q4labelCompleted(this, new unsetlocationparameter_q4labelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlocationparameter_q5label() {
            // Unsets the q5label setting by name, with no arguments.
            object[] results = this.Invoke("unsetlocationparameter_q5label", new object[0]);
            // Returns the status that the service reports for the q5label unset.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlocationparameter_q5labelAsync() {
            // Starts an asynchronous q5label unset with a null state.
            this.unsetlocationparameter_q5labelAsync(null);
        }
        
        /// <remarks/>
        public void unsetlocationparameter_q5labelAsync(object userState) {
            // The callback for the q5label unset is created at most once per instance.
            if ((this.unsetlocationparameter_q5labelOperationCompleted == null)) {
                this.unsetlocationparameter_q5labelOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlocationparameter_q5labelOperationCompleted);
            }
            // Sends the q5label unset and returns at once.
            this.InvokeAsync("unsetlocationparameter_q5label", new object[0], this.unsetlocationparameter_q5labelOperationCompleted, userState);
        }
        
        // Completion handler for the q5label unset. It does nothing without subscribers.
        private void Onunsetlocationparameter_q5labelOperationCompleted(object arg) {
            if ((this.unsetlocationparameter_q5labelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards the results, error, cancel flag and state to the handlers.
                this.unsetlocationparameter_q5labelCompleted(this, new unsetlocationparameter_q5labelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlocationparameter_q6label() {
            // Unsets the last label setting, q6label, again with an empty parameter array.
            object[] results = this.Invoke("unsetlocationparameter_q6label", new object[0]);
            // The simpleResult cast matches the return type declared on this method.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlocationparameter_q6labelAsync() {
            // Null-state form of the q6label unset, sharing the callback of the overload below.
            this.unsetlocationparameter_q6labelAsync(null);
        }
        
        /// <remarks/>
        public void unsetlocationparameter_q6labelAsync(object userState) {
            // Creates the q6label-unset callback only when the field is still empty.
            if ((this.unsetlocationparameter_q6labelOperationCompleted == null)) {
                this.unsetlocationparameter_q6labelOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlocationparameter_q6labelOperationCompleted);
            }
            // Sends the parameterless unset for q6label. Its completion is routed through the
            // cached callback, which InvokeAsync posts on the captured context once the reply or
            // an error arrives.
            this.InvokeAsync("unsetlocationparameter_q6label", new object[0], this.unsetlocationparameter_q6labelOperationCompleted, userState);
        }
    }
}
