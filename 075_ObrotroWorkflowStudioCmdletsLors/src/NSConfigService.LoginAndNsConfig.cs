/*
 * Client proxy methods for NSConfig SOAP operations: ACL apply and clear, license and version
 * queries, login, challenge response, logout, reboot, clearing the configuration, connection-table
 * and persistence-session queries, and the setnsconfig_* settings. Every operation has the same
 * shape. A synchronous method packs its arguments, in declared order, into an object array, calls
 * Invoke with the operation name, and casts the first returned element. An Async overload without
 * userState forwards null. The userState overload builds a cached SendOrPostCallback once and
 * calls InvokeAsync. A private On...Completed handler then unpacks the InvokeCompletedEventArgs
 * and raises the matching ...Completed event. All calls on one instance share the base class's
 * transport settings, such as Url, Credentials and CookieContainer.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(clioutput))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(locationfile))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(location))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(locationparameter))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbgroup))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbmetrictable))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbmonbindings))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbmonitor))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbroute))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbsipparameters))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(lbvserver))]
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
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(service))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(servicegroup))]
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
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(server))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsrpcnode))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(nsidletimeout))]
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        public void clearnsaclsAsync(object userState) {
            // The completion delegate is created on first use and kept in a field, so later async
            // calls reuse it. The null check takes no lock, so two threads arriving together may
            // each build one; both target the same handler.
            if ((this.clearnsaclsOperationCompleted == null)) {
                // The delegate wraps the private handler below rather than the public event, so
                // subscribers get the operation-specific event args instead of the raw
                // InvokeCompletedEventArgs.
                this.clearnsaclsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnclearnsaclsOperationCompleted);
            }
            // InvokeAsync returns at once. The base class captures the caller's synchronization
            // context and later posts the completion delegate to it, so when started from a UI
            // thread the completed event is raised on that thread. The empty array matches an
            // operation that takes no parameters.
            this.InvokeAsync("clearnsacls", new object[0], this.clearnsaclsOperationCompleted, userState);
        }
        
        // Receives the InvokeCompletedEventArgs that the base class passes through the posted
        // callback, which is why arg is cast without a type check.
        private void OnclearnsaclsOperationCompleted(object arg) {
            // With no subscriber the outcome is discarded, including any exception held in Error,
            // so nothing reports a failed async call.
            if ((this.clearnsaclsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied through unchanged. When the
                // call failed or was cancelled, Error or Cancelled say so, and Results holds no
                // usable return value.
                this.clearnsaclsCompleted(this, new clearnsaclsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult applynsacls() {
            // Invoke sends an RPC-encoded request with SOAPAction urn:NSConfigAction and blocks
            // until the reply arrives. A SOAP fault surfaces as a SoapException and a transport
            // failure as a WebException, never as a returned value.
            object[] results = this.Invoke("applynsacls", new object[0]);
            // Element 0 is the value read from the "return" accessor. A null reply casts to null,
            // while an object of another type throws InvalidCastException.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void applynsaclsAsync() {
            // Forwards a null userState, so subscribers to applynsaclsCompleted see UserState as
            // null and cannot tell this call from other stateless ones.
            this.applynsaclsAsync(null);
        }
        
        /// <remarks/>
        public void applynsaclsAsync(object userState) {
            // Same lazy one-time delegate setup as for every operation here. Each operation has
            // its own field, so completions are never routed to another operation's event.
            if ((this.applynsaclsOperationCompleted == null)) {
                this.applynsaclsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnapplynsaclsOperationCompleted);
            }
            // The name string must equal the one used by applynsacls, because Invoke and
            // InvokeAsync both locate the reflected method metadata, and with it the SOAP message
            // shape, by that name.
            this.InvokeAsync("applynsacls", new object[0], this.applynsaclsOperationCompleted, userState);
        }
        
        private void OnapplynsaclsOperationCompleted(object arg) {
            // Skips the cast and the event when no handler is attached.
            if ((this.applynsaclsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The sender is this proxy instance, so a handler shared by several proxies can
                // tell which one completed.
                this.applynsaclsCompleted(this, new applynsaclsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnslicenseResult getnslicense() {
            // getnslicense takes no arguments. The array must stay empty because RPC encoding
            // pairs array entries with the method's declared parameters by position.
            object[] results = this.Invoke("getnslicense", new object[0]);
            // The reply is cast to getnslicenseResult; a reply of another type throws
            // InvalidCastException here rather than later.
            return ((getnslicenseResult)(results[0]));
        }
        
        /// <remarks/>
        public void getnslicenseAsync() {
            // Convenience overload that starts the license query with no state object.
            this.getnslicenseAsync(null);
        }
        
        /// <remarks/>
        public void getnslicenseAsync(object userState) {
            // The delegate is built on the first getnslicenseAsync call only; afterwards the field
            // is reused for every later call.
            if ((this.getnslicenseOperationCompleted == null)) {
                this.getnslicenseOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetnslicenseOperationCompleted);
            }
            // Completion arrives through OngetnslicenseOperationCompleted; the result is available
            // only through the getnslicenseCompleted event.
            this.InvokeAsync("getnslicense", new object[0], this.getnslicenseOperationCompleted, userState);
        }
        
        private void OngetnslicenseOperationCompleted(object arg) {
            if ((this.getnslicenseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the raw results in getnslicenseCompletedEventArgs so subscribers read a
                // typed result. Error still has to be checked first.
                this.getnslicenseCompleted(this, new getnslicenseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnsversionResult getnsversion() {
            // A parameterless query, invoked synchronously on the calling thread, which stays
            // blocked for the whole round trip.
            object[] results = this.Invoke("getnsversion", new object[0]);
            // Returns the server's getnsversionResult as deserialized. No fields are checked or
            // defaulted here.
            return ((getnsversionResult)(results[0]));
        }
        
        /// <remarks/>
        public void getnsversionAsync() {
            // Starts the version query with a null userState.
            this.getnsversionAsync(null);
        }
        
        /// <remarks/>
        public void getnsversionAsync(object userState) {
            if ((this.getnsversionOperationCompleted == null)) {
                this.getnsversionOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetnsversionOperationCompleted);
            }
            // Uses the same operation name as getnsversion, so the request body is identical to
            // the synchronous call's.
            this.InvokeAsync("getnsversion", new object[0], this.getnsversionOperationCompleted, userState);
        }
        
        private void OngetnsversionOperationCompleted(object arg) {
            if ((this.getnsversionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // If the call failed, the exception travels in the event args' Error instead of
                // being thrown on this thread.
                this.getnsversionCompleted(this, new getnsversionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult login(string username, string password) {
            // username and password are placed in this order because the RPC serializer pairs them
            // positionally with login's declared parameters. Swapping them in the array would send
            // each value under the other name.
            object[] results = this.Invoke("login", new object[] {
                        username,
                        password});
            // The simpleResult is returned as received. Any outcome carried inside it is left for
            // the caller to read, since only SOAP faults and transport errors throw.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void loginAsync(string username, string password) {
            // Starts login without a state object and leaves the credentials unchanged.
            this.loginAsync(username, password, null);
        }
        
        /// <remarks/>
        public void loginAsync(string username, string password, object userState) {
            // Each operation has its own cached delegate, so login completions never reach another
            // operation's event.
            if ((this.loginOperationCompleted == null)) {
                this.loginOperationCompleted = new System.Threading.SendOrPostCallback(this.OnloginOperationCompleted);
            }
            // The two strings are captured in the argument array when the call starts. Reassigning
            // the caller's variables afterwards does not change the pending request.
            this.InvokeAsync("login", new object[] {
                        username,
                        password}, this.loginOperationCompleted, userState);
        }
        
        private void OnloginOperationCompleted(object arg) {
            if ((this.loginCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // loginCompleted subscribers receive the same simpleResult the synchronous login
                // would return, or the error in its place.
                this.loginCompleted(this, new loginCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult loginchallengeresponse(string response) {
            // Sends a single string argument named response, in the same RPC-encoded form as the
            // other operations.
            object[] results = this.Invoke("loginchallengeresponse", new object[] {
                        response});
            // Returns the simpleResult from the reply without examining it.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void loginchallengeresponseAsync(string response) {
            // Forwards to the overload with a null userState.
            this.loginchallengeresponseAsync(response, null);
        }
        
        /// <remarks/>
        public void loginchallengeresponseAsync(string response, object userState) {
            if ((this.loginchallengeresponseOperationCompleted == null)) {
                this.loginchallengeresponseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnloginchallengeresponseOperationCompleted);
            }
            // The response string is the only element of the argument array.
            this.InvokeAsync("loginchallengeresponse", new object[] {
                        response}, this.loginchallengeresponseOperationCompleted, userState);
        }
        
        private void OnloginchallengeresponseOperationCompleted(object arg) {
            if ((this.loginchallengeresponseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Hands the outcome of loginchallengeresponse to its own event, separately from
                // loginCompleted.
                this.loginchallengeresponseCompleted(this, new loginchallengeresponseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult logout() {
            // logout sends no arguments; its result comes back as a simpleResult.
            object[] results = this.Invoke("logout", new object[0]);
            // A null reply yields null rather than an exception.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void logoutAsync() {
            // Starts logout without a state object.
            this.logoutAsync(null);
        }
        
        /// <remarks/>
        public void logoutAsync(object userState) {
            if ((this.logoutOperationCompleted == null)) {
                this.logoutOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlogoutOperationCompleted);
            }
            // The request is identical to the synchronous logout; only the way the result is
            // delivered differs.
            this.InvokeAsync("logout", new object[0], this.logoutOperationCompleted, userState);
        }
        
        private void OnlogoutOperationCompleted(object arg) {
            if ((this.logoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raised on the synchronization context captured when logoutAsync was called.
                this.logoutCompleted(this, new logoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult reboot(bool force) {
            // force is boxed into the argument array as a bool and written as an xsd:boolean
            // parameter of reboot.
            object[] results = this.Invoke("reboot", new object[] {
                        force});
            // The simpleResult is returned as-is. This method waits for the reply, so it blocks
            // until the server answers or the base class's Timeout expires.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void rebootAsync(bool force) {
            // Forwards force unchanged with a null userState.
            this.rebootAsync(force, null);
        }
        
        /// <remarks/>
        public void rebootAsync(bool force, object userState) {
            if ((this.rebootOperationCompleted == null)) {
                this.rebootOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrebootOperationCompleted);
            }
            // force goes in a one-element array, matching reboot's single declared parameter.
            this.InvokeAsync("reboot", new object[] {
                        force}, this.rebootOperationCompleted, userState);
        }
        
        private void OnrebootOperationCompleted(object arg) {
            if ((this.rebootCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // rebootCompleted receives the outcome on the captured context, or the exception
                // in Error.
                this.rebootCompleted(this, new rebootCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult clearnsconfig(bool force, clearconfiglevelEnum level) {
            // force and level are sent in declared order. level is an enum value that the SOAP
            // serializer writes in its mapped enumeration form.
            object[] results = this.Invoke("clearnsconfig", new object[] {
                        force,
                        level});
            // Returns the reply's simpleResult and raises no exception for an outcome reported
            // inside it.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void clearnsconfigAsync(bool force, clearconfiglevelEnum level) {
            // Starts clearnsconfig with a null userState, keeping both arguments unchanged.
            this.clearnsconfigAsync(force, level, null);
        }
        
        /// <remarks/>
        public void clearnsconfigAsync(bool force, clearconfiglevelEnum level, object userState) {
            if ((this.clearnsconfigOperationCompleted == null)) {
                this.clearnsconfigOperationCompleted = new System.Threading.SendOrPostCallback(this.OnclearnsconfigOperationCompleted);
            }
            // The array order force, level must stay aligned with clearnsconfig's parameter list.
            this.InvokeAsync("clearnsconfig", new object[] {
                        force,
                        level}, this.clearnsconfigOperationCompleted, userState);
        }
        
        private void OnclearnsconfigOperationCompleted(object arg) {
            if ((this.clearnsconfigCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies the completion data into clearnsconfigCompletedEventArgs for the
                // clearnsconfigCompleted subscribers.
                this.clearnsconfigCompleted(this, new clearnsconfigCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnsconnectiontableResult getnsconnectiontable(string filterexpression, bool link, bool name) {
            // Three arguments in the order filterexpression, link, name. The two bools are boxed,
            // and the filter string is passed through without parsing or validation.
            object[] results = this.Invoke("getnsconnectiontable", new object[] {
                        filterexpression,
                        link,
                        name});
            // Casts element 0 to getnsconnectiontableResult, the typed reply for this query.
            return ((getnsconnectiontableResult)(results[0]));
        }
        
        /// <remarks/>
        public void getnsconnectiontableAsync(string filterexpression, bool link, bool name) {
            // Forwards all three query arguments with a null userState.
            this.getnsconnectiontableAsync(filterexpression, link, name, null);
        }
        
        /// <remarks/>
        public void getnsconnectiontableAsync(string filterexpression, bool link, bool name, object userState) {
            if ((this.getnsconnectiontableOperationCompleted == null)) {
                this.getnsconnectiontableOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetnsconnectiontableOperationCompleted);
            }
            // The same three-element array as the synchronous call, so both paths send identical
            // requests.
            this.InvokeAsync("getnsconnectiontable", new object[] {
                        filterexpression,
                        link,
                        name}, this.getnsconnectiontableOperationCompleted, userState);
        }
        
        private void OngetnsconnectiontableOperationCompleted(object arg) {
            if ((this.getnsconnectiontableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // getnsconnectiontableCompleted subscribers read the typed table result from these
                // event args after checking Error and Cancelled.
                this.getnsconnectiontableCompleted(this, new getnsconnectiontableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnspersistencesessionResult getnspersistencesession(string name) {
            // Sends one string, name, as the sole parameter of getnspersistencesession.
            object[] results = this.Invoke("getnspersistencesession", new object[] {
                        name});
            // Returns the deserialized getnspersistencesessionResult unchanged.
            return ((getnspersistencesessionResult)(results[0]));
        }
        
        /// <remarks/>
        public void getnspersistencesessionAsync(string name) {
            // Starts the persistence-session query without a state object.
            this.getnspersistencesessionAsync(name, null);
        }
        
        /// <remarks/>
        public void getnspersistencesessionAsync(string name, object userState) {
            if ((this.getnspersistencesessionOperationCompleted == null)) {
                this.getnspersistencesessionOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetnspersistencesessionOperationCompleted);
            }
            // The name is the only argument, matching the synchronous call's request.
            this.InvokeAsync("getnspersistencesession", new object[] {
                        name}, this.getnspersistencesessionOperationCompleted, userState);
        }
        
        private void OngetnspersistencesessionOperationCompleted(object arg) {
            if ((this.getnspersistencesessionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raised once per completed call, on the context captured at start.
                this.getnspersistencesessionCompleted(this, new getnspersistencesessionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsconfig_ipaddress(string ipaddress, string netmask) {
            // ipaddress and netmask are both sent as strings, in this order. No format check
            // happens on the client, so malformed values reach the server as typed.
            object[] results = this.Invoke("setnsconfig_ipaddress", new object[] {
                        ipaddress,
                        netmask});
            // Returns the simpleResult for setnsconfig_ipaddress without examining it.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsconfig_ipaddressAsync(string ipaddress, string netmask) {
            // Forwards both address strings with a null userState.
            this.setnsconfig_ipaddressAsync(ipaddress, netmask, null);
        }
        
        /// <remarks/>
        public void setnsconfig_ipaddressAsync(string ipaddress, string netmask, object userState) {
            if ((this.setnsconfig_ipaddressOperationCompleted == null)) {
                this.setnsconfig_ipaddressOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsconfig_ipaddressOperationCompleted);
            }
            // The ipaddress, netmask order must match the declared parameters, as in the
            // synchronous method.
            this.InvokeAsync("setnsconfig_ipaddress", new object[] {
                        ipaddress,
                        netmask}, this.setnsconfig_ipaddressOperationCompleted, userState);
        }
        
        private void Onsetnsconfig_ipaddressOperationCompleted(object arg) {
            if ((this.setnsconfig_ipaddressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Delivers the outcome through setnsconfig_ipaddressCompleted only; no other event
                // fires for this operation.
                this.setnsconfig_ipaddressCompleted(this, new setnsconfig_ipaddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsconfig_nsvlan(uint nsvlan, string ifnum) {
            // nsvlan is a uint written as xsd:unsignedInt, so negative values cannot be expressed.
            // ifnum travels as a string.
            object[] results = this.Invoke("setnsconfig_nsvlan", new object[] {
                        nsvlan,
                        ifnum});
            // Returns the simpleResult from the reply.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsconfig_nsvlanAsync(uint nsvlan, string ifnum) {
            // Starts setnsconfig_nsvlan with both values and no state object.
            this.setnsconfig_nsvlanAsync(nsvlan, ifnum, null);
        }
        
        /// <remarks/>
        public void setnsconfig_nsvlanAsync(uint nsvlan, string ifnum, object userState) {
            if ((this.setnsconfig_nsvlanOperationCompleted == null)) {
                this.setnsconfig_nsvlanOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsconfig_nsvlanOperationCompleted);
            }
            // nsvlan is boxed into the array before the call starts, so the sent value is fixed at
            // this point.
            this.InvokeAsync("setnsconfig_nsvlan", new object[] {
                        nsvlan,
                        ifnum}, this.setnsconfig_nsvlanOperationCompleted, userState);
        }
        
        private void Onsetnsconfig_nsvlanOperationCompleted(object arg) {
            if ((this.setnsconfig_nsvlanCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raised only when setnsconfig_nsvlanCompleted has subscribers, as with every
                // handler here.
                this.setnsconfig_nsvlanCompleted(this, new setnsconfig_nsvlanCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsconfig_httpport(string httpport) {
            // httpport is passed as a string, not a number, so it is sent exactly as given,
            // without numeric parsing on the client.
            object[] results = this.Invoke("setnsconfig_httpport", new object[] {
                        httpport});
            // Returns the simpleResult for setnsconfig_httpport.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsconfig_httpportAsync(string httpport) {
            // Forwards httpport with a null userState.
            this.setnsconfig_httpportAsync(httpport, null);
        }
        
        /// <remarks/>
        public void setnsconfig_httpportAsync(string httpport, object userState) {
            if ((this.setnsconfig_httpportOperationCompleted == null)) {
                this.setnsconfig_httpportOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsconfig_httpportOperationCompleted);
            }
            // One-element argument array holding httpport.
            this.InvokeAsync("setnsconfig_httpport", new object[] {
                        httpport}, this.setnsconfig_httpportOperationCompleted, userState);
        }
        
        private void Onsetnsconfig_httpportOperationCompleted(object arg) {
            if ((this.setnsconfig_httpportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // setnsconfig_httpportCompleted receives the result or, on failure, the exception
                // in Error.
                this.setnsconfig_httpportCompleted(this, new setnsconfig_httpportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsconfig_maxconn(uint maxconn) {
            // maxconn is a uint, so every value from 0 to 4294967295 is sent unchanged. Any range
            // rule is left to the server.
            object[] results = this.Invoke("setnsconfig_maxconn", new object[] {
                        maxconn});
            // Returns the simpleResult for setnsconfig_maxconn.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsconfig_maxconnAsync(uint maxconn) {
            // Starts setnsconfig_maxconn with no state object.
            this.setnsconfig_maxconnAsync(maxconn, null);
        }
        
        /// <remarks/>
        public void setnsconfig_maxconnAsync(uint maxconn, object userState) {
            if ((this.setnsconfig_maxconnOperationCompleted == null)) {
                this.setnsconfig_maxconnOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsconfig_maxconnOperationCompleted);
            }
            // The boxed maxconn is the only argument, matching the synchronous request.
            this.InvokeAsync("setnsconfig_maxconn", new object[] {
                        maxconn}, this.setnsconfig_maxconnOperationCompleted, userState);
        }
        
        private void Onsetnsconfig_maxconnOperationCompleted(object arg) {
            if ((this.setnsconfig_maxconnCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Completion for setnsconfig_maxconn is delivered on the context captured when the
                // call started.
                this.setnsconfig_maxconnCompleted(this, new setnsconfig_maxconnCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsconfig_maxreq(uint maxreq) {
            // maxreq, a uint, is sent unchecked as the sole parameter of setnsconfig_maxreq.
            object[] results = this.Invoke("setnsconfig_maxreq", new object[] {
                        maxreq});
            // Returns the reply's simpleResult.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsconfig_maxreqAsync(uint maxreq) {
            // Forwards maxreq with a null userState.
            this.setnsconfig_maxreqAsync(maxreq, null);
        }
        
        /// <remarks/>
        public void setnsconfig_maxreqAsync(uint maxreq, object userState) {
            if ((this.setnsconfig_maxreqOperationCompleted == null)) {
                this.setnsconfig_maxreqOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsconfig_maxreqOperationCompleted);
            }
            // The request body is identical to the synchronous setnsconfig_maxreq.
            this.InvokeAsync("setnsconfig_maxreq", new object[] {
                        maxreq}, this.setnsconfig_maxreqOperationCompleted, userState);
        }
        
        private void Onsetnsconfig_maxreqOperationCompleted(object arg) {
            if ((this.setnsconfig_maxreqCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the completion data for setnsconfig_maxreqCompleted subscribers.
                this.setnsconfig_maxreqCompleted(this, new setnsconfig_maxreqCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsconfig_cip(enabledisabled2Enum cip) {
            // cip is an enabledisabled2Enum value; only members of that enum are meaningful, and
            // the serializer writes them in their mapped form.
            object[] results = this.Invoke("setnsconfig_cip", new object[] {
                        cip});
            // Returns the simpleResult for setnsconfig_cip.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsconfig_cipAsync(enabledisabled2Enum cip) {
            // Starts setnsconfig_cip with a null userState.
            this.setnsconfig_cipAsync(cip, null);
        }
        
        /// <remarks/>
        public void setnsconfig_cipAsync(enabledisabled2Enum cip, object userState) {
            if ((this.setnsconfig_cipOperationCompleted == null)) {
                this.setnsconfig_cipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsconfig_cipOperationCompleted);
            }
            // The boxed enum value is the sole element of the argument array.
            this.InvokeAsync("setnsconfig_cip", new object[] {
                        cip}, this.setnsconfig_cipOperationCompleted, userState);
        }
        
        private void Onsetnsconfig_cipOperationCompleted(object arg) {
            if ((this.setnsconfig_cipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // setnsconfig_cipCompleted fires only when a handler is attached.
                this.setnsconfig_cipCompleted(this, new setnsconfig_cipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsconfig_cipheader(string cipheader) {
            // cipheader is sent as a plain string, unvalidated here.
            object[] results = this.Invoke("setnsconfig_cipheader", new object[] {
                        cipheader});
            // Returns the simpleResult for setnsconfig_cipheader.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsconfig_cipheaderAsync(string cipheader) {
            // Forwards cipheader with a null userState.
            this.setnsconfig_cipheaderAsync(cipheader, null);
        }
        
        /// <remarks/>
        public void setnsconfig_cipheaderAsync(string cipheader, object userState) {
            if ((this.setnsconfig_cipheaderOperationCompleted == null)) {
                this.setnsconfig_cipheaderOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsconfig_cipheaderOperationCompleted);
            }
            // One-element argument array matching setnsconfig_cipheader's single parameter.
            this.InvokeAsync("setnsconfig_cipheader", new object[] {
                        cipheader}, this.setnsconfig_cipheaderOperationCompleted, userState);
        }
        
        private void Onsetnsconfig_cipheaderOperationCompleted(object arg) {
            if ((this.setnsconfig_cipheaderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Delivers the outcome of setnsconfig_cipheader on the captured context.
                this.setnsconfig_cipheaderCompleted(this, new setnsconfig_cipheaderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsconfig_cookieversion(cookieverEnum cookieversion) {
            // cookieversion is a cookieverEnum member, serialized in its mapped enumeration form
            // as the only parameter.
            object[] results = this.Invoke("setnsconfig_cookieversion", new object[] {
                        cookieversion});
            // Returns the simpleResult from the reply.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsconfig_cookieversionAsync(cookieverEnum cookieversion) {
            // Starts setnsconfig_cookieversion with no state object.
            this.setnsconfig_cookieversionAsync(cookieversion, null);
        }
        
        /// <remarks/>
        public void setnsconfig_cookieversionAsync(cookieverEnum cookieversion, object userState) {
            if ((this.setnsconfig_cookieversionOperationCompleted == null)) {
                this.setnsconfig_cookieversionOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsconfig_cookieversionOperationCompleted);
            }
            // The enum value is boxed into the argument array when the call starts.
            this.InvokeAsync("setnsconfig_cookieversion", new object[] {
                        cookieversion}, this.setnsconfig_cookieversionOperationCompleted, userState);
        }
        
        private void Onsetnsconfig_cookieversionOperationCompleted(object arg) {
            if ((this.setnsconfig_cookieversionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // setnsconfig_cookieversionCompleted receives the result, or the exception in
                // Error.
                this.setnsconfig_cookieversionCompleted(this, new setnsconfig_cookieversionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsconfig_pmtumin(uint pmtumin) {
            // pmtumin is a uint sent unchanged. Zero and very large values are not filtered on the
            // client.
            object[] results = this.Invoke("setnsconfig_pmtumin", new object[] {
                        pmtumin});
            // Returns the simpleResult for setnsconfig_pmtumin.
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsconfig_pmtuminAsync(uint pmtumin) {
            // Forwards pmtumin with a null userState.
            this.setnsconfig_pmtuminAsync(pmtumin, null);
        }
        
        /// <remarks/>
        public void setnsconfig_pmtuminAsync(uint pmtumin, object userState) {
            if ((this.setnsconfig_pmtuminOperationCompleted == null)) {
                this.setnsconfig_pmtuminOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsconfig_pmtuminOperationCompleted);
            }
            // One-element argument array, identical to the synchronous request.
            this.InvokeAsync("setnsconfig_pmtumin", new object[] {
                        pmtumin}, this.setnsconfig_pmtuminOperationCompleted, userState);
        }
        
        private void Onsetnsconfig_pmtuminOperationCompleted(object arg) {
            if ((this.setnsconfig_pmtuminCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raised once per completed setnsconfig_pmtumin call, when a handler is attached.
                this.setnsconfig_pmtuminCompleted(this, new setnsconfig_pmtuminCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsconfig_pmtutimeout(uint pmtutimeout) {
            // pmtutimeout is a uint, sent as the single parameter of setnsconfig_pmtutimeout; the
            // call blocks until the reply or a failure.
            object[] results = this.Invoke("setnsconfig_pmtutimeout", new object[] {
                        pmtutimeout});
            // Element 0 is cast to simpleResult. A SOAP fault would already have thrown inside
            // Invoke before this line.
            return ((simpleResult)(results[0]));
        }
    }
}
