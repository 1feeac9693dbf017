using System;
using System.Collections.Generic;
using System.Xml.Serialization;
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class dnsstats {
        
        private ulong dnstotqueriesField;
        
        private uint dnsqueriesrateField;
        
        private ulong dnstotnsrecqueriesField;
        
        private uint dnsnsrecqueriesrateField;
        
        private ulong dnstotsoarecqueriesField;
        
        private uint dnssoarecqueriesrateField;
        
        private ulong dnstotptrrecqueriesField;
        
        private uint dnsptrrecqueriesrateField;
        
        private ulong dnstotsrvrecqueriesField;
        
        private uint dnssrvrecqueriesrateField;
        
        private ulong dnstotmultiqueryField;
        
        private ulong dnstotanswersField;
        
        private uint dnsanswersrateField;
        
        private ulong dnstotaresponseField;
        
        private uint dnsaresponserateField;
        
        private ulong dnstotcnameresponseField;
        
        private uint dnscnameresponserateField;
        
        private ulong dnstotmxresponseField;
        
        private uint dnsmxresponserateField;
        
        private ulong dnstotserverresponseField;
        
        private uint dnsserverresponserateField;
        
        private ulong dnstotanyresponseField;
        
        private uint dnsanyresponserateField;
        
        private ulong dnstotnsrecupdateField;
        
        private ulong dnstotsoarecupdateField;
        
        private ulong dnstotptrrecupdateField;
        
        private ulong dnstotsrvrecupdateField;
        
        private ulong dnstotrecupdateField;
        
        private ulong dnstotcacheentriesflushField;
        
        private ulong dnstotauthansField;
        
        private ulong dnstotaaaarecqueriesField;
        
        private uint dnsaaaarecqueriesrateField;
        
        private ulong dnstotarecqueriesField;
        
        private uint dnsarecqueriesrateField;
        
        private ulong dnstotcnamerecqueriesField;
        
        private uint dnscnamerecqueriesrateField;
        
        private ulong dnstotmxrecqueriesField;
        
        private uint dnsmxrecqueriesrateField;
        
        private ulong dnstotanyqueriesField;
        
        private uint dnsanyqueriesrateField;
        
        private ulong dnstotserverqueryField;
        
        private uint dnsserverqueryrateField;
        
        private ulong dnstotaaaaresponseField;
        
        private uint dnsaaaaresponserateField;
        
        private ulong dnstotnsresponseField;
        
        private uint dnsnsresponserateField;
        
        private ulong dnstotsoaresponseField;
        
        private uint dnssoaresponserateField;
        
        private ulong dnstotptrresponseField;
        
        private uint dnsptrresponserateField;
        
        private ulong dnstotsrvresponseField;
        
        private uint dnssrvresponserateField;
        
        private ulong dnstotaaaarecupdateField;
        
        private ulong dnstotarecupdateField;
        
        private ulong dnstotmxrecupdateField;
        
        private ulong dnstotcnamerecupdateField;
        
        private ulong dnstotcacheflushField;
        
        private uint dnscuraaaarecordField;
        
        private uint dnscurarecordField;
        
        private uint dnscurmxrecordField;
        
        private uint dnscurcnamerecordField;
        
        private uint dnscurnoauthentriesField;
        
        private uint dnscurnsrecordField;
        
        private uint dnscursoarecordField;
        
        private uint dnscurptrrecordField;
        
        private uint dnscursrvrecordField;
        
        private uint dnscurauthentriesField;
        
        private ulong dnstotauthnonamesField;
        
        private ulong dnstotaaaarecfailedField;
        
        private ulong dnstotarecfailedField;
        
        private ulong dnstotmxrecfailedField;
        
        private ulong dnstotptrrecfailedField;
        
        private ulong dnstotunsupportedqueriesField;
        
        private ulong dnstotunsupportedresponseclassField;
        
        private ulong dnstotinvalidqueryformatField;
        
        private ulong dnstotstrayanswerField;
        
        private ulong dnstotresponsebadlenField;
        
        private ulong dnstotreqrefusalsField;
        
        private ulong dnstotnsrecfailedField;
        
        private ulong dnstotcnamerecfailedField;
        
        private ulong dnstotsoarecfailedField;
        
        private ulong dnstotsrvrecfailedField;
        
        private ulong dnstotanyrecfailedField;
        
        private ulong dnstotunsupportedresponsetypeField;
        
        private ulong dnstotunsupportedqueryclassField;
        
        private ulong dnstotnonauthnodatasField;
        
        private ulong dnstotnodatarespsField;
        
        private ulong dnstotmultiquerydisableerrorField;
        
        private ulong dnstotothererrorsField;
        
        /// <remarks/>
        public ulong dnstotqueries {
            get {
                return this.dnstotqueriesField;
            }
            set {
                this.dnstotqueriesField = value;
            }
        }
        
        /// <remarks/>
        public uint dnsqueriesrate {
            get {
                return this.dnsqueriesrateField;
            }
            set {
                this.dnsqueriesrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotnsrecqueries {
            get {
                return this.dnstotnsrecqueriesField;
            }
            set {
                this.dnstotnsrecqueriesField = value;
            }
        }
        
        /// <remarks/>
        public uint dnsnsrecqueriesrate {
            get {
                return this.dnsnsrecqueriesrateField;
            }
            set {
                this.dnsnsrecqueriesrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotsoarecqueries {
            get {
                return this.dnstotsoarecqueriesField;
            }
            set {
                this.dnstotsoarecqueriesField = value;
            }
        }
        
        /// <remarks/>
        public uint dnssoarecqueriesrate {
            get {
                return this.dnssoarecqueriesrateField;
            }
            set {
                this.dnssoarecqueriesrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotptrrecqueries {
            get {
                return this.dnstotptrrecqueriesField;
            }
            set {
                this.dnstotptrrecqueriesField = value;
            }
        }
        
        /// <remarks/>
        public uint dnsptrrecqueriesrate {
            get {
                return this.dnsptrrecqueriesrateField;
            }
            set {
                this.dnsptrrecqueriesrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotsrvrecqueries {
            get {
                return this.dnstotsrvrecqueriesField;
            }
            set {
                this.dnstotsrvrecqueriesField = value;
            }
        }
        
        /// <remarks/>
        public uint dnssrvrecqueriesrate {
            get {
                return this.dnssrvrecqueriesrateField;
            }
            set {
                this.dnssrvrecqueriesrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotmultiquery {
            get {
                return this.dnstotmultiqueryField;
            }
            set {
                this.dnstotmultiqueryField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotanswers {
            get {
                return this.dnstotanswersField;
            }
            set {
                this.dnstotanswersField = value;
            }
        }
        
        /// <remarks/>
        public uint dnsanswersrate {
            get {
                return this.dnsanswersrateField;
            }
            set {
                this.dnsanswersrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotaresponse {
            get {
                return this.dnstotaresponseField;
            }
            set {
                this.dnstotaresponseField = value;
            }
        }
        
        /// <remarks/>
        public uint dnsaresponserate {
            get {
                return this.dnsaresponserateField;
            }
            set {
                this.dnsaresponserateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotcnameresponse {
            get {
                return this.dnstotcnameresponseField;
            }
            set {
                this.dnstotcnameresponseField = value;
            }
        }
        
        /// <remarks/>
        public uint dnscnameresponserate {
            get {
                return this.dnscnameresponserateField;
            }
            set {
                this.dnscnameresponserateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotmxresponse {
            get {
                return this.dnstotmxresponseField;
            }
            set {
                this.dnstotmxresponseField = value;
            }
        }
        
        /// <remarks/>
        public uint dnsmxresponserate {
            get {
                return this.dnsmxresponserateField;
            }
            set {
                this.dnsmxresponserateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotserverresponse {
            get {
                return this.dnstotserverresponseField;
            }
            set {
                this.dnstotserverresponseField = value;
            }
        }
        
        /// <remarks/>
        public uint dnsserverresponserate {
            get {
                return this.dnsserverresponserateField;
            }
            set {
                this.dnsserverresponserateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotanyresponse {
            get {
                return this.dnstotanyresponseField;
            }
            set {
                this.dnstotanyresponseField = value;
            }
        }
        
        /// <remarks/>
        public uint dnsanyresponserate {
            get {
                return this.dnsanyresponserateField;
            }
            set {
                this.dnsanyresponserateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotnsrecupdate {
            get {
                return this.dnstotnsrecupdateField;
            }
            set {
                this.dnstotnsrecupdateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotsoarecupdate {
            get {
                return this.dnstotsoarecupdateField;
            }
            set {
                this.dnstotsoarecupdateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotptrrecupdate {
            get {
                return this.dnstotptrrecupdateField;
            }
            set {
                this.dnstotptrrecupdateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotsrvrecupdate {
            get {
                return this.dnstotsrvrecupdateField;
            }
            set {
                this.dnstotsrvrecupdateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotrecupdate {
            get {
                return this.dnstotrecupdateField;
            }
            set {
                this.dnstotrecupdateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotcacheentriesflush {
            get {
                return this.dnstotcacheentriesflushField;
            }
            set {
                this.dnstotcacheentriesflushField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotauthans {
            get {
                return this.dnstotauthansField;
            }
            set {
                this.dnstotauthansField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotaaaarecqueries {
            get {
                return this.dnstotaaaarecqueriesField;
            }
            set {
                this.dnstotaaaarecqueriesField = value;
            }
        }
        
        /// <remarks/>
        public uint dnsaaaarecqueriesrate {
            get {
                return this.dnsaaaarecqueriesrateField;
            }
            set {
                this.dnsaaaarecqueriesrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotarecqueries {
            get {
                return this.dnstotarecqueriesField;
            }
            set {
                this.dnstotarecqueriesField = value;
            }
        }
        
        /// <remarks/>
        public uint dnsarecqueriesrate {
            get {
                return this.dnsarecqueriesrateField;
            }
            set {
                this.dnsarecqueriesrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotcnamerecqueries {
            get {
                return this.dnstotcnamerecqueriesField;
            }
            set {
                this.dnstotcnamerecqueriesField = value;
            }
        }
        
        /// <remarks/>
        public uint dnscnamerecqueriesrate {
            get {
                return this.dnscnamerecqueriesrateField;
            }
            set {
                this.dnscnamerecqueriesrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotmxrecqueries {
            get {
                return this.dnstotmxrecqueriesField;
            }
            set {
                this.dnstotmxrecqueriesField = value;
            }
        }
        
        /// <remarks/>
        public uint dnsmxrecqueriesrate {
            get {
                return this.dnsmxrecqueriesrateField;
            }
            set {
                this.dnsmxrecqueriesrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotanyqueries {
            get {
                return this.dnstotanyqueriesField;
            }
            set {
                this.dnstotanyqueriesField = value;
            }
        }
        
        /// <remarks/>
        public uint dnsanyqueriesrate {
            get {
                return this.dnsanyqueriesrateField;
            }
            set {
                this.dnsanyqueriesrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotserverquery {
            get {
                return this.dnstotserverqueryField;
            }
            set {
                this.dnstotserverqueryField = value;
            }
        }
        
        /// <remarks/>
        public uint dnsserverqueryrate {
            get {
                return this.dnsserverqueryrateField;
            }
            set {
                this.dnsserverqueryrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotaaaaresponse {
            get {
                return this.dnstotaaaaresponseField;
            }
            set {
                this.dnstotaaaaresponseField = value;
            }
        }
        
        /// <remarks/>
        public uint dnsaaaaresponserate {
            get {
                return this.dnsaaaaresponserateField;
            }
            set {
                this.dnsaaaaresponserateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotnsresponse {
            get {
                return this.dnstotnsresponseField;
            }
            set {
                this.dnstotnsresponseField = value;
            }
        }
        
        /// <remarks/>
        public uint dnsnsresponserate {
            get {
                return this.dnsnsresponserateField;
            }
            set {
                this.dnsnsresponserateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotsoaresponse {
            get {
                return this.dnstotsoaresponseField;
            }
            set {
                this.dnstotsoaresponseField = value;
            }
        }
        
        /// <remarks/>
        public uint dnssoaresponserate {
            get {
                return this.dnssoaresponserateField;
            }
            set {
                this.dnssoaresponserateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotptrresponse {
            get {
                return this.dnstotptrresponseField;
            }
            set {
                this.dnstotptrresponseField = value;
            }
        }
        
        /// <remarks/>
        public uint dnsptrresponserate {
            get {
                return this.dnsptrresponserateField;
            }
            set {
                this.dnsptrresponserateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotsrvresponse {
            get {
                return this.dnstotsrvresponseField;
            }
            set {
                this.dnstotsrvresponseField = value;
            }
        }
        
        /// <remarks/>
        public uint dnssrvresponserate {
            get {
                return this.dnssrvresponserateField;
            }
            set {
                this.dnssrvresponserateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotaaaarecupdate {
            get {
                return this.dnstotaaaarecupdateField;
            }
            set {
                this.dnstotaaaarecupdateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotarecupdate {
            get {
                return this.dnstotarecupdateField;
            }
            set {
                this.dnstotarecupdateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotmxrecupdate {
            get {
                return this.dnstotmxrecupdateField;
            }
            set {
                this.dnstotmxrecupdateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotcnamerecupdate {
            get {
                return this.dnstotcnamerecupdateField;
            }
            set {
                this.dnstotcnamerecupdateField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotcacheflush {
            get {
                return this.dnstotcacheflushField;
            }
            set {
                this.dnstotcacheflushField = value;
            }
        }
        
        /// <remarks/>
        public uint dnscuraaaarecord {
            get {
                return this.dnscuraaaarecordField;
            }
            set {
                this.dnscuraaaarecordField = value;
            }
        }
        
        /// <remarks/>
        public uint dnscurarecord {
            get {
                return this.dnscurarecordField;
            }
            set {
                this.dnscurarecordField = value;
            }
        }
        
        /// <remarks/>
        public uint dnscurmxrecord {
            get {
                return this.dnscurmxrecordField;
            }
            set {
                this.dnscurmxrecordField = value;
            }
        }
        
        /// <remarks/>
        public uint dnscurcnamerecord {
            get {
                return this.dnscurcnamerecordField;
            }
            set {
                this.dnscurcnamerecordField = value;
            }
        }
        
        /// <remarks/>
        public uint dnscurnoauthentries {
            get {
                return this.dnscurnoauthentriesField;
            }
            set {
                this.dnscurnoauthentriesField = value;
            }
        }
        
        /// <remarks/>
        public uint dnscurnsrecord {
            get {
                return this.dnscurnsrecordField;
            }
            set {
                this.dnscurnsrecordField = value;
            }
        }
        
        /// <remarks/>
        public uint dnscursoarecord {
            get {
                return this.dnscursoarecordField;
            }
            set {
                this.dnscursoarecordField = value;
            }
        }
        
        /// <remarks/>
        public uint dnscurptrrecord {
            get {
                return this.dnscurptrrecordField;
            }
            set {
                this.dnscurptrrecordField = value;
            }
        }
        
        /// <remarks/>
        public uint dnscursrvrecord {
            get {
                return this.dnscursrvrecordField;
            }
            set {
                this.dnscursrvrecordField = value;
            }
        }
        
        /// <remarks/>
        public uint dnscurauthentries {
            get {
                return this.dnscurauthentriesField;
            }
            set {
                this.dnscurauthentriesField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotauthnonames {
            get {
                return this.dnstotauthnonamesField;
            }
            set {
                this.dnstotauthnonamesField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotaaaarecfailed {
            get {
                return this.dnstotaaaarecfailedField;
            }
            set {
                this.dnstotaaaarecfailedField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotarecfailed {
            get {
                return this.dnstotarecfailedField;
            }
            set {
                this.dnstotarecfailedField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotmxrecfailed {
            get {
                return this.dnstotmxrecfailedField;
            }
            set {
                this.dnstotmxrecfailedField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotptrrecfailed {
            get {
                return this.dnstotptrrecfailedField;
            }
            set {
                this.dnstotptrrecfailedField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotunsupportedqueries {
            get {
                return this.dnstotunsupportedqueriesField;
            }
            set {
                this.dnstotunsupportedqueriesField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotunsupportedresponseclass {
            get {
                return this.dnstotunsupportedresponseclassField;
            }
            set {
                this.dnstotunsupportedresponseclassField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotinvalidqueryformat {
            get {
                return this.dnstotinvalidqueryformatField;
            }
            set {
                this.dnstotinvalidqueryformatField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotstrayanswer {
            get {
                return this.dnstotstrayanswerField;
            }
            set {
                this.dnstotstrayanswerField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotresponsebadlen {
            get {
                return this.dnstotresponsebadlenField;
            }
            set {
                this.dnstotresponsebadlenField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotreqrefusals {
            get {
                return this.dnstotreqrefusalsField;
            }
            set {
                this.dnstotreqrefusalsField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotnsrecfailed {
            get {
                return this.dnstotnsrecfailedField;
            }
            set {
                this.dnstotnsrecfailedField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotcnamerecfailed {
            get {
                return this.dnstotcnamerecfailedField;
            }
            set {
                this.dnstotcnamerecfailedField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotsoarecfailed {
            get {
                return this.dnstotsoarecfailedField;
            }
            set {
                this.dnstotsoarecfailedField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotsrvrecfailed {
            get {
                return this.dnstotsrvrecfailedField;
            }
            set {
                this.dnstotsrvrecfailedField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotanyrecfailed {
            get {
                return this.dnstotanyrecfailedField;
            }
            set {
                this.dnstotanyrecfailedField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotunsupportedresponsetype {
            get {
                return this.dnstotunsupportedresponsetypeField;
            }
            set {
                this.dnstotunsupportedresponsetypeField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotunsupportedqueryclass {
            get {
                return this.dnstotunsupportedqueryclassField;
            }
            set {
                this.dnstotunsupportedqueryclassField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotnonauthnodatas {
            get {
                return this.dnstotnonauthnodatasField;
            }
            set {
                this.dnstotnonauthnodatasField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotnodataresps {
            get {
                return this.dnstotnodatarespsField;
            }
            set {
                this.dnstotnodatarespsField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotmultiquerydisableerror {
            get {
                return this.dnstotmultiquerydisableerrorField;
            }
            set {
                this.dnstotmultiquerydisableerrorField = value;
            }
        }
        
        /// <remarks/>
        public ulong dnstotothererrors {
            get {
                return this.dnstotothererrorsField;
            }
            set {
                this.dnstotothererrorsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public partial class statdnsResult {
        
        private uint rcField;
        
        private string messageField;
        
        private dnsstats[] listField;
        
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
        public dnsstats[] List {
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
    public partial class csvserverstats {
        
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
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string primaryipaddress {
            get {
                return this.primaryipaddressField;
            }
            set {
                this.primaryipaddressField = value;
            }
        }
        
        /// <remarks/>
        public uint primaryport {
            get {
                return this.primaryportField;
            }
            set {
                this.primaryportField = value;
            }
        }
        
        /// <remarks/>
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public string state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <remarks/>
        public ulong totalrequests {
            get {
                return this.totalrequestsField;
            }
            set {
                this.totalrequestsField = value;
            }
        }
        
        /// <remarks/>
        public uint requestsrate {
            get {
                return this.requestsrateField;
            }
            set {
                this.requestsrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong totalresponses {
            get {
                return this.totalresponsesField;
            }
            set {
                this.totalresponsesField = value;
            }
        }
        
        /// <remarks/>
        public uint responsesrate {
            get {
                return this.responsesrateField;
            }
            set {
                this.responsesrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong totalrequestbytes {
            get {
                return this.totalrequestbytesField;
            }
            set {
                this.totalrequestbytesField = value;
            }
        }
        
        /// <remarks/>
        public uint requestbytesrate {
            get {
                return this.requestbytesrateField;
            }
            set {
                this.requestbytesrateField = value;
            }
        }
        
        /// <remarks/>
        public ulong totalresponsebytes {
            get {
                return this.totalresponsebytesField;
            }
            set {
                this.totalresponsebytesField = value;
            }
        }
        
        /// <remarks/>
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
    public partial class statcsvserverResult {
        
        private uint rcField;
        
        private string messageField;
        
        private csvserverstats[] listField;

        public statcsvserverResult() {
        }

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
        public csvserverstats[] List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }
}
