namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class cmpstats {
        
        private ulong comptotalrequestsField;
        
        private uint comprequestsrateField;
        
        private ulong comptotalrxbytesField;
        
        private uint comprxbytesrateField;
        
        private ulong comptotaltxbytesField;
        
        private uint comptxbytesrateField;
        
        private double compratioField;
        
        private ulong delcomptotalrequestsField;
        
        private uint delcomprequestsrateField;
        
        private ulong delcompdoneField;
        
        private uint delcompdonerateField;
        
        private ulong delcomptcprxbytesField;
        
        private uint delcomptcprxbytesrateField;
        
        private ulong delcomptcptxbytesField;
        
        private uint delcomptcptxbytesrateField;
        
        private double delcmpratioField;
        
        private ulong comptotalrxpacketsField;
        
        private uint comprxpacketsrateField;
        
        private ulong comptotaltxpacketsField;
        
        private uint comptxpacketsrateField;
        
        private ulong delcompfirstaccessField;
        
        private uint delcompfirstaccessrateField;
        
        private ulong delcomptcprxpacketsField;
        
        private uint delcomptcprxpacketsrateField;
        
        private ulong delcomptcptxpacketsField;
        
        private uint delcomptcptxpacketsrateField;
        
        private ulong delcompbaseservedField;
        
        private uint delcompbaseservedrateField;
        
        private ulong delcompbasetcptxbytesField;
        
        private uint delcompbasetcptxbytesrateField;
        
        private double delbwsavingField;
        
        private double comptotaldatacompressionratioField;
        
        private ulong delcomperrbypassedField;
        
        private uint delcomperrbypassedrateField;
        
        private ulong delcomperrbfilewhdrfailedField;
        
        private uint delcomperrbfilewhdrfailedrateField;
        
        private ulong delcomperrnostoremissField;
        
        private uint delcomperrnostoremissrateField;
        
        private ulong delcomperrreqinfotoobigField;
        
        private uint delcomperrreqinfotoobigrateField;
        
        private ulong delcomperrreqinfoallocfailField;
        
        private uint delcomperrreqinfoallocfailrateField;
        
        private ulong delcomperrsessallocfailField;
        
        private uint delcomperrsessallocfailrateField;
        
        private ulong comptcptotalrxbytesField;
        
        private uint comptcprxbytesrateField;
        
        private ulong comptcptotalrxpacketsField;
        
        private uint comptcprxpacketsrateField;
        
        private ulong comptcptotaltxbytesField;
        
        private uint comptcptxbytesrateField;
        
        private ulong comptcptotaltxpacketsField;
        
        private uint comptcptxpacketsrateField;
        
        private double comptcpbandwidthsavingField;
        
        private double comptcpratioField;
        
        private ulong comptcptotalquantumField;
        
        private uint comptcpquantumrateField;
        
        private ulong comptcptotalpushField;
        
        private uint comptcppushrateField;
        
        private ulong comptcptotaleoiField;
        
        private uint comptcpeoirateField;
        
        private ulong comptcptotaltimerField;
        
        private uint comptcptimerrateField;
        
        private ulong decomptcprxbytesField;
        
        private uint decomptcprxbytesrateField;
        
        private ulong decomptcprxpacketsField;
        
        private uint decomptcprxpacketsrateField;
        
        private ulong decomptcptxbytesField;
        
        private uint decomptcptxbytesrateField;
        
        private ulong decomptcptxpacketsField;
        
        private uint decomptcptxpacketsrateField;
        
        private double decomptcpbandwidthsavingField;
        
        private double decomptcpratioField;
        
        private ulong decomptcperrdataField;
        
        private uint decomptcperrdatarateField;
        
        private ulong decomptcperrlessdataField;
        
        private uint decomptcperrlessdatarateField;
        
        private ulong decomptcperrmoredataField;
        
        private uint decomptcperrmoredatarateField;
        
        private ulong decomptcperrmemoryField;
        
        private uint decomptcperrmemoryrateField;
        
        private ulong decomptcperrunknownField;
        
        private uint decomptcperrunknownrateField;
        
        /// <remarks/>
        public ulong comptotalrequests {
            get {
                return this.comptotalrequestsField;
            }
            set {
                this.comptotalrequestsField = value;
            }
        }
        
        /// <remarks/>
        public uint comprequestsrate {
            get {
                return this.comprequestsrateField;
            }
            set {
                this.comprequestsrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong comptotalrxbytes {
            get {
                return this.comptotalrxbytesField;
            }
            set {
                this.comptotalrxbytesField = value;
            }
        }
        
        /// <remarks/>
        public uint comprxbytesrate {
            get {
                return this.comprxbytesrateField;
            }
            set {
                this.comprxbytesrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong comptotaltxbytes {
            get {
                return this.comptotaltxbytesField;
            }
            set {
                this.comptotaltxbytesField = value;
            }
        }
        
        /// <remarks/>
        public uint comptxbytesrate {
            get {
                return this.comptxbytesrateField;
            }
            set {
                this.comptxbytesrateField = value;
            }
        }
        
        /// <remarks/>
        public double compratio {
            get {
                return this.compratioField;
            }
            set {
                this.compratioField = value;
            }
        }
        
        /// <remarks/>
        public ulong delcomptotalrequests {
            get {
                return this.delcomptotalrequestsField;
            }
            set {
                this.delcomptotalrequestsField = value;
            }
        }
        
        /// <remarks/>
        public uint delcomprequestsrate {
            get {
                return this.delcomprequestsrateField;
            }
            set {
                this.delcomprequestsrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong delcompdone {
            get {
                return this.delcompdoneField;
            }
            set {
                this.delcompdoneField = value;
            }
        }
        
        /// <remarks/>
        public uint delcompdonerate {
            get {
                return this.delcompdonerateField;
            }
            set {
                this.delcompdonerateField = value;
            }
        }
        
        /// <remarks/>
        public ulong delcomptcprxbytes {
            get {
                return this.delcomptcprxbytesField;
            }
            set {
                this.delcomptcprxbytesField = value;
            }
        }
        
        /// <remarks/>
        public uint delcomptcprxbytesrate {
            get {
                return this.delcomptcprxbytesrateField;
            }
            set {
                this.delcomptcprxbytesrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong delcomptcptxbytes {
            get {
                return this.delcomptcptxbytesField;
            }
            set {
                this.delcomptcptxbytesField = value;
            }
        }
        
        /// <remarks/>
        public uint delcomptcptxbytesrate {
            get {
                return this.delcomptcptxbytesrateField;
            }
            set {
                this.delcomptcptxbytesrateField = value;
            }
        }
        
        /// <remarks/>
        public double delcmpratio {
            get {
                return this.delcmpratioField;
            }
            set {
                this.delcmpratioField = value;
            }
        }
        
        /// <remarks/>
        public ulong comptotalrxpackets {
            get {
                return this.comptotalrxpacketsField;
            }
            set {
                this.comptotalrxpacketsField = value;
            }
        }
        
        /// <remarks/>
        public uint comprxpacketsrate {
            get {
                return this.comprxpacketsrateField;
            }
            set {
                this.comprxpacketsrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong comptotaltxpackets {
            get {
                return this.comptotaltxpacketsField;
            }
            set {
                this.comptotaltxpacketsField = value;
            }
        }
        
        /// <remarks/>
        public uint comptxpacketsrate {
            get {
                return this.comptxpacketsrateField;
            }
            set {
                this.comptxpacketsrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong delcompfirstaccess {
            get {
                return this.delcompfirstaccessField;
            }
            set {
                this.delcompfirstaccessField = value;
            }
        }
        
        /// <remarks/>
        public uint delcompfirstaccessrate {
            get {
                return this.delcompfirstaccessrateField;
            }
            set {
                this.delcompfirstaccessrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong delcomptcprxpackets {
            get {
                return this.delcomptcprxpacketsField;
            }
            set {
                this.delcomptcprxpacketsField = value;
            }
        }
        
        /// <remarks/>
        public uint delcomptcprxpacketsrate {
            get {
                return this.delcomptcprxpacketsrateField;
            }
            set {
                this.delcomptcprxpacketsrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong delcomptcptxpackets {
            get {
                return this.delcomptcptxpacketsField;
            }
            set {
                this.delcomptcptxpacketsField = value;
            }
        }
        
        /// <remarks/>
        public uint delcomptcptxpacketsrate {
            get {
                return this.delcomptcptxpacketsrateField;
            }
            set {
                this.delcomptcptxpacketsrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong delcompbaseserved {
            get {
                return this.delcompbaseservedField;
            }
            set {
                this.delcompbaseservedField = value;
            }
        }
        
        /// <remarks/>
        public uint delcompbaseservedrate {
            get {
                return this.delcompbaseservedrateField;
            }
            set {
                this.delcompbaseservedrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong delcompbasetcptxbytes {
            get {
                return this.delcompbasetcptxbytesField;
            }
            set {
                this.delcompbasetcptxbytesField = value;
            }
        }
        
        /// <remarks/>
        public uint delcompbasetcptxbytesrate {
            get {
                return this.delcompbasetcptxbytesrateField;
            }
            set {
                this.delcompbasetcptxbytesrateField = value;
            }
        }
        
        /// <remarks/>
        public double delbwsaving {
            get {
                return this.delbwsavingField;
            }
            set {
                this.delbwsavingField = value;
            }
        }
        
        /// <remarks/>
        public double comptotaldatacompressionratio {
            get {
                return this.comptotaldatacompressionratioField;
            }
            set {
                this.comptotaldatacompressionratioField = value;
            }
        }
        
        /// <remarks/>
        public ulong delcomperrbypassed {
            get {
                return this.delcomperrbypassedField;
            }
            set {
                this.delcomperrbypassedField = value;
            }
        }
        
        /// <remarks/>
        public uint delcomperrbypassedrate {
            get {
                return this.delcomperrbypassedrateField;
            }
            set {
                this.delcomperrbypassedrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong delcomperrbfilewhdrfailed {
            get {
                return this.delcomperrbfilewhdrfailedField;
            }
            set {
                this.delcomperrbfilewhdrfailedField = value;
            }
        }
        
        /// <remarks/>
        public uint delcomperrbfilewhdrfailedrate {
            get {
                return this.delcomperrbfilewhdrfailedrateField;
            }
            set {
                this.delcomperrbfilewhdrfailedrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong delcomperrnostoremiss {
            get {
                return this.delcomperrnostoremissField;
            }
            set {
                this.delcomperrnostoremissField = value;
            }
        }
        
        /// <remarks/>
        public uint delcomperrnostoremissrate {
            get {
                return this.delcomperrnostoremissrateField;
            }
            set {
                this.delcomperrnostoremissrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong delcomperrreqinfotoobig {
            get {
                return this.delcomperrreqinfotoobigField;
            }
            set {
                this.delcomperrreqinfotoobigField = value;
            }
        }
        
        /// <remarks/>
        public uint delcomperrreqinfotoobigrate {
            get {
                return this.delcomperrreqinfotoobigrateField;
            }
            set {
                this.delcomperrreqinfotoobigrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong delcomperrreqinfoallocfail {
            get {
                return this.delcomperrreqinfoallocfailField;
            }
            set {
                this.delcomperrreqinfoallocfailField = value;
            }
        }
        
        /// <remarks/>
        public uint delcomperrreqinfoallocfailrate {
            get {
                return this.delcomperrreqinfoallocfailrateField;
            }
            set {
                this.delcomperrreqinfoallocfailrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong delcomperrsessallocfail {
            get {
                return this.delcomperrsessallocfailField;
            }
            set {
                this.delcomperrsessallocfailField = value;
            }
        }
        
        /// <remarks/>
        public uint delcomperrsessallocfailrate {
            get {
                return this.delcomperrsessallocfailrateField;
            }
            set {
                this.delcomperrsessallocfailrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong comptcptotalrxbytes {
            get {
                return this.comptcptotalrxbytesField;
            }
            set {
                this.comptcptotalrxbytesField = value;
            }
        }
        
        /// <remarks/>
        public uint comptcprxbytesrate {
            get {
                return this.comptcprxbytesrateField;
            }
            set {
                this.comptcprxbytesrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong comptcptotalrxpackets {
            get {
                return this.comptcptotalrxpacketsField;
            }
            set {
                this.comptcptotalrxpacketsField = value;
            }
        }
        
        /// <remarks/>
        public uint comptcprxpacketsrate {
            get {
                return this.comptcprxpacketsrateField;
            }
            set {
                this.comptcprxpacketsrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong comptcptotaltxbytes {
            get {
                return this.comptcptotaltxbytesField;
            }
            set {
                this.comptcptotaltxbytesField = value;
            }
        }
        
        /// <remarks/>
        public uint comptcptxbytesrate {
            get {
                return this.comptcptxbytesrateField;
            }
            set {
                this.comptcptxbytesrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong comptcptotaltxpackets {
            get {
                return this.comptcptotaltxpacketsField;
            }
            set {
                this.comptcptotaltxpacketsField = value;
            }
        }
        
        /// <remarks/>
        public uint comptcptxpacketsrate {
            get {
                return this.comptcptxpacketsrateField;
            }
            set {
                this.comptcptxpacketsrateField = value;
            }
        }
        
        /// <remarks/>
        public double comptcpbandwidthsaving {
            get {
                return this.comptcpbandwidthsavingField;
            }
            set {
                this.comptcpbandwidthsavingField = value;
            }
        }
        
        /// <remarks/>
        public double comptcpratio {
            get {
                return this.comptcpratioField;
            }
            set {
                this.comptcpratioField = value;
            }
        }
        
        /// <remarks/>
        public ulong comptcptotalquantum {
            get {
                return this.comptcptotalquantumField;
            }
            set {
                this.comptcptotalquantumField = value;
            }
        }
        
        /// <remarks/>
        public uint comptcpquantumrate {
            get {
                return this.comptcpquantumrateField;
            }
            set {
                this.comptcpquantumrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong comptcptotalpush {
            get {
                return this.comptcptotalpushField;
            }
            set {
                this.comptcptotalpushField = value;
            }
        }
        
        /// <remarks/>
        public uint comptcppushrate {
            get {
                return this.comptcppushrateField;
            }
            set {
                this.comptcppushrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong comptcptotaleoi {
            get {
                return this.comptcptotaleoiField;
            }
            set {
                this.comptcptotaleoiField = value;
            }
        }
        
        /// <remarks/>
        public uint comptcpeoirate {
            get {
                return this.comptcpeoirateField;
            }
            set {
                this.comptcpeoirateField = value;
            }
        }
        
        /// <remarks/>
        public ulong comptcptotaltimer {
            get {
                return this.comptcptotaltimerField;
            }
            set {
                this.comptcptotaltimerField = value;
            }
        }
        
        /// <remarks/>
        public uint comptcptimerrate {
            get {
                return this.comptcptimerrateField;
            }
            set {
                this.comptcptimerrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong decomptcprxbytes {
            get {
                return this.decomptcprxbytesField;
            }
            set {
                this.decomptcprxbytesField = value;
            }
        }
        
        /// <remarks/>
        public uint decomptcprxbytesrate {
            get {
                return this.decomptcprxbytesrateField;
            }
            set {
                this.decomptcprxbytesrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong decomptcprxpackets {
            get {
                return this.decomptcprxpacketsField;
            }
            set {
                this.decomptcprxpacketsField = value;
            }
        }
        
        /// <remarks/>
        public uint decomptcprxpacketsrate {
            get {
                return this.decomptcprxpacketsrateField;
            }
            set {
                this.decomptcprxpacketsrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong decomptcptxbytes {
            get {
                return this.decomptcptxbytesField;
            }
            set {
                this.decomptcptxbytesField = value;
            }
        }
        
        /// <remarks/>
        public uint decomptcptxbytesrate {
            get {
                return this.decomptcptxbytesrateField;
            }
            set {
                this.decomptcptxbytesrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong decomptcptxpackets {
            get {
                return this.decomptcptxpacketsField;
            }
            set {
                this.decomptcptxpacketsField = value;
            }
        }
        
        /// <remarks/>
        public uint decomptcptxpacketsrate {
            get {
                return this.decomptcptxpacketsrateField;
            }
            set {
                this.decomptcptxpacketsrateField = value;
            }
        }
        
        /// <remarks/>
        public double decomptcpbandwidthsaving {
            get {
                return this.decomptcpbandwidthsavingField;
            }
            set {
                this.decomptcpbandwidthsavingField = value;
            }
        }
        
        /// <remarks/>
        public double decomptcpratio {
            get {
                return this.decomptcpratioField;
            }
            set {
                this.decomptcpratioField = value;
            }
        }
        
        /// <remarks/>
        public ulong decomptcperrdata {
            get {
                return this.decomptcperrdataField;
            }
            set {
                this.decomptcperrdataField = value;
            }
        }
        
        /// <remarks/>
        public uint decomptcperrdatarate {
            get {
                return this.decomptcperrdatarateField;
            }
            set {
                this.decomptcperrdatarateField = value;
            }
        }
        
        /// <remarks/>
        public ulong decomptcperrlessdata {
            get {
                return this.decomptcperrlessdataField;
            }
            set {
                this.decomptcperrlessdataField = value;
            }
        }
        
        /// <remarks/>
        public uint decomptcperrlessdatarate {
            get {
                return this.decomptcperrlessdatarateField;
            }
            set {
                this.decomptcperrlessdatarateField = value;
            }
        }
        
        /// <remarks/>
        public ulong decomptcperrmoredata {
            get {
                return this.decomptcperrmoredataField;
            }
            set {
                this.decomptcperrmoredataField = value;
            }
        }
        
        /// <remarks/>
        public uint decomptcperrmoredatarate {
            get {
                return this.decomptcperrmoredatarateField;
            }
            set {
                this.decomptcperrmoredatarateField = value;
            }
        }
        
        /// <remarks/>
        public ulong decomptcperrmemory {
            get {
                return this.decomptcperrmemoryField;
            }
            set {
                this.decomptcperrmemoryField = value;
            }
        }
        
        /// <remarks/>
        public uint decomptcperrmemoryrate {
            get {
                return this.decomptcperrmemoryrateField;
            }
            set {
                this.decomptcperrmemoryrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong decomptcperrunknown {
            get {
                return this.decomptcperrunknownField;
            }
            set {
                this.decomptcperrunknownField = value;
            }
        }
        
        /// <remarks/>
        public uint decomptcperrunknownrate {
            get {
                return this.decomptcperrunknownrateField;
            }
            set {
                this.decomptcperrunknownrateField = value;
            }
        }
    }
}
