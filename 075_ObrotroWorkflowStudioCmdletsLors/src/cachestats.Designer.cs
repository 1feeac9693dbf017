#pragma warning disable 1591

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class cachestats {
        
        private ulong cachetothitsField;
        
        private uint cachehitsrateField;
        
        private ulong cachetotmissesField;
        
        private uint cachemissesrateField;
        
        private ulong cachetotrequestsField;
        
        private uint cacherequestsrateField;
        
        private uint cachepercenthitField;
        
        private uint cachepercentoriginbandwidthsavedField;
        
        private uint cachenumcachedField;
        
        private uint cachenummarkerField;
        
        private uint cachecurhitsField;
        
        private uint cachecurmissesField;
        
        private ulong cachetotnon304hitsField;
        
        private uint cachenon304hitsrateField;
        
        private ulong cachetot304hitsField;
        
        private uint cache304hitsrateField;
        
        private uint cachepercent304hitsField;
        
        private ulong cachetotresponsebytesField;
        
        private uint cacheresponsebytesrateField;
        
        private ulong cachebytesservedField;
        
        private uint cachebytesservedrateField;
        
        private uint cachepercentbytehitField;
        
        private ulong cachecompressedbytesservedField;
        
        private uint cachecompressedbytesservedrateField;
        
        private ulong cachetotstoreablemissesField;
        
        private uint cachestoreablemissesrateField;
        
        private ulong cachetotnonstoreablemissesField;
        
        private uint cachenonstoreablemissesrateField;
        
        private ulong cachetotrevalidationmissField;
        
        private uint cacherevalidationmissrateField;
        
        private ulong cachetotsuccessfulrevalidationField;
        
        private uint cachesuccessfulrevalidationrateField;
        
        private ulong cachetotfulltoconditionalrequestField;
        
        private uint cachefulltoconditionalrequestrateField;
        
        private uint cachepercentstoreablemissField;
        
        private uint cachepercentsuccessfulrevalidationField;
        
        private ulong cachetotexpireatlastbyteField;
        
        private uint cacheexpireatlastbyterateField;
        
        private ulong cachetotflashcachemissesField;
        
        private uint cacheflashcachemissesrateField;
        
        private ulong cachetotflashcachehitsField;
        
        private uint cacheflashcachehitsrateField;
        
        private ulong cachetotparameterizedinvalidationrequestsField;
        
        private uint cacheparameterizedinvalidationrequestsrateField;
        
        private ulong cachetotnonparameterizedinvalidationrequestsField;
        
        private uint cachenonparameterizedinvalidationrequestsrateField;
        
        private ulong cachetotinvalidationrequestsField;
        
        private uint cacheinvalidationrequestsrateField;
        
        private ulong cachetotparameterizedrequestsField;
        
        private uint cacheparameterizedrequestsrateField;
        
        private ulong cachetotparameterizednon304hitsField;
        
        private uint cacheparameterizednon304hitsrateField;
        
        private ulong cachetotparameterized304hitsField;
        
        private uint cacheparameterized304hitsrateField;
        
        private ulong cachetotparameterizedhitsField;
        
        private uint cacheparameterizedhitsrateField;
        
        private uint cachepercentparameterized304hitsField;
        
        private ulong cachetotpetrequestsField;
        
        private uint cachepetrequestsrateField;
        
        private ulong cachetotpethitsField;
        
        private uint cachepethitsrateField;
        
        private uint cachepercentpethitsField;
        
        private uint cachemaxmemorykbField;
        
        private uint cacheutilizedmemorykbField;
        
        private ulong cacheerrmemallocField;
        
        private uint cachelargestresponsereceivedField;
        
        private uint cacherecentpercent304hitsField;
        
        private uint cacherecentpercentbytehitField;
        
        private uint cacherecentpercenthitField;
        
        private uint cacherecentpercentoriginbandwidthsavedField;
        
        private uint cacherecentpercentparameterizedhitsField;
        
        private uint cacherecentpercentstoreablemissField;
        
        private uint cacherecentpercentsuccessfulrevalidationField;
        
        public ulong cachetothits {
            get {
                return this.cachetothitsField;
            }
            set {
                this.cachetothitsField = value;
            }
        }
        
        public uint cachehitsrate {
            get {
                return this.cachehitsrateField;
            }
            set {
                this.cachehitsrateField = value;
            }
        }
        
        public ulong cachetotmisses {
            get {
                return this.cachetotmissesField;
            }
            set {
                this.cachetotmissesField = value;
            }
        }
        
        public uint cachemissesrate {
            get {
                return this.cachemissesrateField;
            }
            set {
                this.cachemissesrateField = value;
            }
        }
        
        public ulong cachetotrequests {
            get {
                return this.cachetotrequestsField;
            }
            set {
                this.cachetotrequestsField = value;
            }
        }
        
        public uint cacherequestsrate {
            get {
                return this.cacherequestsrateField;
            }
            set {
                this.cacherequestsrateField = value;
            }
        }
        
        public uint cachepercenthit {
            get {
                return this.cachepercenthitField;
            }
            set {
                this.cachepercenthitField = value;
            }
        }
        
        public uint cachepercentoriginbandwidthsaved {
            get {
                return this.cachepercentoriginbandwidthsavedField;
            }
            set {
                this.cachepercentoriginbandwidthsavedField = value;
            }
        }
        
        public uint cachenumcached {
            get {
                return this.cachenumcachedField;
            }
            set {
                this.cachenumcachedField = value;
            }
        }
        
        public uint cachenummarker {
            get {
                return this.cachenummarkerField;
            }
            set {
                this.cachenummarkerField = value;
            }
        }
        
        public uint cachecurhits {
            get {
                return this.cachecurhitsField;
            }
            set {
                this.cachecurhitsField = value;
            }
        }
        
        public uint cachecurmisses {
            get {
                return this.cachecurmissesField;
            }
            set {
                this.cachecurmissesField = value;
            }
        }
        
        public ulong cachetotnon304hits {
            get {
                return this.cachetotnon304hitsField;
            }
            set {
                this.cachetotnon304hitsField = value;
            }
        }
        
        public uint cachenon304hitsrate {
            get {
                return this.cachenon304hitsrateField;
            }
            set {
                this.cachenon304hitsrateField = value;
            }
        }
        
        public ulong cachetot304hits {
            get {
                return this.cachetot304hitsField;
            }
            set {
                this.cachetot304hitsField = value;
            }
        }
        
        public uint cache304hitsrate {
            get {
                return this.cache304hitsrateField;
            }
            set {
                this.cache304hitsrateField = value;
            }
        }
        
        public uint cachepercent304hits {
            get {
                return this.cachepercent304hitsField;
            }
            set {
                this.cachepercent304hitsField = value;
            }
        }
        
        public ulong cachetotresponsebytes {
            get {
                return this.cachetotresponsebytesField;
            }
            set {
                this.cachetotresponsebytesField = value;
            }
        }
        
        public uint cacheresponsebytesrate {
            get {
                return this.cacheresponsebytesrateField;
            }
            set {
                this.cacheresponsebytesrateField = value;
            }
        }
        
        public ulong cachebytesserved {
            get {
                return this.cachebytesservedField;
            }
            set {
                this.cachebytesservedField = value;
            }
        }
        
        public uint cachebytesservedrate {
            get {
                return this.cachebytesservedrateField;
            }
            set {
                this.cachebytesservedrateField = value;
            }
        }
        
        public uint cachepercentbytehit {
            get {
                return this.cachepercentbytehitField;
            }
            set {
                this.cachepercentbytehitField = value;
            }
        }
        
        public ulong cachecompressedbytesserved {
            get {
                return this.cachecompressedbytesservedField;
            }
            set {
                this.cachecompressedbytesservedField = value;
            }
        }
        
        public uint cachecompressedbytesservedrate {
            get {
                return this.cachecompressedbytesservedrateField;
            }
            set {
                this.cachecompressedbytesservedrateField = value;
            }
        }
        
        public ulong cachetotstoreablemisses {
            get {
                return this.cachetotstoreablemissesField;
            }
            set {
                this.cachetotstoreablemissesField = value;
            }
        }
        
        public uint cachestoreablemissesrate {
            get {
                return this.cachestoreablemissesrateField;
            }
            set {
                this.cachestoreablemissesrateField = value;
            }
        }
        
        public ulong cachetotnonstoreablemisses {
            get {
                return this.cachetotnonstoreablemissesField;
            }
            set {
                this.cachetotnonstoreablemissesField = value;
            }
        }
        
        public uint cachenonstoreablemissesrate {
            get {
                return this.cachenonstoreablemissesrateField;
            }
            set {
                this.cachenonstoreablemissesrateField = value;
            }
        }
        
        public ulong cachetotrevalidationmiss {
            get {
                return this.cachetotrevalidationmissField;
            }
            set {
                this.cachetotrevalidationmissField = value;
            }
        }
        
        public uint cacherevalidationmissrate {
            get {
                return this.cacherevalidationmissrateField;
            }
            set {
                this.cacherevalidationmissrateField = value;
            }
        }
        
        public ulong cachetotsuccessfulrevalidation {
            get {
                return this.cachetotsuccessfulrevalidationField;
            }
            set {
                this.cachetotsuccessfulrevalidationField = value;
            }
        }
        
        public uint cachesuccessfulrevalidationrate {
            get {
                return this.cachesuccessfulrevalidationrateField;
            }
            set {
                this.cachesuccessfulrevalidationrateField = value;
            }
        }
        
        public ulong cachetotfulltoconditionalrequest {
            get {
                return this.cachetotfulltoconditionalrequestField;
            }
            set {
                this.cachetotfulltoconditionalrequestField = value;
            }
        }
        
        public uint cachefulltoconditionalrequestrate {
            get {
                return this.cachefulltoconditionalrequestrateField;
            }
            set {
                this.cachefulltoconditionalrequestrateField = value;
            }
        }
        
        public uint cachepercentstoreablemiss {
            get {
                return this.cachepercentstoreablemissField;
            }
            set {
                this.cachepercentstoreablemissField = value;
            }
        }
        
        public uint cachepercentsuccessfulrevalidation {
            get {
                return this.cachepercentsuccessfulrevalidationField;
            }
            set {
                this.cachepercentsuccessfulrevalidationField = value;
            }
        }
        
        public ulong cachetotexpireatlastbyte {
            get {
                return this.cachetotexpireatlastbyteField;
            }
            set {
                this.cachetotexpireatlastbyteField = value;
            }
        }
        
        public uint cacheexpireatlastbyterate {
            get {
                return this.cacheexpireatlastbyterateField;
            }
            set {
                this.cacheexpireatlastbyterateField = value;
            }
        }
        
        public ulong cachetotflashcachemisses {
            get {
                return this.cachetotflashcachemissesField;
            }
            set {
                this.cachetotflashcachemissesField = value;
            }
        }
        
        public uint cacheflashcachemissesrate {
            get {
                return this.cacheflashcachemissesrateField;
            }
            set {
                this.cacheflashcachemissesrateField = value;
            }
        }
        
        public ulong cachetotflashcachehits {
            get {
                return this.cachetotflashcachehitsField;
            }
            set {
                this.cachetotflashcachehitsField = value;
            }
        }
        
        public uint cacheflashcachehitsrate {
            get {
                return this.cacheflashcachehitsrateField;
            }
            set {
                this.cacheflashcachehitsrateField = value;
            }
        }
        
        public ulong cachetotparameterizedinvalidationrequests {
            get {
                return this.cachetotparameterizedinvalidationrequestsField;
            }
            set {
                this.cachetotparameterizedinvalidationrequestsField = value;
            }
        }
        
        public uint cacheparameterizedinvalidationrequestsrate {
            get {
                return this.cacheparameterizedinvalidationrequestsrateField;
            }
            set {
                this.cacheparameterizedinvalidationrequestsrateField = value;
            }
        }
        
        public ulong cachetotnonparameterizedinvalidationrequests {
            get {
                return this.cachetotnonparameterizedinvalidationrequestsField;
            }
            set {
                this.cachetotnonparameterizedinvalidationrequestsField = value;
            }
        }
        
        public uint cachenonparameterizedinvalidationrequestsrate {
            get {
                return this.cachenonparameterizedinvalidationrequestsrateField;
            }
            set {
                this.cachenonparameterizedinvalidationrequestsrateField = value;
            }
        }
        
        public ulong cachetotinvalidationrequests {
            get {
                return this.cachetotinvalidationrequestsField;
            }
            set {
                this.cachetotinvalidationrequestsField = value;
            }
        }
        
        public uint cacheinvalidationrequestsrate {
            get {
                return this.cacheinvalidationrequestsrateField;
            }
            set {
                this.cacheinvalidationrequestsrateField = value;
            }
        }
        
        public ulong cachetotparameterizedrequests {
            get {
                return this.cachetotparameterizedrequestsField;
            }
            set {
                this.cachetotparameterizedrequestsField = value;
            }
        }
        
        public uint cacheparameterizedrequestsrate {
            get {
                return this.cacheparameterizedrequestsrateField;
            }
            set {
                this.cacheparameterizedrequestsrateField = value;
            }
        }
        
        public ulong cachetotparameterizednon304hits {
            get {
                return this.cachetotparameterizednon304hitsField;
            }
            set {
                this.cachetotparameterizednon304hitsField = value;
            }
        }
        
        public uint cacheparameterizednon304hitsrate {
            get {
                return this.cacheparameterizednon304hitsrateField;
            }
            set {
                this.cacheparameterizednon304hitsrateField = value;
            }
        }
        
        public ulong cachetotparameterized304hits {
            get {
                return this.cachetotparameterized304hitsField;
            }
            set {
                this.cachetotparameterized304hitsField = value;
            }
        }
        
        public uint cacheparameterized304hitsrate {
            get {
                return this.cacheparameterized304hitsrateField;
            }
            set {
                this.cacheparameterized304hitsrateField = value;
            }
        }
        
        public ulong cachetotparameterizedhits {
            get {
                return this.cachetotparameterizedhitsField;
            }
            set {
                this.cachetotparameterizedhitsField = value;
            }
        }
        
        public uint cacheparameterizedhitsrate {
            get {
                return this.cacheparameterizedhitsrateField;
            }
            set {
                this.cacheparameterizedhitsrateField = value;
            }
        }
        
        public uint cachepercentparameterized304hits {
            get {
                return this.cachepercentparameterized304hitsField;
            }
            set {
                this.cachepercentparameterized304hitsField = value;
            }
        }
        
        public ulong cachetotpetrequests {
            get {
                return this.cachetotpetrequestsField;
            }
            set {
                this.cachetotpetrequestsField = value;
            }
        }
        
        public uint cachepetrequestsrate {
            get {
                return this.cachepetrequestsrateField;
            }
            set {
                this.cachepetrequestsrateField = value;
            }
        }
        
        public ulong cachetotpethits {
            get {
                return this.cachetotpethitsField;
            }
            set {
                this.cachetotpethitsField = value;
            }
        }
        
        public uint cachepethitsrate {
            get {
                return this.cachepethitsrateField;
            }
            set {
                this.cachepethitsrateField = value;
            }
        }
        
        public uint cachepercentpethits {
            get {
                return this.cachepercentpethitsField;
            }
            set {
                this.cachepercentpethitsField = value;
            }
        }
        
        public uint cachemaxmemorykb {
            get {
                return this.cachemaxmemorykbField;
            }
            set {
                this.cachemaxmemorykbField = value;
            }
        }
        
        public uint cacheutilizedmemorykb {
            get {
                return this.cacheutilizedmemorykbField;
            }
            set {
                this.cacheutilizedmemorykbField = value;
            }
        }
        
        public ulong cacheerrmemalloc {
            get {
                return this.cacheerrmemallocField;
            }
            set {
                this.cacheerrmemallocField = value;
            }
        }
        
        public uint cachelargestresponsereceived {
            get {
                return this.cachelargestresponsereceivedField;
            }
            set {
                this.cachelargestresponsereceivedField = value;
            }
        }
        
        public uint cacherecentpercent304hits {
            get {
                return this.cacherecentpercent304hitsField;
            }
            set {
                this.cacherecentpercent304hitsField = value;
            }
        }
        
        public uint cacherecentpercentbytehit {
            get {
                return this.cacherecentpercentbytehitField;
            }
            set {
                this.cacherecentpercentbytehitField = value;
            }
        }
        
        public uint cacherecentpercenthit {
            get {
                return this.cacherecentpercenthitField;
            }
            set {
                this.cacherecentpercenthitField = value;
            }
        }
        
        public uint cacherecentpercentoriginbandwidthsaved {
            get {
                return this.cacherecentpercentoriginbandwidthsavedField;
            }
            set {
                this.cacherecentpercentoriginbandwidthsavedField = value;
            }
        }
        
        public uint cacherecentpercentparameterizedhits {
            get {
                return this.cacherecentpercentparameterizedhitsField;
            }
            set {
                this.cacherecentpercentparameterizedhitsField = value;
            }
        }
        
        public uint cacherecentpercentstoreablemiss {
            get {
                return this.cacherecentpercentstoreablemissField;
            }
            set {
                this.cacherecentpercentstoreablemissField = value;
            }
        }
        
        public uint cacherecentpercentsuccessfulrevalidation {
            get {
                return this.cacherecentpercentsuccessfulrevalidationField;
            }
            set {
                this.cacherecentpercentsuccessfulrevalidationField = value;
            }
        }
    }
}

#pragma warning restore 1591
