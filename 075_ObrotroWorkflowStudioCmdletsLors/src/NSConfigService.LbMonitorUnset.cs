/*
 * Clears individual settings of a named monitor through remote SOAP operations, each taking the
 * monitor name and a monitortypeEnum value. Most operations come as a blocking method plus two
 * asynchronous overloads. A blocking method passes its arguments to the base class Invoke, which
 * sends an RPC-style SOAP request and returns the decoded response as an object array; its first
 * entry is cast to simpleResult. An asynchronous method creates its SendOrPostCallback once, keeps
 * it in a per-operation field and passes it to InvokeAsync together with the caller's state. When
 * the call ends, a completion method turns the InvokeCompletedEventArgs into typed event args and
 * raises that operation's event, but only if the event has a subscriber.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;

    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        /// <summary>
        /// Shorter overload that starts the same call with a null user state, so a completion
        /// handler sees UserState as null and cannot tell this call apart from other state-less
        /// calls of the same operation.
        /// </summary>
        public void unsetlbmonitor_maxforwardsAsync(string monitorname, monitortypeEnum type)
        {
            // Forwards to the three-argument overload so the callback setup and the InvokeAsync
            // call live in one place.
            this.unsetlbmonitor_maxforwardsAsync(monitorname, type, null);
        }

        /// <summary>
        /// Starts the remote call without blocking the caller. The outcome arrives later through
        /// the operation's Completed event, not as a return value; userState is handed back
        /// unchanged in the event args and is also the value CancelAsync takes to single out this
        /// call.
        /// </summary>
        public void unsetlbmonitor_maxforwardsAsync(string monitorname, monitortypeEnum type, object userState)
        {
            // The delegate is built on the first asynchronous call only and then reused, so later
            // calls do not allocate a new callback each time.
            if ((this.unsetlbmonitor_maxforwardsOperationCompleted == null))
            {
                // Wraps the private completion method below; InvokeAsync calls it back, passing an
                // InvokeCompletedEventArgs as its object argument.
                this.unsetlbmonitor_maxforwardsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_maxforwardsOperationCompleted);
            }
            // The operation name string must match the name of a SOAP-attributed method on this
            // class, because the base class looks up the request format by that name. The array
            // lists the arguments in that method's parameter order: the monitor name first, then
            // the monitor type.
            this.InvokeAsync("unsetlbmonitor_maxforwards", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_maxforwardsOperationCompleted, userState);
        }

        /// <summary>
        /// Runs when InvokeAsync finishes, whether the call succeeded, failed or was cancelled, and
        /// adapts the untyped callback argument into the typed event args that subscribers expect.
        /// </summary>
        private void Onunsetlbmonitor_maxforwardsOperationCompleted(object arg)
        {
            // With no subscriber the outcome is dropped, including any Error, so a failed
            // asynchronous call is reported only to code that attached a handler before the call
            // completed.
            if ((this.unsetlbmonitor_maxforwardsCompleted != null))
            {
                // The cast holds because the base class always passes InvokeCompletedEventArgs to
                // callbacks registered through InvokeAsync.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied in that order into the typed
                // args. Results stays the raw object array, and the typed args class reads the
                // simpleResult from it.
                this.unsetlbmonitor_maxforwardsCompleted(this, new unsetlbmonitor_maxforwardsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        /// <summary>
        /// RPC-style SOAP binding: "urn:NSConfigAction" becomes the SOAPAction header, and the
        /// request and response wrapper elements are placed in the "urn:NSConfig" namespace. The
        /// return attribute names the response element that holds the result "return".
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_sipmethod(string monitorname, monitortypeEnum type)
        {
            // Blocks until the response arrives. A SOAP fault from the server surfaces as an
            // exception thrown by Invoke, so the cast below runs only on a successful reply.
            object[] results = this.Invoke("unsetlbmonitor_sipmethod", new object[] {
                        monitorname,
                        type});
            // The method has no out or ref parameters, so the response array carries only the
            // return value. For example, a call with "mon1" sends two parameters and gets back an
            // array of length 1 whose entry 0 is the simpleResult.
            return ((simpleResult)(results[0]));
        }

        /// <summary>
        /// Two-argument overload that passes a null user state to the overload below.
        /// </summary>
        public void unsetlbmonitor_sipmethodAsync(string monitorname, monitortypeEnum type)
        {
            this.unsetlbmonitor_sipmethodAsync(monitorname, type, null);
        }

        /// <summary>
        /// Same scheme as every other asynchronous method here, but with its own callback field and
        /// its own event, so completions of different operations never reach each other's handlers.
        /// </summary>
        public void unsetlbmonitor_sipmethodAsync(string monitorname, monitortypeEnum type, object userState)
        {
            // Lazy creation of this operation's callback; the field keeps its value for the
            // lifetime of the client instance.
            if ((this.unsetlbmonitor_sipmethodOperationCompleted == null))
            {
                this.unsetlbmonitor_sipmethodOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_sipmethodOperationCompleted);
            }
            // The operation name, argument order and callback must stay in step with the
            // synchronous unsetlbmonitor_sipmethod above, which is where the SOAP request format
            // is defined.
            this.InvokeAsync("unsetlbmonitor_sipmethod", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_sipmethodOperationCompleted, userState);
        }

        /// <summary>
        /// Converts the raw completion data for this operation into
        /// unsetlbmonitor_sipmethodCompletedEventArgs and raises the event.
        /// </summary>
        private void Onunsetlbmonitor_sipmethodOperationCompleted(object arg)
        {
            // The check skips building the event args entirely when nobody listens.
            if ((this.unsetlbmonitor_sipmethodCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_sipmethodCompleted(this, new unsetlbmonitor_sipmethodCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        /// <summary>
        /// Same SOAP action and namespaces as the other operations; only the operation name
        /// differs, so the server tells the operations apart by the request element name.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_sipuri(string monitorname, monitortypeEnum type)
        {
            // Invoke serializes the monitor name and type as the two request parameters and
            // deserializes the reply using this method's return type.
            object[] results = this.Invoke("unsetlbmonitor_sipuri", new object[] {
                        monitorname,
                        type});
            // Index 0 is the deserialized "return" element; with no out parameters there is
            // nothing after it.
            return ((simpleResult)(results[0]));
        }

        public void unsetlbmonitor_sipuriAsync(string monitorname, monitortypeEnum type)
        {
            this.unsetlbmonitor_sipuriAsync(monitorname, type, null);
        }

        /// <summary>
        /// Passing the same userState to several pending calls makes them hard to tell apart in
        /// handlers and in CancelAsync, so callers usually give each call a distinct object.
        /// </summary>
        public void unsetlbmonitor_sipuriAsync(string monitorname, monitortypeEnum type, object userState)
        {
            // Created only once; every later sipuri call reuses the stored delegate.
            if ((this.unsetlbmonitor_sipuriOperationCompleted == null))
            {
                this.unsetlbmonitor_sipuriOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_sipuriOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_sipuri", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_sipuriOperationCompleted, userState);
        }

        /// <summary>
        /// The callback argument is untyped because SendOrPostCallback takes a single object
        /// parameter.
        /// </summary>
        private void Onunsetlbmonitor_sipuriOperationCompleted(object arg)
        {
            if ((this.unsetlbmonitor_sipuriCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A subscriber should check Error and Cancelled before reading the result, because
                // Results is not meaningful when the call failed or was cancelled.
                this.unsetlbmonitor_sipuriCompleted(this, new unsetlbmonitor_sipuriCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        /// <summary>
        /// SOAP RPC binding for the sipreguri operation; the request element carries the operation
        /// name in the "urn:NSConfig" namespace.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_sipreguri(string monitorname, monitortypeEnum type)
        {
            // Runs synchronously on the calling thread and returns only after the full response
            // has been read and decoded.
            object[] results = this.Invoke("unsetlbmonitor_sipreguri", new object[] {
                        monitorname,
                        type});
            // If the reply decodes to something other than simpleResult, this cast throws
            // InvalidCastException.
            return ((simpleResult)(results[0]));
        }

        public void unsetlbmonitor_sipreguriAsync(string monitorname, monitortypeEnum type)
        {
            this.unsetlbmonitor_sipreguriAsync(monitorname, type, null);
        }

        /// <summary>
        /// Returns at once. The completion handler is later invoked through the synchronization
        /// context captured when the call started, so UI-thread callers receive the event on their
        /// own thread.
        /// </summary>
        public void unsetlbmonitor_sipreguriAsync(string monitorname, monitortypeEnum type, object userState)
        {
            // The null check makes later calls reuse the delegate built on the first one.
            if ((this.unsetlbmonitor_sipreguriOperationCompleted == null))
            {
                this.unsetlbmonitor_sipreguriOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_sipreguriOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_sipreguri", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_sipreguriOperationCompleted, userState);
        }

        /// <summary>
        /// Runs once for each sipreguri asynchronous call that completes.
        /// </summary>
        private void Onunsetlbmonitor_sipreguriOperationCompleted(object arg)
        {
            if ((this.unsetlbmonitor_sipreguriCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds the typed event args from the four values the base class reports and
                // raises the event with this client as the sender.
                this.unsetlbmonitor_sipreguriCompleted(this, new unsetlbmonitor_sipreguriCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        /// <summary>
        /// Declares the send operation in the same RPC encoding as its neighbours; changing the
        /// namespace here alone would make requests for this operation differ from the rest.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_send(string monitorname, monitortypeEnum type)
        {
            // The object array order matches the method parameters; swapping monitorname and type
            // would send them in the wrong request parts.
            object[] results = this.Invoke("unsetlbmonitor_send", new object[] {
                        monitorname,
                        type});
            // The result cast assumes exactly one return value.
            return ((simpleResult)(results[0]));
        }

        public void unsetlbmonitor_sendAsync(string monitorname, monitortypeEnum type)
        {
            this.unsetlbmonitor_sendAsync(monitorname, type, null);
        }

        /// <summary>
        /// Starts the send operation asynchronously and tags it with userState, which handlers read
        /// back from the event args.
        /// </summary>
        public void unsetlbmonitor_sendAsync(string monitorname, monitortypeEnum type, object userState)
        {
            if ((this.unsetlbmonitor_sendOperationCompleted == null))
            {
                this.unsetlbmonitor_sendOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_sendOperationCompleted);
            }
            // The operation name passed here must stay identical to the one used in the
            // synchronous send method.
            this.InvokeAsync("unsetlbmonitor_send", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_sendOperationCompleted, userState);
        }

        /// <summary>
        /// Adapts the completion of a send call into unsetlbmonitor_sendCompleted.
        /// </summary>
        private void Onunsetlbmonitor_sendOperationCompleted(object arg)
        {
            if ((this.unsetlbmonitor_sendCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers run inside this callback, so an exception thrown by a handler
                // propagates out of the completion path.
                this.unsetlbmonitor_sendCompleted(this, new unsetlbmonitor_sendCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        /// <summary>
        /// recv operation, bound like the others to "urn:NSConfigAction" with request and response
        /// elements in "urn:NSConfig".
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_recv(string monitorname, monitortypeEnum type)
        {
            // Returns the decoded response parts. For this signature that is one entry: the
            // simpleResult.
            object[] results = this.Invoke("unsetlbmonitor_recv", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }

        public void unsetlbmonitor_recvAsync(string monitorname, monitortypeEnum type)
        {
            this.unsetlbmonitor_recvAsync(monitorname, type, null);
        }

        /// <summary>
        /// Each asynchronous operation has its own callback field and event. Pending recv calls and
        /// pending calls of other operations can therefore run at the same time without mixing up
        /// their completions.
        /// </summary>
        public void unsetlbmonitor_recvAsync(string monitorname, monitortypeEnum type, object userState)
        {
            // The delegate is reused for all recv calls after the first.
            if ((this.unsetlbmonitor_recvOperationCompleted == null))
            {
                this.unsetlbmonitor_recvOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_recvOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_recv", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_recvOperationCompleted, userState);
        }

        /// <summary>
        /// Handler for recv completions, reached only through the callback registered above.
        /// </summary>
        private void Onunsetlbmonitor_recvOperationCompleted(object arg)
        {
            if ((this.unsetlbmonitor_recvCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Hands the raw Results array to the typed args together with the error, cancel
                // flag and state.
                this.unsetlbmonitor_recvCompleted(this, new unsetlbmonitor_recvCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        /// <summary>
        /// Clears the query setting, using the same RPC binding as every other operation in this
        /// class.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_query(string monitorname, monitortypeEnum type)
        {
            // Synchronous request; the call blocks the current thread for the whole network round
            // trip.
            object[] results = this.Invoke("unsetlbmonitor_query", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }

        public void unsetlbmonitor_queryAsync(string monitorname, monitortypeEnum type)
        {
            this.unsetlbmonitor_queryAsync(monitorname, type, null);
        }

        /// <summary>
        /// Asynchronous variant of unsetlbmonitor_query; nothing is returned to the caller, and the
        /// outcome comes only through unsetlbmonitor_queryCompleted.
        /// </summary>
        public void unsetlbmonitor_queryAsync(string monitorname, monitortypeEnum type, object userState)
        {
            if ((this.unsetlbmonitor_queryOperationCompleted == null))
            {
                this.unsetlbmonitor_queryOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_queryOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_query", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_queryOperationCompleted, userState);
        }

        /// <summary>
        /// Turns the completion data for a query call into its typed event args.
        /// </summary>
        private void Onunsetlbmonitor_queryOperationCompleted(object arg)
        {
            if ((this.unsetlbmonitor_queryCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_queryCompleted(this, new unsetlbmonitor_queryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        /// <summary>
        /// The querytype operation shares the action and namespaces, so only its element name
        /// distinguishes it on the wire.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_querytype(string monitorname, monitortypeEnum type)
        {
            // Invoke picks the request format by this name, so the string has to match the method
            // name exactly.
            object[] results = this.Invoke("unsetlbmonitor_querytype", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }

        public void unsetlbmonitor_querytypeAsync(string monitorname, monitortypeEnum type)
        {
            this.unsetlbmonitor_querytypeAsync(monitorname, type, null);
        }

        /// <summary>
        /// Completion handlers receive the userState given here unchanged.
        /// </summary>
        public void unsetlbmonitor_querytypeAsync(string monitorname, monitortypeEnum type, object userState)
        {
            // One delegate per client instance is enough, because the per-call state travels in
            // userState rather than in the callback.
            if ((this.unsetlbmonitor_querytypeOperationCompleted == null))
            {
                this.unsetlbmonitor_querytypeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_querytypeOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_querytype", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_querytypeOperationCompleted, userState);
        }

        /// <summary>
        /// Reached when a querytype call finishes, fails or is cancelled.
        /// </summary>
        private void Onunsetlbmonitor_querytypeOperationCompleted(object arg)
        {
            if ((this.unsetlbmonitor_querytypeCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_querytypeCompleted(this, new unsetlbmonitor_querytypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        /// <summary>
        /// SOAP RPC binding for clearing the username setting.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_username(string monitorname, monitortypeEnum type)
        {
            // The two arguments become the request parameters, in the order monitorname, then
            // type.
            object[] results = this.Invoke("unsetlbmonitor_username", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }

        public void unsetlbmonitor_usernameAsync(string monitorname, monitortypeEnum type)
        {
            this.unsetlbmonitor_usernameAsync(monitorname, type, null);
        }

        /// <summary>
        /// Starts the username operation without blocking; register a handler on
        /// unsetlbmonitor_usernameCompleted first, or the outcome is lost.
        /// </summary>
        public void unsetlbmonitor_usernameAsync(string monitorname, monitortypeEnum type, object userState)
        {
            if ((this.unsetlbmonitor_usernameOperationCompleted == null))
            {
                this.unsetlbmonitor_usernameOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_usernameOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_username", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_usernameOperationCompleted, userState);
        }

        /// <summary>
        /// Raises unsetlbmonitor_usernameCompleted with typed args built from the base class
        /// completion data.
        /// </summary>
        private void Onunsetlbmonitor_usernameOperationCompleted(object arg)
        {
            if ((this.unsetlbmonitor_usernameCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_usernameCompleted(this, new unsetlbmonitor_usernameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        /// <summary>
        /// Clears the password setting of the monitor. The request carries only the monitor name
        /// and type, not a password value.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_password(string monitorname, monitortypeEnum type)
        {
            // Any transport or SOAP failure is thrown from this call instead of being returned as
            // a simpleResult.
            object[] results = this.Invoke("unsetlbmonitor_password", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }

        public void unsetlbmonitor_passwordAsync(string monitorname, monitortypeEnum type)
        {
            this.unsetlbmonitor_passwordAsync(monitorname, type, null);
        }

        /// <summary>
        /// The asynchronous password call reports an Error through the event only; nothing is
        /// thrown back to the caller of this method.
        /// </summary>
        public void unsetlbmonitor_passwordAsync(string monitorname, monitortypeEnum type, object userState)
        {
            if ((this.unsetlbmonitor_passwordOperationCompleted == null))
            {
                this.unsetlbmonitor_passwordOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_passwordOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_password", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_passwordOperationCompleted, userState);
        }

        /// <summary>
        /// Completion adapter for the password operation.
        /// </summary>
        private void Onunsetlbmonitor_passwordOperationCompleted(object arg)
        {
            if ((this.unsetlbmonitor_passwordCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_passwordCompleted(this, new unsetlbmonitor_passwordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        /// <summary>
        /// Binding for the radkey operation, identical in form to the others.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_radkey(string monitorname, monitortypeEnum type)
        {
            // Result array from Invoke; its single entry is the decoded "return" element.
            object[] results = this.Invoke("unsetlbmonitor_radkey", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }

        public void unsetlbmonitor_radkeyAsync(string monitorname, monitortypeEnum type)
        {
            this.unsetlbmonitor_radkeyAsync(monitorname, type, null);
        }

        /// <summary>
        /// The callback field for radkey is independent of every other operation's field.
        /// </summary>
        public void unsetlbmonitor_radkeyAsync(string monitorname, monitortypeEnum type, object userState)
        {
            if ((this.unsetlbmonitor_radkeyOperationCompleted == null))
            {
                this.unsetlbmonitor_radkeyOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_radkeyOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_radkey", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_radkeyOperationCompleted, userState);
        }

        /// <summary>
        /// Unpacks the radkey completion into its typed args and raises the event.
        /// </summary>
        private void Onunsetlbmonitor_radkeyOperationCompleted(object arg)
        {
            if ((this.unsetlbmonitor_radkeyCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_radkeyCompleted(this, new unsetlbmonitor_radkeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        /// <summary>
        /// Binding for the radnasid operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_radnasid(string monitorname, monitortypeEnum type)
        {
            object[] results = this.Invoke("unsetlbmonitor_radnasid", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }

        public void unsetlbmonitor_radnasidAsync(string monitorname, monitortypeEnum type)
        {
            this.unsetlbmonitor_radnasidAsync(monitorname, type, null);
        }

        /// <summary>
        /// Starts radnasid asynchronously with the caller's tracking state.
        /// </summary>
        public void unsetlbmonitor_radnasidAsync(string monitorname, monitortypeEnum type, object userState)
        {
            if ((this.unsetlbmonitor_radnasidOperationCompleted == null))
            {
                this.unsetlbmonitor_radnasidOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_radnasidOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_radnasid", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_radnasidOperationCompleted, userState);
        }

        /// <summary>
        /// Runs on completion of each radnasid asynchronous call.
        /// </summary>
        private void Onunsetlbmonitor_radnasidOperationCompleted(object arg)
        {
            if ((this.unsetlbmonitor_radnasidCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_radnasidCompleted(this, new unsetlbmonitor_radnasidCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        /// <summary>
        /// Binding for the radnasip operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_radnasip(string monitorname, monitortypeEnum type)
        {
            // Blocks until the server replies to the radnasip request.
            object[] results = this.Invoke("unsetlbmonitor_radnasip", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }

        public void unsetlbmonitor_radnasipAsync(string monitorname, monitortypeEnum type)
        {
            this.unsetlbmonitor_radnasipAsync(monitorname, type, null);
        }

        /// <summary>
        /// Asynchronous radnasip call; its result arrives through unsetlbmonitor_radnasipCompleted.
        /// </summary>
        public void unsetlbmonitor_radnasipAsync(string monitorname, monitortypeEnum type, object userState)
        {
            if ((this.unsetlbmonitor_radnasipOperationCompleted == null))
            {
                this.unsetlbmonitor_radnasipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_radnasipOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_radnasip", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_radnasipOperationCompleted, userState);
        }

        /// <summary>
        /// Forwards the radnasip completion to subscribers, or drops it when there are none.
        /// </summary>
        private void Onunsetlbmonitor_radnasipOperationCompleted(object arg)
        {
            if ((this.unsetlbmonitor_radnasipCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_radnasipCompleted(this, new unsetlbmonitor_radnasipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        /// <summary>
        /// Binding for the lrtm operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_lrtm(string monitorname, monitortypeEnum type)
        {
            // Sends the lrtm request and reads back the decoded reply.
            object[] results = this.Invoke("unsetlbmonitor_lrtm", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }

        public void unsetlbmonitor_lrtmAsync(string monitorname, monitortypeEnum type)
        {
            this.unsetlbmonitor_lrtmAsync(monitorname, type, null);
        }

        /// <summary>
        /// Same lazy-callback and InvokeAsync sequence as the other operations, keyed to lrtm.
        /// </summary>
        public void unsetlbmonitor_lrtmAsync(string monitorname, monitortypeEnum type, object userState)
        {
            if ((this.unsetlbmonitor_lrtmOperationCompleted == null))
            {
                this.unsetlbmonitor_lrtmOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_lrtmOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_lrtm", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_lrtmOperationCompleted, userState);
        }

        /// <summary>
        /// Handler that raises unsetlbmonitor_lrtmCompleted.
        /// </summary>
        private void Onunsetlbmonitor_lrtmOperationCompleted(object arg)
        {
            if ((this.unsetlbmonitor_lrtmCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_lrtmCompleted(this, new unsetlbmonitor_lrtmCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        /// <summary>
        /// Binding for the deviation operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_deviation(string monitorname, monitortypeEnum type)
        {
            // Synchronous deviation request; failures surface as exceptions from Invoke.
            object[] results = this.Invoke("unsetlbmonitor_deviation", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }

        public void unsetlbmonitor_deviationAsync(string monitorname, monitortypeEnum type)
        {
            this.unsetlbmonitor_deviationAsync(monitorname, type, null);
        }

        /// <summary>
        /// Asynchronous deviation call; the callback is created on first use.
        /// </summary>
        public void unsetlbmonitor_deviationAsync(string monitorname, monitortypeEnum type, object userState)
        {
            if ((this.unsetlbmonitor_deviationOperationCompleted == null))
            {
                this.unsetlbmonitor_deviationOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_deviationOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_deviation", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_deviationOperationCompleted, userState);
        }

        /// <summary>
        /// Adapts the deviation completion into typed args.
        /// </summary>
        private void Onunsetlbmonitor_deviationOperationCompleted(object arg)
        {
            if ((this.unsetlbmonitor_deviationCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_deviationCompleted(this, new unsetlbmonitor_deviationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        /// <summary>
        /// Binding for the scriptname operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_scriptname(string monitorname, monitortypeEnum type)
        {
            // Sends monitorname and type and waits for the server's simpleResult.
            object[] results = this.Invoke("unsetlbmonitor_scriptname", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }

        public void unsetlbmonitor_scriptnameAsync(string monitorname, monitortypeEnum type)
        {
            this.unsetlbmonitor_scriptnameAsync(monitorname, type, null);
        }

        /// <summary>
        /// Starts scriptname asynchronously; subscribe to unsetlbmonitor_scriptnameCompleted to
        /// receive the outcome.
        /// </summary>
        public void unsetlbmonitor_scriptnameAsync(string monitorname, monitortypeEnum type, object userState)
        {
            if ((this.unsetlbmonitor_scriptnameOperationCompleted == null))
            {
                this.unsetlbmonitor_scriptnameOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_scriptnameOperationCompleted);
            }
            this.InvokeAsync("unsetlbmonitor_scriptname", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_scriptnameOperationCompleted, userState);
        }

        /// <summary>
        /// Raises the scriptname event only when a handler is attached.
        /// </summary>
        private void Onunsetlbmonitor_scriptnameOperationCompleted(object arg)
        {
            if ((this.unsetlbmonitor_scriptnameCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetlbmonitor_scriptnameCompleted(this, new unsetlbmonitor_scriptnameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        /// <summary>
        /// Binding for the scriptargs operation, the same RPC form as the rest.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetlbmonitor_scriptargs(string monitorname, monitortypeEnum type)
        {
            // Blocking scriptargs request; entry 0 of the reply array holds the result.
            object[] results = this.Invoke("unsetlbmonitor_scriptargs", new object[] {
                        monitorname,
                        type});
            return ((simpleResult)(results[0]));
        }

        /// <summary>
        /// Overload without user state; it delegates to the version below with null.
        /// </summary>
        public void unsetlbmonitor_scriptargsAsync(string monitorname, monitortypeEnum type)
        {
            this.unsetlbmonitor_scriptargsAsync(monitorname, type, null);
        }

        /// <summary>
        /// Registers the scriptargs completion callback on first use, then starts the call with the
        /// caller's state.
        /// </summary>
        public void unsetlbmonitor_scriptargsAsync(string monitorname, monitortypeEnum type, object userState)
        {
            // Lazy creation, so the delegate is built once per client instance.
            if ((this.unsetlbmonitor_scriptargsOperationCompleted == null))
            {
                this.unsetlbmonitor_scriptargsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetlbmonitor_scriptargsOperationCompleted);
            }
            // The operation name must match the synchronous scriptargs method above so that the
            // base class finds its SOAP binding.
            this.InvokeAsync("unsetlbmonitor_scriptargs", new object[] {
                        monitorname,
                        type}, this.unsetlbmonitor_scriptargsOperationCompleted, userState);
        }
    }
}
