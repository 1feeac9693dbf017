namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public partial class statlbvserverResult
    {

        private uint rcField;

        private string messageField;

        private lbvserverstats[] listField;

        /// <remarks/>
        public uint rc
        {
            get
            {
                return this.rcField;
            }
            set
            {
                this.rcField = value;
            }
        }

        /// <remarks/>
        public string message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
            }
        }

        /// <remarks/>
        public lbvserverstats[] List
        {
            get
            {
                return this.listField;
            }
            set
            {
                this.listField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public partial class hanodestats
    {

        private string havailField;

        private string hastateField;

        private string hacurmasterstateField;

        private string transtimeField;

        private ulong hatotpktrxField;

        private uint hapktrxrateField;

        private ulong hatotpkttxField;

        private uint hapkttxrateField;

        private ulong haerrproptimeoutField;

        private ulong haerrsyncfailureField;

        /// <remarks/>
        public string havail
        {
            get
            {
                return this.havailField;
            }
            set
            {
                this.havailField = value;
            }
        }

        /// <remarks/>
        public string hastate
        {
            get
            {
                return this.hastateField;
            }
            set
            {
                this.hastateField = value;
            }
        }

        /// <remarks/>
        public string hacurmasterstate
        {
            get
            {
                return this.hacurmasterstateField;
            }
            set
            {
                this.hacurmasterstateField = value;
            }
        }

        /// <remarks/>
        public string transtime
        {
            get
            {
                return this.transtimeField;
            }
            set
            {
                this.transtimeField = value;
            }
        }

        /// <remarks/>
        public ulong hatotpktrx
        {
            get
            {
                return this.hatotpktrxField;
            }
            set
            {
                this.hatotpktrxField = value;
            }
        }

        /// <remarks/>
        public uint hapktrxrate
        {
            get
            {
                return this.hapktrxrateField;
            }
            set
            {
                this.hapktrxrateField = value;
            }
        }

        /// <remarks/>
        public ulong hatotpkttx
        {
            get
            {
                return this.hatotpkttxField;
            }
            set
            {
                this.hatotpkttxField = value;
            }
        }

        /// <remarks/>
        public uint hapkttxrate
        {
            get
            {
                return this.hapkttxrateField;
            }
            set
            {
                this.hapkttxrateField = value;
            }
        }

        /// <remarks/>
        public ulong haerrproptimeout
        {
            get
            {
                return this.haerrproptimeoutField;
            }
            set
            {
                this.haerrproptimeoutField = value;
            }
        }

        /// <remarks/>
        public ulong haerrsyncfailure
        {
            get
            {
                return this.haerrsyncfailureField;
            }
            set
            {
                this.haerrsyncfailureField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public partial class stathanodeResult
    {

        private uint rcField;

        private string messageField;

        private hanodestats[] listField;

        /// <remarks/>
        public uint rc
        {
            get
            {
                return this.rcField;
            }
            set
            {
                this.rcField = value;
            }
        }

        /// <remarks/>
        public string message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
            }
        }

        /// <remarks/>
        public hanodestats[] List
        {
            get
            {
                return this.listField;
            }
            set
            {
                this.listField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public partial class gslbvserverstats
    {

        private string nameField;

        private string typeField;

        private string stateField;

        private ulong tothitsField;

        private uint hitsrateField;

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

        /// <remarks/>
        [System.ComponentModel.Description("Gets the name of the glbvserver for which statistics will be obtained. If omitted" +
            ", statistics are shown for all glbvservers.")]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.ComponentModel.Description("Gets the protocol associated with the glbvserver, such as HTTP, FTP, TCP, UDP.")]
        public string type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        /// <remarks/>
        [System.ComponentModel.Description("Gets the current state of the glbvserver, such as UP, DOWN, UNKNOWN, BUSY.")]
        public string state
        {
            get
            {
                return this.stateField;
            }
            set
            {
                this.stateField = value;
            }
        }

        /// <remarks/>
        [System.ComponentModel.Description("Gets the total glbvserver hits.")]
        public ulong tothits
        {
            get
            {
                return this.tothitsField;
            }
            set
            {
                this.tothitsField = value;
            }
        }

        /// <remarks/>
        [System.ComponentModel.Description("Gets the rate of glbvserver hits.")]
        public uint hitsrate
        {
            get
            {
                return this.hitsrateField;
            }
            set
            {
                this.hitsrateField = value;
            }
        }

        /// <remarks/>
        [System.ComponentModel.Description("Gets the total number of requests received on this glbvserver. Applies to HTTP/" +
            "SSL servicetypes.")]
        public ulong totalrequests
        {
            get
            {
                return this.totalrequestsField;
            }
            set
            {
                this.totalrequestsField = value;
            }
        }

        /// <remarks/>
        [System.ComponentModel.Description("Gets the rate of requests received on this glbvserver. Applies to HTTP/SSL servi" +
            "cetypes.")]
        public uint requestsrate
        {
            get
            {
                return this.requestsrateField;
            }
            set
            {
                this.requestsrateField = value;
            }
        }

        /// <remarks/>
        [System.ComponentModel.Description("Gets the number of responses received on this glbvserver. Applies to HTTP/SSL s" +
            "ervicetypes.")]
        public ulong totalresponses
        {
            get
            {
                return this.totalresponsesField;
            }
            set
            {
                this.totalresponsesField = value;
            }
        }

        /// <remarks/>
        [System.ComponentModel.Description("Gets the rate of responses received on this glbvserver. Applies to HTTP/SSL serv" +
            "icetypes.")]
        public uint responsesrate
        {
            get
            {
                return this.responsesrateField;
            }
            set
            {
                this.responsesrateField = value;
            }
        }

        /// <remarks/>
        [System.ComponentModel.Description("Gets the total number of request bytes received on this glbvserver.")]
        public ulong totalrequestbytes
        {
            get
            {
                return this.totalrequestbytesField;
            }
            set
            {
                this.totalrequestbytesField = value;
            }
        }

        /// <remarks/>
        [System.ComponentModel.Description("Gets the rate of request bytes received on this glbvserver.")]
        public uint requestbytesrate
        {
            get
            {
                return this.requestbytesrateField;
            }
            set
            {
                this.requestbytesrateField = value;
            }
        }

        /// <remarks/>
        [System.ComponentModel.Description("Gets the number of response bytes received on this glbvserver.")]
        public ulong totalresponsebytes
        {
            get
            {
                return this.totalresponsebytesField;
            }
            set
            {
                this.totalresponsebytesField = value;
            }
        }

        /// <remarks/>
        [System.ComponentModel.Description("Gets the rate of response bytes received on this glbvserver.")]
        public uint responsebytesrate
        {
            get
            {
                return this.responsebytesrateField;
            }
            set
            {
                this.responsebytesrateField = value;
            }
        }

        /// <remarks/>
        [System.ComponentModel.Description("Gets the number of current client connections.")]
        public uint curclntconnections
        {
            get
            {
                return this.curclntconnectionsField;
            }
            set
            {
                this.curclntconnectionsField = value;
            }
        }

        /// <remarks/>
        [System.ComponentModel.Description("Gets the number of current connections to the real servers behind the glbvserver" +
            ".")]
        public uint cursrvrconnections
        {
            get
            {
                return this.cursrvrconnectionsField;
            }
            set
            {
                this.cursrvrconnectionsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public partial class statgslbvserverResult
    {

        private uint rcField;

        private string messageField;

        private gslbvserverstats[] listField;

        /// <remarks/>
        public uint rc
        {
            get
            {
                return this.rcField;
            }
            set
            {
                this.rcField = value;
            }
        }

        /// <remarks/>
        public string message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
            }
        }

        /// <remarks/>
        public gslbvserverstats[] List
        {
            get
            {
                return this.listField;
            }
            set
            {
                this.listField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public partial class gslbservicestats
    {

        private string servicenameField;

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

        /// <remarks/>
        public string servicename
        {
            get
            {
                return this.servicenameField;
            }
            set
            {
                this.servicenameField = value;
            }
        }

        /// <remarks/>
        public string primaryipaddress
        {
            get
            {
                return this.primaryipaddressField;
            }
            set
            {
                this.primaryipaddressField = value;
            }
        }

        /// <remarks/>
        public uint primaryport
        {
            get
            {
                return this.primaryportField;
            }
            set
            {
                this.primaryportField = value;
            }
        }

        /// <remarks/>
        public string servicetype
        {
            get
            {
                return this.servicetypeField;
            }
            set
            {
                this.servicetypeField = value;
            }
        }

        /// <remarks/>
        public string state
        {
            get
            {
                return this.stateField;
            }
            set
            {
                this.stateField = value;
            }
        }

        /// <remarks/>
        public ulong totalrequests
        {
            get
            {
                return this.totalrequestsField;
            }
            set
            {
                this.totalrequestsField = value;
            }
        }

        /// <remarks/>
        public uint requestsrate
        {
            get
            {
                return this.requestsrateField;
            }
            set
            {
                this.requestsrateField = value;
            }
        }

        /// <remarks/>
        public ulong totalresponses
        {
            get
            {
                return this.totalresponsesField;
            }
            set
            {
                this.totalresponsesField = value;
            }
        }

        /// <remarks/>
        public uint responsesrate
        {
            get
            {
                return this.responsesrateField;
            }
            set
            {
                this.responsesrateField = value;
            }
        }

        /// <remarks/>
        public ulong totalrequestbytes
        {
            get
            {
                return this.totalrequestbytesField;
            }
            set
            {
                this.totalrequestbytesField = value;
            }
        }

        /// <remarks/>
        public uint requestbytesrate
        {
            get
            {
                return this.requestbytesrateField;
            }
            set
            {
                this.requestbytesrateField = value;
            }
        }

        /// <remarks/>
        public ulong totalresponsebytes
        {
            get
            {
                return this.totalresponsebytesField;
            }
            set
            {
                this.totalresponsebytesField = value;
            }
        }

        /// <remarks/>
        public uint responsebytesrate
        {
            get
            {
                return this.responsebytesrateField;
            }
            set
            {
                this.responsebytesrateField = value;
            }
        }

        /// <remarks/>
        public uint curclntconnections
        {
            get
            {
                return this.curclntconnectionsField;
            }
            set
            {
                this.curclntconnectionsField = value;
            }
        }

        /// <remarks/>
        public uint cursrvrconnections
        {
            get
            {
                return this.cursrvrconnectionsField;
            }
            set
            {
                this.cursrvrconnectionsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public partial class statgslbserviceResult
    {

        private uint rcField;

        private string messageField;

        private gslbservicestats[] listField;

        /// <remarks/>
        public uint rc
        {
            get
            {
                return this.rcField;
            }
            set
            {
                this.rcField = value;
            }
        }

        /// <remarks/>
        public string message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
            }
        }

        /// <remarks/>
        public gslbservicestats[] List
        {
            get
            {
                return this.listField;
            }
            set
            {
                this.listField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public partial class gslbsitestats
    {

        private string sitenameField;

        private string siteipField;

        private string sitepublicipField;

        private string sitetypeField;

        private string sitemetricexchangeField;

        private string sitemepstatusField;

        private ulong sitetotalrequestsField;

        private uint siterequestsrateField;

        private ulong sitetotalresponsesField;

        private uint siteresponsesrateField;

        private ulong sitetotalrequestbytesField;

        private uint siterequestbytesrateField;

        private ulong sitetotalresponsebytesField;

        private uint siteresponsebytesrateField;

        private uint sitecurclntconnectionsField;

        private uint sitecursrvrconnectionsField;

        /// <remarks/>
        public string sitename
        {
            get
            {
                return this.sitenameField;
            }
            set
            {
                this.sitenameField = value;
            }
        }

        /// <remarks/>
        public string siteip
        {
            get
            {
                return this.siteipField;
            }
            set
            {
                this.siteipField = value;
            }
        }

        /// <remarks/>
        public string sitepublicip
        {
            get
            {
                return this.sitepublicipField;
            }
            set
            {
                this.sitepublicipField = value;
            }
        }

        /// <remarks/>
        public string sitetype
        {
            get
            {
                return this.sitetypeField;
            }
            set
            {
                this.sitetypeField = value;
            }
        }

        /// <remarks/>
        public string sitemetricexchange
        {
            get
            {
                return this.sitemetricexchangeField;
            }
            set
            {
                this.sitemetricexchangeField = value;
            }
        }

        /// <remarks/>
        public string sitemepstatus
        {
            get
            {
                return this.sitemepstatusField;
            }
            set
            {
                this.sitemepstatusField = value;
            }
        }

        /// <remarks/>
        public ulong sitetotalrequests
        {
            get
            {
                return this.sitetotalrequestsField;
            }
            set
            {
                this.sitetotalrequestsField = value;
            }
        }

        /// <remarks/>
        public uint siterequestsrate
        {
            get
            {
                return this.siterequestsrateField;
            }
            set
            {
                this.siterequestsrateField = value;
            }
        }

        /// <remarks/>
        public ulong sitetotalresponses
        {
            get
            {
                return this.sitetotalresponsesField;
            }
            set
            {
                this.sitetotalresponsesField = value;
            }
        }

        /// <remarks/>
        public uint siteresponsesrate
        {
            get
            {
                return this.siteresponsesrateField;
            }
            set
            {
                this.siteresponsesrateField = value;
            }
        }

        /// <remarks/>
        public ulong sitetotalrequestbytes
        {
            get
            {
                return this.sitetotalrequestbytesField;
            }
            set
            {
                this.sitetotalrequestbytesField = value;
            }
        }

        /// <remarks/>
        public uint siterequestbytesrate
        {
            get
            {
                return this.siterequestbytesrateField;
            }
            set
            {
                this.siterequestbytesrateField = value;
            }
        }

        /// <remarks/>
        public ulong sitetotalresponsebytes
        {
            get
            {
                return this.sitetotalresponsebytesField;
            }
            set
            {
                this.sitetotalresponsebytesField = value;
            }
        }

        /// <remarks/>
        public uint siteresponsebytesrate
        {
            get
            {
                return this.siteresponsebytesrateField;
            }
            set
            {
                this.siteresponsebytesrateField = value;
            }
        }

        /// <remarks/>
        public uint sitecurclntconnections
        {
            get
            {
                return this.sitecurclntconnectionsField;
            }
            set
            {
                this.sitecurclntconnectionsField = value;
            }
        }

        /// <remarks/>
        public uint sitecursrvrconnections
        {
            get
            {
                return this.sitecursrvrconnectionsField;
            }
            set
            {
                this.sitecursrvrconnectionsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public partial class statgslbsiteResult
    {

        private uint rcField;

        private string messageField;

        private gslbsitestats[] listField;

        /// <remarks/>
        public uint rc
        {
            get
            {
                return this.rcField;
            }
            set
            {
                this.rcField = value;
            }
        }

        /// <remarks/>
        public string message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
            }
        }

        /// <remarks/>
        public gslbsitestats[] List
        {
            get
            {
                return this.listField;
            }
            set
            {
                this.listField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public partial class gslbdomainstats
    {

        private string nameField;

        private ulong dnstotalqueriesField;

        private uint dnsqueriesrateField;

        /// <remarks/>
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public ulong dnstotalqueries
        {
            get
            {
                return this.dnstotalqueriesField;
            }
            set
            {
                this.dnstotalqueriesField = value;
            }
        }

        /// <remarks/>
        public uint dnsqueriesrate
        {
            get
            {
                return this.dnsqueriesrateField;
            }
            set
            {
                this.dnsqueriesrateField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public partial class statgslbdomainResult
    {

        private uint rcField;

        private string messageField;

        private gslbdomainstats[] listField;

        /// <remarks/>
        public uint rc
        {
            get
            {
                return this.rcField;
            }
            set
            {
                this.rcField = value;
            }
        }

        /// <remarks/>
        public string message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
            }
        }

        /// <remarks/>
        public gslbdomainstats[] List
        {
            get
            {
                return this.listField;
            }
            set
            {
                this.listField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public partial class dospolicystats
    {

        private string nameField;

        private string dosphysicalserviceipField;

        private uint dosphysicalserviceportField;

        private uint doscurrentqueuesizeField;

        private uint doscurrentqueuesizerateField;

        private double doscurrentcltdetectrateField;

        private ulong dostotjssentField;

        private uint dosjssentrateField;

        private ulong dostotjsrefusedField;

        private uint dosjsrefusedrateField;

        private ulong dostotvalidclientsField;

        private uint dosvalidclientsrateField;

        private ulong dostotjsbytessentField;

        private uint dosjsbytessentrateField;

        private ulong dostotnongetpostrequestsField;

        private uint dosnongetpostrequestsrateField;

        /// <remarks/>
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public string dosphysicalserviceip
        {
            get
            {
                return this.dosphysicalserviceipField;
            }
            set
            {
                this.dosphysicalserviceipField = value;
            }
        }

        /// <remarks/>
        public uint dosphysicalserviceport
        {
            get
            {
                return this.dosphysicalserviceportField;
            }
            set
            {
                this.dosphysicalserviceportField = value;
            }
        }

        /// <remarks/>
        public uint doscurrentqueuesize
        {
            get
            {
                return this.doscurrentqueuesizeField;
            }
            set
            {
                this.doscurrentqueuesizeField = value;
            }
        }

        /// <remarks/>
        public uint doscurrentqueuesizerate
        {
            get
            {
                return this.doscurrentqueuesizerateField;
            }
            set
            {
                this.doscurrentqueuesizerateField = value;
            }
        }

        /// <remarks/>
        public double doscurrentcltdetectrate
        {
            get
            {
                return this.doscurrentcltdetectrateField;
            }
            set
            {
                this.doscurrentcltdetectrateField = value;
            }
        }

        /// <remarks/>
        public ulong dostotjssent
        {
            get
            {
                return this.dostotjssentField;
            }
            set
            {
                this.dostotjssentField = value;
            }
        }

        /// <remarks/>
        public uint dosjssentrate
        {
            get
            {
                return this.dosjssentrateField;
            }
            set
            {
                this.dosjssentrateField = value;
            }
        }

        /// <remarks/>
        public ulong dostotjsrefused
        {
            get
            {
                return this.dostotjsrefusedField;
            }
            set
            {
                this.dostotjsrefusedField = value;
            }
        }

        /// <remarks/>
        public uint dosjsrefusedrate
        {
            get
            {
                return this.dosjsrefusedrateField;
            }
            set
            {
                this.dosjsrefusedrateField = value;
            }
        }

        /// <remarks/>
        public ulong dostotvalidclients
        {
            get
            {
                return this.dostotvalidclientsField;
            }
            set
            {
                this.dostotvalidclientsField = value;
            }
        }

        /// <remarks/>
        public uint dosvalidclientsrate
        {
            get
            {
                return this.dosvalidclientsrateField;
            }
            set
            {
                this.dosvalidclientsrateField = value;
            }
        }

        /// <remarks/>
        public ulong dostotjsbytessent
        {
            get
            {
                return this.dostotjsbytessentField;
            }
            set
            {
                this.dostotjsbytessentField = value;
            }
        }

        /// <remarks/>
        public uint dosjsbytessentrate
        {
            get
            {
                return this.dosjsbytessentrateField;
            }
            set
            {
                this.dosjsbytessentrateField = value;
            }
        }

        /// <remarks/>
        public ulong dostotnongetpostrequests
        {
            get
            {
                return this.dostotnongetpostrequestsField;
            }
            set
            {
                this.dostotnongetpostrequestsField = value;
            }
        }

        /// <remarks/>
        public uint dosnongetpostrequestsrate
        {
            get
            {
                return this.dosnongetpostrequestsrateField;
            }
            set
            {
                this.dosnongetpostrequestsrateField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public partial class statdospolicyResult
    {

        private uint rcField;

        private string messageField;

        private dospolicystats[] listField;

        /// <remarks/>
        public uint rc
        {
            get
            {
                return this.rcField;
            }
            set
            {
                this.rcField = value;
            }
        }

        /// <remarks/>
        public string message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
            }
        }

        /// <remarks/>
        public dospolicystats[] List
        {
            get
            {
                return this.listField;
            }
            set
            {
                this.listField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public partial class dosstats
    {

        private ulong dostotconditiontriggeredField;

        private uint dosconditiontriggeredrateField;

        private ulong dostotvalidcookiesField;

        private uint dosvalidcookiesrateField;

        private ulong dostotdospriorityclientsField;

        private uint dosdospriorityclientsrateField;

        /// <remarks/>
        public ulong dostotconditiontriggered
        {
            get
            {
                return this.dostotconditiontriggeredField;
            }
            set
            {
                this.dostotconditiontriggeredField = value;
            }
        }

        /// <remarks/>
        public uint dosconditiontriggeredrate
        {
            get
            {
                return this.dosconditiontriggeredrateField;
            }
            set
            {
                this.dosconditiontriggeredrateField = value;
            }
        }

        /// <remarks/>
        public ulong dostotvalidcookies
        {
            get
            {
                return this.dostotvalidcookiesField;
            }
            set
            {
                this.dostotvalidcookiesField = value;
            }
        }

        /// <remarks/>
        public uint dosvalidcookiesrate
        {
            get
            {
                return this.dosvalidcookiesrateField;
            }
            set
            {
                this.dosvalidcookiesrateField = value;
            }
        }

        /// <remarks/>
        public ulong dostotdospriorityclients
        {
            get
            {
                return this.dostotdospriorityclientsField;
            }
            set
            {
                this.dostotdospriorityclientsField = value;
            }
        }

        /// <remarks/>
        public uint dosdospriorityclientsrate
        {
            get
            {
                return this.dosdospriorityclientsrateField;
            }
            set
            {
                this.dosdospriorityclientsrateField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public partial class statdosResult
    {

        private uint rcField;

        private string messageField;

        private dosstats[] listField;

        /// <remarks/>
        public uint rc
        {
            get
            {
                return this.rcField;
            }
            set
            {
                this.rcField = value;
            }
        }

        /// <remarks/>
        public string message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
            }
        }

        /// <remarks/>
        public dosstats[] List
        {
            get
            {
                return this.listField;
            }
            set
            {
                this.listField = value;
            }
        }
    }


}
