namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class scpolicystats
    {
        
        private string nameField;
        
        private string scphysicalserviceipField;
        
        private uint scphysicalserviceportField;
        
        private uint scphysicalserviceportrateField;
        
        private uint sccurrentclientconnectionsField;
        
        private uint sccurrentclientconnectionsrateField;
        
        private uint sccurrentwaitingclientsField;
        
        private uint sccurrentwaitingclientsrateField;
        
        private uint totopenconnField;
        
        private uint openconnrateField;
        
        private uint sccurrentwaitingtimeField;
        
        private uint sccurrentwaitingtimerateField;
        
        private ulong sctotalclientconnectionsField;
        
        private uint scclientconnectionsrateField;
        
        private ulong sctotalserverconnectionsField;
        
        private uint scserverconnectionsrateField;
        
        private ulong totclienttransactionField;
        
        private uint clienttransactionrateField;
        
        private ulong sctotalservertransactionsField;
        
        private uint scservertransactionsrateField;
        
        private ulong sctotalrequestsreceivedField;
        
        private uint screquestsreceivedrateField;
        
        private ulong sctotalrequestbytesField;
        
        private uint screquestbytesrateField;
        
        private ulong sctotalresponsesreceivedField;
        
        private uint scresponsesreceivedrateField;
        
        private ulong sctotalresponsebytesField;
        
        private uint scresponsebytesrateField;
        
        private uint scaverageclientttlbField;
        
        private uint scaverageclientttlbrateField;
        
        private ulong avgservertransactiontimeField;
        
        private uint avgservertransactiontimerateField;
        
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
        
        public string scphysicalserviceip
        {
            get
            {
                return this.scphysicalserviceipField;
            }
            set
            {
                this.scphysicalserviceipField = value;
            }
        }
        
        public uint scphysicalserviceport
        {
            get
            {
                return this.scphysicalserviceportField;
            }
            set
            {
                this.scphysicalserviceportField = value;
            }
        }
        
        public uint scphysicalserviceportrate
        {
            get
            {
                return this.scphysicalserviceportrateField;
            }
            set
            {
                this.scphysicalserviceportrateField = value;
            }
        }
        
        public uint sccurrentclientconnections
        {
            get
            {
                return this.sccurrentclientconnectionsField;
            }
            set
            {
                this.sccurrentclientconnectionsField = value;
            }
        }
        
        public uint sccurrentclientconnectionsrate
        {
            get
            {
                return this.sccurrentclientconnectionsrateField;
            }
            set
            {
                this.sccurrentclientconnectionsrateField = value;
            }
        }
        
        public uint sccurrentwaitingclients
        {
            get
            {
                return this.sccurrentwaitingclientsField;
            }
            set
            {
                this.sccurrentwaitingclientsField = value;
            }
        }
        
        public uint sccurrentwaitingclientsrate
        {
            get
            {
                return this.sccurrentwaitingclientsrateField;
            }
            set
            {
                this.sccurrentwaitingclientsrateField = value;
            }
        }
        
        public uint totopenconn
        {
            get
            {
                return this.totopenconnField;
            }
            set
            {
                this.totopenconnField = value;
            }
        }
        
        public uint openconnrate
        {
            get
            {
                return this.openconnrateField;
            }
            set
            {
                this.openconnrateField = value;
            }
        }
        
        public uint sccurrentwaitingtime
        {
            get
            {
                return this.sccurrentwaitingtimeField;
            }
            set
            {
                this.sccurrentwaitingtimeField = value;
            }
        }
        
        public uint sccurrentwaitingtimerate
        {
            get
            {
                return this.sccurrentwaitingtimerateField;
            }
            set
            {
                this.sccurrentwaitingtimerateField = value;
            }
        }
        
        public ulong sctotalclientconnections
        {
            get
            {
                return this.sctotalclientconnectionsField;
            }
            set
            {
                this.sctotalclientconnectionsField = value;
            }
        }
        
        public uint scclientconnectionsrate
        {
            get
            {
                return this.scclientconnectionsrateField;
            }
            set
            {
                this.scclientconnectionsrateField = value;
            }
        }
        
        public ulong sctotalserverconnections
        {
            get
            {
                return this.sctotalserverconnectionsField;
            }
            set
            {
                this.sctotalserverconnectionsField = value;
            }
        }
        
        public uint scserverconnectionsrate
        {
            get
            {
                return this.scserverconnectionsrateField;
            }
            set
            {
                this.scserverconnectionsrateField = value;
            }
        }
        
        public ulong totclienttransaction
        {
            get
            {
                return this.totclienttransactionField;
            }
            set
            {
                this.totclienttransactionField = value;
            }
        }
        
        public uint clienttransactionrate
        {
            get
            {
                return this.clienttransactionrateField;
            }
            set
            {
                this.clienttransactionrateField = value;
            }
        }
        
        public ulong sctotalservertransactions
        {
            get
            {
                return this.sctotalservertransactionsField;
            }
            set
            {
                this.sctotalservertransactionsField = value;
            }
        }
        
        public uint scservertransactionsrate
        {
            get
            {
                return this.scservertransactionsrateField;
            }
            set
            {
                this.scservertransactionsrateField = value;
            }
        }
        
        public ulong sctotalrequestsreceived
        {
            get
            {
                return this.sctotalrequestsreceivedField;
            }
            set
            {
                this.sctotalrequestsreceivedField = value;
            }
        }
        
        public uint screquestsreceivedrate
        {
            get
            {
                return this.screquestsreceivedrateField;
            }
            set
            {
                this.screquestsreceivedrateField = value;
            }
        }
        
        public ulong sctotalrequestbytes
        {
            get
            {
                return this.sctotalrequestbytesField;
            }
            set
            {
                this.sctotalrequestbytesField = value;
            }
        }
        
        public uint screquestbytesrate
        {
            get
            {
                return this.screquestbytesrateField;
            }
            set
            {
                this.screquestbytesrateField = value;
            }
        }
        
        public ulong sctotalresponsesreceived
        {
            get
            {
                return this.sctotalresponsesreceivedField;
            }
            set
            {
                this.sctotalresponsesreceivedField = value;
            }
        }
        
        public uint scresponsesreceivedrate
        {
            get
            {
                return this.scresponsesreceivedrateField;
            }
            set
            {
                this.scresponsesreceivedrateField = value;
            }
        }
        
        public ulong sctotalresponsebytes
        {
            get
            {
                return this.sctotalresponsebytesField;
            }
            set
            {
                this.sctotalresponsebytesField = value;
            }
        }
        
        public uint scresponsebytesrate
        {
            get
            {
                return this.scresponsebytesrateField;
            }
            set
            {
                this.scresponsebytesrateField = value;
            }
        }
        
        public uint scaverageclientttlb
        {
            get
            {
                return this.scaverageclientttlbField;
            }
            set
            {
                this.scaverageclientttlbField = value;
            }
        }
        
        public uint scaverageclientttlbrate
        {
            get
            {
                return this.scaverageclientttlbrateField;
            }
            set
            {
                this.scaverageclientttlbrateField = value;
            }
        }
        
        public ulong avgservertransactiontime
        {
            get
            {
                return this.avgservertransactiontimeField;
            }
            set
            {
                this.avgservertransactiontimeField = value;
            }
        }
        
        public uint avgservertransactiontimerate
        {
            get
            {
                return this.avgservertransactiontimerateField;
            }
            set
            {
                this.avgservertransactiontimerateField = value;
            }
        }
    }
}
