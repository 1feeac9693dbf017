/*
 * Wraps a group of SOAP RPC operations on a remote configuration endpoint as typed client calls.
 * The operations read or change location parameters and location files, add, remove, enable,
 * disable or retune servers, and add, remove or retune services. Each operation has up to four
 * members. The blocking method passes its arguments to Invoke and casts the first returned value
 * to a result type. The Async overloads start the same operation through InvokeAsync and return at
 * once. A private handler turns the raw completion into a typed event argument and raises the
 * matching Completed event. Each operation lazily creates one SendOrPostCallback field and then
 * reuses it for every later async call of that operation.
 */
using System;
using System.Management.Automation;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        /// <summary>
        /// Completion handler for the unsetlocationparameter_q6label operation. InvokeAsync calls
        /// it once the response, fault or cancellation is known.
        /// </summary>
        private void Onunsetlocationparameter_q6labelOperationCompleted(object arg)
        {
            // The event is checked for null because with no subscriber the completion is simply
            // dropped. Raising a null delegate would throw a NullReferenceException.
            if ((this.unsetlocationparameter_q6labelCompleted != null))
            {
                // The cast always succeeds for callbacks scheduled by InvokeAsync, because that
                // method always passes an InvokeCompletedEventArgs. Calling this handler with any
                // other object would throw InvalidCastException.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The raw Results array, Error, Cancelled flag and UserState are copied unchanged
                // into the operation-specific event argument. Subscribers read the outcome from
                // that argument, and a failure arrives as Error rather than as a thrown exception.
                this.unsetlocationparameter_q6labelCompleted(this, new unsetlocationparameter_q6labelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// RPC-style SOAP binding. Every operation here sends the same SOAPAction value and uses
        /// the same request and response namespace, so the server tells operations apart only by
        /// the element name. Invoke takes that name from the method name given to it.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getlocationparameterResult getlocationparameter()
        {
            // The string must match this method's name exactly, because Invoke finds the
            // serialization metadata by that name. An empty array is passed because the operation
            // has no parameters, so the request element has no children.
            object[] results = this.Invoke("getlocationparameter", new object[0]);
            // Element zero of the results holds the deserialized "return" element. The cast fails
            // if the server sends a different type under that name.
            return ((getlocationparameterResult)(results[0]));
        }

        /// <summary>
        /// Convenience overload that passes null as the user state. Callers that need to tell
        /// concurrent calls apart should use the overload that takes a state object.
        /// </summary>
        public void getlocationparameterAsync()
        {
            this.getlocationparameterAsync(null);
        }

        /// <summary>
        /// Starts the call without blocking. The result arrives later through
        /// OngetlocationparameterOperationCompleted and the getlocationparameterCompleted event.
        /// </summary>
        public void getlocationparameterAsync(object userState)
        {
            // The callback delegate is created only on the first async call. Later calls reuse the
            // same instance stored in the field.
            if ((this.getlocationparameterOperationCompleted == null))
            {
                this.getlocationparameterOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetlocationparameterOperationCompleted);
            }
            // The user state is handed to InvokeAsync and comes back unchanged in the completion's
            // UserState. This lets a subscriber match a completion to the call that started it.
            this.InvokeAsync("getlocationparameter", new object[0], this.getlocationparameterOperationCompleted, userState);
        }

        /// <summary>
        /// Called when an async getlocationparameter finishes. It follows the same pattern as every
        /// other handler here: check for subscribers, cast the argument, wrap it in the typed event
        /// argument and raise the event.
        /// </summary>
        private void OngetlocationparameterOperationCompleted(object arg)
        {
            if ((this.getlocationparameterCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getlocationparameterCompleted(this, new getlocationparameterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Registers a location file with the server. The path string and its format travel as two
        /// positional RPC parameters.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult addlocationfile(string locationfile, locationfileformatEnum format)
        {
            // The array order must follow the method's parameter order, locationfile then format.
            // Invoke serializes the values by position against this method's signature.
            object[] results = this.Invoke("addlocationfile", new object[]
            {
            locationfile,
            format});
            // The simpleResult is returned as the server sent it. Any status it carries is left
            // for the caller to inspect, and this method does not check it.
            return ((simpleResult)(results[0]));
        }

        /// <summary>
        /// Uses a null user state, the same as every other single-state convenience overload here.
        /// </summary>
        public void addlocationfileAsync(string locationfile, locationfileformatEnum format)
        {
            this.addlocationfileAsync(locationfile, format, null);
        }

        /// <summary>
        /// Uses the addlocationfile method metadata, so the arguments must keep the same types and
        /// order as in the blocking call.
        /// </summary>
        public void addlocationfileAsync(string locationfile, locationfileformatEnum format, object userState)
        {
            if ((this.addlocationfileOperationCompleted == null))
            {
                this.addlocationfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddlocationfileOperationCompleted);
            }
            this.InvokeAsync("addlocationfile", new object[]
            {
            locationfile,
            format}, this.addlocationfileOperationCompleted, userState);
        }

        /// <summary>
        /// Raises addlocationfileCompleted with the wrapped outcome, but only when at least one
        /// handler is attached.
        /// </summary>
        private void OnaddlocationfileOperationCompleted(object arg)
        {
            if ((this.addlocationfileCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addlocationfileCompleted(this, new addlocationfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Takes no arguments, so it acts on whatever location file the server currently has. The
        /// caller gets only a simpleResult back.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult rmlocationfile()
        {
            // An empty argument array matches the method's empty parameter list. Adding a
            // parameter to the signature would also require adding the value here and in the async
            // overload.
            object[] results = this.Invoke("rmlocationfile", new object[0]);
            return ((simpleResult)(results[0]));
        }

        public void rmlocationfileAsync()
        {
            this.rmlocationfileAsync(null);
        }

        /// <summary>
        /// Lazily creates rmlocationfileOperationCompleted, then starts the call with an empty
        /// argument array, the same as the blocking version.
        /// </summary>
        public void rmlocationfileAsync(object userState)
        {
            if ((this.rmlocationfileOperationCompleted == null))
            {
                this.rmlocationfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrmlocationfileOperationCompleted);
            }
            this.InvokeAsync("rmlocationfile", new object[0], this.rmlocationfileOperationCompleted, userState);
        }

        private void OnrmlocationfileOperationCompleted(object arg)
        {
            if ((this.rmlocationfileCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.rmlocationfileCompleted(this, new rmlocationfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Returns the server's current location file information as a getlocationfileResult. The
        /// value is cast from the first response value.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getlocationfileResult getlocationfile()
        {
            object[] results = this.Invoke("getlocationfile", new object[0]);
            return ((getlocationfileResult)(results[0]));
        }

        public void getlocationfileAsync()
        {
            this.getlocationfileAsync(null);
        }

        /// <summary>
        /// Same lazy-callback pattern. The result reaches subscribers through
        /// getlocationfileCompleted, and no value is returned here.
        /// </summary>
        public void getlocationfileAsync(object userState)
        {
            if ((this.getlocationfileOperationCompleted == null))
            {
                this.getlocationfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetlocationfileOperationCompleted);
            }
            this.InvokeAsync("getlocationfile", new object[0], this.getlocationfileOperationCompleted, userState);
        }

        private void OngetlocationfileOperationCompleted(object arg)
        {
            if ((this.getlocationfileCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getlocationfileCompleted(this, new getlocationfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Creates a server entry from a name, address, domain and initial state. The four values
        /// are sent positionally in exactly this order.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult addserver(string name, string ipaddress, string domain, enabledisabledEnum state)
        {
            // The order name, ipaddress, domain, state is the order of the method signature.
            // Swapping ipaddress and domain here would put each value under the wrong RPC element,
            // since both are strings and no error would appear.
            object[] results = this.Invoke("addserver", new object[]
            {
            name,
            ipaddress,
            domain,
            state});
            return ((simpleResult)(results[0]));
        }

        public void addserverAsync(string name, string ipaddress, string domain, enabledisabledEnum state)
        {
            this.addserverAsync(name, ipaddress, domain, state, null);
        }

        /// <summary>
        /// Sends the same four values as addserver in the same order. The blocking and async paths
        /// share the one set of metadata.
        /// </summary>
        public void addserverAsync(string name, string ipaddress, string domain, enabledisabledEnum state, object userState)
        {
            if ((this.addserverOperationCompleted == null))
            {
                this.addserverOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddserverOperationCompleted);
            }
            this.InvokeAsync("addserver", new object[]
            {
            name,
            ipaddress,
            domain,
            state}, this.addserverOperationCompleted, userState);
        }

        private void OnaddserverOperationCompleted(object arg)
        {
            if ((this.addserverCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addserverCompleted(this, new addserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Removes a server identified only by its name.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult rmserver(string name)
        {
            object[] results = this.Invoke("rmserver", new object[]
            {
            name});
            return ((simpleResult)(results[0]));
        }

        public void rmserverAsync(string name)
        {
            this.rmserverAsync(name, null);
        }

        /// <summary>
        /// The single name argument is wrapped in a one-element array, which matches rmserver's
        /// single parameter.
        /// </summary>
        public void rmserverAsync(string name, object userState)
        {
            if ((this.rmserverOperationCompleted == null))
            {
                this.rmserverOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrmserverOperationCompleted);
            }
            this.InvokeAsync("rmserver", new object[]
            {
            name}, this.rmserverOperationCompleted, userState);
        }

        private void OnrmserverOperationCompleted(object arg)
        {
            if ((this.rmserverCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.rmserverCompleted(this, new rmserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Changes the address of an existing server, which is looked up by name. The name must
        /// come first to match the signature.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setserver_ipaddress(string name, string ipaddress)
        {
            object[] results = this.Invoke("setserver_ipaddress", new object[]
            {
            name,
            ipaddress});
            return ((simpleResult)(results[0]));
        }
        
        public void setserver_ipaddressAsync(string name, string ipaddress)
        {
            this.setserver_ipaddressAsync(name, ipaddress, null);
        }

        /// <summary>
        /// Async form of setserver_ipaddress. It starts a call with the pair (name, ipaddress) and
        /// returns at once.
        /// </summary>
        public void setserver_ipaddressAsync(string name, string ipaddress, object userState)
        {
            if ((this.setserver_ipaddressOperationCompleted == null))
            {
                this.setserver_ipaddressOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetserver_ipaddressOperationCompleted);
            }
            this.InvokeAsync("setserver_ipaddress", new object[] {
                        name,
                        ipaddress}, this.setserver_ipaddressOperationCompleted, userState);
        }

        private void Onsetserver_ipaddressOperationCompleted(object arg)
        {
            if ((this.setserver_ipaddressCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setserver_ipaddressCompleted(this, new setserver_ipaddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The retry count is an int, so the serializer writes it as a signed integer element. Its
        /// valid range is decided by the server, not here.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setserver_domainresolveretry(string name, int domainresolveretry)
        {
            object[] results = this.Invoke("setserver_domainresolveretry", new object[]
            {
            name,
            domainresolveretry});
            return ((simpleResult)(results[0]));
        }

        public void setserver_domainresolveretryAsync(string name, int domainresolveretry)
        {
            this.setserver_domainresolveretryAsync(name, domainresolveretry, null);
        }

        /// <summary>
        /// Sends name then domainresolveretry under the setserver_domainresolveretry metadata. The
        /// completion is routed to its own callback field.
        /// </summary>
        public void setserver_domainresolveretryAsync(string name, int domainresolveretry, object userState)
        {
            if ((this.setserver_domainresolveretryOperationCompleted == null))
            {
                this.setserver_domainresolveretryOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetserver_domainresolveretryOperationCompleted);
            }
            this.InvokeAsync("setserver_domainresolveretry", new object[]
            {
            name,
            domainresolveretry}, this.setserver_domainresolveretryOperationCompleted, userState);
        }

        private void Onsetserver_domainresolveretryOperationCompleted(object arg)
        {
            if ((this.setserver_domainresolveretryCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setserver_domainresolveretryCompleted(this, new setserver_domainresolveretryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Enables a server by name. There is no delay argument, unlike disableserver.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult enableserver(string name)
        {
            object[] results = this.Invoke("enableserver", new object[]
            {
            name});
            return ((simpleResult)(results[0]));
        }

        public void enableserverAsync(string name)
        {
            this.enableserverAsync(name, null);
        }

        /// <summary>
        /// Starts enableserver asynchronously with only the name as its argument.
        /// </summary>
        public void enableserverAsync(string name, object userState)
        {
            if ((this.enableserverOperationCompleted == null))
            {
                this.enableserverOperationCompleted = new System.Threading.SendOrPostCallback(this.OnenableserverOperationCompleted);
            }
            this.InvokeAsync("enableserver", new object[]
            {
            name}, this.enableserverOperationCompleted, userState);
        }

        private void OnenableserverOperationCompleted(object arg)
        {
            if ((this.enableserverCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.enableserverCompleted(this, new enableserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Disables a server by name. The delay is an unsigned int, so only zero or positive values
        /// can be passed. Its unit and meaning are decided by the server.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult disableserver(string name, uint delay)
        {
            object[] results = this.Invoke("disableserver", new object[]
            {
            name,
            delay});
            return ((simpleResult)(results[0]));
        }

        public void disableserverAsync(string name, uint delay)
        {
            this.disableserverAsync(name, delay, null);
        }

        /// <summary>
        /// Sends name and delay in signature order. The uint type is kept so the values match the
        /// disableserver metadata.
        /// </summary>
        public void disableserverAsync(string name, uint delay, object userState)
        {
            if ((this.disableserverOperationCompleted == null))
            {
                this.disableserverOperationCompleted = new System.Threading.SendOrPostCallback(this.OndisableserverOperationCompleted);
            }
            this.InvokeAsync("disableserver", new object[]
            {
            name,
            delay}, this.disableserverOperationCompleted, userState);
        }

        private void OndisableserverOperationCompleted(object arg)
        {
            if ((this.disableserverCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.disableserverCompleted(this, new disableserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Fetches a server by name. The boolean internaL is sent as a second positional parameter,
        /// and the response is cast to getserverResult.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getserverResult getserver(string name, bool internaL)
        {
            object[] results = this.Invoke("getserver", new object[]
            {
            name,
            internaL});
            return ((getserverResult)(results[0]));
        }

        public void getserverAsync(string name, bool internaL)
        {
            this.getserverAsync(name, internaL, null);
        }

        /// <summary>
        /// Async getserver. Both the name and the internaL flag are forwarded unchanged.
        /// </summary>
        public void getserverAsync(string name, bool internaL, object userState)
        {
            if ((this.getserverOperationCompleted == null))
            {
                this.getserverOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetserverOperationCompleted);
            }
            this.InvokeAsync("getserver", new object[]
            {
            name,
            internaL}, this.getserverOperationCompleted, userState);
        }

        private void OngetserverOperationCompleted(object arg)
        {
            if ((this.getserverCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getserverCompleted(this, new getserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Creates a service with eight positional values. Only cleartextport is nullable, so it is
        /// the only parameter a caller may leave empty. All other values must be supplied.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult addservice(string name, string ip, string servername, servicetypeEnum servicetype, uint port, System.Nullable<int> cleartextport, cachtypeEnum cachetype, enabledisabledEnum state)
        {
            // The array must list all eight values in signature order, because Invoke serializes
            // them by position against addservice. For example, swapping port and cleartextport
            // would send each value under the other's element.
            object[] results = this.Invoke("addservice", new object[]
            {
            name,
            ip,
            servername,
            servicetype,
            port,
            cleartextport,
            cachetype,
            state});
            return ((simpleResult)(results[0]));
        }

        /// <summary>
        /// This overload takes cleartextport as a non-nullable uint, so async callers cannot omit
        /// it.
        /// </summary>
        public void addserviceAsync(string name, string ip, string servername, servicetypeEnum servicetype, uint port, uint cleartextport, cachtypeEnum cachetype, enabledisabledEnum state)
        {
            this.addserviceAsync(name, ip, servername, servicetype, port, cleartextport, cachetype, state, null);
        }

        public void addserviceAsync(string name, string ip, string servername, servicetypeEnum servicetype, uint port, uint cleartextport, cachtypeEnum cachetype, enabledisabledEnum state, object userState)
        {
            if ((this.addserviceOperationCompleted == null))
            {
                this.addserviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddserviceOperationCompleted);
            }
            // Reuses the addservice metadata, which declares cleartextport as Nullable<int>. For
            // that reason the uint is cast to int before it is boxed: an input of 8080 is placed
            // in the array as the int 8080, matching the type the blocking path sends.
            this.InvokeAsync("addservice", new object[]
            {
            name,
            ip,
            servername,
            servicetype,
            port,
            ((int)(cleartextport)),
            cachetype,
            state}, this.addserviceOperationCompleted, userState);
        }

        /// <summary>
        /// Raises addserviceCompleted with the wrapped outcome only when a handler is attached. If
        /// nothing is subscribed, the finished call is discarded.
        /// </summary>
        private void OnaddserviceOperationCompleted(object arg)
        {
            if ((this.addserviceCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addserviceCompleted(this, new addserviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Removes a service by name. Like rmserver, it returns only a simpleResult.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult rmservice(string name)
        {
            object[] results = this.Invoke("rmservice", new object[]
            {
            name});
            return ((simpleResult)(results[0]));
        }

        public void rmserviceAsync(string name)
        {
            this.rmserviceAsync(name, null);
        }

        /// <summary>
        /// Lazily creates rmserviceOperationCompleted, then starts rmservice with the name as its
        /// single argument.
        /// </summary>
        public void rmserviceAsync(string name, object userState)
        {
            if ((this.rmserviceOperationCompleted == null))
            {
                this.rmserviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrmserviceOperationCompleted);
            }
            this.InvokeAsync("rmservice", new object[]
            {
            name}, this.rmserviceOperationCompleted, userState);
        }

        private void OnrmserviceOperationCompleted(object arg)
        {
            if ((this.rmserviceCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.rmserviceCompleted(this, new rmserviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Changes a service's address. It uses the same two-string shape as setserver_ipaddress
        /// but a different operation name, so the name string selects which kind of object is
        /// changed.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservice_ipaddress(string name, string ipaddress)
        {
            object[] results = this.Invoke("setservice_ipaddress", new object[]
            {
            name,
            ipaddress});
            return ((simpleResult)(results[0]));
        }

        public void setservice_ipaddressAsync(string name, string ipaddress)
        {
            this.setservice_ipaddressAsync(name, ipaddress, null);
        }

        /// <summary>
        /// Async setservice_ipaddress with the arguments in the same order, name then ipaddress.
        /// </summary>
        public void setservice_ipaddressAsync(string name, string ipaddress, object userState)
        {
            if ((this.setservice_ipaddressOperationCompleted == null))
            {
                this.setservice_ipaddressOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservice_ipaddressOperationCompleted);
            }
            this.InvokeAsync("setservice_ipaddress", new object[]
            {
            name,
            ipaddress}, this.setservice_ipaddressOperationCompleted, userState);
        }

        private void Onsetservice_ipaddressOperationCompleted(object arg)
        {
            if ((this.setservice_ipaddressCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setservice_ipaddressCompleted(this, new setservice_ipaddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Sets a per-service client limit as a uint. Negative values cannot be expressed, and zero
        /// is passed through unchanged for the server to interpret.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservice_maxclient(string name, uint maxclient)
        {
            object[] results = this.Invoke("setservice_maxclient", new object[]
            {
            name,
            maxclient});
            return ((simpleResult)(results[0]));
        }

        public void setservice_maxclientAsync(string name, uint maxclient)
        {
            this.setservice_maxclientAsync(name, maxclient, null);
        }

        /// <summary>
        /// Starts setservice_maxclient and routes the completion to its own callback and event.
        /// </summary>
        public void setservice_maxclientAsync(string name, uint maxclient, object userState)
        {
            if ((this.setservice_maxclientOperationCompleted == null))
            {
                this.setservice_maxclientOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservice_maxclientOperationCompleted);
            }
            this.InvokeAsync("setservice_maxclient", new object[]
            {
            name,
            maxclient}, this.setservice_maxclientOperationCompleted, userState);
        }

        private void Onsetservice_maxclientOperationCompleted(object arg)
        {
            if ((this.setservice_maxclientCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setservice_maxclientCompleted(this, new setservice_maxclientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Sets a per-service request limit as a uint. It has the same shape as
        /// setservice_maxclient but a different operation name.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservice_maxreq(string name, uint maxreq)
        {
            object[] results = this.Invoke("setservice_maxreq", new object[]
            {
            name,
            maxreq});
            return ((simpleResult)(results[0]));
        }

        public void setservice_maxreqAsync(string name, uint maxreq)
        {
            this.setservice_maxreqAsync(name, maxreq, null);
        }

        /// <summary>
        /// Async setservice_maxreq. The name and maxreq values are sent in signature order.
        /// </summary>
        public void setservice_maxreqAsync(string name, uint maxreq, object userState)
        {
            if ((this.setservice_maxreqOperationCompleted == null))
            {
                this.setservice_maxreqOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservice_maxreqOperationCompleted);
            }
            this.InvokeAsync("setservice_maxreq", new object[]
            {
            name,
            maxreq}, this.setservice_maxreqOperationCompleted, userState);
        }

        private void Onsetservice_maxreqOperationCompleted(object arg)
        {
            if ((this.setservice_maxreqCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setservice_maxreqCompleted(this, new setservice_maxreqCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Sets cacheability with a yesnoEnum rather than a bool. The value is serialized as the
        /// enum's SOAP form, not as true or false.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservice_cacheable(string name, yesnoEnum cacheable)
        {
            object[] results = this.Invoke("setservice_cacheable", new object[]
            {
            name,
            cacheable});
            return ((simpleResult)(results[0]));
        }

        public void setservice_cacheableAsync(string name, yesnoEnum cacheable)
        {
            this.setservice_cacheableAsync(name, cacheable, null);
        }

        /// <summary>
        /// Async setservice_cacheable. It uses the same lazy callback creation as the other
        /// operations.
        /// </summary>
        public void setservice_cacheableAsync(string name, yesnoEnum cacheable, object userState)
        {
            if ((this.setservice_cacheableOperationCompleted == null))
            {
                this.setservice_cacheableOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservice_cacheableOperationCompleted);
            }
            this.InvokeAsync("setservice_cacheable", new object[]
            {
            name,
            cacheable}, this.setservice_cacheableOperationCompleted, userState);
        }

        private void Onsetservice_cacheableOperationCompleted(object arg)
        {
            if ((this.setservice_cacheableCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setservice_cacheableCompleted(this, new setservice_cacheableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Sends three values: the service name, an enable/disable flag and a header name string.
        /// The header string is sent whatever the flag is, and the server decides whether to use
        /// it.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservice_cip(string name, enabledisabledEnum cip, string cipheader)
        {
            object[] results = this.Invoke("setservice_cip", new object[]
            {
            name,
            cip,
            cipheader});
            return ((simpleResult)(results[0]));
        }

        public void setservice_cipAsync(string name, enabledisabledEnum cip, string cipheader)
        {
            this.setservice_cipAsync(name, cip, cipheader, null);
        }

        /// <summary>
        /// Async setservice_cip. The argument order name, cip, cipheader must match the blocking
        /// signature.
        /// </summary>
        public void setservice_cipAsync(string name, enabledisabledEnum cip, string cipheader, object userState)
        {
            if ((this.setservice_cipOperationCompleted == null))
            {
                this.setservice_cipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservice_cipOperationCompleted);
            }
            this.InvokeAsync("setservice_cip", new object[]
            {
            name,
            cip,
            cipheader}, this.setservice_cipOperationCompleted, userState);
        }

        private void Onsetservice_cipOperationCompleted(object arg)
        {
            if ((this.setservice_cipCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setservice_cipCompleted(this, new setservice_cipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Sets the usip option on a service with a yesnoEnum. This is the last setter in the
        /// group.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setservice_usip(string name, yesnoEnum usip)
        {
            object[] results = this.Invoke("setservice_usip", new object[]
            {
            name,
            usip});
            return ((simpleResult)(results[0]));
        }

        public void setservice_usipAsync(string name, yesnoEnum usip)
        {
            this.setservice_usipAsync(name, usip, null);
        }

        /// <summary>
        /// Async setservice_usip. It lazily creates its callback and passes the user state through
        /// to the completion.
        /// </summary>
        public void setservice_usipAsync(string name, yesnoEnum usip, object userState)
        {
            if ((this.setservice_usipOperationCompleted == null))
            {
                this.setservice_usipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetservice_usipOperationCompleted);
            }
            this.InvokeAsync("setservice_usip", new object[]
            {
            name,
            usip}, this.setservice_usipOperationCompleted, userState);
        }

        /// <summary>
        /// Final completion handler. It wraps the outcome in setservice_usipCompletedEventArgs and
        /// raises setservice_usipCompleted when anything is subscribed.
        /// </summary>
        private void Onsetservice_usipOperationCompleted(object arg)
        {
            if ((this.setservice_usipCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setservice_usipCompleted(this, new setservice_usipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
