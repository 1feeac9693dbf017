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
    public class protocolipstats
    {
        
        private ulong iptotrxpktsField;
        
        private uint iprxpktsrateField;
        
        private ulong iptotrxbytesField;
        
        private uint iprxbytesrateField;
        
        private ulong iptottxpktsField;
        
        private uint iptxpktsrateField;
        
        private ulong iptottxbytesField;
        
        private uint iptxbytesrateField;
        
        private ulong iptotrxmbitsField;
        
        private uint iprxmbitsrateField;
        
        private ulong iptottxmbitsField;
        
        private uint iptxmbitsrateField;
        
        private ulong iptotfragmentsField;
        
        private ulong iptotsuccreassemblyField;
        
        private ulong iptotreassemblyattemptField;
        
        private ulong iptotaddrlookupField;
        
        private ulong iptotaddrlookupfailField;
        
        private ulong iptotudpfragmentsfwdField;
        
        private ulong iptottcpfragmentsfwdField;
        
        private ulong iptotfragpktsgenField;
        
        private ulong iptotbadchecksumsField;
        
        private ulong iptotunsuccreassemblyField;
        
        private ulong iptottoobigField;
        
        private ulong iptotzerofragmentlenField;
        
        private ulong iptotdupfragmentsField;
        
        private ulong iptotoutoforderfragField;
        
        private ulong iptotunknowndstrcvdField;
        
        private ulong iptotbadtransportField;
        
        private ulong iptotvipdownField;
        
        private ulong iptotfixheaderfailField;
        
        private ulong iptotttlexpiredField;
        
        private ulong iptotmaxclientsField;
        
        private ulong iptotunknownsvcsField;
        
        private ulong iptotlandattacksField;
        
        private ulong iptotinvalidheaderszField;
        
        private ulong iptotinvalidpacketsizeField;
        
        private ulong iptottruncatedpacketsField;
        
        private ulong noniptottruncatedpacketsField;
        
        private ulong iptotzeronexthopField;
        
        private ulong iptotbadlensField;
        
        private ulong iptotbadmacaddrsField;
        
        public ulong iptotrxpkts
        {
            get
            {
                return this.iptotrxpktsField;
            }
            set
            {
                this.iptotrxpktsField = value;
            }
        }
        
        public uint iprxpktsrate
        {
            get
            {
                return this.iprxpktsrateField;
            }
            set
            {
                this.iprxpktsrateField = value;
            }
        }
        
        public ulong iptotrxbytes
        {
            get
            {
                return this.iptotrxbytesField;
            }
            set
            {
                this.iptotrxbytesField = value;
            }
        }
        
        public uint iprxbytesrate
        {
            get
            {
                return this.iprxbytesrateField;
            }
            set
            {
                this.iprxbytesrateField = value;
            }
        }
        
        public ulong iptottxpkts
        {
            get
            {
                return this.iptottxpktsField;
            }
            set
            {
                this.iptottxpktsField = value;
            }
        }
        
        public uint iptxpktsrate
        {
            get
            {
                return this.iptxpktsrateField;
            }
            set
            {
                this.iptxpktsrateField = value;
            }
        }
        
        public ulong iptottxbytes
        {
            get
            {
                return this.iptottxbytesField;
            }
            set
            {
                this.iptottxbytesField = value;
            }
        }
        
        public uint iptxbytesrate
        {
            get
            {
                return this.iptxbytesrateField;
            }
            set
            {
                this.iptxbytesrateField = value;
            }
        }
        
        public ulong iptotrxmbits
        {
            get
            {
                return this.iptotrxmbitsField;
            }
            set
            {
                this.iptotrxmbitsField = value;
            }
        }
        
        public uint iprxmbitsrate
        {
            get
            {
                return this.iprxmbitsrateField;
            }
            set
            {
                this.iprxmbitsrateField = value;
            }
        }
        
        public ulong iptottxmbits
        {
            get
            {
                return this.iptottxmbitsField;
            }
            set
            {
                this.iptottxmbitsField = value;
            }
        }
        
        public uint iptxmbitsrate
        {
            get
            {
                return this.iptxmbitsrateField;
            }
            set
            {
                this.iptxmbitsrateField = value;
            }
        }
        
        public ulong iptotfragments
        {
            get
            {
                return this.iptotfragmentsField;
            }
            set
            {
                this.iptotfragmentsField = value;
            }
        }
        
        public ulong iptotsuccreassembly
        {
            get
            {
                return this.iptotsuccreassemblyField;
            }
            set
            {
                this.iptotsuccreassemblyField = value;
            }
        }
        
        public ulong iptotreassemblyattempt
        {
            get
            {
                return this.iptotreassemblyattemptField;
            }
            set
            {
                this.iptotreassemblyattemptField = value;
            }
        }
        
        public ulong iptotaddrlookup
        {
            get
            {
                return this.iptotaddrlookupField;
            }
            set
            {
                this.iptotaddrlookupField = value;
            }
        }
        
        public ulong iptotaddrlookupfail
        {
            get
            {
                return this.iptotaddrlookupfailField;
            }
            set
            {
                this.iptotaddrlookupfailField = value;
            }
        }
        
        public ulong iptotudpfragmentsfwd
        {
            get
            {
                return this.iptotudpfragmentsfwdField;
            }
            set
            {
                this.iptotudpfragmentsfwdField = value;
            }
        }
        
        public ulong iptottcpfragmentsfwd
        {
            get
            {
                return this.iptottcpfragmentsfwdField;
            }
            set
            {
                this.iptottcpfragmentsfwdField = value;
            }
        }
        
        public ulong iptotfragpktsgen
        {
            get
            {
                return this.iptotfragpktsgenField;
            }
            set
            {
                this.iptotfragpktsgenField = value;
            }
        }
        
        public ulong iptotbadchecksums
        {
            get
            {
                return this.iptotbadchecksumsField;
            }
            set
            {
                this.iptotbadchecksumsField = value;
            }
        }
        
        public ulong iptotunsuccreassembly
        {
            get
            {
                return this.iptotunsuccreassemblyField;
            }
            set
            {
                this.iptotunsuccreassemblyField = value;
            }
        }
        
        public ulong iptottoobig
        {
            get
            {
                return this.iptottoobigField;
            }
            set
            {
                this.iptottoobigField = value;
            }
        }
        
        public ulong iptotzerofragmentlen
        {
            get
            {
                return this.iptotzerofragmentlenField;
            }
            set
            {
                this.iptotzerofragmentlenField = value;
            }
        }
        
        public ulong iptotdupfragments
        {
            get
            {
                return this.iptotdupfragmentsField;
            }
            set
            {
                this.iptotdupfragmentsField = value;
            }
        }
        
        public ulong iptotoutoforderfrag
        {
            get
            {
                return this.iptotoutoforderfragField;
            }
            set
            {
                this.iptotoutoforderfragField = value;
            }
        }
        
        public ulong iptotunknowndstrcvd
        {
            get
            {
                return this.iptotunknowndstrcvdField;
            }
            set
            {
                this.iptotunknowndstrcvdField = value;
            }
        }
        
        public ulong iptotbadtransport
        {
            get
            {
                return this.iptotbadtransportField;
            }
            set
            {
                this.iptotbadtransportField = value;
            }
        }
        
        public ulong iptotvipdown
        {
            get
            {
                return this.iptotvipdownField;
            }
            set
            {
                this.iptotvipdownField = value;
            }
        }
        
        public ulong iptotfixheaderfail
        {
            get
            {
                return this.iptotfixheaderfailField;
            }
            set
            {
                this.iptotfixheaderfailField = value;
            }
        }
        
        public ulong iptotttlexpired
        {
            get
            {
                return this.iptotttlexpiredField;
            }
            set
            {
                this.iptotttlexpiredField = value;
            }
        }
        
        public ulong iptotmaxclients
        {
            get
            {
                return this.iptotmaxclientsField;
            }
            set
            {
                this.iptotmaxclientsField = value;
            }
        }
        
        public ulong iptotunknownsvcs
        {
            get
            {
                return this.iptotunknownsvcsField;
            }
            set
            {
                this.iptotunknownsvcsField = value;
            }
        }
        
        public ulong iptotlandattacks
        {
            get
            {
                return this.iptotlandattacksField;
            }
            set
            {
                this.iptotlandattacksField = value;
            }
        }
        
        public ulong iptotinvalidheadersz
        {
            get
            {
                return this.iptotinvalidheaderszField;
            }
            set
            {
                this.iptotinvalidheaderszField = value;
            }
        }
        
        public ulong iptotinvalidpacketsize
        {
            get
            {
                return this.iptotinvalidpacketsizeField;
            }
            set
            {
                this.iptotinvalidpacketsizeField = value;
            }
        }
        
        public ulong iptottruncatedpackets
        {
            get
            {
                return this.iptottruncatedpacketsField;
            }
            set
            {
                this.iptottruncatedpacketsField = value;
            }
        }
        
        public ulong noniptottruncatedpackets
        {
            get
            {
                return this.noniptottruncatedpacketsField;
            }
            set
            {
                this.noniptottruncatedpacketsField = value;
            }
        }
        
        public ulong iptotzeronexthop
        {
            get
            {
                return this.iptotzeronexthopField;
            }
            set
            {
                this.iptotzeronexthopField = value;
            }
        }
        
        public ulong iptotbadlens
        {
            get
            {
                return this.iptotbadlensField;
            }
            set
            {
                this.iptotbadlensField = value;
            }
        }
        
        public ulong iptotbadmacaddrs
        {
            get
            {
                return this.iptotbadmacaddrsField;
            }
            set
            {
                this.iptotbadmacaddrsField = value;
            }
        }
    }
}
