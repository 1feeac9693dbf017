/*
 * Sends single-setting changes for a named load-balancing monitor to a SOAP service, each call
 * naming the monitor, its monitortypeEnum type and one new value. Each operation has up to three
 * entry points: a blocking method that returns the server's simpleResult, an Async overload
 * without userState that forwards null, and an Async overload with userState that starts the call
 * through InvokeAsync. The userState overloads lazily create one SendOrPostCallback per operation,
 * keep it in a field and reuse it. That callback repackages the library's InvokeCompletedEventArgs
 * into the operation's own completed-event arguments, so async results, errors and cancellation
 * reach the caller only through the matching Completed handler.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    
    
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public void setlbmonitor_retriesAsync(string monitorname, monitortypeEnum type, int retries, object userState) {
            // The callback is built on the first async call of this operation only, so later calls
            // reuse the same delegate instead of allocating one each time; the handler it points
            // to is fixed for the lifetime of the instance.
            if ((this.setlbmonitor_retriesOperationCompleted == null)) {
                this.setlbmonitor_retriesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_retriesOperationCompleted);
            }
            // The string must equal the name of the blocking SOAP method for this operation,
            // because InvokeAsync looks up that method's SOAP metadata by name; the array must
            // list the arguments in that method's parameter order. SoapHttpClientProtocol requires
            // a distinct userState for each call still outstanding at the same time, and hands it
            // back unchanged in the completed arguments.
            this.InvokeAsync("setlbmonitor_retries", new object[] {
                        monitorname,
                        type,
                        retries}, this.setlbmonitor_retriesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs through the SynchronizationContext that was current when InvokeAsync was called, so
        /// a caller on a UI thread receives the completion there rather than on a network thread.
        /// </summary>
        private void Onsetlbmonitor_retriesOperationCompleted(object arg) {
            // With no handler attached the outcome is dropped, including any Error from the server
            // or transport; nothing is thrown from here.
            if ((this.setlbmonitor_retriesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed through unchanged, so a
                // handler has to check Error and Cancelled before it relies on Results.
                this.setlbmonitor_retriesCompleted(this, new setlbmonitor_retriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_downtime(string monitorname, monitortypeEnum type, int downtime, timeunitsEnum units4) {
            // Invoke serializes the four arguments by position into an RPC-encoded request in
            // namespace urn:NSConfig with SOAPAction urn:NSConfigAction, then blocks until the
            // reply arrives. A SOAP fault from the server surfaces as a SoapException thrown from
            // this call, and network failures surface as the corresponding WebException.
            object[] results = this.Invoke("setlbmonitor_downtime", new object[] {
                        monitorname,
                        type,
                        downtime,
                        units4});
            // Invoke returns the response values with the return value first, so index 0 holds the
            // element named "return" by the attribute above; the cast hands back null unchanged if
            // that element was empty.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_downtimeAsync(string monitorname, monitortypeEnum type, int downtime, timeunitsEnum units4) {
            // Passing null as userState means every call made through this overload shares the
            // same state token, so a second one started on this instance before the first
            // completes is rejected by the library.
            this.setlbmonitor_downtimeAsync(monitorname, type, downtime, units4, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_downtimeAsync(string monitorname, monitortypeEnum type, int downtime, timeunitsEnum units4, object userState) {
            // Same lazy setup as the other operations: the delegate field is assigned once and
            // then reused for every downtime call on this instance.
            if ((this.setlbmonitor_downtimeOperationCompleted == null)) {
                this.setlbmonitor_downtimeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_downtimeOperationCompleted);
            }
            // units4 travels as the fourth positional argument and qualifies downtime; both are
            // sent as given with no range check in this client, so a negative or zero downtime
            // reaches the server unchanged.
            this.InvokeAsync("setlbmonitor_downtime", new object[] {
                        monitorname,
                        type,
                        downtime,
                        units4}, this.setlbmonitor_downtimeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the downtime call; the Completed handler receives this instance
        /// as sender.
        /// </summary>
        private void Onsetlbmonitor_downtimeOperationCompleted(object arg) {
            if ((this.setlbmonitor_downtimeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The library's arguments are rewrapped in the downtime-specific args type so
                // subscribers to this operation get a typed result instead of the raw object
                // array.
                this.setlbmonitor_downtimeCompleted(this, new setlbmonitor_downtimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_destip(string monitorname, monitortypeEnum type, string destip) {
            // destip is a string and is passed through without parsing or format checks, so any
            // text, including an empty string, goes to the server as it stands.
            object[] results = this.Invoke("setlbmonitor_destip", new object[] {
                        monitorname,
                        type,
                        destip});
            // The blocking call returns only after the server has answered; the simpleResult is
            // the only report of success the caller receives when no fault is raised.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_destipAsync(string monitorname, monitortypeEnum type, string destip) {
            // Convenience overload; because it forwards a null userState, callers that need
            // several destip changes in flight at once must use the overload that takes a state
            // object.
            this.setlbmonitor_destipAsync(monitorname, type, destip, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_destipAsync(string monitorname, monitortypeEnum type, string destip, object userState) {
            // Assigned only while null, so the first async destip call fixes which handler method
            // runs for all later ones.
            if ((this.setlbmonitor_destipOperationCompleted == null)) {
                this.setlbmonitor_destipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_destipOperationCompleted);
            }
            // Argument order here must stay monitorname, type, destip to line up with the
            // parameters of the blocking method that InvokeAsync resolves by name.
            this.InvokeAsync("setlbmonitor_destip", new object[] {
                        monitorname,
                        type,
                        destip}, this.setlbmonitor_destipOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs once per completed or cancelled destip call; arg is the InvokeCompletedEventArgs
        /// built by the library for that call.
        /// </summary>
        private void Onsetlbmonitor_destipOperationCompleted(object arg) {
            if ((this.setlbmonitor_destipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_destipCompleted(this, new setlbmonitor_destipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_destport(string monitorname, monitortypeEnum type, uint destport) {
            // destport is a uint, so it is serialized as an unsigned integer and a negative port
            // cannot be expressed; values above the usual port range are not rejected here and go
            // to the server as given.
            object[] results = this.Invoke("setlbmonitor_destport", new object[] {
                        monitorname,
                        type,
                        destport});
            // The single return value sits at index 0 because this SOAP method declares no out
            // parameters.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_destportAsync(string monitorname, monitortypeEnum type, uint destport) {
            // Forwards null as the state object, with the same one-outstanding-call limit as the
            // other state-less overloads.
            this.setlbmonitor_destportAsync(monitorname, type, destport, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_destportAsync(string monitorname, monitortypeEnum type, uint destport, object userState) {
            // Lazily created delegate for destport; it is stored so the same instance is handed to
            // every InvokeAsync call of this operation.
            if ((this.setlbmonitor_destportOperationCompleted == null)) {
                this.setlbmonitor_destportOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_destportOperationCompleted);
            }
            // The uint is boxed into the object array; InvokeAsync uses the blocking method's
            // metadata to serialize it with its declared type.
            this.InvokeAsync("setlbmonitor_destport", new object[] {
                        monitorname,
                        type,
                        destport}, this.setlbmonitor_destportOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the generic completion into the destport-specific event arguments and raises
        /// the handler only when one is attached.
        /// </summary>
        private void Onsetlbmonitor_destportOperationCompleted(object arg) {
            if ((this.setlbmonitor_destportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_destportCompleted(this, new setlbmonitor_destportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_state(string monitorname, monitortypeEnum type, enabledisabledEnum state) {
            // state is an enabledisabledEnum and is serialized by the SOAP encoder as that enum's
            // member name rather than as its numeric value.
            object[] results = this.Invoke("setlbmonitor_state", new object[] {
                        monitorname,
                        type,
                        state});
            // A SOAP fault is thrown before this line runs, so reaching it means the server sent a
            // normal response.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_stateAsync(string monitorname, monitortypeEnum type, enabledisabledEnum state) {
            // Null userState: results can still be told apart by the handler only through their
            // contents, not by state object.
            this.setlbmonitor_stateAsync(monitorname, type, state, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_stateAsync(string monitorname, monitortypeEnum type, enabledisabledEnum state, object userState) {
            // Lazily created callback for the state operation; creation happens on the calling
            // thread before the request is sent.
            if ((this.setlbmonitor_stateOperationCompleted == null)) {
                this.setlbmonitor_stateOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_stateOperationCompleted);
            }
            // The enum value is boxed into the array in third position, matching the
            // enabledisabledEnum parameter of the blocking method.
            this.InvokeAsync("setlbmonitor_state", new object[] {
                        monitorname,
                        type,
                        state}, this.setlbmonitor_stateOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion point for the state call; it runs whether the call succeeded, failed or was
        /// cancelled, and the flags in the arguments tell which.
        /// </summary>
        private void Onsetlbmonitor_stateOperationCompleted(object arg) {
            if ((this.setlbmonitor_stateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Cancelled is true when the call was stopped through CancelAsync with this call's
                // userState; Error then carries no server result.
                this.setlbmonitor_stateCompleted(this, new setlbmonitor_stateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_reverse(string monitorname, monitortypeEnum type, yesnoEnum reverse) {
            // reverse is a yesnoEnum, sent by the encoder as the enum member's name; the client
            // does not interpret it.
            object[] results = this.Invoke("setlbmonitor_reverse", new object[] {
                        monitorname,
                        type,
                        reverse});
            // The cast assumes the response was deserialized as simpleResult, as the method's
            // return type declares to the serializer.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_reverseAsync(string monitorname, monitortypeEnum type, yesnoEnum reverse) {
            // State-less convenience form of the reverse call; it forwards null as userState to
            // the full overload.
            this.setlbmonitor_reverseAsync(monitorname, type, reverse, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_reverseAsync(string monitorname, monitortypeEnum type, yesnoEnum reverse, object userState) {
            // Same create-once pattern: the field keeps the delegate that routes completion to
            // Onsetlbmonitor_reverseOperationCompleted.
            if ((this.setlbmonitor_reverseOperationCompleted == null)) {
                this.setlbmonitor_reverseOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_reverseOperationCompleted);
            }
            // The operation name and the argument order both have to match the blocking method, or
            // the request is built from the wrong metadata or with values in the wrong slots.
            this.InvokeAsync("setlbmonitor_reverse", new object[] {
                        monitorname,
                        type,
                        reverse}, this.setlbmonitor_reverseOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the reverse-specific completion handler; the sender passed along is this proxy
        /// instance.
        /// </summary>
        private void Onsetlbmonitor_reverseOperationCompleted(object arg) {
            if ((this.setlbmonitor_reverseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_reverseCompleted(this, new setlbmonitor_reverseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_transparent(string monitorname, monitortypeEnum type, yesnoEnum transparent) {
            // Blocking transparent call; transparent is a yesnoEnum and is sent together with the
            // monitor name and type that identify the target.
            object[] results = this.Invoke("setlbmonitor_transparent", new object[] {
                        monitorname,
                        type,
                        transparent});
            // The first response value is returned as the call's simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_transparentAsync(string monitorname, monitortypeEnum type, yesnoEnum transparent) {
            // Forwards to the userState overload with null, so each call made this way uses the
            // shared null state token.
            this.setlbmonitor_transparentAsync(monitorname, type, transparent, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_transparentAsync(string monitorname, monitortypeEnum type, yesnoEnum transparent, object userState) {
            // Created on first use only; later transparent calls pass the stored delegate straight
            // to InvokeAsync.
            if ((this.setlbmonitor_transparentOperationCompleted == null)) {
                this.setlbmonitor_transparentOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_transparentOperationCompleted);
            }
            // Completion is reported asynchronously through the stored callback; this method
            // returns as soon as the request has been queued.
            this.InvokeAsync("setlbmonitor_transparent", new object[] {
                        monitorname,
                        type,
                        transparent}, this.setlbmonitor_transparentOperationCompleted, userState);
        }
        
        /// <summary>
        /// Rewraps the generic completion for transparent and raises the handler only if one is
        /// attached.
        /// </summary>
        private void Onsetlbmonitor_transparentOperationCompleted(object arg) {
            if ((this.setlbmonitor_transparentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_transparentCompleted(this, new setlbmonitor_transparentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_secure(string monitorname, monitortypeEnum type, yesnoEnum secure) {
            // Blocking secure call; secure is a yesnoEnum and is serialized like the other yes/no
            // settings in this class.
            object[] results = this.Invoke("setlbmonitor_secure", new object[] {
                        monitorname,
                        type,
                        secure});
            // Index 0 is the only slot read, because the RPC method returns one value and has no
            // out parameters.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_secureAsync(string monitorname, monitortypeEnum type, yesnoEnum secure) {
            // Calls the full overload with a null state object.
            this.setlbmonitor_secureAsync(monitorname, type, secure, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_secureAsync(string monitorname, monitortypeEnum type, yesnoEnum secure, object userState) {
            // The delegate is kept in a field so that all secure calls made on this instance share
            // one callback.
            if ((this.setlbmonitor_secureOperationCompleted == null)) {
                this.setlbmonitor_secureOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_secureOperationCompleted);
            }
            // The userState passed here comes back in the completed arguments, which is how a
            // caller pairs a completion with the call that caused it.
            this.InvokeAsync("setlbmonitor_secure", new object[] {
                        monitorname,
                        type,
                        secure}, this.setlbmonitor_secureOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for secure; any error is delivered through the arguments instead of
        /// being thrown.
        /// </summary>
        private void Onsetlbmonitor_secureOperationCompleted(object arg) {
            if ((this.setlbmonitor_secureCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_secureCompleted(this, new setlbmonitor_secureCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_ipaddress(string monitorname, monitortypeEnum type, string ipaddress) {
            // ipaddress is sent as a plain string with no parsing here, so validating its format
            // is left to the server.
            object[] results = this.Invoke("setlbmonitor_ipaddress", new object[] {
                        monitorname,
                        type,
                        ipaddress});
            // Returns the server's simpleResult; transport and SOAP faults have already been
            // thrown by Invoke before this point.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_ipaddressAsync(string monitorname, monitortypeEnum type, string ipaddress) {
            // Null-state form of the ipaddress call.
            this.setlbmonitor_ipaddressAsync(monitorname, type, ipaddress, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_ipaddressAsync(string monitorname, monitortypeEnum type, string ipaddress, object userState) {
            // Builds the ipaddress callback once and stores it for reuse.
            if ((this.setlbmonitor_ipaddressOperationCompleted == null)) {
                this.setlbmonitor_ipaddressOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_ipaddressOperationCompleted);
            }
            // Positional arguments mirror the blocking method's signature, with ipaddress in third
            // place.
            this.InvokeAsync("setlbmonitor_ipaddress", new object[] {
                        monitorname,
                        type,
                        ipaddress}, this.setlbmonitor_ipaddressOperationCompleted, userState);
        }
        
        /// <summary>
        /// Repackages the library's completion for ipaddress; with no handler attached the outcome,
        /// including any error, is discarded.
        /// </summary>
        private void Onsetlbmonitor_ipaddressOperationCompleted(object arg) {
            if ((this.setlbmonitor_ipaddressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_ipaddressCompleted(this, new setlbmonitor_ipaddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_group(string monitorname, monitortypeEnum type, string group) {
            // group is passed as a string exactly as given, so an empty string is sent as an empty
            // value rather than omitted.
            object[] results = this.Invoke("setlbmonitor_group", new object[] {
                        monitorname,
                        type,
                        group});
            // The server's answer for the group change is returned as simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_groupAsync(string monitorname, monitortypeEnum type, string group) {
            // State-less overload; only one such call can be pending on an instance at a time.
            this.setlbmonitor_groupAsync(monitorname, type, group, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_groupAsync(string monitorname, monitortypeEnum type, string group, object userState) {
            // Lazily assigns the group completion delegate on the first async call.
            if ((this.setlbmonitor_groupOperationCompleted == null)) {
                this.setlbmonitor_groupOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_groupOperationCompleted);
            }
            // Starts the group call; this method returns once the request has been started and the
            // result arrives later through the callback.
            this.InvokeAsync("setlbmonitor_group", new object[] {
                        monitorname,
                        type,
                        group}, this.setlbmonitor_groupOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts and raises the group completion, passing Results, Error, Cancelled and
        /// UserState through unchanged.
        /// </summary>
        private void Onsetlbmonitor_groupOperationCompleted(object arg) {
            if ((this.setlbmonitor_groupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_groupCompleted(this, new setlbmonitor_groupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_filename(string monitorname, monitortypeEnum type, string filename) {
            // filename is forwarded as a string; this client applies no path or character checks
            // before sending it.
            object[] results = this.Invoke("setlbmonitor_filename", new object[] {
                        monitorname,
                        type,
                        filename});
            // Returns the single RPC result value as simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_filenameAsync(string monitorname, monitortypeEnum type, string filename) {
            // Forwards with null state to the full filename overload.
            this.setlbmonitor_filenameAsync(monitorname, type, filename, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_filenameAsync(string monitorname, monitortypeEnum type, string filename, object userState) {
            // The filename callback field is filled on first use and then kept.
            if ((this.setlbmonitor_filenameOperationCompleted == null)) {
                this.setlbmonitor_filenameOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_filenameOperationCompleted);
            }
            // The method name and argument order must match the blocking filename method so that
            // InvokeAsync builds the right request.
            this.InvokeAsync("setlbmonitor_filename", new object[] {
                        monitorname,
                        type,
                        filename}, this.setlbmonitor_filenameOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the filename-specific handler when one is attached, sending this proxy as the
        /// sender.
        /// </summary>
        private void Onsetlbmonitor_filenameOperationCompleted(object arg) {
            if ((this.setlbmonitor_filenameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_filenameCompleted(this, new setlbmonitor_filenameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_basedn(string monitorname, monitortypeEnum type, string basedn) {
            // basedn is sent as an unparsed string together with the monitor name and type.
            object[] results = this.Invoke("setlbmonitor_basedn", new object[] {
                        monitorname,
                        type,
                        basedn});
            // Reads index 0, where Invoke puts the RPC return value.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_basednAsync(string monitorname, monitortypeEnum type, string basedn) {
            // Null-state form of the basedn call.
            this.setlbmonitor_basednAsync(monitorname, type, basedn, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_basednAsync(string monitorname, monitortypeEnum type, string basedn, object userState) {
            // Creates the basedn completion delegate only once per instance.
            if ((this.setlbmonitor_basednOperationCompleted == null)) {
                this.setlbmonitor_basednOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_basednOperationCompleted);
            }
            // Starts the basedn call; its completion is posted back through the context captured
            // at this point.
            this.InvokeAsync("setlbmonitor_basedn", new object[] {
                        monitorname,
                        type,
                        basedn}, this.setlbmonitor_basednOperationCompleted, userState);
        }
        
        /// <summary>
        /// Rewraps the completion for basedn; a handler must check Error and Cancelled before
        /// reading the result.
        /// </summary>
        private void Onsetlbmonitor_basednOperationCompleted(object arg) {
            if ((this.setlbmonitor_basednCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_basednCompleted(this, new setlbmonitor_basednCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_binddn(string monitorname, monitortypeEnum type, string binddn) {
            // binddn is another string setting that this client forwards without checking.
            object[] results = this.Invoke("setlbmonitor_binddn", new object[] {
                        monitorname,
                        type,
                        binddn});
            // Returns the simpleResult read from the first response slot.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_binddnAsync(string monitorname, monitortypeEnum type, string binddn) {
            // Forwards to the userState overload with null.
            this.setlbmonitor_binddnAsync(monitorname, type, binddn, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_binddnAsync(string monitorname, monitortypeEnum type, string binddn, object userState) {
            // Lazily stores the binddn callback so later calls reuse it.
            if ((this.setlbmonitor_binddnOperationCompleted == null)) {
                this.setlbmonitor_binddnOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_binddnOperationCompleted);
            }
            // The three arguments are placed in the order of the blocking method's parameters.
            this.InvokeAsync("setlbmonitor_binddn", new object[] {
                        monitorname,
                        type,
                        binddn}, this.setlbmonitor_binddnOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the binddn outcome to the attached handler, or drops it if there is none.
        /// </summary>
        private void Onsetlbmonitor_binddnOperationCompleted(object arg) {
            if ((this.setlbmonitor_binddnCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_binddnCompleted(this, new setlbmonitor_binddnCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_filter(string monitorname, monitortypeEnum type, string filter) {
            // filter is passed as a string exactly as the caller supplied it; no escaping or
            // syntax check happens in this proxy.
            object[] results = this.Invoke("setlbmonitor_filter", new object[] {
                        monitorname,
                        type,
                        filter});
            // Returns the server's simpleResult for the filter change.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_filterAsync(string monitorname, monitortypeEnum type, string filter) {
            // Null-state form of the filter call.
            this.setlbmonitor_filterAsync(monitorname, type, filter, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_filterAsync(string monitorname, monitortypeEnum type, string filter, object userState) {
            // The filter callback is created once and kept in its field.
            if ((this.setlbmonitor_filterOperationCompleted == null)) {
                this.setlbmonitor_filterOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_filterOperationCompleted);
            }
            // Starts the filter call, handing over userState so the completion can be matched to
            // this request.
            this.InvokeAsync("setlbmonitor_filter", new object[] {
                        monitorname,
                        type,
                        filter}, this.setlbmonitor_filterOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the filter-specific completion with the library's values passed through
        /// unchanged.
        /// </summary>
        private void Onsetlbmonitor_filterOperationCompleted(object arg) {
            if ((this.setlbmonitor_filterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_filterCompleted(this, new setlbmonitor_filterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_attribute(string monitorname, monitortypeEnum type, string attribute) {
            // attribute is forwarded as a string without interpretation.
            object[] results = this.Invoke("setlbmonitor_attribute", new object[] {
                        monitorname,
                        type,
                        attribute});
            // Returns the first response value as simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_attributeAsync(string monitorname, monitortypeEnum type, string attribute) {
            // Calls the full attribute overload with a null state object.
            this.setlbmonitor_attributeAsync(monitorname, type, attribute, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_attributeAsync(string monitorname, monitortypeEnum type, string attribute, object userState) {
            // Lazily assigns the attribute callback on first use.
            if ((this.setlbmonitor_attributeOperationCompleted == null)) {
                this.setlbmonitor_attributeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_attributeOperationCompleted);
            }
            // The argument order must match the blocking attribute method's parameters.
            this.InvokeAsync("setlbmonitor_attribute", new object[] {
                        monitorname,
                        type,
                        attribute}, this.setlbmonitor_attributeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the generic completion into the attribute-specific arguments and raises the
        /// handler if one is attached.
        /// </summary>
        private void Onsetlbmonitor_attributeOperationCompleted(object arg) {
            if ((this.setlbmonitor_attributeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_attributeCompleted(this, new setlbmonitor_attributeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_database(string monitorname, monitortypeEnum type, string database) {
            // database is sent as a plain string alongside the monitor name and type.
            object[] results = this.Invoke("setlbmonitor_database", new object[] {
                        monitorname,
                        type,
                        database});
            // The simpleResult in the first slot is the call's only return value.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_databaseAsync(string monitorname, monitortypeEnum type, string database) {
            // Null-state form of the database call.
            this.setlbmonitor_databaseAsync(monitorname, type, database, null);
        }
        
        /// <remarks/>
        public void setlbmonitor_databaseAsync(string monitorname, monitortypeEnum type, string database, object userState) {
            // The database callback is created once per instance and then reused.
            if ((this.setlbmonitor_databaseOperationCompleted == null)) {
                this.setlbmonitor_databaseOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_databaseOperationCompleted);
            }
            // Starts the database call; the outcome arrives later through the stored callback, not
            // as a return value.
            this.InvokeAsync("setlbmonitor_database", new object[] {
                        monitorname,
                        type,
                        database}, this.setlbmonitor_databaseOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for database; errors reach the caller only through the arguments it
        /// passes on.
        /// </summary>
        private void Onsetlbmonitor_databaseOperationCompleted(object arg) {
            if ((this.setlbmonitor_databaseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbmonitor_databaseCompleted(this, new setlbmonitor_databaseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_sqlquery(string monitorname, monitortypeEnum type, string sqlquery) {
            // sqlquery is sent as one string exactly as given; this proxy neither inspects nor
            // alters the query text.
            object[] results = this.Invoke("setlbmonitor_sqlquery", new object[] {
                        monitorname,
                        type,
                        sqlquery});
            // Returns the simpleResult the server sent for the query change.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbmonitor_sqlqueryAsync(string monitorname, monitortypeEnum type, string sqlquery) {
            // Forwards with a null userState, so only one such sqlquery call can be outstanding on
            // this instance at a time.
            this.setlbmonitor_sqlqueryAsync(monitorname, type, sqlquery, null);
        }
    }
}
