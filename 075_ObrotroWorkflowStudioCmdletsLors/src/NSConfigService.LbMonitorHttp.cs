/*
 * Client-side proxy methods for a SOAP configuration service that manage load-balancing groups and
 * monitor settings, split over a partial class built on SoapHttpClientProtocol. Each remote
 * operation has a blocking method that calls Invoke and casts the first element of the returned
 * array. It also has a pair of Async overloads that start the same call through InvokeAsync and
 * return at once. A private handler then turns the library's InvokeCompletedEventArgs into an
 * operation-specific event argument and raises the matching Completed event. Each operation keeps
 * one SendOrPostCallback in a field, created on the first asynchronous call and reused after that.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        public void unsetlbgroup_cookiedomainAsync(string name, object userState) {
            // The completion delegate is created only the first time this operation runs
            // asynchronously, and later calls reuse the cached instance. If this field were left
            // null, InvokeAsync would get no callback and the Completed event would never fire.
            if ((this.unsetlbgroup_cookiedomainOperationCompleted == null)) {
                this.unsetlbgroup_cookiedomainOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbgroup_cookiedomainOperationCompleted);
            }
            // The string is the name the base class uses to look up this operation's SOAP metadata
            // on the proxy type, so it has to match the name of the synchronous method exactly.
            // The object array holds the arguments in the operation's parameter order. userState
            // goes through unchanged and comes back in the completed event arguments, which lets a
            // caller tell overlapping calls apart.
            this.InvokeAsync("unsetlbgroup_cookiedomain", new object[] {
                        name}, this.unsetlbgroup_cookiedomainOperationCompleted, userState);
        }

        /// <summary>
        /// The base class calls this method when an asynchronous cookie-domain unset finishes,
        /// whether it succeeded, failed or was cancelled, and passes the outcome as a plain object.
        /// </summary>
        private void Onunsetlbgroup_cookiedomainOperationCompleted(object arg) {
            // When no handler is attached the outcome is dropped without notice, and that includes
            // any error. A caller using the Async methods must subscribe before starting the call
            // to see the result at all.
            if ((this.unsetlbgroup_cookiedomainCompleted != null)) {
                // The cast holds because the base class passes its own InvokeCompletedEventArgs to
                // the callback that was registered with InvokeAsync.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The raw Results array, the Error, the Cancelled flag and the caller's UserState
                // are copied into the typed argument object. A failure therefore reaches the
                // subscriber as data instead of as a thrown exception.
                this.unsetlbgroup_cookiedomainCompleted(this, new unsetlbgroup_cookiedomainCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbgroup_timeout(string name) {
            // This call blocks until the SOAP response arrives. Under the RPC attribute above, the
            // request carries the single name argument in the urn:NSConfig namespace, and the
            // response's return element becomes the only entry in results.
            object[] results = this.Invoke("unsetlbgroup_timeout", new object[] {
                        name});
            // Index 0 is the deserialized return element. If the service sent back some other
            // type, the cast throws InvalidCastException, and a null element passes through as
            // null.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void unsetlbgroup_timeoutAsync(string name) {
            // Without a user state, null is passed on as the userState. The Completed handler then
            // sees null in UserState and cannot use it to tell concurrent timeout unsets apart.
            this.unsetlbgroup_timeoutAsync(name, null);
        }

        /// <remarks/>
        public void unsetlbgroup_timeoutAsync(string name, object userState) {
            // The timeout operation gets its own callback field, separate from the cookie-domain
            // one. Completions of the two operations therefore never share a handler.
            if ((this.unsetlbgroup_timeoutOperationCompleted == null)) {
                this.unsetlbgroup_timeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbgroup_timeoutOperationCompleted);
            }
            // The call is queued and this method returns before any network reply. The outcome
            // arrives only through Onunsetlbgroup_timeoutOperationCompleted.
            this.InvokeAsync("unsetlbgroup_timeout", new object[] {
                        name}, this.unsetlbgroup_timeoutOperationCompleted, userState);
        }

        /// <summary>
        /// This handler is wired to the timeout operation only, and it builds the timeout-specific
        /// event argument from the generic outcome.
        /// </summary>
        private void Onunsetlbgroup_timeoutOperationCompleted(object arg) {
            if ((this.unsetlbgroup_timeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers get this proxy as the sender. Several proxies can therefore share
                // one handler and still know which one raised the event.
                this.unsetlbgroup_timeoutCompleted(this, new unsetlbgroup_timeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult bindlbgroup_vserver(string name, string vservername) {
            // Two strings go over in order: the group name first and the virtual server name
            // second. Swapping their order in this array would send each value under the other
            // parameter's position.
            object[] results = this.Invoke("bindlbgroup_vserver", new object[] {
                        name,
                        vservername});
            // The same simpleResult cast as the other set-style operations, so a caller reads the
            // status of the bind from the returned object.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void bindlbgroup_vserverAsync(string name, string vservername) {
            // This overload forwards to the three-argument version, so both overloads share one
            // completion path.
            this.bindlbgroup_vserverAsync(name, vservername, null);
        }

        /// <remarks/>
        public void bindlbgroup_vserverAsync(string name, string vservername, object userState) {
            // The callback is cached on the first call, the same way as for the other operations,
            // so repeated binds do not allocate a new delegate each time.
            if ((this.bindlbgroup_vserverOperationCompleted == null)) {
                this.bindlbgroup_vserverOperationCompleted = new System.Threading.SendOrPostCallback(this.Onbindlbgroup_vserverOperationCompleted);
            }
            // The argument order here matches the synchronous bindlbgroup_vserver. Both methods
            // must change together if the parameter list ever changes.
            this.InvokeAsync("bindlbgroup_vserver", new object[] {
                        name,
                        vservername}, this.bindlbgroup_vserverOperationCompleted, userState);
        }

        private void Onbindlbgroup_vserverOperationCompleted(object arg) {
            if ((this.bindlbgroup_vserverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The Completed event is raised from the base class's completion path. Event-based
                // asynchronous calls normally post this back to the synchronization context that
                // was current when the call started, such as a UI thread.
                this.bindlbgroup_vserverCompleted(this, new bindlbgroup_vserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unbindlbgroup_vserver(string name, string vservername) {
            // The arguments are the same pair as for binding, in the same order. Only the
            // operation name decides whether the server binds or unbinds.
            object[] results = this.Invoke("unbindlbgroup_vserver", new object[] {
                        name,
                        vservername});
            // A failed unbind is reported by the server inside the returned result or as a thrown
            // SOAP exception. It is never reported through a null return, except when the response
            // element itself is empty.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void unbindlbgroup_vserverAsync(string name, string vservername) {
            this.unbindlbgroup_vserverAsync(name, vservername, null);
        }

        /// <remarks/>
        public void unbindlbgroup_vserverAsync(string name, string vservername, object userState) {
            // The unbind operation has its own callback field. A bind and an unbind running at the
            // same time complete through different handlers.
            if ((this.unbindlbgroup_vserverOperationCompleted == null)) {
                this.unbindlbgroup_vserverOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunbindlbgroup_vserverOperationCompleted);
            }
            // Nothing is awaited here. A caller who needs to know when the unbind finished must
            // handle unbindlbgroup_vserverCompleted.
            this.InvokeAsync("unbindlbgroup_vserver", new object[] {
                        name,
                        vservername}, this.unbindlbgroup_vserverOperationCompleted, userState);
        }

        private void Onunbindlbgroup_vserverOperationCompleted(object arg) {
            if ((this.unbindlbgroup_vserverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed argument wraps the Results array, and its result is read from that
                // array by the event argument class, not by this method.
                this.unbindlbgroup_vserverCompleted(this, new unbindlbgroup_vserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getlbgroupResult getlbgroup(string name) {
            // Unlike the set-style operations, this query returns getlbgroupResult. The cast below
            // therefore targets that type, and the event argument class has to read the same type.
            object[] results = this.Invoke("getlbgroup", new object[] {
                        name});
            // A response whose first element is not a getlbgroupResult makes this cast throw
            // InvalidCastException.
            return ((getlbgroupResult)(results[0]));
        }

        /// <remarks/>
        public void getlbgroupAsync(string name) {
            // This forwards with a null user state, so concurrent lookups started through this
            // overload cannot be told apart by UserState.
            this.getlbgroupAsync(name, null);
        }

        /// <remarks/>
        public void getlbgroupAsync(string name, object userState) {
            // The lookup callback is created once and kept for later getlbgroup calls on this
            // proxy instance.
            if ((this.getlbgroupOperationCompleted == null)) {
                this.getlbgroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetlbgroupOperationCompleted);
            }
            // The name is the only argument. Unlike the bind calls, nothing else identifies the
            // group.
            this.InvokeAsync("getlbgroup", new object[] {
                        name}, this.getlbgroupOperationCompleted, userState);
        }

        private void OngetlbgroupOperationCompleted(object arg) {
            if ((this.getlbgroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Only the getlbgroupCompleted event is raised here, so results of asynchronous
                // lookups are visible only to subscribers of that event.
                this.getlbgroupCompleted(this, new getlbgroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult addlbmonitor(string monitorname, monitortypeEnum type, string sipuri, string scriptname, string username, string password, string radkey) {
            // Seven arguments are sent positionally, in this exact order. The credential and key
            // strings travel inside the SOAP body like the other values, so keep them in the order
            // the server expects when editing the list.
            object[] results = this.Invoke("addlbmonitor", new object[] {
                        monitorname,
                        type,
                        sipuri,
                        scriptname,
                        username,
                        password,
                        radkey});
            // The outcome of the monitor creation is the simpleResult at index 0. Any SOAP fault
            // from the server surfaces as an exception from Invoke before this line runs.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void addlbmonitorAsync(string monitorname, monitortypeEnum type, string sipuri, string scriptname, string username, string password, string radkey) {
            // All seven values pass through unchanged, with a null user state added as the eighth
            // argument.
            this.addlbmonitorAsync(monitorname, type, sipuri, scriptname, username, password, radkey, null);
        }

        /// <remarks/>
        public void addlbmonitorAsync(string monitorname, monitortypeEnum type, string sipuri, string scriptname, string username, string password, string radkey, object userState) {
            // The add-monitor callback is cached, so only the first asynchronous add pays the cost
            // of creating the delegate.
            if ((this.addlbmonitorOperationCompleted == null)) {
                this.addlbmonitorOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddlbmonitorOperationCompleted);
            }
            // The array has to list the arguments in the same order as the synchronous
            // addlbmonitor. A mismatch here would send different data depending on which path was
            // used.
            this.InvokeAsync("addlbmonitor", new object[] {
                        monitorname,
                        type,
                        sipuri,
                        scriptname,
                        username,
                        password,
                        radkey}, this.addlbmonitorOperationCompleted, userState);
        }

        private void OnaddlbmonitorOperationCompleted(object arg) {
            if ((this.addlbmonitorCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Add-monitor outcomes, including an Error or a Cancelled flag, reach callers only
                // through addlbmonitorCompleted.
                this.addlbmonitorCompleted(this, new addlbmonitorCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_action(string monitorname, monitortypeEnum type, monactionEnum actioN) {
            // The monitor is identified by its name together with its type enum, and the action is
            // given as a monactionEnum value. The enum values are serialized by the SOAP
            // formatter, not converted to strings here.
            object[] results = this.Invoke("setlbmonitor_action", new object[] {
                        monitorname,
                        type,
                        actioN});
            // The result comes back in the same simpleResult shape as the other setters.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setlbmonitor_actionAsync(string monitorname, monitortypeEnum type, monactionEnum actioN) {
            // This forwards with a null user state into the four-argument overload.
            this.setlbmonitor_actionAsync(monitorname, type, actioN, null);
        }

        /// <remarks/>
        public void setlbmonitor_actionAsync(string monitorname, monitortypeEnum type, monactionEnum actioN, object userState) {
            // Each setlbmonitor operation owns a separate callback field, so the handlers never
            // get mixed up between properties.
            if ((this.setlbmonitor_actionOperationCompleted == null)) {
                this.setlbmonitor_actionOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_actionOperationCompleted);
            }
            // The name, type and action values are passed in this order, matching the synchronous
            // setter.
            this.InvokeAsync("setlbmonitor_action", new object[] {
                        monitorname,
                        type,
                        actioN}, this.setlbmonitor_actionOperationCompleted, userState);
        }

        private void Onsetlbmonitor_actionOperationCompleted(object arg) {
            if ((this.setlbmonitor_actionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The action-specific event argument wraps the outcome for subscribers of
                // setlbmonitor_actionCompleted.
                this.setlbmonitor_actionCompleted(this, new setlbmonitor_actionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_respcode(string monitorname, monitortypeEnum type, string respcode) {
            // The response code is passed as a free-form string. The proxy does not check or parse
            // it, and the server decides whether it is valid.
            object[] results = this.Invoke("setlbmonitor_respcode", new object[] {
                        monitorname,
                        type,
                        respcode});
            // Rejection of a malformed response code can show up only in the returned result or as
            // a SOAP exception.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setlbmonitor_respcodeAsync(string monitorname, monitortypeEnum type, string respcode) {
            this.setlbmonitor_respcodeAsync(monitorname, type, respcode, null);
        }

        /// <remarks/>
        public void setlbmonitor_respcodeAsync(string monitorname, monitortypeEnum type, string respcode, object userState) {
            // The callback is cached on first use, the same way as for the other monitor setters.
            if ((this.setlbmonitor_respcodeOperationCompleted == null)) {
                this.setlbmonitor_respcodeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_respcodeOperationCompleted);
            }
            // The monitor identity comes first and the new value last, the same layout as every
            // setlbmonitor operation in this class.
            this.InvokeAsync("setlbmonitor_respcode", new object[] {
                        monitorname,
                        type,
                        respcode}, this.setlbmonitor_respcodeOperationCompleted, userState);
        }

        private void Onsetlbmonitor_respcodeOperationCompleted(object arg) {
            if ((this.setlbmonitor_respcodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Only subscribers of setlbmonitor_respcodeCompleted are told when this call
                // finishes.
                this.setlbmonitor_respcodeCompleted(this, new setlbmonitor_respcodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_httprequest(string monitorname, monitortypeEnum type, string httprequest) {
            // The request text is sent as one string value. Any formatting it needs is up to the
            // caller, and this method changes nothing in it.
            object[] results = this.Invoke("setlbmonitor_httprequest", new object[] {
                        monitorname,
                        type,
                        httprequest});
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setlbmonitor_httprequestAsync(string monitorname, monitortypeEnum type, string httprequest) {
            // This forwards with a null user state, so the Completed handler sees UserState as
            // null.
            this.setlbmonitor_httprequestAsync(monitorname, type, httprequest, null);
        }

        /// <remarks/>
        public void setlbmonitor_httprequestAsync(string monitorname, monitortypeEnum type, string httprequest, object userState) {
            // The first asynchronous httprequest call creates the delegate, and later calls reuse
            // it.
            if ((this.setlbmonitor_httprequestOperationCompleted == null)) {
                this.setlbmonitor_httprequestOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_httprequestOperationCompleted);
            }
            // The array order must match the synchronous setlbmonitor_httprequest: name, type,
            // then the request string.
            this.InvokeAsync("setlbmonitor_httprequest", new object[] {
                        monitorname,
                        type,
                        httprequest}, this.setlbmonitor_httprequestOperationCompleted, userState);
        }

        private void Onsetlbmonitor_httprequestOperationCompleted(object arg) {
            if ((this.setlbmonitor_httprequestCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Errors from the asynchronous call appear in the Error property of the event
                // argument built here. They are not thrown.
                this.setlbmonitor_httprequestCompleted(this, new setlbmonitor_httprequestCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_customheaders(string monitorname, monitortypeEnum type, string customheaders) {
            // Custom headers go over as a single string, and how they are split up is left to the
            // server.
            object[] results = this.Invoke("setlbmonitor_customheaders", new object[] {
                        monitorname,
                        type,
                        customheaders});
            // The status of the header update is read from the returned simpleResult.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setlbmonitor_customheadersAsync(string monitorname, monitortypeEnum type, string customheaders) {
            this.setlbmonitor_customheadersAsync(monitorname, type, customheaders, null);
        }

        /// <remarks/>
        public void setlbmonitor_customheadersAsync(string monitorname, monitortypeEnum type, string customheaders, object userState) {
            // The custom-headers callback is kept in its own field, separate from the callbacks of
            // the other setters.
            if ((this.setlbmonitor_customheadersOperationCompleted == null)) {
                this.setlbmonitor_customheadersOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_customheadersOperationCompleted);
            }
            // The value passes through unchanged. A null string is handed to the SOAP serializer
            // as null.
            this.InvokeAsync("setlbmonitor_customheaders", new object[] {
                        monitorname,
                        type,
                        customheaders}, this.setlbmonitor_customheadersOperationCompleted, userState);
        }

        private void Onsetlbmonitor_customheadersOperationCompleted(object arg) {
            if ((this.setlbmonitor_customheadersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The header-specific event argument is raised only when a handler is attached.
                this.setlbmonitor_customheadersCompleted(this, new setlbmonitor_customheadersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_maxforwards(string monitorname, monitortypeEnum type, int maxforwards) {
            // This is the only setter here with an integer value. The value is boxed into the
            // object array and serialized as a SOAP integer, so the proxy sets no range limit and
            // accepts negatives and zero.
            object[] results = this.Invoke("setlbmonitor_maxforwards", new object[] {
                        monitorname,
                        type,
                        maxforwards});
            // Whether an out-of-range count is accepted is decided by the server and reported in
            // this result.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setlbmonitor_maxforwardsAsync(string monitorname, monitortypeEnum type, int maxforwards) {
            // This forwards the integer unchanged, with a null user state.
            this.setlbmonitor_maxforwardsAsync(monitorname, type, maxforwards, null);
        }

        /// <remarks/>
        public void setlbmonitor_maxforwardsAsync(string monitorname, monitortypeEnum type, int maxforwards, object userState) {
            // The callback for this setter is created on its first asynchronous use.
            if ((this.setlbmonitor_maxforwardsOperationCompleted == null)) {
                this.setlbmonitor_maxforwardsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_maxforwardsOperationCompleted);
            }
            // The boxed integer goes in last, after the name and type, matching the synchronous
            // call.
            this.InvokeAsync("setlbmonitor_maxforwards", new object[] {
                        monitorname,
                        type,
                        maxforwards}, this.setlbmonitor_maxforwardsOperationCompleted, userState);
        }

        private void Onsetlbmonitor_maxforwardsOperationCompleted(object arg) {
            if ((this.setlbmonitor_maxforwardsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Completion of the max-forwards update is raised through its own typed event.
                this.setlbmonitor_maxforwardsCompleted(this, new setlbmonitor_maxforwardsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_sipmethod(string monitorname, monitortypeEnum type, sipmethodEnum sipmethod) {
            // The method is given as a sipmethodEnum value, so only members of that enum can be
            // sent from this proxy.
            object[] results = this.Invoke("setlbmonitor_sipmethod", new object[] {
                        monitorname,
                        type,
                        sipmethod});
            // As with the other setters, index 0 holds the simpleResult.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setlbmonitor_sipmethodAsync(string monitorname, monitortypeEnum type, sipmethodEnum sipmethod) {
            this.setlbmonitor_sipmethodAsync(monitorname, type, sipmethod, null);
        }

        /// <remarks/>
        public void setlbmonitor_sipmethodAsync(string monitorname, monitortypeEnum type, sipmethodEnum sipmethod, object userState) {
            // The sipmethod callback is cached separately from the other monitor setter callbacks.
            if ((this.setlbmonitor_sipmethodOperationCompleted == null)) {
                this.setlbmonitor_sipmethodOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_sipmethodOperationCompleted);
            }
            // The enum value goes last in the array, after the monitor's name and type.
            this.InvokeAsync("setlbmonitor_sipmethod", new object[] {
                        monitorname,
                        type,
                        sipmethod}, this.setlbmonitor_sipmethodOperationCompleted, userState);
        }

        private void Onsetlbmonitor_sipmethodOperationCompleted(object arg) {
            if ((this.setlbmonitor_sipmethodCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers of setlbmonitor_sipmethodCompleted receive the outcome, the error
                // and the user state.
                this.setlbmonitor_sipmethodCompleted(this, new setlbmonitor_sipmethodCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_sipuri(string monitorname, monitortypeEnum type, string sipuri) {
            // The URI is sent as a plain string. The proxy does not check that it is a well-formed
            // URI.
            object[] results = this.Invoke("setlbmonitor_sipuri", new object[] {
                        monitorname,
                        type,
                        sipuri});
            // The server's acceptance or rejection of the URI is reported through this result.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setlbmonitor_sipuriAsync(string monitorname, monitortypeEnum type, string sipuri) {
            this.setlbmonitor_sipuriAsync(monitorname, type, sipuri, null);
        }

        /// <remarks/>
        public void setlbmonitor_sipuriAsync(string monitorname, monitortypeEnum type, string sipuri, object userState) {
            // The callback is created once for all asynchronous sipuri updates on this instance.
            if ((this.setlbmonitor_sipuriOperationCompleted == null)) {
                this.setlbmonitor_sipuriOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_sipuriOperationCompleted);
            }
            // The layout is name, type and value, the same as the sibling setters.
            this.InvokeAsync("setlbmonitor_sipuri", new object[] {
                        monitorname,
                        type,
                        sipuri}, this.setlbmonitor_sipuriOperationCompleted, userState);
        }

        private void Onsetlbmonitor_sipuriOperationCompleted(object arg) {
            if ((this.setlbmonitor_sipuriCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Without a subscriber, the outcome of this update is lost.
                this.setlbmonitor_sipuriCompleted(this, new setlbmonitor_sipuriCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_sipreguri(string monitorname, monitortypeEnum type, string sipreguri) {
            // This setter is separate from setlbmonitor_sipuri and sends its URI as its own
            // operation name. Choosing the wrong method changes the other property.
            object[] results = this.Invoke("setlbmonitor_sipreguri", new object[] {
                        monitorname,
                        type,
                        sipreguri});
            // The result is cast to simpleResult like every other setter in this class.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setlbmonitor_sipreguriAsync(string monitorname, monitortypeEnum type, string sipreguri) {
            this.setlbmonitor_sipreguriAsync(monitorname, type, sipreguri, null);
        }

        /// <remarks/>
        public void setlbmonitor_sipreguriAsync(string monitorname, monitortypeEnum type, string sipreguri, object userState) {
            // The sipreguri operation keeps its own cached callback.
            if ((this.setlbmonitor_sipreguriOperationCompleted == null)) {
                this.setlbmonitor_sipreguriOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_sipreguriOperationCompleted);
            }
            // The argument order matches the synchronous setlbmonitor_sipreguri.
            this.InvokeAsync("setlbmonitor_sipreguri", new object[] {
                        monitorname,
                        type,
                        sipreguri}, this.setlbmonitor_sipreguriOperationCompleted, userState);
        }

        private void Onsetlbmonitor_sipreguriOperationCompleted(object arg) {
            if ((this.setlbmonitor_sipreguriCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event argument is built only when a handler is attached, so nothing is
                // allocated for unobserved calls.
                this.setlbmonitor_sipreguriCompleted(this, new setlbmonitor_sipreguriCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_send(string monitorname, monitortypeEnum type, string send) {
            // The send string is passed through untouched as the third positional argument.
            object[] results = this.Invoke("setlbmonitor_send", new object[] {
                        monitorname,
                        type,
                        send});
            // Failures come back through the returned result or as a thrown SOAP exception.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setlbmonitor_sendAsync(string monitorname, monitortypeEnum type, string send) {
            this.setlbmonitor_sendAsync(monitorname, type, send, null);
        }

        /// <remarks/>
        public void setlbmonitor_sendAsync(string monitorname, monitortypeEnum type, string send, object userState) {
            // The send callback is created on the first asynchronous use and reused after that.
            if ((this.setlbmonitor_sendOperationCompleted == null)) {
                this.setlbmonitor_sendOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_sendOperationCompleted);
            }
            // The name and type must name an existing monitor. The proxy passes them on without
            // checking either one.
            this.InvokeAsync("setlbmonitor_send", new object[] {
                        monitorname,
                        type,
                        send}, this.setlbmonitor_sendOperationCompleted, userState);
        }

        private void Onsetlbmonitor_sendOperationCompleted(object arg) {
            if ((this.setlbmonitor_sendCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The send-specific event argument carries the outcome to
                // setlbmonitor_sendCompleted subscribers.
                this.setlbmonitor_sendCompleted(this, new setlbmonitor_sendCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_recv(string monitorname, monitortypeEnum type, string recv) {
            // The receive pattern string is forwarded unchanged. Any escaping the server needs is
            // the caller's job.
            object[] results = this.Invoke("setlbmonitor_recv", new object[] {
                        monitorname,
                        type,
                        recv});
            // The result is read from index 0 of the response, as in the other setters.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setlbmonitor_recvAsync(string monitorname, monitortypeEnum type, string recv) {
            this.setlbmonitor_recvAsync(monitorname, type, recv, null);
        }

        /// <remarks/>
        public void setlbmonitor_recvAsync(string monitorname, monitortypeEnum type, string recv, object userState) {
            // The recv operation caches its own completion delegate.
            if ((this.setlbmonitor_recvOperationCompleted == null)) {
                this.setlbmonitor_recvOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_recvOperationCompleted);
            }
            // The arguments follow the same three-part order as the synchronous setlbmonitor_recv.
            this.InvokeAsync("setlbmonitor_recv", new object[] {
                        monitorname,
                        type,
                        recv}, this.setlbmonitor_recvOperationCompleted, userState);
        }

        private void Onsetlbmonitor_recvOperationCompleted(object arg) {
            if ((this.setlbmonitor_recvCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Cancelled and errored calls still raise this event, so handlers should check
                // Error and Cancelled before reading a result.
                this.setlbmonitor_recvCompleted(this, new setlbmonitor_recvCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setlbmonitor_query(string monitorname, monitortypeEnum type, string query) {
            // The query text is the last setter in this file, and like the others it takes the
            // monitor's name, its type and one value.
            object[] results = this.Invoke("setlbmonitor_query", new object[] {
                        monitorname,
                        type,
                        query});
            // The cast assumes the service returns a simpleResult for this operation. Any other
            // type makes it throw InvalidCastException.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setlbmonitor_queryAsync(string monitorname, monitortypeEnum type, string query) {
            // This forwards with a null user state into the overload that takes one.
            this.setlbmonitor_queryAsync(monitorname, type, query, null);
        }

        /// <remarks/>
        public void setlbmonitor_queryAsync(string monitorname, monitortypeEnum type, string query, object userState) {
            // The first asynchronous query update creates the callback, and later calls reuse it.
            if ((this.setlbmonitor_queryOperationCompleted == null)) {
                this.setlbmonitor_queryOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_queryOperationCompleted);
            }
            // The operation name string has to stay equal to the synchronous method's name so the
            // base class can find its metadata.
            this.InvokeAsync("setlbmonitor_query", new object[] {
                        monitorname,
                        type,
                        query}, this.setlbmonitor_queryOperationCompleted, userState);
        }

        private void Onsetlbmonitor_queryOperationCompleted(object arg) {
            if ((this.setlbmonitor_queryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // This raises setlbmonitor_queryCompleted with this proxy as the sender and the
                // caller's user state passed back unchanged.
                this.setlbmonitor_queryCompleted(this, new setlbmonitor_queryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
