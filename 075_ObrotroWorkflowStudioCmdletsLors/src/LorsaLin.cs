namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class statservicegroupentityResult {
        
        private uint rcField;
        
        private string messageField;
        
        private servicegroupentitystats[] listField;
        
        public uint rc {
            get {
                return this.rcField;
            }
            set {
                this.rcField = value;
            }
        }
        
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        public servicegroupentitystats[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class servicegroupentitystats {
        
        private string servicegroupnameField;
        
        private string primaryipaddressField;
        
        private uint primaryportField;
        
        private string servicetypeField;
        
        private string stateField;
        
        private ulong totalrequestsField;
        
        private uint requestsrateField;
        
        private ulong totalresponsesField;
        
        private uint responsesrateField;
        
        private ulong totalrequestbytesField;
        
        private uint requestbytesrateField;
        
        private ulong totalresponsebytesField;
        
        private uint responsebytesrateField;
        
        private uint curclntconnectionsField;
        
        private uint cursrvrconnectionsField;
        
        private uint maxclientsField;
        
        private uint surgecountField;
        
        private uint curreusepoolField;
        
        private uint avgsvrttfbField;
        
        public string servicegroupname {
            get {
                return this.servicegroupnameField;
            }
            set {
                this.servicegroupnameField = value;
            }
        }
        
        public string primaryipaddress {
            get {
                return this.primaryipaddressField;
            }
            set {
                this.primaryipaddressField = value;
            }
        }
        
        public uint primaryport {
            get {
                return this.primaryportField;
            }
            set {
                this.primaryportField = value;
            }
        }
        
        public string servicetype {
            get {
                return this.servicetypeField;
            }
            set {
                this.servicetypeField = value;
            }
        }
        
        public string state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public ulong totalrequests {
            get {
                return this.totalrequestsField;
            }
            set {
                this.totalrequestsField = value;
            }
        }
        
        public uint requestsrate {
            get {
                return this.requestsrateField;
            }
            set {
                this.requestsrateField = value;
            }
        }
        
        public ulong totalresponses {
            get {
                return this.totalresponsesField;
            }
            set {
                this.totalresponsesField = value;
            }
        }
        
        public uint responsesrate {
            get {
                return this.responsesrateField;
            }
            set {
                this.responsesrateField = value;
            }
        }
        
        public ulong totalrequestbytes {
            get {
                return this.totalrequestbytesField;
            }
            set {
                this.totalrequestbytesField = value;
            }
        }
        
        public uint requestbytesrate {
            get {
                return this.requestbytesrateField;
            }
            set {
                this.requestbytesrateField = value;
            }
        }
        
        public ulong totalresponsebytes {
            get {
                return this.totalresponsebytesField;
            }
            set {
                this.totalresponsebytesField = value;
            }
        }
        
        public uint responsebytesrate {
            get {
                return this.responsebytesrateField;
            }
            set {
                this.responsebytesrateField = value;
            }
        }
        
        public uint curclntconnections {
            get {
                return this.curclntconnectionsField;
            }
            set {
                this.curclntconnectionsField = value;
            }
        }
        
        public uint cursrvrconnections {
            get {
                return this.cursrvrconnectionsField;
            }
            set {
                this.cursrvrconnectionsField = value;
            }
        }
        
        public uint maxclients {
            get {
                return this.maxclientsField;
            }
            set {
                this.maxclientsField = value;
            }
        }
        
        public uint surgecount {
            get {
                return this.surgecountField;
            }
            set {
                this.surgecountField = value;
            }
        }
        
        public uint curreusepool {
            get {
                return this.curreusepoolField;
            }
            set {
                this.curreusepoolField = value;
            }
        }
        
        public uint avgsvrttfb {
            get {
                return this.avgsvrttfbField;
            }
            set {
                this.avgsvrttfbField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class statvpnvserverResult {
        
        private uint rcField;
        
        private string messageField;
        
        private vpnvserverstats[] listField;
        
        public uint rc {
            get {
                return this.rcField;
            }
            set {
                this.rcField = value;
            }
        }
        
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        public vpnvserverstats[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class vpnvserverstats {
        
        private string nameField;
        
        private string primaryipaddressField;
        
        private uint primaryportField;
        
        private string typeField;
        
        private string stateField;
        
        private ulong totalrequestsField;
        
        private uint requestsrateField;
        
        private ulong totalresponsesField;
        
        private uint responsesrateField;
        
        private ulong totalrequestbytesField;
        
        private uint requestbytesrateField;
        
        private ulong totalresponsebytesField;
        
        private uint responsebytesrateField;
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string primaryipaddress {
            get {
                return this.primaryipaddressField;
            }
            set {
                this.primaryipaddressField = value;
            }
        }
        
        public uint primaryport {
            get {
                return this.primaryportField;
            }
            set {
                this.primaryportField = value;
            }
        }
        
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public ulong totalrequests {
            get {
                return this.totalrequestsField;
            }
            set {
                this.totalrequestsField = value;
            }
        }
        
        public uint requestsrate {
            get {
                return this.requestsrateField;
            }
            set {
                this.requestsrateField = value;
            }
        }
        
        public ulong totalresponses {
            get {
                return this.totalresponsesField;
            }
            set {
                this.totalresponsesField = value;
            }
        }
        
        public uint responsesrate {
            get {
                return this.responsesrateField;
            }
            set {
                this.responsesrateField = value;
            }
        }
        
        public ulong totalrequestbytes {
            get {
                return this.totalrequestbytesField;
            }
            set {
                this.totalrequestbytesField = value;
            }
        }
        
        public uint requestbytesrate {
            get {
                return this.requestbytesrateField;
            }
            set {
                this.requestbytesrateField = value;
            }
        }
        
        public ulong totalresponsebytes {
            get {
                return this.totalresponsebytesField;
            }
            set {
                this.totalresponsebytesField = value;
            }
        }
        
        public uint responsebytesrate {
            get {
                return this.responsebytesrateField;
            }
            set {
                this.responsebytesrateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class statvpnResult {
        
        private uint rcField;
        
        private string messageField;
        
        private vpnstats[] listField;
        
        public uint rc {
            get {
                return this.rcField;
            }
            set {
                this.rcField = value;
            }
        }
        
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        public vpnstats[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class vpnstats {
        
        private ulong indexhtmlhitField;
        
        private ulong indexhtmlnoservedField;
        
        private ulong cfghtmlservedField;
        
        private uint cfghtmlservedrateField;
        
        private ulong dnsreqhitField;
        
        private uint dnsreqhitrateField;
        
        private ulong winsrequesthitField;
        
        private uint winsrequesthitrateField;
        
        private ulong csrequesthitField;
        
        private uint csrequesthitrateField;
        
        private ulong csnonhttpprobehitField;
        
        private uint csnonhttpprobehitrateField;
        
        private ulong cshttpprobehitField;
        
        private uint cshttpprobehitrateField;
        
        private ulong totalcsconnsuccField;
        
        private uint csconnsuccrateField;
        
        private ulong totalfsrequestField;
        
        private uint fsrequestrateField;
        
        private ulong iipdisabledField;
        
        private uint iipdisabledrateField;
        
        private ulong iipfailedField;
        
        private uint iipfailedrateField;
        
        private ulong iipField;
        
        private uint iiprateField;
        
        private ulong iipfailed2Field;
        
        private uint iipfailed2rateField;
        
        private ulong socksmethreqrcvdField;
        
        private uint socksmethreqrcvdrateField;
        
        private ulong socksmethreqsentField;
        
        private uint socksmethreqsentrateField;
        
        private ulong socksmethresprcvdField;
        
        private uint socksmethresprcvdrateField;
        
        private ulong socksmethrespsentField;
        
        private uint socksmethrespsentrateField;
        
        private ulong socksconnreqrcvdField;
        
        private uint socksconnreqrcvdrateField;
        
        private ulong socksconnreqsentField;
        
        private uint socksconnreqsentrateField;
        
        private ulong socksconnresprcvdField;
        
        private uint socksconnresprcvdrateField;
        
        private ulong socksconnrespsentField;
        
        private uint socksconnrespsentrateField;
        
        private ulong socksservererrorField;
        
        private uint socksservererrorrateField;
        
        private ulong socksclienterrorField;
        
        private uint socksclienterrorrateField;
        
        private ulong staconnsuccessField;
        
        private uint staconnsuccessrateField;
        
        private ulong staconnfailureField;
        
        private uint staconnfailurerateField;
        
        private ulong cpsconnsuccessField;
        
        private uint cpsconnsuccessrateField;
        
        private ulong cpsconnfailureField;
        
        private uint cpsconnfailurerateField;
        
        private ulong starequestsentField;
        
        private uint starequestsentrateField;
        
        private ulong staresponserecvdField;
        
        private uint staresponserecvdrateField;
        
        public ulong indexhtmlhit {
            get {
                return this.indexhtmlhitField;
            }
            set {
                this.indexhtmlhitField = value;
            }
        }
        
        public ulong indexhtmlnoserved {
            get {
                return this.indexhtmlnoservedField;
            }
            set {
                this.indexhtmlnoservedField = value;
            }
        }
        
        public ulong cfghtmlserved {
            get {
                return this.cfghtmlservedField;
            }
            set {
                this.cfghtmlservedField = value;
            }
        }
        
        public uint cfghtmlservedrate {
            get {
                return this.cfghtmlservedrateField;
            }
            set {
                this.cfghtmlservedrateField = value;
            }
        }
        
        public ulong dnsreqhit {
            get {
                return this.dnsreqhitField;
            }
            set {
                this.dnsreqhitField = value;
            }
        }
        
        public uint dnsreqhitrate {
            get {
                return this.dnsreqhitrateField;
            }
            set {
                this.dnsreqhitrateField = value;
            }
        }
        
        public ulong winsrequesthit {
            get {
                return this.winsrequesthitField;
            }
            set {
                this.winsrequesthitField = value;
            }
        }
        
        public uint winsrequesthitrate {
            get {
                return this.winsrequesthitrateField;
            }
            set {
                this.winsrequesthitrateField = value;
            }
        }
        
        public ulong csrequesthit {
            get {
                return this.csrequesthitField;
            }
            set {
                this.csrequesthitField = value;
            }
        }
        
        public uint csrequesthitrate {
            get {
                return this.csrequesthitrateField;
            }
            set {
                this.csrequesthitrateField = value;
            }
        }
        
        public ulong csnonhttpprobehit {
            get {
                return this.csnonhttpprobehitField;
            }
            set {
                this.csnonhttpprobehitField = value;
            }
        }
        
        public uint csnonhttpprobehitrate {
            get {
                return this.csnonhttpprobehitrateField;
            }
            set {
                this.csnonhttpprobehitrateField = value;
            }
        }
        
        public ulong cshttpprobehit {
            get {
                return this.cshttpprobehitField;
            }
            set {
                this.cshttpprobehitField = value;
            }
        }
        
        public uint cshttpprobehitrate {
            get {
                return this.cshttpprobehitrateField;
            }
            set {
                this.cshttpprobehitrateField = value;
            }
        }
        
        public ulong totalcsconnsucc {
            get {
                return this.totalcsconnsuccField;
            }
            set {
                this.totalcsconnsuccField = value;
            }
        }
        
        public uint csconnsuccrate {
            get {
                return this.csconnsuccrateField;
            }
            set {
                this.csconnsuccrateField = value;
            }
        }
        
        public ulong totalfsrequest {
            get {
                return this.totalfsrequestField;
            }
            set {
                this.totalfsrequestField = value;
            }
        }
        
        public uint fsrequestrate {
            get {
                return this.fsrequestrateField;
            }
            set {
                this.fsrequestrateField = value;
            }
        }
        
        public ulong iipdisabled {
            get {
                return this.iipdisabledField;
            }
            set {
                this.iipdisabledField = value;
            }
        }
        
        public uint iipdisabledrate {
            get {
                return this.iipdisabledrateField;
            }
            set {
                this.iipdisabledrateField = value;
            }
        }
        
        public ulong iipfailed {
            get {
                return this.iipfailedField;
            }
            set {
                this.iipfailedField = value;
            }
        }
        
        public uint iipfailedrate {
            get {
                return this.iipfailedrateField;
            }
            set {
                this.iipfailedrateField = value;
            }
        }
        
        public ulong iip {
            get {
                return this.iipField;
            }
            set {
                this.iipField = value;
            }
        }
        
        public uint iiprate {
            get {
                return this.iiprateField;
            }
            set {
                this.iiprateField = value;
            }
        }
        
        public ulong iipfailed2 {
            get {
                return this.iipfailed2Field;
            }
            set {
                this.iipfailed2Field = value;
            }
        }
        
        public uint iipfailed2rate {
            get {
                return this.iipfailed2rateField;
            }
            set {
                this.iipfailed2rateField = value;
            }
        }
        
        public ulong socksmethreqrcvd {
            get {
                return this.socksmethreqrcvdField;
            }
            set {
                this.socksmethreqrcvdField = value;
            }
        }
        
        public uint socksmethreqrcvdrate {
            get {
                return this.socksmethreqrcvdrateField;
            }
            set {
                this.socksmethreqrcvdrateField = value;
            }
        }
        
        public ulong socksmethreqsent {
            get {
                return this.socksmethreqsentField;
            }
            set {
                this.socksmethreqsentField = value;
            }
        }
        
        public uint socksmethreqsentrate {
            get {
                return this.socksmethreqsentrateField;
            }
            set {
                this.socksmethreqsentrateField = value;
            }
        }
        
        public ulong socksmethresprcvd {
            get {
                return this.socksmethresprcvdField;
            }
            set {
                this.socksmethresprcvdField = value;
            }
        }
        
        public uint socksmethresprcvdrate {
            get {
                return this.socksmethresprcvdrateField;
            }
            set {
                this.socksmethresprcvdrateField = value;
            }
        }
        
        public ulong socksmethrespsent {
            get {
                return this.socksmethrespsentField;
            }
            set {
                this.socksmethrespsentField = value;
            }
        }
        
        public uint socksmethrespsentrate {
            get {
                return this.socksmethrespsentrateField;
            }
            set {
                this.socksmethrespsentrateField = value;
            }
        }
        
        public ulong socksconnreqrcvd {
            get {
                return this.socksconnreqrcvdField;
            }
            set {
                this.socksconnreqrcvdField = value;
            }
        }
        
        public uint socksconnreqrcvdrate {
            get {
                return this.socksconnreqrcvdrateField;
            }
            set {
                this.socksconnreqrcvdrateField = value;
            }
        }
        
        public ulong socksconnreqsent {
            get {
                return this.socksconnreqsentField;
            }
            set {
                this.socksconnreqsentField = value;
            }
        }
        
        public uint socksconnreqsentrate {
            get {
                return this.socksconnreqsentrateField;
            }
            set {
                this.socksconnreqsentrateField = value;
            }
        }
        
        public ulong socksconnresprcvd {
            get {
                return this.socksconnresprcvdField;
            }
            set {
                this.socksconnresprcvdField = value;
            }
        }
        
        public uint socksconnresprcvdrate {
            get {
                return this.socksconnresprcvdrateField;
            }
            set {
                this.socksconnresprcvdrateField = value;
            }
        }
        
        public ulong socksconnrespsent {
            get {
                return this.socksconnrespsentField;
            }
            set {
                this.socksconnrespsentField = value;
            }
        }
        
        public uint socksconnrespsentrate {
            get {
                return this.socksconnrespsentrateField;
            }
            set {
                this.socksconnrespsentrateField = value;
            }
        }
        
        public ulong socksservererror {
            get {
                return this.socksservererrorField;
            }
            set {
                this.socksservererrorField = value;
            }
        }
        
        public uint socksservererrorrate {
            get {
                return this.socksservererrorrateField;
            }
            set {
                this.socksservererrorrateField = value;
            }
        }
        
        public ulong socksclienterror {
            get {
                return this.socksclienterrorField;
            }
            set {
                this.socksclienterrorField = value;
            }
        }
        
        public uint socksclienterrorrate {
            get {
                return this.socksclienterrorrateField;
            }
            set {
                this.socksclienterrorrateField = value;
            }
        }
        
        public ulong staconnsuccess {
            get {
                return this.staconnsuccessField;
            }
            set {
                this.staconnsuccessField = value;
            }
        }
        
        public uint staconnsuccessrate {
            get {
                return this.staconnsuccessrateField;
            }
            set {
                this.staconnsuccessrateField = value;
            }
        }
        
        public ulong staconnfailure {
            get {
                return this.staconnfailureField;
            }
            set {
                this.staconnfailureField = value;
            }
        }
        
        public uint staconnfailurerate {
            get {
                return this.staconnfailurerateField;
            }
            set {
                this.staconnfailurerateField = value;
            }
        }
        
        public ulong cpsconnsuccess {
            get {
                return this.cpsconnsuccessField;
            }
            set {
                this.cpsconnsuccessField = value;
            }
        }
        
        public uint cpsconnsuccessrate {
            get {
                return this.cpsconnsuccessrateField;
            }
            set {
                this.cpsconnsuccessrateField = value;
            }
        }
        
        public ulong cpsconnfailure {
            get {
                return this.cpsconnfailureField;
            }
            set {
                this.cpsconnfailureField = value;
            }
        }
        
        public uint cpsconnfailurerate {
            get {
                return this.cpsconnfailurerateField;
            }
            set {
                this.cpsconnfailurerateField = value;
            }
        }
        
        public ulong starequestsent {
            get {
                return this.starequestsentField;
            }
            set {
                this.starequestsentField = value;
            }
        }
        
        public uint starequestsentrate {
            get {
                return this.starequestsentrateField;
            }
            set {
                this.starequestsentrateField = value;
            }
        }
        
        public ulong staresponserecvd {
            get {
                return this.staresponserecvdField;
            }
            set {
                this.staresponserecvdField = value;
            }
        }
        
        public uint staresponserecvdrate {
            get {
                return this.staresponserecvdrateField;
            }
            set {
                this.staresponserecvdrateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class statsystemResult {
        
        private uint rcField;
        
        private string messageField;
        
        private systemstats[] listField;
        
        public uint rc {
            get {
                return this.rcField;
            }
            set {
                this.rcField = value;
            }
        }
        
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        public systemstats[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class systemstats {
        
        private string starttimeField;
        
        private int disk0perusageField;
        
        private uint rescpuusageField;
        
        private uint cpuusageField;
        
        private uint memuseinmbField;
        
        private int disk1perusageField;
        
        private uint numcpusField;
        
        private uint mastercpuusageField;
        
        private uint slavecpuusageField;
        
        private double voltagevcc0Field;
        
        private double voltagevcc1Field;
        
        private double voltagev33mainField;
        
        private double voltagev33stbyField;
        
        private double voltagev5pField;
        
        private double voltagev5nField;
        
        private double voltagev12pField;
        
        private double voltagev12nField;
        
        private double voltagevbatField;
        
        private int cpufan0speedField;
        
        private int cpufan1speedField;
        
        private int systemfanspeedField;
        
        private int cpu0tempField;
        
        private int cpu1tempField;
        
        private int internaltempField;
        
        private int disk0sizeField;
        
        private int disk0usedField;
        
        private int disk0availField;
        
        private int disk1sizeField;
        
        private int disk1usedField;
        
        private int disk1availField;
        
        private double auxvolt0Field;
        
        private double auxvolt1Field;
        
        private double auxvolt2Field;
        
        private double auxvolt3Field;
        
        private double auxvolt4Field;
        
        private double auxvolt5Field;
        
        private double auxvolt6Field;
        
        private double auxvolt7Field;
        
        private int fan0speedField;
        
        private int fanspeedField;
        
        private int fan2speedField;
        
        private int fan3speedField;
        
        private int fan4speedField;
        
        private int auxtemp0Field;
        
        private int auxtemp1Field;
        
        private int auxtemp2Field;
        
        private int auxtemp3Field;
        
        private string timesincestartField;
        
        private uint memsizembField;
        
        public string starttime {
            get {
                return this.starttimeField;
            }
            set {
                this.starttimeField = value;
            }
        }
        
        public int disk0perusage {
            get {
                return this.disk0perusageField;
            }
            set {
                this.disk0perusageField = value;
            }
        }
        
        public uint rescpuusage {
            get {
                return this.rescpuusageField;
            }
            set {
                this.rescpuusageField = value;
            }
        }
        
        public uint cpuusage {
            get {
                return this.cpuusageField;
            }
            set {
                this.cpuusageField = value;
            }
        }
        
        public uint memuseinmb {
            get {
                return this.memuseinmbField;
            }
            set {
                this.memuseinmbField = value;
            }
        }
        
        public int disk1perusage {
            get {
                return this.disk1perusageField;
            }
            set {
                this.disk1perusageField = value;
            }
        }
        
        public uint numcpus {
            get {
                return this.numcpusField;
            }
            set {
                this.numcpusField = value;
            }
        }
        
        public uint mastercpuusage {
            get {
                return this.mastercpuusageField;
            }
            set {
                this.mastercpuusageField = value;
            }
        }
        
        public uint slavecpuusage {
            get {
                return this.slavecpuusageField;
            }
            set {
                this.slavecpuusageField = value;
            }
        }
        
        public double voltagevcc0 {
            get {
                return this.voltagevcc0Field;
            }
            set {
                this.voltagevcc0Field = value;
            }
        }
        
        public double voltagevcc1 {
            get {
                return this.voltagevcc1Field;
            }
            set {
                this.voltagevcc1Field = value;
            }
        }
        
        public double voltagev33main {
            get {
                return this.voltagev33mainField;
            }
            set {
                this.voltagev33mainField = value;
            }
        }
        
        public double voltagev33stby {
            get {
                return this.voltagev33stbyField;
            }
            set {
                this.voltagev33stbyField = value;
            }
        }
        
        public double voltagev5p {
            get {
                return this.voltagev5pField;
            }
            set {
                this.voltagev5pField = value;
            }
        }
        
        public double voltagev5n {
            get {
                return this.voltagev5nField;
            }
            set {
                this.voltagev5nField = value;
            }
        }
        
        public double voltagev12p {
            get {
                return this.voltagev12pField;
            }
            set {
                this.voltagev12pField = value;
            }
        }
        
        public double voltagev12n {
            get {
                return this.voltagev12nField;
            }
            set {
                this.voltagev12nField = value;
            }
        }
        
        public double voltagevbat {
            get {
                return this.voltagevbatField;
            }
            set {
                this.voltagevbatField = value;
            }
        }
        
        public int cpufan0speed {
            get {
                return this.cpufan0speedField;
            }
            set {
                this.cpufan0speedField = value;
            }
        }
        
        public int cpufan1speed {
            get {
                return this.cpufan1speedField;
            }
            set {
                this.cpufan1speedField = value;
            }
        }
        
        public int systemfanspeed {
            get {
                return this.systemfanspeedField;
            }
            set {
                this.systemfanspeedField = value;
            }
        }
        
        public int cpu0temp {
            get {
                return this.cpu0tempField;
            }
            set {
                this.cpu0tempField = value;
            }
        }
        
        public int cpu1temp {
            get {
                return this.cpu1tempField;
            }
            set {
                this.cpu1tempField = value;
            }
        }
        
        public int internaltemp {
            get {
                return this.internaltempField;
            }
            set {
                this.internaltempField = value;
            }
        }
        
        public int disk0size {
            get {
                return this.disk0sizeField;
            }
            set {
                this.disk0sizeField = value;
            }
        }
        
        public int disk0used {
            get {
                return this.disk0usedField;
            }
            set {
                this.disk0usedField = value;
            }
        }
        
        public int disk0avail {
            get {
                return this.disk0availField;
            }
            set {
                this.disk0availField = value;
            }
        }
        
        public int disk1size {
            get {
                return this.disk1sizeField;
            }
            set {
                this.disk1sizeField = value;
            }
        }
        
        public int disk1used {
            get {
                return this.disk1usedField;
            }
            set {
                this.disk1usedField = value;
            }
        }
        
        public int disk1avail {
            get {
                return this.disk1availField;
            }
            set {
                this.disk1availField = value;
            }
        }
        
        public double auxvolt0 {
            get {
                return this.auxvolt0Field;
            }
            set {
                this.auxvolt0Field = value;
            }
        }
        
        public double auxvolt1 {
            get {
                return this.auxvolt1Field;
            }
            set {
                this.auxvolt1Field = value;
            }
        }
        
        public double auxvolt2 {
            get {
                return this.auxvolt2Field;
            }
            set {
                this.auxvolt2Field = value;
            }
        }
        
        public double auxvolt3 {
            get {
                return this.auxvolt3Field;
            }
            set {
                this.auxvolt3Field = value;
            }
        }
        
        public double auxvolt4 {
            get {
                return this.auxvolt4Field;
            }
            set {
                this.auxvolt4Field = value;
            }
        }
        
        public double auxvolt5 {
            get {
                return this.auxvolt5Field;
            }
            set {
                this.auxvolt5Field = value;
            }
        }
        
        public double auxvolt6 {
            get {
                return this.auxvolt6Field;
            }
            set {
                this.auxvolt6Field = value;
            }
        }
        
        public double auxvolt7 {
            get {
                return this.auxvolt7Field;
            }
            set {
                this.auxvolt7Field = value;
            }
        }
        
        public int fan0speed {
            get {
                return this.fan0speedField;
            }
            set {
                this.fan0speedField = value;
            }
        }
        
        public int fanspeed {
            get {
                return this.fanspeedField;
            }
            set {
                this.fanspeedField = value;
            }
        }
        
        public int fan2speed {
            get {
                return this.fan2speedField;
            }
            set {
                this.fan2speedField = value;
            }
        }
        
        public int fan3speed {
            get {
                return this.fan3speedField;
            }
            set {
                this.fan3speedField = value;
            }
        }
        
        public int fan4speed {
            get {
                return this.fan4speedField;
            }
            set {
                this.fan4speedField = value;
            }
        }
        
        public int auxtemp0 {
            get {
                return this.auxtemp0Field;
            }
            set {
                this.auxtemp0Field = value;
            }
        }
        
        public int auxtemp1 {
            get {
                return this.auxtemp1Field;
            }
            set {
                this.auxtemp1Field = value;
            }
        }
        
        public int auxtemp2 {
            get {
                return this.auxtemp2Field;
            }
            set {
                this.auxtemp2Field = value;
            }
        }
        
        public int auxtemp3 {
            get {
                return this.auxtemp3Field;
            }
            set {
                this.auxtemp3Field = value;
            }
        }
        
        public string timesincestart {
            get {
                return this.timesincestartField;
            }
            set {
                this.timesincestartField = value;
            }
        }
        
        public uint memsizemb {
            get {
                return this.memsizembField;
            }
            set {
                this.memsizembField = value;
            }
        }
    }
}
