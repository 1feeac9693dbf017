#pragma warning disable 1591

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class appfwstats {
        
        private ulong appfirewallrequestsField;
        
        private uint appfirewallrequestsrateField;
        
        private ulong appfirewallresponsesField;
        
        private uint appfirewallresponsesrateField;
        
        private ulong appfirewallabortsField;
        
        private uint appfirewallabortsrateField;
        
        private ulong appfirewallredirectsField;
        
        private uint appfirewallredirectsrateField;
        
        private ulong appfirewallviolstarturlField;
        
        private uint appfirewallviolstarturlrateField;
        
        private ulong appfirewallvioldenyurlField;
        
        private uint appfirewallvioldenyurlrateField;
        
        private ulong appfirewallviolbufferoverflowField;
        
        private uint appfirewallviolbufferoverflowrateField;
        
        private ulong appfirewallviolcookieField;
        
        private uint appfirewallviolcookierateField;
        
        private ulong appfirewallviolxssField;
        
        private uint appfirewallviolxssrateField;
        
        private ulong appfirewallviolsqlField;
        
        private uint appfirewallviolsqlrateField;
        
        private ulong appfirewallviolfieldformatField;
        
        private uint appfirewallviolfieldformatrateField;
        
        private ulong appfirewallviolfieldconsistencyField;
        
        private uint appfirewallviolfieldconsistencyrateField;
        
        private ulong appfirewallviolcreditcardField;
        
        private uint appfirewallviolcreditcardrateField;
        
        private ulong appfirewallviolsafeobjectField;
        
        private uint appfirewallviolsafeobjectrateField;
        
        private ulong appfirewalltotalviolField;
        
        private uint appfirewallviolrateField;
        
        public ulong appfirewallrequests {
            get {
                return this.appfirewallrequestsField;
            }
            set {
                this.appfirewallrequestsField = value;
            }
        }
        
        public uint appfirewallrequestsrate {
            get {
                return this.appfirewallrequestsrateField;
            }
            set {
                this.appfirewallrequestsrateField = value;
            }
        }
        
        public ulong appfirewallresponses {
            get {
                return this.appfirewallresponsesField;
            }
            set {
                this.appfirewallresponsesField = value;
            }
        }
        
        public uint appfirewallresponsesrate {
            get {
                return this.appfirewallresponsesrateField;
            }
            set {
                this.appfirewallresponsesrateField = value;
            }
        }
        
        public ulong appfirewallaborts {
            get {
                return this.appfirewallabortsField;
            }
            set {
                this.appfirewallabortsField = value;
            }
        }
        
        public uint appfirewallabortsrate {
            get {
                return this.appfirewallabortsrateField;
            }
            set {
                this.appfirewallabortsrateField = value;
            }
        }
        
        public ulong appfirewallredirects {
            get {
                return this.appfirewallredirectsField;
            }
            set {
                this.appfirewallredirectsField = value;
            }
        }
        
        public uint appfirewallredirectsrate {
            get {
                return this.appfirewallredirectsrateField;
            }
            set {
                this.appfirewallredirectsrateField = value;
            }
        }
        
        public ulong appfirewallviolstarturl {
            get {
                return this.appfirewallviolstarturlField;
            }
            set {
                this.appfirewallviolstarturlField = value;
            }
        }
        
        public uint appfirewallviolstarturlrate {
            get {
                return this.appfirewallviolstarturlrateField;
            }
            set {
                this.appfirewallviolstarturlrateField = value;
            }
        }
        
        public ulong appfirewallvioldenyurl {
            get {
                return this.appfirewallvioldenyurlField;
            }
            set {
                this.appfirewallvioldenyurlField = value;
            }
        }
        
        public uint appfirewallvioldenyurlrate {
            get {
                return this.appfirewallvioldenyurlrateField;
            }
            set {
                this.appfirewallvioldenyurlrateField = value;
            }
        }
        
        public ulong appfirewallviolbufferoverflow {
            get {
                return this.appfirewallviolbufferoverflowField;
            }
            set {
                this.appfirewallviolbufferoverflowField = value;
            }
        }
        
        public uint appfirewallviolbufferoverflowrate {
            get {
                return this.appfirewallviolbufferoverflowrateField;
            }
            set {
                this.appfirewallviolbufferoverflowrateField = value;
            }
        }
        
        public ulong appfirewallviolcookie {
            get {
                return this.appfirewallviolcookieField;
            }
            set {
                this.appfirewallviolcookieField = value;
            }
        }
        
        public uint appfirewallviolcookierate {
            get {
                return this.appfirewallviolcookierateField;
            }
            set {
                this.appfirewallviolcookierateField = value;
            }
        }
        
        public ulong appfirewallviolxss {
            get {
                return this.appfirewallviolxssField;
            }
            set {
                this.appfirewallviolxssField = value;
            }
        }
        
        public uint appfirewallviolxssrate {
            get {
                return this.appfirewallviolxssrateField;
            }
            set {
                this.appfirewallviolxssrateField = value;
            }
        }
        
        public ulong appfirewallviolsql {
            get {
                return this.appfirewallviolsqlField;
            }
            set {
                this.appfirewallviolsqlField = value;
            }
        }
        
        public uint appfirewallviolsqlrate {
            get {
                return this.appfirewallviolsqlrateField;
            }
            set {
                this.appfirewallviolsqlrateField = value;
            }
        }
        
        public ulong appfirewallviolfieldformat {
            get {
                return this.appfirewallviolfieldformatField;
            }
            set {
                this.appfirewallviolfieldformatField = value;
            }
        }
        
        public uint appfirewallviolfieldformatrate {
            get {
                return this.appfirewallviolfieldformatrateField;
            }
            set {
                this.appfirewallviolfieldformatrateField = value;
            }
        }
        
        public ulong appfirewallviolfieldconsistency {
            get {
                return this.appfirewallviolfieldconsistencyField;
            }
            set {
                this.appfirewallviolfieldconsistencyField = value;
            }
        }
        
        public uint appfirewallviolfieldconsistencyrate {
            get {
                return this.appfirewallviolfieldconsistencyrateField;
            }
            set {
                this.appfirewallviolfieldconsistencyrateField = value;
            }
        }
        
        public ulong appfirewallviolcreditcard {
            get {
                return this.appfirewallviolcreditcardField;
            }
            set {
                this.appfirewallviolcreditcardField = value;
            }
        }
        
        public uint appfirewallviolcreditcardrate {
            get {
                return this.appfirewallviolcreditcardrateField;
            }
            set {
                this.appfirewallviolcreditcardrateField = value;
            }
        }
        
        public ulong appfirewallviolsafeobject {
            get {
                return this.appfirewallviolsafeobjectField;
            }
            set {
                this.appfirewallviolsafeobjectField = value;
            }
        }
        
        public uint appfirewallviolsafeobjectrate {
            get {
                return this.appfirewallviolsafeobjectrateField;
            }
            set {
                this.appfirewallviolsafeobjectrateField = value;
            }
        }
        
        public ulong appfirewalltotalviol {
            get {
                return this.appfirewalltotalviolField;
            }
            set {
                this.appfirewalltotalviolField = value;
            }
        }
        
        public uint appfirewallviolrate {
            get {
                return this.appfirewallviolrateField;
            }
            set {
                this.appfirewallviolrateField = value;
            }
        }
    }
}

#pragma warning restore 1591
