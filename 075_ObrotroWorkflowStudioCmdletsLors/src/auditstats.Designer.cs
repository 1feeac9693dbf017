#pragma warning disable 1591

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class auditstats {
        
        private ulong auditsyslogmsgsentField;
        
        private uint auditsyslogmsgsentrateField;
        
        private ulong auditsyslogmsggenField;
        
        private uint auditsyslogmsggenrateField;
        
        private uint auditnsballocfailField;
        
        private uint auditnsballocfailrateField;
        
        private uint auditlog32errsyslogallocnsbfailField;
        
        private uint auditlog32errsyslogallocnsbfailrateField;
        
        private uint auditmemallocfailField;
        
        private uint auditmemallocfailrateField;
        
        private uint auditportallocfailField;
        
        private uint auditportallocfailrateField;
        
        private uint auditnatpcblkupfailField;
        
        private uint auditnatpcblkupfailrateField;
        
        private uint auditcontextnotfoundField;
        
        private uint auditcontextnotfoundrateField;
        
        private uint nsbchainallocfailField;
        
        private uint nsbchainallocfailrateField;
        
        private uint clientconnfailField;
        
        private uint clientconnfailrateField;
        
        private uint flushcmdcntField;
        
        private uint flushcmdcntrateField;
        
        public ulong auditsyslogmsgsent {
            get {
                return this.auditsyslogmsgsentField;
            }
            set {
                this.auditsyslogmsgsentField = value;
            }
        }
        
        public uint auditsyslogmsgsentrate {
            get {
                return this.auditsyslogmsgsentrateField;
            }
            set {
                this.auditsyslogmsgsentrateField = value;
            }
        }
        
        public ulong auditsyslogmsggen {
            get {
                return this.auditsyslogmsggenField;
            }
            set {
                this.auditsyslogmsggenField = value;
            }
        }
        
        public uint auditsyslogmsggenrate {
            get {
                return this.auditsyslogmsggenrateField;
            }
            set {
                this.auditsyslogmsggenrateField = value;
            }
        }
        
        public uint auditnsballocfail {
            get {
                return this.auditnsballocfailField;
            }
            set {
                this.auditnsballocfailField = value;
            }
        }
        
        public uint auditnsballocfailrate {
            get {
                return this.auditnsballocfailrateField;
            }
            set {
                this.auditnsballocfailrateField = value;
            }
        }
        
        public uint auditlog32errsyslogallocnsbfail {
            get {
                return this.auditlog32errsyslogallocnsbfailField;
            }
            set {
                this.auditlog32errsyslogallocnsbfailField = value;
            }
        }
        
        public uint auditlog32errsyslogallocnsbfailrate {
            get {
                return this.auditlog32errsyslogallocnsbfailrateField;
            }
            set {
                this.auditlog32errsyslogallocnsbfailrateField = value;
            }
        }
        
        public uint auditmemallocfail {
            get {
                return this.auditmemallocfailField;
            }
            set {
                this.auditmemallocfailField = value;
            }
        }
        
        public uint auditmemallocfailrate {
            get {
                return this.auditmemallocfailrateField;
            }
            set {
                this.auditmemallocfailrateField = value;
            }
        }
        
        public uint auditportallocfail {
            get {
                return this.auditportallocfailField;
            }
            set {
                this.auditportallocfailField = value;
            }
        }
        
        public uint auditportallocfailrate {
            get {
                return this.auditportallocfailrateField;
            }
            set {
                this.auditportallocfailrateField = value;
            }
        }
        
        public uint auditnatpcblkupfail {
            get {
                return this.auditnatpcblkupfailField;
            }
            set {
                this.auditnatpcblkupfailField = value;
            }
        }
        
        public uint auditnatpcblkupfailrate {
            get {
                return this.auditnatpcblkupfailrateField;
            }
            set {
                this.auditnatpcblkupfailrateField = value;
            }
        }
        
        public uint auditcontextnotfound {
            get {
                return this.auditcontextnotfoundField;
            }
            set {
                this.auditcontextnotfoundField = value;
            }
        }
        
        public uint auditcontextnotfoundrate {
            get {
                return this.auditcontextnotfoundrateField;
            }
            set {
                this.auditcontextnotfoundrateField = value;
            }
        }
        
        public uint nsbchainallocfail {
            get {
                return this.nsbchainallocfailField;
            }
            set {
                this.nsbchainallocfailField = value;
            }
        }
        
        public uint nsbchainallocfailrate {
            get {
                return this.nsbchainallocfailrateField;
            }
            set {
                this.nsbchainallocfailrateField = value;
            }
        }
        
        public uint clientconnfail {
            get {
                return this.clientconnfailField;
            }
            set {
                this.clientconnfailField = value;
            }
        }
        
        public uint clientconnfailrate {
            get {
                return this.clientconnfailrateField;
            }
            set {
                this.clientconnfailrateField = value;
            }
        }
        
        public uint flushcmdcnt {
            get {
                return this.flushcmdcntField;
            }
            set {
                this.flushcmdcntField = value;
            }
        }
        
        public uint flushcmdcntrate {
            get {
                return this.flushcmdcntrateField;
            }
            set {
                this.flushcmdcntrateField = value;
            }
        }
    }
}

#pragma warning restore 1591
