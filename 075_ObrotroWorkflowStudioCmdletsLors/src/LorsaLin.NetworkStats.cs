namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class statprotocoltcpResult {
        
        private uint rcField;
        
        private string messageField;
        
        private protocoltcpstats[] listField;
        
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
        
        public protocoltcpstats[] List {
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
    public class pqpolicystats {
        
        private string policynameField;
        
        private string pqvserveripField;
        
        private uint pqvserverportField;
        
        private uint pqqdepthField;
        
        private uint pqqdepthrateField;
        
        private uint pqcurrentclientconnectionsField;
        
        private uint pqcurrentclientconnectionsrateField;
        
        private ulong pqtotclientconnectionsField;
        
        private uint pqclientconnectionsrateField;
        
        private ulong pqdroppedField;
        
        private uint pqdroppedrateField;
        
        private ulong totclienttransactionsField;
        
        private uint clienttransactionsrateField;
        
        private ulong pqtotqueuedepthField;
        
        private uint pqqueuedepthrateField;
        
        private ulong pqavgclienttransactiontimemsField;
        
        private uint pqavgclienttransactiontimemsrateField;
        
        private ulong pqtotavgqueuewaittimeField;
        
        private uint pqavgqueuewaittimerateField;
        
        public string policyname {
            get {
                return this.policynameField;
            }
            set {
                this.policynameField = value;
            }
        }
        
        public string pqvserverip {
            get {
                return this.pqvserveripField;
            }
            set {
                this.pqvserveripField = value;
            }
        }
        
        public uint pqvserverport {
            get {
                return this.pqvserverportField;
            }
            set {
                this.pqvserverportField = value;
            }
        }
        
        public uint pqqdepth {
            get {
                return this.pqqdepthField;
            }
            set {
                this.pqqdepthField = value;
            }
        }
        
        public uint pqqdepthrate {
            get {
                return this.pqqdepthrateField;
            }
            set {
                this.pqqdepthrateField = value;
            }
        }
        
        public uint pqcurrentclientconnections {
            get {
                return this.pqcurrentclientconnectionsField;
            }
            set {
                this.pqcurrentclientconnectionsField = value;
            }
        }
        
        public uint pqcurrentclientconnectionsrate {
            get {
                return this.pqcurrentclientconnectionsrateField;
            }
            set {
                this.pqcurrentclientconnectionsrateField = value;
            }
        }
        
        public ulong pqtotclientconnections {
            get {
                return this.pqtotclientconnectionsField;
            }
            set {
                this.pqtotclientconnectionsField = value;
            }
        }
        
        public uint pqclientconnectionsrate {
            get {
                return this.pqclientconnectionsrateField;
            }
            set {
                this.pqclientconnectionsrateField = value;
            }
        }
        
        public ulong pqdropped {
            get {
                return this.pqdroppedField;
            }
            set {
                this.pqdroppedField = value;
            }
        }
        
        public uint pqdroppedrate {
            get {
                return this.pqdroppedrateField;
            }
            set {
                this.pqdroppedrateField = value;
            }
        }
        
        public ulong totclienttransactions {
            get {
                return this.totclienttransactionsField;
            }
            set {
                this.totclienttransactionsField = value;
            }
        }
        
        public uint clienttransactionsrate {
            get {
                return this.clienttransactionsrateField;
            }
            set {
                this.clienttransactionsrateField = value;
            }
        }
        
        public ulong pqtotqueuedepth {
            get {
                return this.pqtotqueuedepthField;
            }
            set {
                this.pqtotqueuedepthField = value;
            }
        }
        
        public uint pqqueuedepthrate {
            get {
                return this.pqqueuedepthrateField;
            }
            set {
                this.pqqueuedepthrateField = value;
            }
        }
        
        public ulong pqavgclienttransactiontimems {
            get {
                return this.pqavgclienttransactiontimemsField;
            }
            set {
                this.pqavgclienttransactiontimemsField = value;
            }
        }
        
        public uint pqavgclienttransactiontimemsrate {
            get {
                return this.pqavgclienttransactiontimemsrateField;
            }
            set {
                this.pqavgclienttransactiontimemsrateField = value;
            }
        }
        
        public ulong pqtotavgqueuewaittime {
            get {
                return this.pqtotavgqueuewaittimeField;
            }
            set {
                this.pqtotavgqueuewaittimeField = value;
            }
        }
        
        public uint pqavgqueuewaittimerate {
            get {
                return this.pqavgqueuewaittimerateField;
            }
            set {
                this.pqavgqueuewaittimerateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class statpqpolicyResult {
        
        private uint rcField;
        
        private string messageField;
        
        private pqpolicystats[] listField;
        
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
        
        public pqpolicystats[] List {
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
    public class pqstats {
        
        private ulong pqtotalpolicymatchesField;
        
        private uint pqpolicymatchesrateField;
        
        private ulong pqtotalthresholdfailedField;
        
        private uint pqthresholdfailedrateField;
        
        private ulong pqpriority1requestsField;
        
        private uint pqpriority1requestsrateField;
        
        private ulong pqpriority2requestsField;
        
        private uint pqpriority2requestsrateField;
        
        private ulong pqpriority3requestsField;
        
        private uint pqpriority3requestsrateField;
        
        public ulong pqtotalpolicymatches {
            get {
                return this.pqtotalpolicymatchesField;
            }
            set {
                this.pqtotalpolicymatchesField = value;
            }
        }
        
        public uint pqpolicymatchesrate {
            get {
                return this.pqpolicymatchesrateField;
            }
            set {
                this.pqpolicymatchesrateField = value;
            }
        }
        
        public ulong pqtotalthresholdfailed {
            get {
                return this.pqtotalthresholdfailedField;
            }
            set {
                this.pqtotalthresholdfailedField = value;
            }
        }
        
        public uint pqthresholdfailedrate {
            get {
                return this.pqthresholdfailedrateField;
            }
            set {
                this.pqthresholdfailedrateField = value;
            }
        }
        
        public ulong pqpriority1requests {
            get {
                return this.pqpriority1requestsField;
            }
            set {
                this.pqpriority1requestsField = value;
            }
        }
        
        public uint pqpriority1requestsrate {
            get {
                return this.pqpriority1requestsrateField;
            }
            set {
                this.pqpriority1requestsrateField = value;
            }
        }
        
        public ulong pqpriority2requests {
            get {
                return this.pqpriority2requestsField;
            }
            set {
                this.pqpriority2requestsField = value;
            }
        }
        
        public uint pqpriority2requestsrate {
            get {
                return this.pqpriority2requestsrateField;
            }
            set {
                this.pqpriority2requestsrateField = value;
            }
        }
        
        public ulong pqpriority3requests {
            get {
                return this.pqpriority3requestsField;
            }
            set {
                this.pqpriority3requestsField = value;
            }
        }
        
        public uint pqpriority3requestsrate {
            get {
                return this.pqpriority3requestsrateField;
            }
            set {
                this.pqpriority3requestsrateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class statpqResult {
        
        private uint rcField;
        
        private string messageField;
        
        private pqstats[] listField;
        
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
        
        public pqstats[] List {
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
    public class nsaclstats {
        
        private string aclnameField;
        
        private ulong acltotpktsbridgedField;
        
        private uint aclpktsbridgedrateField;
        
        private ulong acltotpktsdeniedField;
        
        private uint aclpktsdeniedrateField;
        
        private ulong acltotpktsallowedField;
        
        private uint aclpktsallowedrateField;
        
        private ulong acltotpktsnatField;
        
        private uint aclpktsnatrateField;
        
        private ulong acltothitsField;
        
        private uint aclhitsrateField;
        
        private ulong acltotmissesField;
        
        private uint aclmissesrateField;
        
        private ulong aclhitsField;
        
        private uint aclhitsrate1Field;
        
        public string aclname {
            get {
                return this.aclnameField;
            }
            set {
                this.aclnameField = value;
            }
        }
        
        public ulong acltotpktsbridged {
            get {
                return this.acltotpktsbridgedField;
            }
            set {
                this.acltotpktsbridgedField = value;
            }
        }
        
        public uint aclpktsbridgedrate {
            get {
                return this.aclpktsbridgedrateField;
            }
            set {
                this.aclpktsbridgedrateField = value;
            }
        }
        
        public ulong acltotpktsdenied {
            get {
                return this.acltotpktsdeniedField;
            }
            set {
                this.acltotpktsdeniedField = value;
            }
        }
        
        public uint aclpktsdeniedrate {
            get {
                return this.aclpktsdeniedrateField;
            }
            set {
                this.aclpktsdeniedrateField = value;
            }
        }
        
        public ulong acltotpktsallowed {
            get {
                return this.acltotpktsallowedField;
            }
            set {
                this.acltotpktsallowedField = value;
            }
        }
        
        public uint aclpktsallowedrate {
            get {
                return this.aclpktsallowedrateField;
            }
            set {
                this.aclpktsallowedrateField = value;
            }
        }
        
        public ulong acltotpktsnat {
            get {
                return this.acltotpktsnatField;
            }
            set {
                this.acltotpktsnatField = value;
            }
        }
        
        public uint aclpktsnatrate {
            get {
                return this.aclpktsnatrateField;
            }
            set {
                this.aclpktsnatrateField = value;
            }
        }
        
        public ulong acltothits {
            get {
                return this.acltothitsField;
            }
            set {
                this.acltothitsField = value;
            }
        }
        
        public uint aclhitsrate {
            get {
                return this.aclhitsrateField;
            }
            set {
                this.aclhitsrateField = value;
            }
        }
        
        public ulong acltotmisses {
            get {
                return this.acltotmissesField;
            }
            set {
                this.acltotmissesField = value;
            }
        }
        
        public uint aclmissesrate {
            get {
                return this.aclmissesrateField;
            }
            set {
                this.aclmissesrateField = value;
            }
        }
        
        public ulong aclhits {
            get {
                return this.aclhitsField;
            }
            set {
                this.aclhitsField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute("aclhitsrate")]
        public uint aclhitsrate1 {
            get {
                return this.aclhitsrate1Field;
            }
            set {
                this.aclhitsrate1Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class statnsaclResult {
        
        private uint rcField;
        
        private string messageField;
        
        private nsaclstats[] listField;
        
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
        
        public nsaclstats[] List {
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
    public class vlanstats {
        
        private uint idField;
        
        private ulong vlantotrxpktsField;
        
        private uint vlanrxpktsrateField;
        
        private ulong vlantotrxbytesField;
        
        private uint vlanrxbytesrateField;
        
        private ulong vlantottxpktsField;
        
        private uint vlantxpktsrateField;
        
        private ulong vlantottxbytesField;
        
        private uint vlantxbytesrateField;
        
        private ulong vlantotdroppedpktsField;
        
        private ulong vlantotbroadcastpktsField;
        
        public uint id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public ulong vlantotrxpkts {
            get {
                return this.vlantotrxpktsField;
            }
            set {
                this.vlantotrxpktsField = value;
            }
        }
        
        public uint vlanrxpktsrate {
            get {
                return this.vlanrxpktsrateField;
            }
            set {
                this.vlanrxpktsrateField = value;
            }
        }
        
        public ulong vlantotrxbytes {
            get {
                return this.vlantotrxbytesField;
            }
            set {
                this.vlantotrxbytesField = value;
            }
        }
        
        public uint vlanrxbytesrate {
            get {
                return this.vlanrxbytesrateField;
            }
            set {
                this.vlanrxbytesrateField = value;
            }
        }
        
        public ulong vlantottxpkts {
            get {
                return this.vlantottxpktsField;
            }
            set {
                this.vlantottxpktsField = value;
            }
        }
        
        public uint vlantxpktsrate {
            get {
                return this.vlantxpktsrateField;
            }
            set {
                this.vlantxpktsrateField = value;
            }
        }
        
        public ulong vlantottxbytes {
            get {
                return this.vlantottxbytesField;
            }
            set {
                this.vlantottxbytesField = value;
            }
        }
        
        public uint vlantxbytesrate {
            get {
                return this.vlantxbytesrateField;
            }
            set {
                this.vlantxbytesrateField = value;
            }
        }
        
        public ulong vlantotdroppedpkts {
            get {
                return this.vlantotdroppedpktsField;
            }
            set {
                this.vlantotdroppedpktsField = value;
            }
        }
        
        public ulong vlantotbroadcastpkts {
            get {
                return this.vlantotbroadcastpktsField;
            }
            set {
                this.vlantotbroadcastpktsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class statvlanResult {
        
        private uint rcField;
        
        private string messageField;
        
        private vlanstats[] listField;
        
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
        
        public vlanstats[] List {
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
    public class interfacestats {
        
        private string idField;
        
        private string curlinkstateField;
        
        private string curlinkuptimeField;
        
        private string curlinkdowntimeField;
        
        private ulong totrxbytesField;
        
        private uint rxbytesrateField;
        
        private ulong tottxbytesField;
        
        private uint txbytesrateField;
        
        private ulong totrxpktsField;
        
        private uint rxpktsrateField;
        
        private ulong tottxpktsField;
        
        private uint txpktsrateField;
        
        private ulong nictotmulticastpktsField;
        
        private uint nicmulticastpktsrateField;
        
        private ulong totlorsalinpktsField;
        
        private uint lorsalinpktsrateField;
        
        private ulong rxlacpduField;
        
        private uint rxlacpdurateField;
        
        private ulong txlacpduField;
        
        private uint txlacpdurateField;
        
        private ulong errpktrxField;
        
        private uint errpktrxrateField;
        
        private ulong errpkttxField;
        
        private uint errpkttxrateField;
        
        private ulong errifindiscardsField;
        
        private uint errifindiscardsrateField;
        
        private ulong nicerrifoutdiscardsField;
        
        private uint nicerrifoutdiscardsrateField;
        
        private ulong errdroppedrxpktsField;
        
        private uint errdroppedrxpktsrateField;
        
        private ulong errdroppedtxpktsField;
        
        private uint errdroppedtxpktsrateField;
        
        private uint errlinkhangsField;
        
        private uint nicstsstallsField;
        
        private uint nictxstallsField;
        
        private uint nicrxstallsField;
        
        private uint nicerrdisablesField;
        
        private uint errduplexmismatchField;
        
        private uint linkreinitsField;
        
        private ulong totmacmovedField;
        
        private uint macmovedrateField;
        
        private uint errnicmutedField;
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string curlinkstate {
            get {
                return this.curlinkstateField;
            }
            set {
                this.curlinkstateField = value;
            }
        }
        
        public string curlinkuptime {
            get {
                return this.curlinkuptimeField;
            }
            set {
                this.curlinkuptimeField = value;
            }
        }
        
        public string curlinkdowntime {
            get {
                return this.curlinkdowntimeField;
            }
            set {
                this.curlinkdowntimeField = value;
            }
        }
        
        public ulong totrxbytes {
            get {
                return this.totrxbytesField;
            }
            set {
                this.totrxbytesField = value;
            }
        }
        
        public uint rxbytesrate {
            get {
                return this.rxbytesrateField;
            }
            set {
                this.rxbytesrateField = value;
            }
        }
        
        public ulong tottxbytes {
            get {
                return this.tottxbytesField;
            }
            set {
                this.tottxbytesField = value;
            }
        }
        
        public uint txbytesrate {
            get {
                return this.txbytesrateField;
            }
            set {
                this.txbytesrateField = value;
            }
        }
        
        public ulong totrxpkts {
            get {
                return this.totrxpktsField;
            }
            set {
                this.totrxpktsField = value;
            }
        }
        
        public uint rxpktsrate {
            get {
                return this.rxpktsrateField;
            }
            set {
                this.rxpktsrateField = value;
            }
        }
        
        public ulong tottxpkts {
            get {
                return this.tottxpktsField;
            }
            set {
                this.tottxpktsField = value;
            }
        }
        
        public uint txpktsrate {
            get {
                return this.txpktsrateField;
            }
            set {
                this.txpktsrateField = value;
            }
        }
        
        public ulong nictotmulticastpkts {
            get {
                return this.nictotmulticastpktsField;
            }
            set {
                this.nictotmulticastpktsField = value;
            }
        }
        
        public uint nicmulticastpktsrate {
            get {
                return this.nicmulticastpktsrateField;
            }
            set {
                this.nicmulticastpktsrateField = value;
            }
        }
        
        public ulong totlorsalinpkts {
            get {
                return this.totlorsalinpktsField;
            }
            set {
                this.totlorsalinpktsField = value;
            }
        }
        
        public uint lorsalinpktsrate {
            get {
                return this.lorsalinpktsrateField;
            }
            set {
                this.lorsalinpktsrateField = value;
            }
        }
        
        public ulong rxlacpdu {
            get {
                return this.rxlacpduField;
            }
            set {
                this.rxlacpduField = value;
            }
        }
        
        public uint rxlacpdurate {
            get {
                return this.rxlacpdurateField;
            }
            set {
                this.rxlacpdurateField = value;
            }
        }
        
        public ulong txlacpdu {
            get {
                return this.txlacpduField;
            }
            set {
                this.txlacpduField = value;
            }
        }
        
        public uint txlacpdurate {
            get {
                return this.txlacpdurateField;
            }
            set {
                this.txlacpdurateField = value;
            }
        }
        
        public ulong errpktrx {
            get {
                return this.errpktrxField;
            }
            set {
                this.errpktrxField = value;
            }
        }
        
        public uint errpktrxrate {
            get {
                return this.errpktrxrateField;
            }
            set {
                this.errpktrxrateField = value;
            }
        }
        
        public ulong errpkttx {
            get {
                return this.errpkttxField;
            }
            set {
                this.errpkttxField = value;
            }
        }
        
        public uint errpkttxrate {
            get {
                return this.errpkttxrateField;
            }
            set {
                this.errpkttxrateField = value;
            }
        }
        
        public ulong errifindiscards {
            get {
                return this.errifindiscardsField;
            }
            set {
                this.errifindiscardsField = value;
            }
        }
        
        public uint errifindiscardsrate {
            get {
                return this.errifindiscardsrateField;
            }
            set {
                this.errifindiscardsrateField = value;
            }
        }
        
        public ulong nicerrifoutdiscards {
            get {
                return this.nicerrifoutdiscardsField;
            }
            set {
                this.nicerrifoutdiscardsField = value;
            }
        }
        
        public uint nicerrifoutdiscardsrate {
            get {
                return this.nicerrifoutdiscardsrateField;
            }
            set {
                this.nicerrifoutdiscardsrateField = value;
            }
        }
        
        public ulong errdroppedrxpkts {
            get {
                return this.errdroppedrxpktsField;
            }
            set {
                this.errdroppedrxpktsField = value;
            }
        }
        
        public uint errdroppedrxpktsrate {
            get {
                return this.errdroppedrxpktsrateField;
            }
            set {
                this.errdroppedrxpktsrateField = value;
            }
        }
        
        public ulong errdroppedtxpkts {
            get {
                return this.errdroppedtxpktsField;
            }
            set {
                this.errdroppedtxpktsField = value;
            }
        }
        
        public uint errdroppedtxpktsrate {
            get {
                return this.errdroppedtxpktsrateField;
            }
            set {
                this.errdroppedtxpktsrateField = value;
            }
        }
        
        public uint errlinkhangs {
            get {
                return this.errlinkhangsField;
            }
            set {
                this.errlinkhangsField = value;
            }
        }
        
        public uint nicstsstalls {
            get {
                return this.nicstsstallsField;
            }
            set {
                this.nicstsstallsField = value;
            }
        }
        
        public uint nictxstalls {
            get {
                return this.nictxstallsField;
            }
            set {
                this.nictxstallsField = value;
            }
        }
        
        public uint nicrxstalls {
            get {
                return this.nicrxstallsField;
            }
            set {
                this.nicrxstallsField = value;
            }
        }
        
        public uint nicerrdisables {
            get {
                return this.nicerrdisablesField;
            }
            set {
                this.nicerrdisablesField = value;
            }
        }
        
        public uint errduplexmismatch {
            get {
                return this.errduplexmismatchField;
            }
            set {
                this.errduplexmismatchField = value;
            }
        }
        
        public uint linkreinits {
            get {
                return this.linkreinitsField;
            }
            set {
                this.linkreinitsField = value;
            }
        }
        
        public ulong totmacmoved {
            get {
                return this.totmacmovedField;
            }
            set {
                this.totmacmovedField = value;
            }
        }
        
        public uint macmovedrate {
            get {
                return this.macmovedrateField;
            }
            set {
                this.macmovedrateField = value;
            }
        }
        
        public uint errnicmuted {
            get {
                return this.errnicmutedField;
            }
            set {
                this.errnicmutedField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class statinterfaceResult {
        
        private uint rcField;
        
        private string messageField;
        
        private interfacestats[] listField;
        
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
        
        public interfacestats[] List {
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
    public class bridgestats {
        
        private ulong tcptotbdgmacmovedField;
        
        private uint tcpbdgmacmovedrateField;
        
        private ulong tcptotbdgcollisionsField;
        
        private uint tcpbdgcollisionsrateField;
        
        private ulong tcperrbdgmutedField;
        
        private uint tcperrbdgmutedrateField;
        
        public ulong tcptotbdgmacmoved {
            get {
                return this.tcptotbdgmacmovedField;
            }
            set {
                this.tcptotbdgmacmovedField = value;
            }
        }
        
        public uint tcpbdgmacmovedrate {
            get {
                return this.tcpbdgmacmovedrateField;
            }
            set {
                this.tcpbdgmacmovedrateField = value;
            }
        }
        
        public ulong tcptotbdgcollisions {
            get {
                return this.tcptotbdgcollisionsField;
            }
            set {
                this.tcptotbdgcollisionsField = value;
            }
        }
        
        public uint tcpbdgcollisionsrate {
            get {
                return this.tcpbdgcollisionsrateField;
            }
            set {
                this.tcpbdgcollisionsrateField = value;
            }
        }
        
        public ulong tcperrbdgmuted {
            get {
                return this.tcperrbdgmutedField;
            }
            set {
                this.tcperrbdgmutedField = value;
            }
        }
        
        public uint tcperrbdgmutedrate {
            get {
                return this.tcperrbdgmutedrateField;
            }
            set {
                this.tcperrbdgmutedrateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class statbridgeResult {
        
        private uint rcField;
        
        private string messageField;
        
        private bridgestats[] listField;
        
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
        
        public bridgestats[] List {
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
    public class lbvserverstats {
        
        private string nameField;
        
        private string primaryipaddressField;
        
        private uint primaryportField;
        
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
        
        private uint establishedconnField;
        
        private uint cursrvrconnectionsField;
        
        private uint sothresholdField;
        
        [System.ComponentModel.Description("Gets the name of the vserver for which statistics will be obtained. If omitted, s" +
            "tatistics are shown for all vservers.")]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the IP address of the vserver.")]
        public string primaryipaddress {
            get {
                return this.primaryipaddressField;
            }
            set {
                this.primaryipaddressField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the port at which the service is running.")]
        public uint primaryport {
            get {
                return this.primaryportField;
            }
            set {
                this.primaryportField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the protocol associated with the vserver, such as HTTP, FTP, TCP, UDP.")]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the current state of the server, such as UP, DOWN, UNKNOWN, BUSY.")]
        public string state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the total vserver hits.")]
        public ulong tothits {
            get {
                return this.tothitsField;
            }
            set {
                this.tothitsField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the rate of vserver hits.")]
        public uint hitsrate {
            get {
                return this.hitsrateField;
            }
            set {
                this.hitsrateField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the total number of requests received on this service/vserver. Applies to HTTP" +
            "/SSL servicetypes.")]
        public ulong totalrequests {
            get {
                return this.totalrequestsField;
            }
            set {
                this.totalrequestsField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the rate of requests received on this service/vserver. Applies to HTTP/SSL se" +
            "rvicetypes.")]
        public uint requestsrate {
            get {
                return this.requestsrateField;
            }
            set {
                this.requestsrateField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the number of responses received on this service/vserver. Applies to HTTP/SSL" +
            " servicetypes.")]
        public ulong totalresponses {
            get {
                return this.totalresponsesField;
            }
            set {
                this.totalresponsesField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the rate of responses received on this service/vserver. Applies to HTTP/SSL s" +
            "ervicetypes.")]
        public uint responsesrate {
            get {
                return this.responsesrateField;
            }
            set {
                this.responsesrateField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the total number of request bytes received on this service/vserver.")]
        public ulong totalrequestbytes {
            get {
                return this.totalrequestbytesField;
            }
            set {
                this.totalrequestbytesField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the rate of request bytes received on this service/vserver.")]
        public uint requestbytesrate {
            get {
                return this.requestbytesrateField;
            }
            set {
                this.requestbytesrateField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the number of response bytes received on this service/vserver.")]
        public ulong totalresponsebytes {
            get {
                return this.totalresponsebytesField;
            }
            set {
                this.totalresponsebytesField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the rate of response bytes received on this service/vserver.")]
        public uint responsebytesrate {
            get {
                return this.responsebytesrateField;
            }
            set {
                this.responsebytesrateField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the number of current client connections.")]
        public uint curclntconnections {
            get {
                return this.curclntconnectionsField;
            }
            set {
                this.curclntconnectionsField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the number of client connections in established state.")]
        public uint establishedconn {
            get {
                return this.establishedconnField;
            }
            set {
                this.establishedconnField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the number of current connections to the real servers behind the vserver.")]
        public uint cursrvrconnections {
            get {
                return this.cursrvrconnectionsField;
            }
            set {
                this.cursrvrconnectionsField = value;
            }
        }
        
        [System.ComponentModel.Description("Gets the spill over threshold set on the vserver.")]
        public uint sothreshold {
            get {
                return this.sothresholdField;
            }
            set {
                this.sothresholdField = value;
            }
        }
    }
}
