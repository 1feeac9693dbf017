/*
 * Wraps a remote SOAP configuration service as typed C# calls, exposing each remote operation in a
 * blocking form and an event-driven asynchronous form. The blocking form packs its arguments into
 * an object array and hands it, with the operation name, to the inherited Invoke. It then casts
 * the first element of the reply array to the declared result type. The asynchronous form lazily
 * creates one SendOrPostCallback per operation, keeps it in a field for later calls, and passes it
 * to InvokeAsync. That callback unpacks the InvokeCompletedEventArgs and raises the operation's
 * Completed event with a typed argument object.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// InvokeAsync runs this completion callback for the asynchronous unsetnsip_metric call
        /// through the stored SendOrPostCallback. It is posted to the synchronization context that
        /// was current when the call started, such as a UI thread, rather than running on the
        /// thread that received the reply.
        /// </summary>
        private void Onunsetnsip_metricOperationCompleted(object arg) {
            // With no handler subscribed, the reply and any error it carries are dropped without
            // notice. The class keeps no other copy of the outcome.
            if ((this.unsetnsip_metricCompleted != null)) {
                // The framework hands the callback an InvokeCompletedEventArgs typed as object, so
                // this cast matches what InvokeAsync supplies. Results holds the deserialized
                // reply array, Error holds any exception, and Cancelled is set when the call was
                // stopped with CancelAsync.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // All four values are copied into the typed args so a handler can read the result
                // without casting. The sender is this proxy instance.
                this.unsetnsip_metricCompleted(this, new unsetnsip_metricCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The RPC-style attribute gives every operation in this class the same SOAPAction,
        /// "urn:NSConfigAction". The server therefore tells operations apart by the request element
        /// name, which is qualified with the urn:NSConfig namespace. The return attribute names the
        /// reply element "return", which the deserializer looks for when it builds the result.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip_vserverrhilevel(string ipaddress) {
            // The string given to Invoke must match the calling method's name exactly, because
            // Invoke looks up that method's SOAP metadata by name. Renaming one without the other
            // fails at run time, not at compile time. Array elements are matched to parameters by
            // position.
            object[] results = this.Invoke("unsetnsip_vserverrhilevel", new object[] {
                        ipaddress});
            // Element zero of the reply array is the return value. Transport failures and SOAP
            // faults are thrown from Invoke before this line, so reaching the cast means a reply
            // was deserialized.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void unsetnsip_vserverrhilevelAsync(string ipaddress) {
            // A null userState leaves nothing in the Completed handler's UserState to tell
            // overlapping calls of this operation apart.
            this.unsetnsip_vserverrhilevelAsync(ipaddress, null);
        }

        /// <remarks/>
        public void unsetnsip_vserverrhilevelAsync(string ipaddress, object userState) {
            // The callback field starts out null. It is filled on the first asynchronous call and
            // reused by every later call on this instance, so no new delegate is allocated per
            // request.
            if ((this.unsetnsip_vserverrhilevelOperationCompleted == null)) {
                this.unsetnsip_vserverrhilevelOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip_vserverrhilevelOperationCompleted);
            }
            // InvokeAsync returns as soon as the request is queued. Any exception from the
            // exchange reaches the caller only through the Error property in the Completed event,
            // never as a throw from this method.
            this.InvokeAsync("unsetnsip_vserverrhilevel", new object[] {
                        ipaddress}, this.unsetnsip_vserverrhilevelOperationCompleted, userState);
        }

        /// <summary>
        /// This callback has the same shape as the unsetnsip_metric one. The result reaches
        /// subscribers only through the unsetnsip_vserverrhilevelCompleted event.
        /// </summary>
        private void Onunsetnsip_vserverrhilevelOperationCompleted(object arg) {
            if ((this.unsetnsip_vserverrhilevelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // UserState is the object passed to the two-argument Async overload, or null when
                // the one-argument overload was used.
                this.unsetnsip_vserverrhilevelCompleted(this, new unsetnsip_vserverrhilevelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip_ospflsatype(string ipaddress) {
            // The request carries a single element built from ipaddress. The address text is sent
            // unchanged, since no parsing or validation happens on this side.
            object[] results = this.Invoke("unsetnsip_ospflsatype", new object[] {
                        ipaddress});
            // Like the other simpleResult calls, the result is cast from element zero. A reply of
            // a different type would raise InvalidCastException here.
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void unsetnsip_ospflsatypeAsync(string ipaddress) {
            // This overload forwards to the two-argument version with a null user state, so one
            // SendOrPostCallback field serves both entry points.
            this.unsetnsip_ospflsatypeAsync(ipaddress, null);
        }

        /// <remarks/>
        public void unsetnsip_ospflsatypeAsync(string ipaddress, object userState) {
            // The null check keeps the field on its first delegate, even when many asynchronous
            // calls are started in a row.
            if ((this.unsetnsip_ospflsatypeOperationCompleted == null)) {
                this.unsetnsip_ospflsatypeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip_ospflsatypeOperationCompleted);
            }
            this.InvokeAsync("unsetnsip_ospflsatype", new object[] {
                        ipaddress}, this.unsetnsip_ospflsatypeOperationCompleted, userState);
        }

        /// <summary>
        /// The unsetnsip_ospflsatypeCompleted event fires once for each finished asynchronous call,
        /// whether the call succeeded, failed or was cancelled.
        /// </summary>
        private void Onunsetnsip_ospflsatypeOperationCompleted(object arg) {
            if ((this.unsetnsip_ospflsatypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsip_ospflsatypeCompleted(this, new unsetnsip_ospflsatypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsip_ospfarea(string ipaddress) {
            // unsetnsip_ospfarea follows the same one-argument, simpleResult pattern as the other
            // unsetnsip operations.
            object[] results = this.Invoke("unsetnsip_ospfarea", new object[] {
                        ipaddress});
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void unsetnsip_ospfareaAsync(string ipaddress) {
            // This forwards with no user state.
            this.unsetnsip_ospfareaAsync(ipaddress, null);
        }

        /// <remarks/>
        public void unsetnsip_ospfareaAsync(string ipaddress, object userState) {
            if ((this.unsetnsip_ospfareaOperationCompleted == null)) {
                this.unsetnsip_ospfareaOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsip_ospfareaOperationCompleted);
            }
            // The operation name and the callback field must stay paired. Passing another
            // operation's callback would raise the wrong Completed event with this reply.
            this.InvokeAsync("unsetnsip_ospfarea", new object[] {
                        ipaddress}, this.unsetnsip_ospfareaOperationCompleted, userState);
        }

        /// <summary>
        /// The typed args built here let handlers read the reply without unpacking
        /// InvokeCompletedEventArgs themselves.
        /// </summary>
        private void Onunsetnsip_ospfareaOperationCompleted(object arg) {
            if ((this.unsetnsip_ospfareaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsip_ospfareaCompleted(this, new unsetnsip_ospfareaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult enablensip(string ipaddress) {
            // enablensip sends only the address and returns simpleResult. It has the same wire
            // shape as disablensip below; only the operation name differs.
            object[] results = this.Invoke("enablensip", new object[] {
                        ipaddress});
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void enablensipAsync(string ipaddress) {
            this.enablensipAsync(ipaddress, null);
        }

        /// <remarks/>
        public void enablensipAsync(string ipaddress, object userState) {
            // Each operation has its own callback field. Sharing one across operations would route
            // completions to the wrong event.
            if ((this.enablensipOperationCompleted == null)) {
                this.enablensipOperationCompleted = new System.Threading.SendOrPostCallback(this.OnenablensipOperationCompleted);
            }
            // Both asynchronous overloads of enablensip end up here, so this is the only place its
            // asynchronous request is issued.
            this.InvokeAsync("enablensip", new object[] {
                        ipaddress}, this.enablensipOperationCompleted, userState);
        }

        /// <summary>
        /// When enablensipCompleted has no subscriber, the completed call leaves no trace.
        /// </summary>
        private void OnenablensipOperationCompleted(object arg) {
            if ((this.enablensipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.enablensipCompleted(this, new enablensipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult disablensip(string ipaddress) {
            // disablensip mirrors enablensip: one string argument, and a simpleResult taken from
            // element zero of the reply.
            object[] results = this.Invoke("disablensip", new object[] {
                        ipaddress});
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void disablensipAsync(string ipaddress) {
            this.disablensipAsync(ipaddress, null);
        }

        /// <remarks/>
        public void disablensipAsync(string ipaddress, object userState) {
            if ((this.disablensipOperationCompleted == null)) {
                this.disablensipOperationCompleted = new System.Threading.SendOrPostCallback(this.OndisablensipOperationCompleted);
            }
            // A disablensip request and an enablensip request started back to back may finish in
            // either order. Their events are separate, so a handler cannot rely on arrival order.
            this.InvokeAsync("disablensip", new object[] {
                        ipaddress}, this.disablensipOperationCompleted, userState);
        }

        private void OndisablensipOperationCompleted(object arg) {
            // Only subscribers of disablensipCompleted hear about this reply.
            if ((this.disablensipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.disablensipCompleted(this, new disablensipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnsipResult getnsip(string ipaddress) {
            // getnsip is the read counterpart of the address operations above. Its reply is
            // deserialized into getnsipResult, as set by this method's declared return type.
            object[] results = this.Invoke("getnsip", new object[] {
                        ipaddress});
            // The cast type must match the declared return type, because the serializer builds the
            // reply object from that type.
            return ((getnsipResult)(results[0]));
        }

        /// <remarks/>
        public void getnsipAsync(string ipaddress) {
            this.getnsipAsync(ipaddress, null);
        }

        /// <remarks/>
        public void getnsipAsync(string ipaddress, object userState) {
            if ((this.getnsipOperationCompleted == null)) {
                this.getnsipOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetnsipOperationCompleted);
            }
            // The asynchronous get uses the same request as the blocking one. Its getnsipResult is
            // delivered inside getnsipCompletedEventArgs.
            this.InvokeAsync("getnsip", new object[] {
                        ipaddress}, this.getnsipOperationCompleted, userState);
        }

        private void OngetnsipOperationCompleted(object arg) {
            if ((this.getnsipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args wrap Results, from which the handler gets the getnsipResult built
                // by the serializer.
                this.getnsipCompleted(this, new getnsipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult enablensmode(modeEnum mode) {
            // The enum argument is written by its member name, or by a name set with a
            // serialization attribute on the enum, not by its numeric value. A value outside the
            // defined members, such as (modeEnum)99, makes the serializer throw before anything is
            // sent.
            object[] results = this.Invoke("enablensmode", new object[] {
                        mode});
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void enablensmodeAsync(modeEnum mode) {
            this.enablensmodeAsync(mode, null);
        }

        /// <remarks/>
        public void enablensmodeAsync(modeEnum mode, object userState) {
            // This uses the same lazy delegate setup as the other operations, keyed to
            // enablensmode's own field.
            if ((this.enablensmodeOperationCompleted == null)) {
                this.enablensmodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnenablensmodeOperationCompleted);
            }
            // The mode value is boxed into the argument array. An undefined enum value fails
            // inside InvokeAsync's serialization and shows up through the Completed event rather
            // than here.
            this.InvokeAsync("enablensmode", new object[] {
                        mode}, this.enablensmodeOperationCompleted, userState);
        }

        private void OnenablensmodeOperationCompleted(object arg) {
            if ((this.enablensmodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.enablensmodeCompleted(this, new enablensmodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult disablensmode(modeEnum mode) {
            // disablensmode takes the same modeEnum as enablensmode. Only the operation name sent
            // to the server differs.
            object[] results = this.Invoke("disablensmode", new object[] {
                        mode});
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void disablensmodeAsync(modeEnum mode) {
            this.disablensmodeAsync(mode, null);
        }

        /// <remarks/>
        public void disablensmodeAsync(modeEnum mode, object userState) {
            if ((this.disablensmodeOperationCompleted == null)) {
                this.disablensmodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OndisablensmodeOperationCompleted);
            }
            // An undefined mode value fails the same way as in enablensmodeAsync, through the
            // Completed event.
            this.InvokeAsync("disablensmode", new object[] {
                        mode}, this.disablensmodeOperationCompleted, userState);
        }

        private void OndisablensmodeOperationCompleted(object arg) {
            if ((this.disablensmodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Cancelled is copied through unchanged. A handler can check it before reading the
                // result.
                this.disablensmodeCompleted(this, new disablensmodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnsmodeResult getnsmode() {
            // The operation takes no parameters, so an empty array is passed. The request then
            // holds only the operation element.
            object[] results = this.Invoke("getnsmode", new object[0]);
            // Element zero is the getnsmodeResult reply. It is the only element, because there are
            // no out parameters.
            return ((getnsmodeResult)(results[0]));
        }

        /// <remarks/>
        public void getnsmodeAsync() {
            // A bare null argument here binds to the object userState overload, the only
            // single-argument getnsmodeAsync.
            this.getnsmodeAsync(null);
        }

        /// <remarks/>
        public void getnsmodeAsync(object userState) {
            if ((this.getnsmodeOperationCompleted == null)) {
                this.getnsmodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetnsmodeOperationCompleted);
            }
            // The empty argument array mirrors the blocking getnsmode, so both forms send the same
            // request.
            this.InvokeAsync("getnsmode", new object[0], this.getnsmodeOperationCompleted, userState);
        }

        private void OngetnsmodeOperationCompleted(object arg) {
            if ((this.getnsmodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // getnsmodeCompleted receives the typed args carrying the getnsmodeResult.
                this.getnsmodeCompleted(this, new getnsmodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsspparams_basethreshold(int basethreshold) {
            // Any int, negative values included, is boxed and sent as given. There is no
            // client-side range check, so limits are left to the server's reply or fault.
            object[] results = this.Invoke("setnsspparams_basethreshold", new object[] {
                        basethreshold});
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setnsspparams_basethresholdAsync(int basethreshold) {
            this.setnsspparams_basethresholdAsync(basethreshold, null);
        }

        /// <remarks/>
        public void setnsspparams_basethresholdAsync(int basethreshold, object userState) {
            // The setnsspparams_basethreshold callback is created on first use and then reused.
            if ((this.setnsspparams_basethresholdOperationCompleted == null)) {
                this.setnsspparams_basethresholdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsspparams_basethresholdOperationCompleted);
            }
            this.InvokeAsync("setnsspparams_basethreshold", new object[] {
                        basethreshold}, this.setnsspparams_basethresholdOperationCompleted, userState);
        }

        private void Onsetnsspparams_basethresholdOperationCompleted(object arg) {
            if ((this.setnsspparams_basethresholdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event fires after the server answers the set request, or after the request
                // fails.
                this.setnsspparams_basethresholdCompleted(this, new setnsspparams_basethresholdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsspparams_throttle(spthrottleEnum throttle) {
            // spthrottleEnum is serialized by member name, like modeEnum above. An undefined value
            // throws during serialization.
            object[] results = this.Invoke("setnsspparams_throttle", new object[] {
                        throttle});
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setnsspparams_throttleAsync(spthrottleEnum throttle) {
            this.setnsspparams_throttleAsync(throttle, null);
        }

        /// <remarks/>
        public void setnsspparams_throttleAsync(spthrottleEnum throttle, object userState) {
            if ((this.setnsspparams_throttleOperationCompleted == null)) {
                this.setnsspparams_throttleOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsspparams_throttleOperationCompleted);
            }
            // The throttle value travels boxed in a one-element array, positioned to match the
            // single parameter.
            this.InvokeAsync("setnsspparams_throttle", new object[] {
                        throttle}, this.setnsspparams_throttleOperationCompleted, userState);
        }

        private void Onsetnsspparams_throttleOperationCompleted(object arg) {
            if ((this.setnsspparams_throttleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsspparams_throttleCompleted(this, new setnsspparams_throttleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsspparams_basethreshold() {
            // The unset form takes no value, unlike its set counterpart. Its request holds only
            // the operation element, and it still returns simpleResult.
            object[] results = this.Invoke("unsetnsspparams_basethreshold", new object[0]);
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void unsetnsspparams_basethresholdAsync() {
            // This passes a null user state to the single-parameter overload.
            this.unsetnsspparams_basethresholdAsync(null);
        }

        /// <remarks/>
        public void unsetnsspparams_basethresholdAsync(object userState) {
            if ((this.unsetnsspparams_basethresholdOperationCompleted == null)) {
                this.unsetnsspparams_basethresholdOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsspparams_basethresholdOperationCompleted);
            }
            // An empty array is used for the same reason as the blocking
            // unsetnsspparams_basethreshold.
            this.InvokeAsync("unsetnsspparams_basethreshold", new object[0], this.unsetnsspparams_basethresholdOperationCompleted, userState);
        }

        private void Onunsetnsspparams_basethresholdOperationCompleted(object arg) {
            if ((this.unsetnsspparams_basethresholdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsspparams_basethresholdCompleted(this, new unsetnsspparams_basethresholdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsspparams_throttle() {
            // unsetnsspparams_throttle pairs with setnsspparams_throttle, using the empty-argument
            // shape of the other unset calls.
            object[] results = this.Invoke("unsetnsspparams_throttle", new object[0]);
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void unsetnsspparams_throttleAsync() {
            this.unsetnsspparams_throttleAsync(null);
        }

        /// <remarks/>
        public void unsetnsspparams_throttleAsync(object userState) {
            if ((this.unsetnsspparams_throttleOperationCompleted == null)) {
                this.unsetnsspparams_throttleOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsspparams_throttleOperationCompleted);
            }
            // Overlapping unsetnsspparams_throttle calls all use this one callback. Distinct
            // userState objects are how a handler can match each completion to its call.
            this.InvokeAsync("unsetnsspparams_throttle", new object[0], this.unsetnsspparams_throttleOperationCompleted, userState);
        }

        private void Onunsetnsspparams_throttleOperationCompleted(object arg) {
            if ((this.unsetnsspparams_throttleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsspparams_throttleCompleted(this, new unsetnsspparams_throttleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnsspparamsResult getnsspparams() {
            // getnsspparams reads back the group that the basethreshold and throttle calls change,
            // returning getnsspparamsResult.
            object[] results = this.Invoke("getnsspparams", new object[0]);
            return ((getnsspparamsResult)(results[0]));
        }

        /// <remarks/>
        public void getnsspparamsAsync() {
            this.getnsspparamsAsync(null);
        }

        /// <remarks/>
        public void getnsspparamsAsync(object userState) {
            if ((this.getnsspparamsOperationCompleted == null)) {
                this.getnsspparamsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetnsspparamsOperationCompleted);
            }
            // The reply for this operation arrives as getnsspparamsResult within
            // getnsspparamsCompletedEventArgs.
            this.InvokeAsync("getnsspparams", new object[0], this.getnsspparamsOperationCompleted, userState);
        }

        private void OngetnsspparamsOperationCompleted(object arg) {
            if ((this.getnsspparamsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getnsspparamsCompleted(this, new getnsspparamsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnstcpbufparam_size(uint size) {
            // A uint size is sent as an unsigned integer from 0 to 4294967295. A negative number
            // can reach here only through an explicit cast; for example, unchecked((uint)-1) is
            // sent as 4294967295.
            object[] results = this.Invoke("setnstcpbufparam_size", new object[] {
                        size});
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setnstcpbufparam_sizeAsync(uint size) {
            this.setnstcpbufparam_sizeAsync(size, null);
        }

        /// <remarks/>
        public void setnstcpbufparam_sizeAsync(uint size, object userState) {
            if ((this.setnstcpbufparam_sizeOperationCompleted == null)) {
                this.setnstcpbufparam_sizeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnstcpbufparam_sizeOperationCompleted);
            }
            // The boxed uint keeps its unsigned type in the array, so the serializer writes it as
            // an unsigned value.
            this.InvokeAsync("setnstcpbufparam_size", new object[] {
                        size}, this.setnstcpbufparam_sizeOperationCompleted, userState);
        }

        private void Onsetnstcpbufparam_sizeOperationCompleted(object arg) {
            if ((this.setnstcpbufparam_sizeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnstcpbufparam_sizeCompleted(this, new setnstcpbufparam_sizeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnstcpbufparam_memlimit(uint memlimit) {
            // memlimit is written the same way as size, as an unsigned value with no client-side
            // upper bound.
            object[] results = this.Invoke("setnstcpbufparam_memlimit", new object[] {
                        memlimit});
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setnstcpbufparam_memlimitAsync(uint memlimit) {
            this.setnstcpbufparam_memlimitAsync(memlimit, null);
        }

        /// <remarks/>
        public void setnstcpbufparam_memlimitAsync(uint memlimit, object userState) {
            if ((this.setnstcpbufparam_memlimitOperationCompleted == null)) {
                this.setnstcpbufparam_memlimitOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnstcpbufparam_memlimitOperationCompleted);
            }
            // This follows the same pattern as setnstcpbufparam_sizeAsync, with memlimit's own
            // callback field.
            this.InvokeAsync("setnstcpbufparam_memlimit", new object[] {
                        memlimit}, this.setnstcpbufparam_memlimitOperationCompleted, userState);
        }

        private void Onsetnstcpbufparam_memlimitOperationCompleted(object arg) {
            if ((this.setnstcpbufparam_memlimitCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnstcpbufparam_memlimitCompleted(this, new setnstcpbufparam_memlimitCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnstcpbufparam_size() {
            // The unset call for size sends no value. Only the operation name tells the server
            // which setting to act on.
            object[] results = this.Invoke("unsetnstcpbufparam_size", new object[0]);
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void unsetnstcpbufparam_sizeAsync() {
            this.unsetnstcpbufparam_sizeAsync(null);
        }

        /// <remarks/>
        public void unsetnstcpbufparam_sizeAsync(object userState) {
            if ((this.unsetnstcpbufparam_sizeOperationCompleted == null)) {
                this.unsetnstcpbufparam_sizeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnstcpbufparam_sizeOperationCompleted);
            }
            // This uses the empty argument array of the blocking unsetnstcpbufparam_size.
            this.InvokeAsync("unsetnstcpbufparam_size", new object[0], this.unsetnstcpbufparam_sizeOperationCompleted, userState);
        }

        private void Onunsetnstcpbufparam_sizeOperationCompleted(object arg) {
            if ((this.unsetnstcpbufparam_sizeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnstcpbufparam_sizeCompleted(this, new unsetnstcpbufparam_sizeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnstcpbufparam_memlimit() {
            // unsetnstcpbufparam_memlimit has the same shape as unsetnstcpbufparam_size; only the
            // operation name differs.
            object[] results = this.Invoke("unsetnstcpbufparam_memlimit", new object[0]);
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void unsetnstcpbufparam_memlimitAsync() {
            this.unsetnstcpbufparam_memlimitAsync(null);
        }

        /// <remarks/>
        public void unsetnstcpbufparam_memlimitAsync(object userState) {
            if ((this.unsetnstcpbufparam_memlimitOperationCompleted == null)) {
                this.unsetnstcpbufparam_memlimitOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnstcpbufparam_memlimitOperationCompleted);
            }
            // This callback is separate from the size one, so each unset raises only its own
            // Completed event.
            this.InvokeAsync("unsetnstcpbufparam_memlimit", new object[0], this.unsetnstcpbufparam_memlimitOperationCompleted, userState);
        }

        private void Onunsetnstcpbufparam_memlimitOperationCompleted(object arg) {
            if ((this.unsetnstcpbufparam_memlimitCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnstcpbufparam_memlimitCompleted(this, new unsetnstcpbufparam_memlimitCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnstcpbufparamResult getnstcpbufparam() {
            // getnstcpbufparam returns getnstcpbufparamResult, the read side of the size and
            // memlimit set and unset calls.
            object[] results = this.Invoke("getnstcpbufparam", new object[0]);
            return ((getnstcpbufparamResult)(results[0]));
        }

        /// <remarks/>
        public void getnstcpbufparamAsync() {
            this.getnstcpbufparamAsync(null);
        }

        /// <remarks/>
        public void getnstcpbufparamAsync(object userState) {
            if ((this.getnstcpbufparamOperationCompleted == null)) {
                this.getnstcpbufparamOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetnstcpbufparamOperationCompleted);
            }
            // The asynchronous read uses the same request as the blocking one.
            this.InvokeAsync("getnstcpbufparam", new object[0], this.getnstcpbufparamOperationCompleted, userState);
        }

        private void OngetnstcpbufparamOperationCompleted(object arg) {
            if ((this.getnstcpbufparamCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers of getnstcpbufparamCompleted get the result through the typed args
                // built here.
                this.getnstcpbufparamCompleted(this, new getnstcpbufparamCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnstcpparam_ws(enabledisabledEnum ws) {
            // enabledisabledEnum is serialized by member name. An out-of-range cast value throws
            // during serialization, just as with modeEnum.
            object[] results = this.Invoke("setnstcpparam_ws", new object[] {
                        ws});
            return ((simpleResult)(results[0]));
        }

        /// <remarks/>
        public void setnstcpparam_wsAsync(enabledisabledEnum ws) {
            // This forwards to the two-argument overload with a null user state, which starts the
            // request through InvokeAsync.
            this.setnstcpparam_wsAsync(ws, null);
        }
    }
}
