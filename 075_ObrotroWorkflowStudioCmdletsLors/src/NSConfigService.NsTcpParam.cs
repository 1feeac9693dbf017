/*
 * Reads, sets and resets TCP and HTTP parameters on a remote configuration service over SOAP, as
 * part of the NSConfigService client class. Each operation has a blocking method that passes its
 * arguments to Invoke and casts the first returned element. It also has a pair of Async overloads,
 * where the shorter one forwards a null user state to the longer one. The longer overload creates
 * a SendOrPostCallback on first use, keeps it in a field and hands it to InvokeAsync. When the
 * request ends, the matching On...OperationCompleted method turns InvokeCompletedEventArgs into a
 * typed event-args object and raises the ...Completed event if it has subscribers. Set calls carry
 * one value, unset calls carry none, and getnstcpparam returns a getnstcpparamResult instead of a
 * simpleResult, while the SoapInclude list lets the serializer recognise the listed types in
 * encoded messages.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(location))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(locationfile))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(locationparameter))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(server))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(service))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(servicegroup))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(clioutput))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbvserver))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbroute))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbmonitor))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbgroup))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbmonbindings))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbsipparameters))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbmetrictable))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbwlm))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(vlan))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(vrid))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(route6))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nd6))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ipv6))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsns))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nslicense))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsversion))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsconnectiontable))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nspersistencesession))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsconfig))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nshostname))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsacl))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsfeature))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsip6))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsip))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsmode))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsspparams))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nstcpbufparam))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nstcpparam))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nshttpparam))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsweblogparam))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsratecontrol))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsrpcnode))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsidletimeout))]
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        public void setnstcpparam_wsAsync(enabledisabledEnum ws, object userState) {
            // The completion delegate is built only the first time this method runs on a given
            // client instance. Every later call reuses the one stored in the field, so all pending
            // ws requests share one handler and are told apart only by userState.
            if ((this.setnstcpparam_wsOperationCompleted == null)) {
                // The delegate targets Onsetnstcpparam_wsOperationCompleted, which is where the
                // base class delivers the outcome of the request started below.
                this.setnstcpparam_wsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnstcpparam_wsOperationCompleted);
            }
            // The operation name must match a method on this class that carries the SOAP
            // attributes, because the base class finds the operation's metadata by that name.
            // Renaming either one without the other breaks the call at run time. InvokeAsync
            // returns at once, and userState is handed back untouched in the completion arguments.
            this.InvokeAsync("setnstcpparam_ws", new object[] {
                        ws}, this.setnstcpparam_wsOperationCompleted, userState);
        }
        
        // Runs when the asynchronous setnstcpparam_ws request finishes, whether it succeeded,
        // failed or was cancelled. arg carries all of those outcomes in one object.
        private void Onsetnstcpparam_wsOperationCompleted(object arg) {
            // With no subscriber the completion ends here, so the result and any error from the
            // server are discarded without being reported.
            if ((this.setnstcpparam_wsCompleted != null)) {
                // InvokeAsync gives its callback an InvokeCompletedEventArgs, so this cast matches
                // what the base class sends.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState go into the typed event args, with this
                // client as sender. Handlers should check Error and Cancelled before reading the
                // result.
                this.setnstcpparam_wsCompleted(this, new setnstcpparam_wsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnstcpparam_wsval(uint wsval) {
            // Blocks until the server replies. The single unsigned wsval is sent as the one
            // parameter of an RPC request named by this string. A SOAP fault from the server comes
            // back as an exception thrown by Invoke, not as a returned value.
            object[] results = this.Invoke("setnstcpparam_wsval", new object[] {
                        wsval});
            // The method declares one return value, taken from the element named return. That
            // value arrives as the first and only entry of results and is cast to simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnstcpparam_wsvalAsync(uint wsval) {
            // Passing null as the user state means completions started through this overload
            // cannot be told apart by UserState from other calls that also passed null.
            this.setnstcpparam_wsvalAsync(wsval, null);
        }
        
        /// <remarks/>
        public void setnstcpparam_wsvalAsync(uint wsval, object userState) {
            // The callback field is checked and filled here, so the delegate is allocated once per
            // client and not on every call.
            if ((this.setnstcpparam_wsvalOperationCompleted == null)) {
                // The delegate wraps Onsetnstcpparam_wsvalOperationCompleted, which converts the
                // base class's generic completion data into the wsval-specific event.
                this.setnstcpparam_wsvalOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnstcpparam_wsvalOperationCompleted);
            }
            // For example, wsval 5 travels as the single element of a one-item parameter array.
            // The base class sends the request in the background and later calls the stored
            // callback with the result, error or cancellation and the same userState.
            this.InvokeAsync("setnstcpparam_wsval", new object[] {
                        wsval}, this.setnstcpparam_wsvalOperationCompleted, userState);
        }
        
        // Handles completion of setnstcpparam_wsval. It is reached only through the delegate
        // handed to InvokeAsync above.
        private void Onsetnstcpparam_wsvalOperationCompleted(object arg) {
            // If no handler has been attached to setnstcpparam_wsvalCompleted, nothing is raised
            // and the outcome of the request is not seen by the caller.
            if ((this.setnstcpparam_wsvalCompleted != null)) {
                // The argument is the base class's InvokeCompletedEventArgs, cast back from object
                // because SendOrPostCallback takes an untyped state.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed event args receive the raw result array and the error, cancel and
                // user-state values as they came from the base class.
                this.setnstcpparam_wsvalCompleted(this, new setnstcpparam_wsvalCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnstcpparam_sack(enabledisabledEnum sack) {
            // sack is an enabledisabledEnum value that is serialised into the SOAP body as the
            // only argument. The call blocks this thread until a reply or fault arrives.
            object[] results = this.Invoke("setnstcpparam_sack", new object[] {
                        sack});
            // The first entry of results holds the deserialised return element, and the method
            // hands it back as a simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnstcpparam_sackAsync(enabledisabledEnum sack) {
            // Delegates to the two-argument overload with no user state, so both overloads share
            // the same callback field and completion path.
            this.setnstcpparam_sackAsync(sack, null);
        }
        
        /// <remarks/>
        public void setnstcpparam_sackAsync(enabledisabledEnum sack, object userState) {
            // The cached delegate is created lazily on first use. A second caller finds the field
            // already set and reuses it.
            if ((this.setnstcpparam_sackOperationCompleted == null)) {
                // It binds Onsetnstcpparam_sackOperationCompleted to this instance, so completions
                // are reported on the client that started them.
                this.setnstcpparam_sackOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnstcpparam_sackOperationCompleted);
            }
            // The operation name and argument array follow the same layout as the blocking call,
            // so the server cannot distinguish a synchronous sack request from an asynchronous
            // one.
            this.InvokeAsync("setnstcpparam_sack", new object[] {
                        sack}, this.setnstcpparam_sackOperationCompleted, userState);
        }
        
        // Receives the completion of setnstcpparam_sack from the base class once the background
        // request ends.
        private void Onsetnstcpparam_sackOperationCompleted(object arg) {
            // The event is raised only when at least one subscriber exists, and otherwise the
            // completion is ignored.
            if ((this.setnstcpparam_sackCompleted != null)) {
                // Recovers the base class's completion data from the untyped callback argument.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises setnstcpparam_sackCompleted with the request's results, error,
                // cancellation flag and the userState passed to the Async call.
                this.setnstcpparam_sackCompleted(this, new setnstcpparam_sackCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnstcpparam_maxburst(uint maxburst) {
            // maxburst is sent as one unsigned value. For example, maxburst 6 becomes a
            // one-element array {6}, and the server's answer returns through Invoke.
            object[] results = this.Invoke("setnstcpparam_maxburst", new object[] {
                        maxburst});
            // Only the first entry of results is used, because the reply's single return element
            // becomes the method's simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnstcpparam_maxburstAsync(uint maxburst) {
            // Same operation as the two-argument overload, with a null user state to pass back on
            // completion.
            this.setnstcpparam_maxburstAsync(maxburst, null);
        }
        
        /// <remarks/>
        public void setnstcpparam_maxburstAsync(uint maxburst, object userState) {
            // Creating the delegate once keeps one callback instance per client for every maxburst
            // request issued from it.
            if ((this.setnstcpparam_maxburstOperationCompleted == null)) {
                // Onsetnstcpparam_maxburstOperationCompleted is the target, and it is the only
                // place where results of the asynchronous maxburst call are published.
                this.setnstcpparam_maxburstOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnstcpparam_maxburstOperationCompleted);
            }
            // Starts the request without waiting. The userState given here is returned in the
            // completion arguments so a caller can match replies to requests.
            this.InvokeAsync("setnstcpparam_maxburst", new object[] {
                        maxburst}, this.setnstcpparam_maxburstOperationCompleted, userState);
        }
        
        // Completion handler for setnstcpparam_maxburst, invoked with the base class's
        // InvokeCompletedEventArgs.
        private void Onsetnstcpparam_maxburstOperationCompleted(object arg) {
            // When nobody listens on setnstcpparam_maxburstCompleted, the result, error or
            // cancellation is dropped here.
            if ((this.setnstcpparam_maxburstCompleted != null)) {
                // Casts the callback argument back to the type InvokeAsync passes.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds the maxburst-specific event args from the generic completion data and
                // raises the event with this client as sender.
                this.setnstcpparam_maxburstCompleted(this, new setnstcpparam_maxburstCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnstcpparam_initialcwnd(uint initialcwnd) {
            // initialcwnd is sent as a single unsigned argument, and the thread waits for the
            // server's simpleResult or an exception.
            object[] results = this.Invoke("setnstcpparam_initialcwnd", new object[] {
                        initialcwnd});
            // The return element arrives as the first object in results and is cast to
            // simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnstcpparam_initialcwndAsync(uint initialcwnd) {
            // Forwards to the overload that takes userState, supplying null.
            this.setnstcpparam_initialcwndAsync(initialcwnd, null);
        }
        
        /// <remarks/>
        public void setnstcpparam_initialcwndAsync(uint initialcwnd, object userState) {
            // The field holding the callback starts empty and is filled on the first asynchronous
            // initialcwnd call, after which it stays set.
            if ((this.setnstcpparam_initialcwndOperationCompleted == null)) {
                // The stored delegate calls back into
                // Onsetnstcpparam_initialcwndOperationCompleted on this instance.
                this.setnstcpparam_initialcwndOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnstcpparam_initialcwndOperationCompleted);
            }
            // The one-element argument array carries initialcwnd, and the call returns before the
            // server answers.
            this.InvokeAsync("setnstcpparam_initialcwnd", new object[] {
                        initialcwnd}, this.setnstcpparam_initialcwndOperationCompleted, userState);
        }
        
        // Called by the base class when the initialcwnd request completes or fails.
        private void Onsetnstcpparam_initialcwndOperationCompleted(object arg) {
            // No subscriber means no notification, including for errors raised by the request.
            if ((this.setnstcpparam_initialcwndCompleted != null)) {
                // The untyped argument is the completion data produced by InvokeAsync.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the completion data in setnstcpparam_initialcwndCompletedEventArgs and
                // raises setnstcpparam_initialcwndCompleted.
                this.setnstcpparam_initialcwndCompleted(this, new setnstcpparam_initialcwndCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnstcpparam_recvbuffsize(uint recvbuffsize) {
            // recvbuffsize is passed as one unsigned parameter. For example, 8190 is sent as the
            // only element of the argument array, and the method waits for the reply.
            object[] results = this.Invoke("setnstcpparam_recvbuffsize", new object[] {
                        recvbuffsize});
            // results holds one entry because the operation declares one return value, and that
            // entry is the simpleResult handed back.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnstcpparam_recvbuffsizeAsync(uint recvbuffsize) {
            // Shorter overload that supplies null for userState and relies on the longer one for
            // the rest.
            this.setnstcpparam_recvbuffsizeAsync(recvbuffsize, null);
        }
        
        /// <remarks/>
        public void setnstcpparam_recvbuffsizeAsync(uint recvbuffsize, object userState) {
            // The delegate is made once and kept, so repeated recvbuffsize calls do not allocate a
            // new callback each time.
            if ((this.setnstcpparam_recvbuffsizeOperationCompleted == null)) {
                // Binds Onsetnstcpparam_recvbuffsizeOperationCompleted as the handler for every
                // asynchronous recvbuffsize completion.
                this.setnstcpparam_recvbuffsizeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnstcpparam_recvbuffsizeOperationCompleted);
            }
            // The request goes out in the background, and the outcome comes back through the
            // stored callback with this userState.
            this.InvokeAsync("setnstcpparam_recvbuffsize", new object[] {
                        recvbuffsize}, this.setnstcpparam_recvbuffsizeOperationCompleted, userState);
        }
        
        // Completion entry point for setnstcpparam_recvbuffsize.
        private void Onsetnstcpparam_recvbuffsizeOperationCompleted(object arg) {
            // Only a subscribed setnstcpparam_recvbuffsizeCompleted event receives the outcome,
            // and otherwise it is lost.
            if ((this.setnstcpparam_recvbuffsizeCompleted != null)) {
                // Takes the completion data back from the untyped state object.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes results, error, cancellation and user state into the typed event args and
                // raises the event.
                this.setnstcpparam_recvbuffsizeCompleted(this, new setnstcpparam_recvbuffsizeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnstcpparam_ws() {
            // Sends unsetnstcpparam_ws with an empty argument array, so the request contains only
            // the operation element and no values. The call blocks until the reply.
            object[] results = this.Invoke("unsetnstcpparam_ws", new object[0]);
            // Like the set calls, the answer is the first element of results, returned as a
            // simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnstcpparam_wsAsync() {
            // Passes null as the user state to the overload that does the work.
            this.unsetnstcpparam_wsAsync(null);
        }
        
        /// <remarks/>
        public void unsetnstcpparam_wsAsync(object userState) {
            // The callback for unset ws calls is kept separately from the one for set ws calls, so
            // each operation reports through its own event.
            if ((this.unsetnstcpparam_wsOperationCompleted == null)) {
                // The stored delegate points to Onunsetnstcpparam_wsOperationCompleted.
                this.unsetnstcpparam_wsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnstcpparam_wsOperationCompleted);
            }
            // No parameters are sent, since new object[0] has length 0, and only userState
            // accompanies the request through to completion.
            this.InvokeAsync("unsetnstcpparam_ws", new object[0], this.unsetnstcpparam_wsOperationCompleted, userState);
        }
        
        // Runs when the asynchronous unset of ws completes.
        private void Onunsetnstcpparam_wsOperationCompleted(object arg) {
            // The event is raised only if it has subscribers.
            if ((this.unsetnstcpparam_wsCompleted != null)) {
                // Recovers the InvokeCompletedEventArgs from the callback argument.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises unsetnstcpparam_wsCompleted with the request's outcome and userState.
                this.unsetnstcpparam_wsCompleted(this, new unsetnstcpparam_wsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnstcpparam_wsval() {
            // Resets wsval through a parameterless request and waits for the server's answer.
            object[] results = this.Invoke("unsetnstcpparam_wsval", new object[0]);
            // The single returned element is cast to simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnstcpparam_wsvalAsync() {
            // Delegates with a null userState.
            this.unsetnstcpparam_wsvalAsync(null);
        }
        
        /// <remarks/>
        public void unsetnstcpparam_wsvalAsync(object userState) {
            // First use creates the delegate, and later calls reuse it from the field.
            if ((this.unsetnstcpparam_wsvalOperationCompleted == null)) {
                this.unsetnstcpparam_wsvalOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnstcpparam_wsvalOperationCompleted);
            }
            // Starts the parameterless request and returns immediately.
            this.InvokeAsync("unsetnstcpparam_wsval", new object[0], this.unsetnstcpparam_wsvalOperationCompleted, userState);
        }
        
        // Completion handler for unsetnstcpparam_wsval.
        private void Onunsetnstcpparam_wsvalOperationCompleted(object arg) {
            // If nobody is listening, the outcome is not delivered.
            if ((this.unsetnstcpparam_wsvalCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Reports the unset result, error or cancellation through
                // unsetnstcpparam_wsvalCompleted.
                this.unsetnstcpparam_wsvalCompleted(this, new unsetnstcpparam_wsvalCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnstcpparam_sack() {
            // Parameterless blocking request for unsetnstcpparam_sack, and a SOAP fault surfaces
            // as an exception from Invoke.
            object[] results = this.Invoke("unsetnstcpparam_sack", new object[0]);
            // Returns the first result element as simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnstcpparam_sackAsync() {
            this.unsetnstcpparam_sackAsync(null);
        }
        
        /// <remarks/>
        public void unsetnstcpparam_sackAsync(object userState) {
            // The completion delegate is cached in its field after the first asynchronous unset of
            // sack.
            if ((this.unsetnstcpparam_sackOperationCompleted == null)) {
                this.unsetnstcpparam_sackOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnstcpparam_sackOperationCompleted);
            }
            // No arguments are sent, and the cached callback and userState carry the result back.
            this.InvokeAsync("unsetnstcpparam_sack", new object[0], this.unsetnstcpparam_sackOperationCompleted, userState);
        }
        
        private void Onunsetnstcpparam_sackOperationCompleted(object arg) {
            // No subscriber means the unset result is discarded.
            if ((this.unsetnstcpparam_sackCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises unsetnstcpparam_sackCompleted with the request's results and status.
                this.unsetnstcpparam_sackCompleted(this, new unsetnstcpparam_sackCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnstcpparam_maxburst() {
            // Sends the unset maxburst request with no values and waits for the answer.
            object[] results = this.Invoke("unsetnstcpparam_maxburst", new object[0]);
            // The first entry of results is the reply's return element.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnstcpparam_maxburstAsync() {
            this.unsetnstcpparam_maxburstAsync(null);
        }
        
        /// <remarks/>
        public void unsetnstcpparam_maxburstAsync(object userState) {
            // Lazily creates the one delegate used for every asynchronous unset of maxburst.
            if ((this.unsetnstcpparam_maxburstOperationCompleted == null)) {
                this.unsetnstcpparam_maxburstOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnstcpparam_maxburstOperationCompleted);
            }
            // The request goes out with an empty argument array, and the method returns before the
            // reply.
            this.InvokeAsync("unsetnstcpparam_maxburst", new object[0], this.unsetnstcpparam_maxburstOperationCompleted, userState);
        }
        
        private void Onunsetnstcpparam_maxburstOperationCompleted(object arg) {
            // The event is raised only when handlers are attached.
            if ((this.unsetnstcpparam_maxburstCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Hands the outcome to subscribers of unsetnstcpparam_maxburstCompleted.
                this.unsetnstcpparam_maxburstCompleted(this, new unsetnstcpparam_maxburstCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnstcpparam_initialcwnd() {
            // Blocking, parameterless unset of initialcwnd.
            object[] results = this.Invoke("unsetnstcpparam_initialcwnd", new object[0]);
            // The single return value is read from index 0 and cast.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnstcpparam_initialcwndAsync() {
            this.unsetnstcpparam_initialcwndAsync(null);
        }
        
        /// <remarks/>
        public void unsetnstcpparam_initialcwndAsync(object userState) {
            // The callback field is filled on first use and reused afterwards.
            if ((this.unsetnstcpparam_initialcwndOperationCompleted == null)) {
                this.unsetnstcpparam_initialcwndOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnstcpparam_initialcwndOperationCompleted);
            }
            // Starts the parameterless request asynchronously and carries userState through to
            // completion.
            this.InvokeAsync("unsetnstcpparam_initialcwnd", new object[0], this.unsetnstcpparam_initialcwndOperationCompleted, userState);
        }
        
        private void Onunsetnstcpparam_initialcwndOperationCompleted(object arg) {
            // Without subscribers the completion is dropped.
            if ((this.unsetnstcpparam_initialcwndCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises unsetnstcpparam_initialcwndCompleted with the request's results and
                // status.
                this.unsetnstcpparam_initialcwndCompleted(this, new unsetnstcpparam_initialcwndCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnstcpparam_recvbuffsize() {
            // Blocking, parameterless unset of recvbuffsize.
            object[] results = this.Invoke("unsetnstcpparam_recvbuffsize", new object[0]);
            // Returns the first result element as simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnstcpparam_recvbuffsizeAsync() {
            this.unsetnstcpparam_recvbuffsizeAsync(null);
        }
        
        /// <remarks/>
        public void unsetnstcpparam_recvbuffsizeAsync(object userState) {
            // Creates and caches the delegate for asynchronous recvbuffsize unsets.
            if ((this.unsetnstcpparam_recvbuffsizeOperationCompleted == null)) {
                this.unsetnstcpparam_recvbuffsizeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnstcpparam_recvbuffsizeOperationCompleted);
            }
            // Sends no parameters and returns at once.
            this.InvokeAsync("unsetnstcpparam_recvbuffsize", new object[0], this.unsetnstcpparam_recvbuffsizeOperationCompleted, userState);
        }
        
        private void Onunsetnstcpparam_recvbuffsizeOperationCompleted(object arg) {
            // The completion is reported only if a handler exists.
            if ((this.unsetnstcpparam_recvbuffsizeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises unsetnstcpparam_recvbuffsizeCompleted with the request's results and
                // status.
                this.unsetnstcpparam_recvbuffsizeCompleted(this, new unsetnstcpparam_recvbuffsizeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnstcpparamResult getnstcpparam() {
            // Reads the current TCP parameters with a parameterless request. Unlike the set and
            // unset calls, the reply is deserialised as a getnstcpparamResult.
            object[] results = this.Invoke("getnstcpparam", new object[0]);
            // The first entry of results is cast to getnstcpparamResult, the type declared as this
            // method's return.
            return ((getnstcpparamResult)(results[0]));
        }
        
        /// <remarks/>
        public void getnstcpparamAsync() {
            // Forwards with a null userState.
            this.getnstcpparamAsync(null);
        }
        
        /// <remarks/>
        public void getnstcpparamAsync(object userState) {
            // The get operation keeps its own cached callback, separate from those of the set and
            // unset operations.
            if ((this.getnstcpparamOperationCompleted == null)) {
                this.getnstcpparamOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetnstcpparamOperationCompleted);
            }
            // Requests the parameters in the background, and the values arrive through
            // getnstcpparamCompleted.
            this.InvokeAsync("getnstcpparam", new object[0], this.getnstcpparamOperationCompleted, userState);
        }
        
        // Completion handler for the asynchronous read of TCP parameters.
        private void OngetnstcpparamOperationCompleted(object arg) {
            // With no subscriber, the values fetched from the server are discarded.
            if ((this.getnstcpparamCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises getnstcpparamCompleted. Handlers should check Error and Cancelled before
                // using the results.
                this.getnstcpparamCompleted(this, new getnstcpparamCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnshttpparam_dropinvalreqs(onoffEnum dropinvalreqs) {
            // dropinvalreqs is an onoffEnum rather than the enabledisabledEnum used by the TCP
            // setters, and it is sent as the only argument.
            object[] results = this.Invoke("setnshttpparam_dropinvalreqs", new object[] {
                        dropinvalreqs});
            // The reply's return element is handed back as a simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnshttpparam_dropinvalreqsAsync(onoffEnum dropinvalreqs) {
            // Delegates to the overload with userState, passing null.
            this.setnshttpparam_dropinvalreqsAsync(dropinvalreqs, null);
        }
        
        /// <remarks/>
        public void setnshttpparam_dropinvalreqsAsync(onoffEnum dropinvalreqs, object userState) {
            // The delegate for this HTTP setter is created once and kept in its field.
            if ((this.setnshttpparam_dropinvalreqsOperationCompleted == null)) {
                this.setnshttpparam_dropinvalreqsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnshttpparam_dropinvalreqsOperationCompleted);
            }
            // Sends the one-value request asynchronously and returns immediately.
            this.InvokeAsync("setnshttpparam_dropinvalreqs", new object[] {
                        dropinvalreqs}, this.setnshttpparam_dropinvalreqsOperationCompleted, userState);
        }
        
        private void Onsetnshttpparam_dropinvalreqsOperationCompleted(object arg) {
            // The outcome is delivered only to attached handlers.
            if ((this.setnshttpparam_dropinvalreqsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises setnshttpparam_dropinvalreqsCompleted with the results and completion
                // status.
                this.setnshttpparam_dropinvalreqsCompleted(this, new setnshttpparam_dropinvalreqsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnshttpparam_markhttp09inval(onoffEnum markhttp09inval) {
            // Sends one onoffEnum value for markhttp09inval and blocks for the reply.
            object[] results = this.Invoke("setnshttpparam_markhttp09inval", new object[] {
                        markhttp09inval});
            // Index 0 of results holds the returned simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnshttpparam_markhttp09invalAsync(onoffEnum markhttp09inval) {
            this.setnshttpparam_markhttp09invalAsync(markhttp09inval, null);
        }
        
        /// <remarks/>
        public void setnshttpparam_markhttp09invalAsync(onoffEnum markhttp09inval, object userState) {
            // The callback is created on the first asynchronous call and reused later.
            if ((this.setnshttpparam_markhttp09invalOperationCompleted == null)) {
                this.setnshttpparam_markhttp09invalOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnshttpparam_markhttp09invalOperationCompleted);
            }
            // The name string must match the blocking method above, because the base class
            // resolves the operation by that name.
            this.InvokeAsync("setnshttpparam_markhttp09inval", new object[] {
                        markhttp09inval}, this.setnshttpparam_markhttp09invalOperationCompleted, userState);
        }
        
        private void Onsetnshttpparam_markhttp09invalOperationCompleted(object arg) {
            // If nothing is subscribed, the completion is dropped.
            if ((this.setnshttpparam_markhttp09invalCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises setnshttpparam_markhttp09invalCompleted with the request's outcome and
                // userState.
                this.setnshttpparam_markhttp09invalCompleted(this, new setnshttpparam_markhttp09invalCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnshttpparam_markconnreqinval(onoffEnum markconnreqinval) {
            // Sends markconnreqinval as a single onoffEnum value and waits for the answer.
            object[] results = this.Invoke("setnshttpparam_markconnreqinval", new object[] {
                        markconnreqinval});
            // Returns the first result as simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnshttpparam_markconnreqinvalAsync(onoffEnum markconnreqinval) {
            this.setnshttpparam_markconnreqinvalAsync(markconnreqinval, null);
        }
        
        /// <remarks/>
        public void setnshttpparam_markconnreqinvalAsync(onoffEnum markconnreqinval, object userState) {
            // The cached delegate for this setter is built on demand.
            if ((this.setnshttpparam_markconnreqinvalOperationCompleted == null)) {
                this.setnshttpparam_markconnreqinvalOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnshttpparam_markconnreqinvalOperationCompleted);
            }
            // Starts the request and returns without waiting.
            this.InvokeAsync("setnshttpparam_markconnreqinval", new object[] {
                        markconnreqinval}, this.setnshttpparam_markconnreqinvalOperationCompleted, userState);
        }
        
        private void Onsetnshttpparam_markconnreqinvalOperationCompleted(object arg) {
            // Notifies only when handlers are attached.
            if ((this.setnshttpparam_markconnreqinvalCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises setnshttpparam_markconnreqinvalCompleted with the results and status.
                this.setnshttpparam_markconnreqinvalCompleted(this, new setnshttpparam_markconnreqinvalCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnshttpparam_dropinvalreqs() {
            // Parameterless unset of dropinvalreqs, run synchronously.
            object[] results = this.Invoke("unsetnshttpparam_dropinvalreqs", new object[0]);
            // The single return value is cast to simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnshttpparam_dropinvalreqsAsync() {
            this.unsetnshttpparam_dropinvalreqsAsync(null);
        }
        
        /// <remarks/>
        public void unsetnshttpparam_dropinvalreqsAsync(object userState) {
            // Lazily fills the callback field for this unset operation.
            if ((this.unsetnshttpparam_dropinvalreqsOperationCompleted == null)) {
                this.unsetnshttpparam_dropinvalreqsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnshttpparam_dropinvalreqsOperationCompleted);
            }
            // Sends no arguments, and the reply comes back through the cached delegate.
            this.InvokeAsync("unsetnshttpparam_dropinvalreqs", new object[0], this.unsetnshttpparam_dropinvalreqsOperationCompleted, userState);
        }
        
        private void Onunsetnshttpparam_dropinvalreqsOperationCompleted(object arg) {
            // Skips notification when no handler is attached.
            if ((this.unsetnshttpparam_dropinvalreqsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises unsetnshttpparam_dropinvalreqsCompleted with the request's results and
                // status.
                this.unsetnshttpparam_dropinvalreqsCompleted(this, new unsetnshttpparam_dropinvalreqsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnshttpparam_markhttp09inval() {
            // Parameterless unset of markhttp09inval that blocks until the reply.
            object[] results = this.Invoke("unsetnshttpparam_markhttp09inval", new object[0]);
            // Returns results[0] as simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnshttpparam_markhttp09invalAsync() {
            this.unsetnshttpparam_markhttp09invalAsync(null);
        }
        
        /// <remarks/>
        public void unsetnshttpparam_markhttp09invalAsync(object userState) {
            // Creates the completion delegate only once.
            if ((this.unsetnshttpparam_markhttp09invalOperationCompleted == null)) {
                this.unsetnshttpparam_markhttp09invalOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnshttpparam_markhttp09invalOperationCompleted);
            }
            // Starts the empty-argument request in the background.
            this.InvokeAsync("unsetnshttpparam_markhttp09inval", new object[0], this.unsetnshttpparam_markhttp09invalOperationCompleted, userState);
        }
        
        private void Onunsetnshttpparam_markhttp09invalOperationCompleted(object arg) {
            // Completions are dropped when nobody listens.
            if ((this.unsetnshttpparam_markhttp09invalCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises unsetnshttpparam_markhttp09invalCompleted with the request's results and
                // status.
                this.unsetnshttpparam_markhttp09invalCompleted(this, new unsetnshttpparam_markhttp09invalCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnshttpparam_markconnreqinval() {
            // Parameterless unset of markconnreqinval, and a SOAP fault from the server is thrown
            // by Invoke.
            object[] results = this.Invoke("unsetnshttpparam_markconnreqinval", new object[0]);
            // The reply's single element becomes the simpleResult returned here.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnshttpparam_markconnreqinvalAsync() {
            this.unsetnshttpparam_markconnreqinvalAsync(null);
        }
        
        /// <remarks/>
        public void unsetnshttpparam_markconnreqinvalAsync(object userState) {
            // The callback field is filled on first use and reused afterwards.
            if ((this.unsetnshttpparam_markconnreqinvalOperationCompleted == null)) {
                this.unsetnshttpparam_markconnreqinvalOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnshttpparam_markconnreqinvalOperationCompleted);
            }
            // Sends the request with no arguments and returns at once.
            this.InvokeAsync("unsetnshttpparam_markconnreqinval", new object[0], this.unsetnshttpparam_markconnreqinvalOperationCompleted, userState);
        }
        
        private void Onunsetnshttpparam_markconnreqinvalOperationCompleted(object arg) {
            // Only subscribed handlers learn the outcome.
            if ((this.unsetnshttpparam_markconnreqinvalCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises unsetnshttpparam_markconnreqinvalCompleted with the results, error,
                // cancellation flag and userState.
                this.unsetnshttpparam_markconnreqinvalCompleted(this, new unsetnshttpparam_markconnreqinvalCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
