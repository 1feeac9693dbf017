namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsidletimeout_tcpclt(uint tcpclt) {
            object[] results = this.Invoke("setnsidletimeout_tcpclt", new object[] {
                        tcpclt});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsidletimeout_tcpcltAsync(uint tcpclt) {
            this.setnsidletimeout_tcpcltAsync(tcpclt, null);
        }
        
        /// <remarks/>
        public void setnsidletimeout_tcpcltAsync(uint tcpclt, object userState) {
            if ((this.setnsidletimeout_tcpcltOperationCompleted == null)) {
                this.setnsidletimeout_tcpcltOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsidletimeout_tcpcltOperationCompleted);
            }
            this.InvokeAsync("setnsidletimeout_tcpclt", new object[] {
                        tcpclt}, this.setnsidletimeout_tcpcltOperationCompleted, userState);
        }
        
        private void Onsetnsidletimeout_tcpcltOperationCompleted(object arg) {
            if ((this.setnsidletimeout_tcpcltCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsidletimeout_tcpcltCompleted(this, new setnsidletimeout_tcpcltCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult setnsidletimeout_nontcpsvrclt(uint nontcpsvrclt) {
            object[] results = this.Invoke("setnsidletimeout_nontcpsvrclt", new object[] {
                        nontcpsvrclt});
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void setnsidletimeout_nontcpsvrcltAsync(uint nontcpsvrclt) {
            this.setnsidletimeout_nontcpsvrcltAsync(nontcpsvrclt, null);
        }
        
        /// <remarks/>
        public void setnsidletimeout_nontcpsvrcltAsync(uint nontcpsvrclt, object userState) {
            if ((this.setnsidletimeout_nontcpsvrcltOperationCompleted == null)) {
                this.setnsidletimeout_nontcpsvrcltOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetnsidletimeout_nontcpsvrcltOperationCompleted);
            }
            this.InvokeAsync("setnsidletimeout_nontcpsvrclt", new object[] {
                        nontcpsvrclt}, this.setnsidletimeout_nontcpsvrcltOperationCompleted, userState);
        }
        
        private void Onsetnsidletimeout_nontcpsvrcltOperationCompleted(object arg) {
            if ((this.setnsidletimeout_nontcpsvrcltCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setnsidletimeout_nontcpsvrcltCompleted(this, new setnsidletimeout_nontcpsvrcltCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsidletimeout_tcpsvr() {
            object[] results = this.Invoke("unsetnsidletimeout_tcpsvr", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsidletimeout_tcpsvrAsync() {
            this.unsetnsidletimeout_tcpsvrAsync(null);
        }
        
        /// <remarks/>
        public void unsetnsidletimeout_tcpsvrAsync(object userState) {
            if ((this.unsetnsidletimeout_tcpsvrOperationCompleted == null)) {
                this.unsetnsidletimeout_tcpsvrOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsidletimeout_tcpsvrOperationCompleted);
            }
            this.InvokeAsync("unsetnsidletimeout_tcpsvr", new object[0], this.unsetnsidletimeout_tcpsvrOperationCompleted, userState);
        }
        
        private void Onunsetnsidletimeout_tcpsvrOperationCompleted(object arg) {
            if ((this.unsetnsidletimeout_tcpsvrCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsidletimeout_tcpsvrCompleted(this, new unsetnsidletimeout_tcpsvrCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsidletimeout_tcpclt() {
            object[] results = this.Invoke("unsetnsidletimeout_tcpclt", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsidletimeout_tcpcltAsync() {
            this.unsetnsidletimeout_tcpcltAsync(null);
        }
        
        /// <remarks/>
        public void unsetnsidletimeout_tcpcltAsync(object userState) {
            if ((this.unsetnsidletimeout_tcpcltOperationCompleted == null)) {
                this.unsetnsidletimeout_tcpcltOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsidletimeout_tcpcltOperationCompleted);
            }
            this.InvokeAsync("unsetnsidletimeout_tcpclt", new object[0], this.unsetnsidletimeout_tcpcltOperationCompleted, userState);
        }
        
        private void Onunsetnsidletimeout_tcpcltOperationCompleted(object arg) {
            if ((this.unsetnsidletimeout_tcpcltCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsidletimeout_tcpcltCompleted(this, new unsetnsidletimeout_tcpcltCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public simpleResult unsetnsidletimeout_nontcpsvrclt() {
            object[] results = this.Invoke("unsetnsidletimeout_nontcpsvrclt", new object[0]);
            return ((simpleResult)(results[0]));
        }
        
        /// <remarks/>
        public void unsetnsidletimeout_nontcpsvrcltAsync() {
            this.unsetnsidletimeout_nontcpsvrcltAsync(null);
        }
        
        /// <remarks/>
        public void unsetnsidletimeout_nontcpsvrcltAsync(object userState) {
            if ((this.unsetnsidletimeout_nontcpsvrcltOperationCompleted == null)) {
                this.unsetnsidletimeout_nontcpsvrcltOperationCompleted = new System.Threading.SendOrPostCallback(this.Onunsetnsidletimeout_nontcpsvrcltOperationCompleted);
            }
            this.InvokeAsync("unsetnsidletimeout_nontcpsvrclt", new object[0], this.unsetnsidletimeout_nontcpsvrcltOperationCompleted, userState);
        }
        
        private void Onunsetnsidletimeout_nontcpsvrcltOperationCompleted(object arg) {
            if ((this.unsetnsidletimeout_nontcpsvrcltCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsetnsidletimeout_nontcpsvrcltCompleted(this, new unsetnsidletimeout_nontcpsvrcltCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace="urn:NSConfig", ResponseNamespace="urn:NSConfig")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public getnsidletimeoutResult getnsidletimeout() {
            object[] results = this.Invoke("getnsidletimeout", new object[0]);
            return ((getnsidletimeoutResult)(results[0]));
        }
        
        /// <remarks/>
        public void getnsidletimeoutAsync() {
            this.getnsidletimeoutAsync(null);
        }
        
        /// <remarks/>
        public void getnsidletimeoutAsync(object userState) {
            if ((this.getnsidletimeoutOperationCompleted == null)) {
                this.getnsidletimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetnsidletimeoutOperationCompleted);
            }
            this.InvokeAsync("getnsidletimeout", new object[0], this.getnsidletimeoutOperationCompleted, userState);
        }
        
        private void OngetnsidletimeoutOperationCompleted(object arg) {
            if ((this.getnsidletimeoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getnsidletimeoutCompleted(this, new getnsidletimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable()]
    public class simpleResult {
        
        private uint rcField;
        
        private string messageField;
        
        /// <remarks/>
        public uint rc {
            get {
                return this.rcField;
            }
            set {
                this.rcField = value;
            }
        }
        
        /// <remarks/>
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable()]
    public class nsidletimeout {
        
        private uint tcpsvrField;
        
        private uint tcpcltField;
        
        private uint nontcpsvrcltField;
        
        /// <remarks/>
        public uint tcpsvr {
            get {
                return this.tcpsvrField;
            }
            set {
                this.tcpsvrField = value;
            }
        }
        
        /// <remarks/>
        public uint tcpclt {
            get {
                return this.tcpcltField;
            }
            set {
                this.tcpcltField = value;
            }
        }
        
        /// <remarks/>
        public uint nontcpsvrclt {
            get {
                return this.nontcpsvrcltField;
            }
            set {
                this.nontcpsvrcltField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable()]
    public class getnsidletimeoutResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nsidletimeout[] listField;
        
        /// <remarks/>
        public uint rc {
            get {
                return this.rcField;
            }
            set {
                this.rcField = value;
            }
        }
        
        /// <remarks/>
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public nsidletimeout[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable()]
    public class nsrpcnode {
        
        private string ipaddressField;
        
        private string passwordField;
        
        private int retryField;
        
        private string srcipField;
        
        private string secureField;
        
        /// <remarks/>
        public string ipaddress {
            get {
                return this.ipaddressField;
            }
            set {
                this.ipaddressField = value;
            }
        }
        
        /// <remarks/>
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        /// <remarks/>
        public int retry {
            get {
                return this.retryField;
            }
            set {
                this.retryField = value;
            }
        }
        
        /// <remarks/>
        public string srcip {
            get {
                return this.srcipField;
            }
            set {
                this.srcipField = value;
            }
        }
        
        /// <remarks/>
        public string secure {
            get {
                return this.secureField;
            }
            set {
                this.secureField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable()]
    public class getnsrpcnodeResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nsrpcnode[] listField;
        
        /// <remarks/>
        public uint rc {
            get {
                return this.rcField;
            }
            set {
                this.rcField = value;
            }
        }
        
        /// <remarks/>
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public nsrpcnode[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable()]
    public class nsratecontrol {
        
        private uint tcpthresholdField;
        
        private uint udpthresholdField;
        
        private uint icmpthresholdField;
        
        /// <remarks/>
        public uint tcpthreshold {
            get {
                return this.tcpthresholdField;
            }
            set {
                this.tcpthresholdField = value;
            }
        }
        
        /// <remarks/>
        public uint udpthreshold {
            get {
                return this.udpthresholdField;
            }
            set {
                this.udpthresholdField = value;
            }
        }
        
        /// <remarks/>
        public uint icmpthreshold {
            get {
                return this.icmpthresholdField;
            }
            set {
                this.icmpthresholdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable()]
    public class getnsratecontrolResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nsratecontrol[] listField;
        
        /// <remarks/>
        public uint rc {
            get {
                return this.rcField;
            }
            set {
                this.rcField = value;
            }
        }
        
        /// <remarks/>
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public nsratecontrol[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable()]
    public class nsweblogparam {
        
        private uint buffersizembField;
        
        /// <remarks/>
        public uint buffersizemb {
            get {
                return this.buffersizembField;
            }
            set {
                this.buffersizembField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable()]
    public class getnsweblogparamResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nsweblogparam[] listField;
        
        /// <remarks/>
        public uint rc {
            get {
                return this.rcField;
            }
            set {
                this.rcField = value;
            }
        }
        
        /// <remarks/>
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public nsweblogparam[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable()]
    public class nshttpparam {
        
        private string dropinvalreqsField;
        
        private string markhttp09invalField;
        
        private string markconnreqinvalField;
        
        /// <remarks/>
        public string dropinvalreqs {
            get {
                return this.dropinvalreqsField;
            }
            set {
                this.dropinvalreqsField = value;
            }
        }
        
        /// <remarks/>
        public string markhttp09inval {
            get {
                return this.markhttp09invalField;
            }
            set {
                this.markhttp09invalField = value;
            }
        }
        
        /// <remarks/>
        public string markconnreqinval {
            get {
                return this.markconnreqinvalField;
            }
            set {
                this.markconnreqinvalField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable()]
    public class getnshttpparamResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nshttpparam[] listField;
        
        /// <remarks/>
        public uint rc {
            get {
                return this.rcField;
            }
            set {
                this.rcField = value;
            }
        }
        
        /// <remarks/>
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public nshttpparam[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable()]
    public class nstcpparam {
        
        private string wsField;
        
        private uint wsvalField;
        
        private string sackField;
        
        private uint maxburstField;
        
        private uint initialcwndField;
        
        private uint recvbuffsizeField;
        
        /// <remarks/>
        public string ws {
            get {
                return this.wsField;
            }
            set {
                this.wsField = value;
            }
        }
        
        /// <remarks/>
        public uint wsval {
            get {
                return this.wsvalField;
            }
            set {
                this.wsvalField = value;
            }
        }
        
        /// <remarks/>
        public string sack {
            get {
                return this.sackField;
            }
            set {
                this.sackField = value;
            }
        }
        
        /// <remarks/>
        public uint maxburst {
            get {
                return this.maxburstField;
            }
            set {
                this.maxburstField = value;
            }
        }
        
        /// <remarks/>
        public uint initialcwnd {
            get {
                return this.initialcwndField;
            }
            set {
                this.initialcwndField = value;
            }
        }
        
        /// <remarks/>
        public uint recvbuffsize {
            get {
                return this.recvbuffsizeField;
            }
            set {
                this.recvbuffsizeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable()]
    public class getnstcpparamResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nstcpparam[] listField;
        
        /// <remarks/>
        public uint rc {
            get {
                return this.rcField;
            }
            set {
                this.rcField = value;
            }
        }
        
        /// <remarks/>
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public nstcpparam[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable()]
    public class nstcpbufparam {
        
        private uint sizeField;
        
        private uint memlimitField;
        
        /// <remarks/>
        public uint size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
        
        /// <remarks/>
        public uint memlimit {
            get {
                return this.memlimitField;
            }
            set {
                this.memlimitField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable()]
    public class getnstcpbufparamResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nstcpbufparam[] listField;
        
        /// <remarks/>
        public uint rc {
            get {
                return this.rcField;
            }
            set {
                this.rcField = value;
            }
        }
        
        /// <remarks/>
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public nstcpbufparam[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable()]
    public class nsspparams {
        
        private int basethresholdField;
        
        private string throttleField;
        
        private int[] tableField;
        
        /// <remarks/>
        public int basethreshold {
            get {
                return this.basethresholdField;
            }
            set {
                this.basethresholdField = value;
            }
        }
        
        /// <remarks/>
        public string throttle {
            get {
                return this.throttleField;
            }
            set {
                this.throttleField = value;
            }
        }
        
        /// <remarks/>
        public int[] table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable()]
    public class getnsspparamsResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nsspparams[] listField;
        
        /// <remarks/>
        public uint rc {
            get {
                return this.rcField;
            }
            set {
                this.rcField = value;
            }
        }
        
        /// <remarks/>
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public nsspparams[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable()]
    public class nsmode {
        
        private bool frField;
        
        private bool l2Field;
        
        private bool usipField;
        
        private bool ckaField;
        
        private bool tcpbField;
        
        private bool mbfField;
        
        private bool edgeField;
        
        private bool usnipField;
        
        private bool l3Field;
        
        private bool pmtudField;
        
        private bool sradvField;
        
        private bool dradvField;
        
        private bool iradvField;
        
        /// <remarks/>
        public bool fr {
            get {
                return this.frField;
            }
            set {
                this.frField = value;
            }
        }
        
        /// <remarks/>
        public bool l2 {
            get {
                return this.l2Field;
            }
            set {
                this.l2Field = value;
            }
        }
        
        /// <remarks/>
        public bool usip {
            get {
                return this.usipField;
            }
            set {
                this.usipField = value;
            }
        }
        
        /// <remarks/>
        public bool cka {
            get {
                return this.ckaField;
            }
            set {
                this.ckaField = value;
            }
        }
        
        /// <remarks/>
        public bool tcpb {
            get {
                return this.tcpbField;
            }
            set {
                this.tcpbField = value;
            }
        }
        
        /// <remarks/>
        public bool mbf {
            get {
                return this.mbfField;
            }
            set {
                this.mbfField = value;
            }
        }
        
        /// <remarks/>
        public bool edge {
            get {
                return this.edgeField;
            }
            set {
                this.edgeField = value;
            }
        }
        
        /// <remarks/>
        public bool usnip {
            get {
                return this.usnipField;
            }
            set {
                this.usnipField = value;
            }
        }
        
        /// <remarks/>
        public bool l3 {
            get {
                return this.l3Field;
            }
            set {
                this.l3Field = value;
            }
        }
        
        /// <remarks/>
        public bool pmtud {
            get {
                return this.pmtudField;
            }
            set {
                this.pmtudField = value;
            }
        }
        
        /// <remarks/>
        public bool sradv {
            get {
                return this.sradvField;
            }
            set {
                this.sradvField = value;
            }
        }
        
        /// <remarks/>
        public bool dradv {
            get {
                return this.dradvField;
            }
            set {
                this.dradvField = value;
            }
        }
        
        /// <remarks/>
        public bool iradv {
            get {
                return this.iradvField;
            }
            set {
                this.iradvField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Serializable()]
    public class getnsmodeResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nsmode[] listField;
        
        /// <remarks/>
        public uint rc {
            get {
                return this.rcField;
            }
            set {
                this.rcField = value;
            }
        }
        
        /// <remarks/>
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public nsmode[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }
}
