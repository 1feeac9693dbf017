/*
 * Exposes remote SOAP operations on IP entries as client methods, each offered in a blocking form
 * and an async form that follow one fixed pattern. The blocking form puts its arguments into an
 * object array in parameter order, passes that array and the operation name to the base Invoke,
 * and casts the first returned element to simpleResult. The async form passes the same array to
 * InvokeAsync along with a SendOrPostCallback that is created once and kept in a field. When the
 * call ends, that callback's private handler wraps the InvokeCompletedEventArgs in a typed
 * EventArgs and raises the matching Completed event. Subscribe to the event before starting the
 * async call, because a completion that finds no subscriber is dropped.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    // Each SoapInclude registers a type with the SOAP serializer, so instances of that type can be
    // written and read where a message declares a base type or object; if an entry is removed,
    // serializing that type can fail at run time.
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
        // Runs through a SendOrPostCallback after an async addnsip call has finished, failed or
        // been cancelled. If no handler is attached to addnsipCompleted, the outcome is thrown
        // away without notice, including any error.
        private void OnaddnsipOperationCompleted(object arg) {
            if ((this.addnsipCompleted != null)) {
                // InvokeAsync passes its callback an InvokeCompletedEventArgs, so this cast holds
                // for calls started through this class; any other argument type would throw
                // InvalidCastException here.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The raw Results array, Error, Cancelled flag and UserState are passed to the
                // typed event args as they are. Sender is this client instance, so one handler can
                // serve several clients and still tell them apart.
                this.addnsipCompleted(this, new addnsipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // RPC-style SOAP: every operation here shares the action urn:NSConfigAction and the
        // urn:NSConfig namespace, so the request element, which the serializer names after the
        // method, is what tells operations apart.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult rmnsip(string ipaddress) {
            // Invoke looks up this method's SOAP metadata by the name string, so the string must
            // match the method name exactly; if the method is renamed and the string is not, the
            // call fails at run time. Transport errors and SOAP faults are thrown from this call
            // as exceptions, so a failed call never reaches the return line.
            object[] results = this.Invoke("rmnsip", new object[] {
                        ipaddress});
            // Index 0 holds the single return part. The cast throws InvalidCastException if the
            // response carries some other type, and a null return part gives back a null
            // simpleResult.
            return ((simpleResult)(results[0]));
        }

        // This overload passes a null userState, so rmnsipCompleted handlers see UserState as null
        // and cannot use it to tell overlapping rmnsip calls apart.
        public void rmnsipAsync(string ipaddress) {
            this.rmnsipAsync(ipaddress, null);
        }

        public void rmnsipAsync(string ipaddress, object userState) {
            // The callback delegate is built on first use and kept in a field, so every later
            // rmnsip async call reuses that one delegate instead of allocating a new one.
            if ((this.rmnsipOperationCompleted == null)) {
                this.rmnsipOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrmnsipOperationCompleted);
            }
            // Returns at once. The base class runs the request in the background and posts the
            // callback through the SynchronizationContext that is current at this call, so in a UI
            // program rmnsipCompleted fires on the thread that started the call. Failures are not
            // thrown here; they arrive in the event's Error.
            this.InvokeAsync("rmnsip", new object[] {
                        ipaddress}, this.rmnsipOperationCompleted, userState);
        }
        
        // Performs the same translation as the addnsip handler, for rmnsip replies. A call started
        // with userState X hands X back to the handler as UserState.
        private void OnrmnsipOperationCompleted(object arg) {
            if ((this.rmnsipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.rmnsipCompleted(this, new rmnsipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Changes the netmask of an IP entry. Both strings are sent exactly as given, with no
        // format check on the client, so a malformed mask is reported only by what the server
        // returns.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip_netmask(string ipaddress, string netmask) {
            // The array order is the SOAP parameter order: ipaddress first, netmask second.
            // Swapping them would send the mask in the address slot.
            object[] results = this.Invoke("setnsip_netmask", new object[] {
                        ipaddress,
                        netmask});
            return ((simpleResult)(results[0]));
        }

        // Forwards with a null userState; completion is reported the same way as in the
        // three-argument overload.
        public void setnsip_netmaskAsync(string ipaddress, string netmask) {
            this.setnsip_netmaskAsync(ipaddress, netmask, null);
        }

        public void setnsip_netmaskAsync(string ipaddress, string netmask, object userState) {
            if ((this.setnsip_netmaskOperationCompleted == null)) {
                this.setnsip_netmaskOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip_netmaskOperationCompleted);
            }
            this.InvokeAsync("setnsip_netmask", new object[] {
                        ipaddress,
                        netmask}, this.setnsip_netmaskOperationCompleted, userState);
        }
        
        // Reached only through the callback created in setnsip_netmaskAsync. Because of the null
        // check, unsubscribing before the reply arrives silently suppresses the notification.
        private void Onsetnsip_netmaskOperationCompleted(object arg) {
            if ((this.setnsip_netmaskCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsip_netmaskCompleted(this, new setnsip_netmaskCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Switches one setting of an IP entry on or off. The serializer sends the
        // enabledisabledEnum value as its mapped XML text, not as a number, so renaming an enum
        // member can change what the server receives.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip_arp(string ipaddress, enabledisabledEnum arp) {
            // The enum value is boxed into the object array; Invoke reads its runtime type to
            // serialize it.
            object[] results = this.Invoke("setnsip_arp", new object[] {
                        ipaddress,
                        arp});
            return ((simpleResult)(results[0]));
        }

        public void setnsip_arpAsync(string ipaddress, enabledisabledEnum arp) {
            this.setnsip_arpAsync(ipaddress, arp, null);
        }

        // Replies to overlapping setnsip_arp calls can arrive in any order, so give each call its
        // own userState object. The base class rejects a second pending call that reuses a
        // userState object that is still outstanding.
        public void setnsip_arpAsync(string ipaddress, enabledisabledEnum arp, object userState) {
            if ((this.setnsip_arpOperationCompleted == null)) {
                this.setnsip_arpOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip_arpOperationCompleted);
            }
            this.InvokeAsync("setnsip_arp", new object[] {
                        ipaddress,
                        arp}, this.setnsip_arpOperationCompleted, userState);
        }
        
        // Raises setnsip_arpCompleted with the EventArgs built from the finished call; a canceled
        // call still arrives here, with Cancelled set.
        private void Onsetnsip_arpOperationCompleted(object arg) {
            if ((this.setnsip_arpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsip_arpCompleted(this, new setnsip_arpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Has the same shape as setnsip_arp and differs only in the operation name and the flag
        // parameter.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip_icmp(string ipaddress, enabledisabledEnum icmp) {
            object[] results = this.Invoke("setnsip_icmp", new object[] {
                        ipaddress,
                        icmp});
            return ((simpleResult)(results[0]));
        }

        public void setnsip_icmpAsync(string ipaddress, enabledisabledEnum icmp) {
            this.setnsip_icmpAsync(ipaddress, icmp, null);
        }

        // The field setnsip_icmpOperationCompleted is owned by this operation alone; sharing one
        // callback field between operations would route replies to the wrong event.
        public void setnsip_icmpAsync(string ipaddress, enabledisabledEnum icmp, object userState) {
            if ((this.setnsip_icmpOperationCompleted == null)) {
                this.setnsip_icmpOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip_icmpOperationCompleted);
            }
            this.InvokeAsync("setnsip_icmp", new object[] {
                        ipaddress,
                        icmp}, this.setnsip_icmpOperationCompleted, userState);
        }
        
        private void Onsetnsip_icmpOperationCompleted(object arg) {
            if ((this.setnsip_icmpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsip_icmpCompleted(this, new setnsip_icmpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Adding another operation of this kind means renaming four things together: the Invoke
        // and InvokeAsync name string, the callback field, the private handler, and the Completed
        // event with its EventArgs type.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip_vserver(string ipaddress, enabledisabledEnum vserver) {
            object[] results = this.Invoke("setnsip_vserver", new object[] {
                        ipaddress,
                        vserver});
            return ((simpleResult)(results[0]));
        }

        public void setnsip_vserverAsync(string ipaddress, enabledisabledEnum vserver) {
            this.setnsip_vserverAsync(ipaddress, vserver, null);
        }

        // If this wrapper is called before a handler is attached to setnsip_vserverCompleted, the
        // call still runs on the server, but its result is never seen.
        public void setnsip_vserverAsync(string ipaddress, enabledisabledEnum vserver, object userState) {
            if ((this.setnsip_vserverOperationCompleted == null)) {
                this.setnsip_vserverOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip_vserverOperationCompleted);
            }
            this.InvokeAsync("setnsip_vserver", new object[] {
                        ipaddress,
                        vserver}, this.setnsip_vserverOperationCompleted, userState);
        }
        
        private void Onsetnsip_vserverOperationCompleted(object arg) {
            if ((this.setnsip_vserverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsip_vserverCompleted(this, new setnsip_vserverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Has the same enable/disable shape as the wrappers above it; the server receives
        // ipaddress and telnet in that order.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip_telnet(string ipaddress, enabledisabledEnum telnet) {
            object[] results = this.Invoke("setnsip_telnet", new object[] {
                        ipaddress,
                        telnet});
            return ((simpleResult)(results[0]));
        }

        public void setnsip_telnetAsync(string ipaddress, enabledisabledEnum telnet) {
            this.setnsip_telnetAsync(ipaddress, telnet, null);
        }

        public void setnsip_telnetAsync(string ipaddress, enabledisabledEnum telnet, object userState) {
            if ((this.setnsip_telnetOperationCompleted == null)) {
                this.setnsip_telnetOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip_telnetOperationCompleted);
            }
            this.InvokeAsync("setnsip_telnet", new object[] {
                        ipaddress,
                        telnet}, this.setnsip_telnetOperationCompleted, userState);
        }
        
        // The handler runs on the posting context. An exception thrown by a subscriber leaves this
        // method unhandled, because the event is raised without a try block.
        private void Onsetnsip_telnetOperationCompleted(object arg) {
            if ((this.setnsip_telnetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsip_telnetCompleted(this, new setnsip_telnetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Has the same enable/disable shape; the blocking form holds the calling thread until the
        // server replies or the request times out.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip_ftp(string ipaddress, enabledisabledEnum ftp) {
            object[] results = this.Invoke("setnsip_ftp", new object[] {
                        ipaddress,
                        ftp});
            return ((simpleResult)(results[0]));
        }

        public void setnsip_ftpAsync(string ipaddress, enabledisabledEnum ftp) {
            this.setnsip_ftpAsync(ipaddress, ftp, null);
        }

        public void setnsip_ftpAsync(string ipaddress, enabledisabledEnum ftp, object userState) {
            if ((this.setnsip_ftpOperationCompleted == null)) {
                this.setnsip_ftpOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip_ftpOperationCompleted);
            }
            // The same argument array layout as the blocking setnsip_ftp keeps both forms in
            // agreement with the one SOAP signature.
            this.InvokeAsync("setnsip_ftp", new object[] {
                        ipaddress,
                        ftp}, this.setnsip_ftpOperationCompleted, userState);
        }
        
        private void Onsetnsip_ftpOperationCompleted(object arg) {
            if ((this.setnsip_ftpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsip_ftpCompleted(this, new setnsip_ftpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Unlike its neighbours, this operation takes an accesscmdEnum instead of
        // enabledisabledEnum, so the value sent is whichever accesscmdEnum member the caller
        // passes.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip_gui(string ipaddress, accesscmdEnum gui) {
            object[] results = this.Invoke("setnsip_gui", new object[] {
                        ipaddress,
                        gui});
            return ((simpleResult)(results[0]));
        }

        public void setnsip_guiAsync(string ipaddress, accesscmdEnum gui) {
            this.setnsip_guiAsync(ipaddress, gui, null);
        }

        // The userState is not sent to the server; it stays on the client and comes back in
        // setnsip_guiCompletedEventArgs.UserState.
        public void setnsip_guiAsync(string ipaddress, accesscmdEnum gui, object userState) {
            if ((this.setnsip_guiOperationCompleted == null)) {
                this.setnsip_guiOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip_guiOperationCompleted);
            }
            this.InvokeAsync("setnsip_gui", new object[] {
                        ipaddress,
                        gui}, this.setnsip_guiOperationCompleted, userState);
        }
        
        private void Onsetnsip_guiOperationCompleted(object arg) {
            if ((this.setnsip_guiCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsip_guiCompleted(this, new setnsip_guiCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Has the same enable/disable shape; the ssh argument fills the second slot of the SOAP
        // parameter list.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip_ssh(string ipaddress, enabledisabledEnum ssh) {
            object[] results = this.Invoke("setnsip_ssh", new object[] {
                        ipaddress,
                        ssh});
            return ((simpleResult)(results[0]));
        }

        public void setnsip_sshAsync(string ipaddress, enabledisabledEnum ssh) {
            this.setnsip_sshAsync(ipaddress, ssh, null);
        }

        public void setnsip_sshAsync(string ipaddress, enabledisabledEnum ssh, object userState) {
            if ((this.setnsip_sshOperationCompleted == null)) {
                this.setnsip_sshOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip_sshOperationCompleted);
            }
            this.InvokeAsync("setnsip_ssh", new object[] {
                        ipaddress,
                        ssh}, this.setnsip_sshOperationCompleted, userState);
        }
        
        // If Error is set in the args, the handler should check it before reading any result from
        // the EventArgs.
        private void Onsetnsip_sshOperationCompleted(object arg) {
            if ((this.setnsip_sshCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsip_sshCompleted(this, new setnsip_sshCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Has the same enable/disable shape, for the snmp setting of one ipaddress.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip_snmp(string ipaddress, enabledisabledEnum snmp) {
            object[] results = this.Invoke("setnsip_snmp", new object[] {
                        ipaddress,
                        snmp});
            return ((simpleResult)(results[0]));
        }

        public void setnsip_snmpAsync(string ipaddress, enabledisabledEnum snmp) {
            this.setnsip_snmpAsync(ipaddress, snmp, null);
        }

        public void setnsip_snmpAsync(string ipaddress, enabledisabledEnum snmp, object userState) {
            if ((this.setnsip_snmpOperationCompleted == null)) {
                this.setnsip_snmpOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip_snmpOperationCompleted);
            }
            this.InvokeAsync("setnsip_snmp", new object[] {
                        ipaddress,
                        snmp}, this.setnsip_snmpOperationCompleted, userState);
        }
        
        // Completion of setnsip_snmp is reported only through this event; the async methods return
        // void and have nothing to inspect.
        private void Onsetnsip_snmpOperationCompleted(object arg) {
            if ((this.setnsip_snmpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsip_snmpCompleted(this, new setnsip_snmpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Has the same enable/disable shape; the mgmtaccess value is sent unchanged.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip_mgmtaccess(string ipaddress, enabledisabledEnum mgmtaccess) {
            object[] results = this.Invoke("setnsip_mgmtaccess", new object[] {
                        ipaddress,
                        mgmtaccess});
            return ((simpleResult)(results[0]));
        }

        public void setnsip_mgmtaccessAsync(string ipaddress, enabledisabledEnum mgmtaccess) {
            this.setnsip_mgmtaccessAsync(ipaddress, mgmtaccess, null);
        }

        public void setnsip_mgmtaccessAsync(string ipaddress, enabledisabledEnum mgmtaccess, object userState) {
            if ((this.setnsip_mgmtaccessOperationCompleted == null)) {
                this.setnsip_mgmtaccessOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip_mgmtaccessOperationCompleted);
            }
            this.InvokeAsync("setnsip_mgmtaccess", new object[] {
                        ipaddress,
                        mgmtaccess}, this.setnsip_mgmtaccessOperationCompleted, userState);
        }
        
        // Same null check as the other handlers: attaching a handler only after the reply has
        // arrived misses this completion for good.
        private void Onsetnsip_mgmtaccessOperationCompleted(object arg) {
            if ((this.setnsip_mgmtaccessCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsip_mgmtaccessCompleted(this, new setnsip_mgmtaccessCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Has the same enable/disable shape, for the ospf setting.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip_ospf(string ipaddress, enabledisabledEnum ospf) {
            object[] results = this.Invoke("setnsip_ospf", new object[] {
                        ipaddress,
                        ospf});
            return ((simpleResult)(results[0]));
        }

        public void setnsip_ospfAsync(string ipaddress, enabledisabledEnum ospf) {
            this.setnsip_ospfAsync(ipaddress, ospf, null);
        }

        public void setnsip_ospfAsync(string ipaddress, enabledisabledEnum ospf, object userState) {
            if ((this.setnsip_ospfOperationCompleted == null)) {
                this.setnsip_ospfOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip_ospfOperationCompleted);
            }
            this.InvokeAsync("setnsip_ospf", new object[] {
                        ipaddress,
                        ospf}, this.setnsip_ospfOperationCompleted, userState);
        }
        
        private void Onsetnsip_ospfOperationCompleted(object arg) {
            if ((this.setnsip_ospfCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsip_ospfCompleted(this, new setnsip_ospfCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Has the same enable/disable shape, for the bgp setting.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip_bgp(string ipaddress, enabledisabledEnum bgp) {
            object[] results = this.Invoke("setnsip_bgp", new object[] {
                        ipaddress,
                        bgp});
            return ((simpleResult)(results[0]));
        }

        public void setnsip_bgpAsync(string ipaddress, enabledisabledEnum bgp) {
            this.setnsip_bgpAsync(ipaddress, bgp, null);
        }

        // The lazy callback creation runs without a lock; a race would only create an extra
        // delegate that points to the same handler.
        public void setnsip_bgpAsync(string ipaddress, enabledisabledEnum bgp, object userState) {
            if ((this.setnsip_bgpOperationCompleted == null)) {
                this.setnsip_bgpOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip_bgpOperationCompleted);
            }
            this.InvokeAsync("setnsip_bgp", new object[] {
                        ipaddress,
                        bgp}, this.setnsip_bgpOperationCompleted, userState);
        }
        
        private void Onsetnsip_bgpOperationCompleted(object arg) {
            if ((this.setnsip_bgpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsip_bgpCompleted(this, new setnsip_bgpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Has the same enable/disable shape, for the rip setting.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip_rip(string ipaddress, enabledisabledEnum rip) {
            object[] results = this.Invoke("setnsip_rip", new object[] {
                        ipaddress,
                        rip});
            return ((simpleResult)(results[0]));
        }

        public void setnsip_ripAsync(string ipaddress, enabledisabledEnum rip) {
            this.setnsip_ripAsync(ipaddress, rip, null);
        }

        public void setnsip_ripAsync(string ipaddress, enabledisabledEnum rip, object userState) {
            if ((this.setnsip_ripOperationCompleted == null)) {
                this.setnsip_ripOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip_ripOperationCompleted);
            }
            this.InvokeAsync("setnsip_rip", new object[] {
                        ipaddress,
                        rip}, this.setnsip_ripOperationCompleted, userState);
        }
        
        private void Onsetnsip_ripOperationCompleted(object arg) {
            if ((this.setnsip_ripCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsip_ripCompleted(this, new setnsip_ripCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Has the same enable/disable shape, for the hostroute setting.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip_hostroute(string ipaddress, enabledisabledEnum hostroute) {
            object[] results = this.Invoke("setnsip_hostroute", new object[] {
                        ipaddress,
                        hostroute});
            return ((simpleResult)(results[0]));
        }

        public void setnsip_hostrouteAsync(string ipaddress, enabledisabledEnum hostroute) {
            this.setnsip_hostrouteAsync(ipaddress, hostroute, null);
        }

        public void setnsip_hostrouteAsync(string ipaddress, enabledisabledEnum hostroute, object userState) {
            if ((this.setnsip_hostrouteOperationCompleted == null)) {
                this.setnsip_hostrouteOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip_hostrouteOperationCompleted);
            }
            this.InvokeAsync("setnsip_hostroute", new object[] {
                        ipaddress,
                        hostroute}, this.setnsip_hostrouteOperationCompleted, userState);
        }
        
        private void Onsetnsip_hostrouteOperationCompleted(object arg) {
            if ((this.setnsip_hostrouteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsip_hostrouteCompleted(this, new setnsip_hostrouteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Takes the gateway as a plain string, like setnsip_netmask. The server alone decides
        // whether it is valid and reports back through simpleResult or a fault.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip_hostrtgw(string ipaddress, string hostrtgw) {
            object[] results = this.Invoke("setnsip_hostrtgw", new object[] {
                        ipaddress,
                        hostrtgw});
            return ((simpleResult)(results[0]));
        }

        public void setnsip_hostrtgwAsync(string ipaddress, string hostrtgw) {
            this.setnsip_hostrtgwAsync(ipaddress, hostrtgw, null);
        }

        public void setnsip_hostrtgwAsync(string ipaddress, string hostrtgw, object userState) {
            if ((this.setnsip_hostrtgwOperationCompleted == null)) {
                this.setnsip_hostrtgwOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip_hostrtgwOperationCompleted);
            }
            this.InvokeAsync("setnsip_hostrtgw", new object[] {
                        ipaddress,
                        hostrtgw}, this.setnsip_hostrtgwOperationCompleted, userState);
        }
        
        private void Onsetnsip_hostrtgwOperationCompleted(object arg) {
            if ((this.setnsip_hostrtgwCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsip_hostrtgwCompleted(this, new setnsip_hostrtgwCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // The int is boxed into the argument array and written as an integer. The client does no
        // range check, so 0 or a negative metric reaches the server as given.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip_metric(string ipaddress, int metric) {
            object[] results = this.Invoke("setnsip_metric", new object[] {
                        ipaddress,
                        metric});
            return ((simpleResult)(results[0]));
        }

        public void setnsip_metricAsync(string ipaddress, int metric) {
            this.setnsip_metricAsync(ipaddress, metric, null);
        }

        public void setnsip_metricAsync(string ipaddress, int metric, object userState) {
            if ((this.setnsip_metricOperationCompleted == null)) {
                this.setnsip_metricOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsip_metricOperationCompleted);
            }
            this.InvokeAsync("setnsip_metric", new object[] {
                        ipaddress,
                        metric}, this.setnsip_metricOperationCompleted, userState);
        }
        
        private void Onsetnsip_metricOperationCompleted(object arg) {
            if ((this.setnsip_metricCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsip_metricCompleted(this, new setnsip_metricCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // Takes vserverrhilevelEnum, a distinct enum type, in place of an enable/disable flag.
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsip_vserverrhilevel(string ipaddress, vserverrhilevelEnum vserverrhilevel) {
            object[] results = this.Invoke("setnsip_vserverrhilevel", new object[] {
                        ipaddress,
                        vserverrhilevel});
            return ((simpleResult)(results[0]));
        }

        // Forwards to the three-argument overload with a null userState.
        public void setnsip_vserverrhilevelAsync(string ipaddress, vserverrhilevelEnum vserverrhilevel) {
            this.setnsip_vserverrhilevelAsync(ipaddress, vserverrhilevel, null);
        }
    }
}
