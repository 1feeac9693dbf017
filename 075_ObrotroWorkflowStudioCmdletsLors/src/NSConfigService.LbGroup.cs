/*
 * Wraps remote configuration operations as SOAP RPC calls over HTTP, and gives each one a blocking
 * form and an event-based asynchronous form. The blocking method puts its arguments, in parameter
 * order, into an object array. It passes that array and the operation name to the inherited
 * Invoke, then casts the first returned element to the result type. The asynchronous form creates
 * one SendOrPostCallback per operation on first use, keeps it in a field for that operation, and
 * passes it to InvokeAsync. On completion, the matching handler wraps the raw completion data in
 * typed event args and raises that operation's Completed event, if anyone has subscribed.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Every operation here uses the same SOAPAction and the same request and response
        /// namespaces, so the server can only tell them apart by the RPC element name, which comes
        /// from the method name. The return value is read from an element named return. The call
        /// blocks until the response arrives, and a SOAP fault from the server comes back as an
        /// exception thrown by Invoke, not as a result.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult disableservicegroup(string servicegroupname, string servername, uint port, uint delay) {
            // The string must match this method's name exactly, because Invoke uses it to find the
            // attributed method and its serialization metadata. The array order must match the
            // parameter order, since RPC encoding writes the values by position. Port and delay
            // are unsigned, so negative values cannot be expressed.
            object[] results = this.Invoke("disableservicegroup", new object[] {
                        servicegroupname,
                        servername,
                        port,
                        delay});
            // In an RPC response the return value is the first element. The cast gives null when
            // the response has no value, and throws InvalidCastException when the deserialized
            // object is of another type.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void disableservicegroupAsync(string servicegroupname, string servername, uint port, uint delay) {
            // Forwards with a null userState, so a Completed handler has no state object to tell
            // this call apart from other pending disableservicegroup calls.
            this.disableservicegroupAsync(servicegroupname, servername, port, delay, null);
        }
        
        /// <remarks/>
        public void disableservicegroupAsync(string servicegroupname, string servername, uint port, uint delay, object userState) {
            // The callback is built once, on the first asynchronous call, and reused for every
            // later call of this operation, so all of its completions go through one handler.
            if ((this.disableservicegroupOperationCompleted == null)) {
                this.disableservicegroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OndisableservicegroupOperationCompleted);
            }
            // InvokeAsync returns at once. The completion is posted back through the
            // synchronization context captured for this call, so when the call starts on a UI
            // thread, the Completed event is raised on that thread. userState reaches the handler
            // unchanged and lets callers match completions to requests.
            this.InvokeAsync("disableservicegroup", new object[] {
                        servicegroupname,
                        servername,
                        port,
                        delay}, this.disableservicegroupOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives what InvokeAsync posts: arg is an InvokeCompletedEventArgs carrying the raw
        /// result array, any error, the cancelled flag and the caller's userState.
        /// </summary>
        private void OndisableservicegroupOperationCompleted(object arg) {
            // With no subscriber the outcome is dropped, including any error, and nothing is
            // thrown to the code that started the asynchronous call.
            if ((this.disableservicegroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The sender passed to subscribers is this client instance, so one handler can be
                // shared by several clients. The whole results array is handed over, not a value
                // already cast.
                this.disableservicegroupCompleted(this, new disableservicegroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends one string and returns a getservicegroupResult, unlike the simpleResult returned
        /// by the disable, enable, remove, set and unset operations in this class.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getservicegroupResult getservicegroup(string servicegroupname) {
            // The client checks no argument; any value, including null or an empty string, goes
            // straight to the serializer and then to the server.
            object[] results = this.Invoke("getservicegroup", new object[] {
                        servicegroupname});
            // A result of another type throws InvalidCastException here. On the asynchronous path
            // no such cast is made before the event is raised.
            return ((getservicegroupResult)(results[0]));
        }
        
        /// <remarks/>
        public void getservicegroupAsync(string servicegroupname) {
            // Same pattern as the other single-argument overloads: a null userState is supplied
            // and the work is delegated to the two-argument form.
            this.getservicegroupAsync(servicegroupname, null);
        }
        
        /// <remarks/>
        public void getservicegroupAsync(string servicegroupname, object userState) {
            // After the first call this check is false, so the field keeps the delegate that
            // points at OngetservicegroupOperationCompleted.
            if ((this.getservicegroupOperationCompleted == null)) {
                this.getservicegroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetservicegroupOperationCompleted);
            }
            // The operation name here must match the blocking method's name, just as it does for
            // Invoke, or the call cannot find its SOAP metadata.
            this.InvokeAsync("getservicegroup", new object[] {
                        servicegroupname}, this.getservicegroupOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs once for each completed getservicegroupAsync call, whether it succeeded, failed or
        /// was cancelled; the three outcomes are told apart only through the flags in the event
        /// args.
        /// </summary>
        private void OngetservicegroupOperationCompleted(object arg) {
            if ((this.getservicegroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled are copied through as given, so subscribers must check them
                // before they use the result.
                this.getservicegroupCompleted(this, new getservicegroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends a single free-text command string and returns a getclioutputResult. The string is
        /// passed on as given, with no client-side checks beyond the escaping the SOAP serializer
        /// applies.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getclioutputResult getclioutput(string command) {
            // With only one argument the array has one element; any added parameter must also be
            // appended here in declaration order.
            object[] results = this.Invoke("getclioutput", new object[] {
                        command});
            return ((getclioutputResult)(results[0]));
        }
        
        /// <remarks/>
        public void getclioutputAsync(string command) {
            // Forwards with a null userState, the same as the other short overloads.
            this.getclioutputAsync(command, null);
        }
        
        /// <remarks/>
        public void getclioutputAsync(string command, object userState) {
            // The delegate is stored per operation, so the handlers of different operations never
            // share a callback field.
            if ((this.getclioutputOperationCompleted == null)) {
                this.getclioutputOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetclioutputOperationCompleted);
            }
            // Several getclioutput calls can be pending at once through this path. Only the
            // userState each caller supplies lets the shared handler tell them apart.
            this.InvokeAsync("getclioutput", new object[] {
                        command}, this.getclioutputOperationCompleted, userState);
        }
        
        /// <summary>
        /// Turns the generic completion data into getclioutputCompletedEventArgs and raises
        /// getclioutputCompleted.
        /// </summary>
        private void OngetclioutputOperationCompleted(object arg) {
            if ((this.getclioutputCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getclioutputCompleted(this, new getclioutputCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes a single monitor name and returns a getlbmonbindingsResult.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getlbmonbindingsResult getlbmonbindings(string monitorname) {
            // The monitor name goes out as the only RPC parameter; nothing is checked on the
            // client side.
            object[] results = this.Invoke("getlbmonbindings", new object[] {
                        monitorname});
            return ((getlbmonbindingsResult)(results[0]));
        }
        
        /// <remarks/>
        public void getlbmonbindingsAsync(string monitorname) {
            // Forwards with a null userState.
            this.getlbmonbindingsAsync(monitorname, null);
        }
        
        /// <remarks/>
        public void getlbmonbindingsAsync(string monitorname, object userState) {
            // Built once when first needed, then reused for all later getlbmonbindingsAsync calls.
            if ((this.getlbmonbindingsOperationCompleted == null)) {
                this.getlbmonbindingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetlbmonbindingsOperationCompleted);
            }
            this.InvokeAsync("getlbmonbindings", new object[] {
                        monitorname}, this.getlbmonbindingsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts completion data for getlbmonbindings calls into typed event args; if there are
        /// no subscribers it does nothing.
        /// </summary>
        private void OngetlbmonbindingsOperationCompleted(object arg) {
            if ((this.getlbmonbindingsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getlbmonbindingsCompleted(this, new getlbmonbindingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes an enum for the monitor type and a response code given as a string. The serializer
        /// writes the enum by its member name. A numeric value outside the defined members cannot
        /// be serialized, and the call fails on the client before anything is sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult rmlbmonitor(string monitorname, monitortypeEnum type, string respcode) {
            // Three values in parameter order: monitorname, type, respcode. Swapping any of them
            // would send the wrong value under the positional RPC encoding.
            object[] results = this.Invoke("rmlbmonitor", new object[] {
                        monitorname,
                        type,
                        respcode});
            // Returns the server's simpleResult for the removal; a SOAP fault arrives as an
            // exception, not in this object.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void rmlbmonitorAsync(string monitorname, monitortypeEnum type, string respcode) {
            // Forwards with a null userState.
            this.rmlbmonitorAsync(monitorname, type, respcode, null);
        }
        
        /// <remarks/>
        public void rmlbmonitorAsync(string monitorname, monitortypeEnum type, string respcode, object userState) {
            // The delegate is created once and then reused for every rmlbmonitorAsync call.
            if ((this.rmlbmonitorOperationCompleted == null)) {
                this.rmlbmonitorOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrmlbmonitorOperationCompleted);
            }
            // The enum value is serialized when the request is written, so an undefined value
            // surfaces as an error in the completion, not from this call. Invalid values are
            // reported through Error in the Completed event.
            this.InvokeAsync("rmlbmonitor", new object[] {
                        monitorname,
                        type,
                        respcode}, this.rmlbmonitorOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises rmlbmonitorCompleted with the raw completion data wrapped in
        /// rmlbmonitorCompletedEventArgs.
        /// </summary>
        private void OnrmlbmonitorOperationCompleted(object arg) {
            if ((this.rmlbmonitorCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.rmlbmonitorCompleted(this, new rmlbmonitorCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes a service name, a service group name and a monitor name. The client does not
        /// require that exactly one of the first two be set; whatever combination is passed is sent
        /// as is.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult enablelbmonitor(string servicename, string servicegroupname, string monitorname) {
            // All three strings are sent in this fixed order, null or not, and the server decides
            // which of them apply.
            object[] results = this.Invoke("enablelbmonitor", new object[] {
                        servicename,
                        servicegroupname,
                        monitorname});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void enablelbmonitorAsync(string servicename, string servicegroupname, string monitorname) {
            // Forwards with a null userState.
            this.enablelbmonitorAsync(servicename, servicegroupname, monitorname, null);
        }
        
        /// <remarks/>
        public void enablelbmonitorAsync(string servicename, string servicegroupname, string monitorname, object userState) {
            // Created once and reused afterwards, the same as for every other operation.
            if ((this.enablelbmonitorOperationCompleted == null)) {
                this.enablelbmonitorOperationCompleted = new System.Threading.SendOrPostCallback(this.OnenablelbmonitorOperationCompleted);
            }
            this.InvokeAsync("enablelbmonitor", new object[] {
                        servicename,
                        servicegroupname,
                        monitorname}, this.enablelbmonitorOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises enablelbmonitorCompleted for each finished asynchronous enable call.
        /// </summary>
        private void OnenablelbmonitorOperationCompleted(object arg) {
            if ((this.enablelbmonitorCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.enablelbmonitorCompleted(this, new enablelbmonitorCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Has the same parameters and order as enablelbmonitor; only the operation name sent to
        /// the server differs.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult disablelbmonitor(string servicename, string servicegroupname, string monitorname) {
            // The name passed here must stay disablelbmonitor, or this method's metadata would be
            // mixed up with the enable operation, which has the same signature.
            object[] results = this.Invoke("disablelbmonitor", new object[] {
                        servicename,
                        servicegroupname,
                        monitorname});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void disablelbmonitorAsync(string servicename, string servicegroupname, string monitorname) {
            // Forwards with a null userState.
            this.disablelbmonitorAsync(servicename, servicegroupname, monitorname, null);
        }
        
        /// <remarks/>
        public void disablelbmonitorAsync(string servicename, string servicegroupname, string monitorname, object userState) {
            if ((this.disablelbmonitorOperationCompleted == null)) {
                this.disablelbmonitorOperationCompleted = new System.Threading.SendOrPostCallback(this.OndisablelbmonitorOperationCompleted);
            }
            // Uses its own completion delegate, separate from the enable operation's, so the two
            // events never cross.
            this.InvokeAsync("disablelbmonitor", new object[] {
                        servicename,
                        servicegroupname,
                        monitorname}, this.disablelbmonitorOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises disablelbmonitorCompleted; error and cancel information come through unchanged.
        /// </summary>
        private void OndisablelbmonitorOperationCompleted(object arg) {
            if ((this.disablelbmonitorCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.disablelbmonitorCompleted(this, new disablelbmonitorCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sets the persistence type of a named lbgroup from grppersisttypeEnum. An undefined
        /// numeric enum value cannot be serialized and fails before the request is sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbgroup_persistencetype(string name, grppersisttypeEnum persistencetype) {
            // Two values, the group name first and the enum second, in the positional order the
            // RPC encoding requires.
            object[] results = this.Invoke("setlbgroup_persistencetype", new object[] {
                        name,
                        persistencetype});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbgroup_persistencetypeAsync(string name, grppersisttypeEnum persistencetype) {
            // Forwards with a null userState.
            this.setlbgroup_persistencetypeAsync(name, persistencetype, null);
        }
        
        /// <remarks/>
        public void setlbgroup_persistencetypeAsync(string name, grppersisttypeEnum persistencetype, object userState) {
            // The callback is built on first use and then kept for all later calls of this setter.
            if ((this.setlbgroup_persistencetypeOperationCompleted == null)) {
                this.setlbgroup_persistencetypeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbgroup_persistencetypeOperationCompleted);
            }
            this.InvokeAsync("setlbgroup_persistencetype", new object[] {
                        name,
                        persistencetype}, this.setlbgroup_persistencetypeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises setlbgroup_persistencetypeCompleted when the asynchronous setter finishes.
        /// </summary>
        private void Onsetlbgroup_persistencetypeOperationCompleted(object arg) {
            if ((this.setlbgroup_persistencetypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbgroup_persistencetypeCompleted(this, new setlbgroup_persistencetypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sets the backup persistence type from grpbkppersisttypeEnum, a different enum from the
        /// one used for the main persistence type, so the two values cannot be swapped by mistake.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbgroup_persistencebackup(string name, grpbkppersisttypeEnum persistencebackup) {
            // The group name is first and the enum second, matching the parameter order.
            object[] results = this.Invoke("setlbgroup_persistencebackup", new object[] {
                        name,
                        persistencebackup});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbgroup_persistencebackupAsync(string name, grpbkppersisttypeEnum persistencebackup) {
            // Forwards with a null userState.
            this.setlbgroup_persistencebackupAsync(name, persistencebackup, null);
        }
        
        /// <remarks/>
        public void setlbgroup_persistencebackupAsync(string name, grpbkppersisttypeEnum persistencebackup, object userState) {
            if ((this.setlbgroup_persistencebackupOperationCompleted == null)) {
                this.setlbgroup_persistencebackupOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbgroup_persistencebackupOperationCompleted);
            }
            this.InvokeAsync("setlbgroup_persistencebackup", new object[] {
                        name,
                        persistencebackup}, this.setlbgroup_persistencebackupOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises setlbgroup_persistencebackupCompleted for the finished call.
        /// </summary>
        private void Onsetlbgroup_persistencebackupOperationCompleted(object arg) {
            if ((this.setlbgroup_persistencebackupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbgroup_persistencebackupCompleted(this, new setlbgroup_persistencebackupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sets the backup persistence timeout as an unsigned integer, so zero is the smallest
        /// value that can be sent. The client does not check an upper bound.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbgroup_backuppersistencetimeout(string name, uint backuppersistencetimeout) {
            // The uint goes out as an unsigned integer element, with no conversion or range check
            // on the client side.
            object[] results = this.Invoke("setlbgroup_backuppersistencetimeout", new object[] {
                        name,
                        backuppersistencetimeout});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbgroup_backuppersistencetimeoutAsync(string name, uint backuppersistencetimeout) {
            // Forwards with a null userState.
            this.setlbgroup_backuppersistencetimeoutAsync(name, backuppersistencetimeout, null);
        }
        
        /// <remarks/>
        public void setlbgroup_backuppersistencetimeoutAsync(string name, uint backuppersistencetimeout, object userState) {
            if ((this.setlbgroup_backuppersistencetimeoutOperationCompleted == null)) {
                this.setlbgroup_backuppersistencetimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbgroup_backuppersistencetimeoutOperationCompleted);
            }
            this.InvokeAsync("setlbgroup_backuppersistencetimeout", new object[] {
                        name,
                        backuppersistencetimeout}, this.setlbgroup_backuppersistencetimeoutOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises setlbgroup_backuppersistencetimeoutCompleted with the wrapped completion data.
        /// </summary>
        private void Onsetlbgroup_backuppersistencetimeoutOperationCompleted(object arg) {
            if ((this.setlbgroup_backuppersistencetimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbgroup_backuppersistencetimeoutCompleted(this, new setlbgroup_backuppersistencetimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends the persistence mask as a plain string. Its format is not checked here, so a
        /// malformed mask is reported only by the server, as a fault or in the result.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbgroup_persistmask(string name, string persistmask) {
            // Name first, mask second.
            object[] results = this.Invoke("setlbgroup_persistmask", new object[] {
                        name,
                        persistmask});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbgroup_persistmaskAsync(string name, string persistmask) {
            // Forwards with a null userState.
            this.setlbgroup_persistmaskAsync(name, persistmask, null);
        }
        
        /// <remarks/>
        public void setlbgroup_persistmaskAsync(string name, string persistmask, object userState) {
            if ((this.setlbgroup_persistmaskOperationCompleted == null)) {
                this.setlbgroup_persistmaskOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbgroup_persistmaskOperationCompleted);
            }
            this.InvokeAsync("setlbgroup_persistmask", new object[] {
                        name,
                        persistmask}, this.setlbgroup_persistmaskOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises setlbgroup_persistmaskCompleted for the finished call.
        /// </summary>
        private void Onsetlbgroup_persistmaskOperationCompleted(object arg) {
            if ((this.setlbgroup_persistmaskCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbgroup_persistmaskCompleted(this, new setlbgroup_persistmaskCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends the cookie domain as a plain string, without checking it on the client side.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbgroup_cookiedomain(string name, string cookiedomain) {
            // Name first, cookie domain second.
            object[] results = this.Invoke("setlbgroup_cookiedomain", new object[] {
                        name,
                        cookiedomain});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbgroup_cookiedomainAsync(string name, string cookiedomain) {
            // Forwards with a null userState.
            this.setlbgroup_cookiedomainAsync(name, cookiedomain, null);
        }
        
        /// <remarks/>
        public void setlbgroup_cookiedomainAsync(string name, string cookiedomain, object userState) {
            if ((this.setlbgroup_cookiedomainOperationCompleted == null)) {
                this.setlbgroup_cookiedomainOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbgroup_cookiedomainOperationCompleted);
            }
            this.InvokeAsync("setlbgroup_cookiedomain", new object[] {
                        name,
                        cookiedomain}, this.setlbgroup_cookiedomainOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises setlbgroup_cookiedomainCompleted for the finished call.
        /// </summary>
        private void Onsetlbgroup_cookiedomainOperationCompleted(object arg) {
            if ((this.setlbgroup_cookiedomainCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbgroup_cookiedomainCompleted(this, new setlbgroup_cookiedomainCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sets the group timeout as an unsigned integer. As with the backup timeout, negative
        /// values cannot be expressed.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbgroup_timeout(string name, uint timeout) {
            // Name first, timeout second.
            object[] results = this.Invoke("setlbgroup_timeout", new object[] {
                        name,
                        timeout});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setlbgroup_timeoutAsync(string name, uint timeout) {
            // Forwards with a null userState.
            this.setlbgroup_timeoutAsync(name, timeout, null);
        }
        
        /// <remarks/>
        public void setlbgroup_timeoutAsync(string name, uint timeout, object userState) {
            if ((this.setlbgroup_timeoutOperationCompleted == null)) {
                this.setlbgroup_timeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbgroup_timeoutOperationCompleted);
            }
            this.InvokeAsync("setlbgroup_timeout", new object[] {
                        name,
                        timeout}, this.setlbgroup_timeoutOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises setlbgroup_timeoutCompleted for the finished call.
        /// </summary>
        private void Onsetlbgroup_timeoutOperationCompleted(object arg) {
            if ((this.setlbgroup_timeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setlbgroup_timeoutCompleted(this, new setlbgroup_timeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The unset operations take only the group name, because they carry no value to apply;
        /// each one pairs with the set operation of the same suffix.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbgroup_persistencetype(string name) {
            // Sends just the group name under the unset operation name.
            object[] results = this.Invoke("unsetlbgroup_persistencetype", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbgroup_persistencetypeAsync(string name) {
            // Forwards with a null userState.
            this.unsetlbgroup_persistencetypeAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbgroup_persistencetypeAsync(string name, object userState) {
            if ((this.unsetlbgroup_persistencetypeOperationCompleted == null)) {
                this.unsetlbgroup_persistencetypeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbgroup_persistencetypeOperationCompleted);
            }
            this.InvokeAsync("unsetlbgroup_persistencetype", new object[] {
                        name}, this.unsetlbgroup_persistencetypeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises unsetlbgroup_persistencetypeCompleted for the finished call.
        /// </summary>
        private void Onunsetlbgroup_persistencetypeOperationCompleted(object arg) {
            if ((this.unsetlbgroup_persistencetypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbgroup_persistencetypeCompleted(this, new unsetlbgroup_persistencetypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Counterpart of setlbgroup_persistencebackup, sending only the group name.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbgroup_persistencebackup(string name) {
            // Single-element argument array holding the group name.
            object[] results = this.Invoke("unsetlbgroup_persistencebackup", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbgroup_persistencebackupAsync(string name) {
            // Forwards with a null userState.
            this.unsetlbgroup_persistencebackupAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbgroup_persistencebackupAsync(string name, object userState) {
            if ((this.unsetlbgroup_persistencebackupOperationCompleted == null)) {
                this.unsetlbgroup_persistencebackupOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbgroup_persistencebackupOperationCompleted);
            }
            this.InvokeAsync("unsetlbgroup_persistencebackup", new object[] {
                        name}, this.unsetlbgroup_persistencebackupOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises unsetlbgroup_persistencebackupCompleted for the finished call.
        /// </summary>
        private void Onunsetlbgroup_persistencebackupOperationCompleted(object arg) {
            if ((this.unsetlbgroup_persistencebackupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbgroup_persistencebackupCompleted(this, new unsetlbgroup_persistencebackupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Counterpart of setlbgroup_backuppersistencetimeout, sending only the group name.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbgroup_backuppersistencetimeout(string name) {
            // Single-element argument array holding the group name.
            object[] results = this.Invoke("unsetlbgroup_backuppersistencetimeout", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbgroup_backuppersistencetimeoutAsync(string name) {
            // Forwards with a null userState.
            this.unsetlbgroup_backuppersistencetimeoutAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbgroup_backuppersistencetimeoutAsync(string name, object userState) {
            if ((this.unsetlbgroup_backuppersistencetimeoutOperationCompleted == null)) {
                this.unsetlbgroup_backuppersistencetimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbgroup_backuppersistencetimeoutOperationCompleted);
            }
            this.InvokeAsync("unsetlbgroup_backuppersistencetimeout", new object[] {
                        name}, this.unsetlbgroup_backuppersistencetimeoutOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises unsetlbgroup_backuppersistencetimeoutCompleted for the finished call.
        /// </summary>
        private void Onunsetlbgroup_backuppersistencetimeoutOperationCompleted(object arg) {
            if ((this.unsetlbgroup_backuppersistencetimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbgroup_backuppersistencetimeoutCompleted(this, new unsetlbgroup_backuppersistencetimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Counterpart of setlbgroup_persistmask, sending only the group name.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbgroup_persistmask(string name) {
            // Single-element argument array holding the group name.
            object[] results = this.Invoke("unsetlbgroup_persistmask", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbgroup_persistmaskAsync(string name) {
            // Forwards with a null userState.
            this.unsetlbgroup_persistmaskAsync(name, null);
        }
        
        /// <remarks/>
        public void unsetlbgroup_persistmaskAsync(string name, object userState) {
            if ((this.unsetlbgroup_persistmaskOperationCompleted == null)) {
                this.unsetlbgroup_persistmaskOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbgroup_persistmaskOperationCompleted);
            }
            this.InvokeAsync("unsetlbgroup_persistmask", new object[] {
                        name}, this.unsetlbgroup_persistmaskOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises unsetlbgroup_persistmaskCompleted for the finished call.
        /// </summary>
        private void Onunsetlbgroup_persistmaskOperationCompleted(object arg) {
            if ((this.unsetlbgroup_persistmaskCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbgroup_persistmaskCompleted(this, new unsetlbgroup_persistmaskCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Counterpart of setlbgroup_cookiedomain, sending only the group name.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbgroup_cookiedomain(string name) {
            // Single-element argument array; the result is cast from the first response element,
            // like every other blocking call here.
            object[] results = this.Invoke("unsetlbgroup_cookiedomain", new object[] {
                        name});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetlbgroup_cookiedomainAsync(string name) {
            // Forwards to the two-argument overload with a null userState, as every short
            // asynchronous overload in this class does.
            this.unsetlbgroup_cookiedomainAsync(name, null);
        }
    }
}
