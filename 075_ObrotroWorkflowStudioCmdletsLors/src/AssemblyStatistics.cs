using System;
using System.Collections.Generic;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
	public  class protocolipv6stats {
        private ulong ipv6totrxpktsField;

        private uint ipv6rxpktsrateField;

        private ulong ipv6totrxbytesField;

        private uint ipv6rxbytesrateField;

        private ulong ipv6tottxpktsField;

        private uint ipv6txpktsrateField;

        private ulong ipv6tottxbytesField;

        private uint ipv6txbytesrateField;

        private ulong ipv6toticmpnarxField;

        private uint ipv6icmpnarxrateField;

        private ulong ipv6toticmpnsrxField;

        private uint ipv6icmpnsrxrateField;

        private ulong ipv6toticmpnatxField;

        private uint ipv6icmpnatxrateField;

        private ulong ipv6toticmpnstxField;

        private uint ipv6icmpnstxrateField;

        private ulong ipv6toticmprarxField;

        private uint ipv6icmprarxrateField;

        private ulong ipv6toticmprstxField;

        private uint ipv6icmprstxrateField;

        private ulong ipv6toticmprxField;

        private uint ipv6icmprxrateField;

        private ulong ipv6toticmptxField;

        private uint ipv6icmptxrateField;

        private ulong ipv6errrxhdrField;

        private ulong ipv6errrxpktField;

        private ulong ipv6nextheadererrField;

        private ulong ipv6badcksumField;

        private ulong icmpv6errorField;

        private ulong icmpv6unsptField;

        private ulong icmpv6rtthsldField;

        public ulong ipv6totrxpkts {
			get {
				return this.ipv6totrxpktsField;
			}
			set {
				this.ipv6totrxpktsField = value;
			}
		}

        public uint ipv6rxpktsrate {
            get {
                return this.ipv6rxpktsrateField;
            }
            set {
                this.ipv6rxpktsrateField = value;
            }
        }

        public ulong ipv6totrxbytes {
            get {
                return this.ipv6totrxbytesField;
            }
            set {
                this.ipv6totrxbytesField = value;
            }
        }

        public uint ipv6rxbytesrate {
            get {
                return this.ipv6rxbytesrateField;
            }
            set {
                this.ipv6rxbytesrateField = value;
            }
        }

        public ulong ipv6tottxpkts {
            get {
                return this.ipv6tottxpktsField;
            }
            set {
                this.ipv6tottxpktsField = value;
            }
        }

        public uint ipv6txpktsrate {
            get {
                return this.ipv6txpktsrateField;
            }
            set {
                this.ipv6txpktsrateField = value;
            }
        }

        public ulong ipv6tottxbytes {
            get {
                return this.ipv6tottxbytesField;
            }
            set {
                this.ipv6tottxbytesField = value;
            }
        }

        public uint ipv6txbytesrate {
            get {
                return this.ipv6txbytesrateField;
            }
            set {
                this.ipv6txbytesrateField = value;
            }
        }

        public ulong ipv6toticmpnarx {
            get {
                return this.ipv6toticmpnarxField;
            }
            set {
                this.ipv6toticmpnarxField = value;
            }
        }

        public uint ipv6icmpnarxrate {
            get {
                return this.ipv6icmpnarxrateField;
            }
            set {
                this.ipv6icmpnarxrateField = value;
            }
        }

        public ulong ipv6toticmpnsrx {
            get {
                return this.ipv6toticmpnsrxField;
            }
            set {
                this.ipv6toticmpnsrxField = value;
            }
        }

        public uint ipv6icmpnsrxrate {
            get {
                return this.ipv6icmpnsrxrateField;
            }
            set {
                this.ipv6icmpnsrxrateField = value;
            }
        }

        public ulong ipv6toticmpnatx {
            get {
                return this.ipv6toticmpnatxField;
            }
            set {
                this.ipv6toticmpnatxField = value;
            }
        }

        public uint ipv6icmpnatxrate {
            get {
                return this.ipv6icmpnatxrateField;
            }
            set {
                this.ipv6icmpnatxrateField = value;
            }
        }

        public ulong ipv6toticmpnstx {
            get {
                return this.ipv6toticmpnstxField;
            }
            set {
                this.ipv6toticmpnstxField = value;
            }
        }

        public uint ipv6icmpnstxrate {
            get {
                return this.ipv6icmpnstxrateField;
            }
            set {
                this.ipv6icmpnstxrateField = value;
            }
        }

        public ulong ipv6toticmprarx {
            get {
                return this.ipv6toticmprarxField;
            }
            set {
                this.ipv6toticmprarxField = value;
            }
        }

        public uint ipv6icmprarxrate {
            get {
                return this.ipv6icmprarxrateField;
            }
            set {
                this.ipv6icmprarxrateField = value;
            }
        }

        public ulong ipv6toticmprstx {
            get {
                return this.ipv6toticmprstxField;
            }
            set {
                this.ipv6toticmprstxField = value;
            }
        }

        public uint ipv6icmprstxrate {
            get {
                return this.ipv6icmprstxrateField;
            }
            set {
                this.ipv6icmprstxrateField = value;
            }
        }

        public ulong ipv6toticmprx {
            get {
                return this.ipv6toticmprxField;
            }
            set {
                this.ipv6toticmprxField = value;
            }
        }

        public uint ipv6icmprxrate {
            get {
                return this.ipv6icmprxrateField;
            }
            set {
                this.ipv6icmprxrateField = value;
            }
        }

        public ulong ipv6toticmptx {
            get {
                return this.ipv6toticmptxField;
            }
            set {
                this.ipv6toticmptxField = value;
            }
        }

        public uint ipv6icmptxrate {
            get {
                return this.ipv6icmptxrateField;
            }
            set {
                this.ipv6icmptxrateField = value;
            }
        }

        public ulong ipv6errrxhdr {
            get {
                return this.ipv6errrxhdrField;
            }
            set {
                this.ipv6errrxhdrField = value;
            }
        }

        public ulong ipv6errrxpkt {
            get {
                return this.ipv6errrxpktField;
            }
            set {
                this.ipv6errrxpktField = value;
            }
        }

        public ulong ipv6nextheadererr {
            get {
                return this.ipv6nextheadererrField;
            }
            set {
                this.ipv6nextheadererrField = value;
            }
        }

        public ulong ipv6badcksum {
            get {
                return this.ipv6badcksumField;
            }
            set {
                this.ipv6badcksumField = value;
            }
        }

        public ulong icmpv6error {
            get {
                return this.icmpv6errorField;
            }
            set {
                this.icmpv6errorField = value;
            }
        }

        public ulong icmpv6unspt {
            get {
                return this.icmpv6unsptField;
            }
            set {
                this.icmpv6unsptField = value;
            }
        }

        public ulong icmpv6rtthsld {
            get {
                return this.icmpv6rtthsldField;
            }
            set {
                this.icmpv6rtthsldField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public class statprotocolipv6Result
    {

        private uint rcField;

        private string messageField;

        private protocolipv6stats[] listField;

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

        public protocolipv6stats[] List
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public  class protocolicmpstats {
        private ulong icmptotrxpktsField;

        private uint icmprxpktsrateField;

        private ulong icmptotrxbytesField;

        private uint icmprxbytesrateField;

        private ulong icmptottxpktsField;

        private uint icmptxpktsrateField;

        private ulong icmptottxbytesField;

        private uint icmptxbytesrateField;

        private ulong icmptotrxechoreplyField;

        private uint icmprxechoreplyrateField;

        private ulong icmptottxechoreplyField;

        private uint icmptxechoreplyrateField;

        private ulong icmptotrxechoField;

        private uint icmprxechorateField;

        private uint icmpcurratethresholdField;

        private ulong icmptotportunreachablerxField;

        private ulong icmptotportunreachabletxField;

        private ulong icmptotneedfragrxField;

        private ulong icmptotthresholdexceedsField;

        private ulong icmptotpktsdroppedField;

        private ulong icmptotbadchecksumField;

        private ulong icmptotnonfirstipfragField;

        private ulong icmptotinvalidbodylenField;

        private ulong icmptotnotcpconnField;

        private ulong icmptotnoudpconnField;

        private ulong icmptotinvalidtcpseqnoField;

        private ulong icmptotinvalidnextmtuvalField;

        private ulong icmptotbignextmtuField;

        private ulong icmptotinvalidprotocolField;

        private ulong icmptotbadpmtuipchecksumField;

        private ulong icmptotpmtunolinkField;

        private ulong icmptotpmtudiscoverydisabledField;

        public ulong icmptotrxpkts {
            get {
                return this.icmptotrxpktsField;
            }
            set {
                this.icmptotrxpktsField = value;
            }
        }

        public uint icmprxpktsrate {
            get {
                return this.icmprxpktsrateField;
            }
            set {
                this.icmprxpktsrateField = value;
            }
        }

        public ulong icmptotrxbytes {
            get {
                return this.icmptotrxbytesField;
            }
            set {
                this.icmptotrxbytesField = value;
            }
        }

        public uint icmprxbytesrate {
            get {
                return this.icmprxbytesrateField;
            }
            set {
                this.icmprxbytesrateField = value;
            }
        }

        public ulong icmptottxpkts {
            get {
                return this.icmptottxpktsField;
            }
            set {
                this.icmptottxpktsField = value;
            }
        }

        public uint icmptxpktsrate {
            get {
                return this.icmptxpktsrateField;
            }
            set {
                this.icmptxpktsrateField = value;
            }
        }

        public ulong icmptottxbytes {
            get {
                return this.icmptottxbytesField;
            }
            set {
                this.icmptottxbytesField = value;
            }
        }

        public uint icmptxbytesrate {
            get {
                return this.icmptxbytesrateField;
            }
            set {
                this.icmptxbytesrateField = value;
            }
        }

        public ulong icmptotrxechoreply {
            get {
                return this.icmptotrxechoreplyField;
            }
            set {
                this.icmptotrxechoreplyField = value;
            }
        }

        public uint icmprxechoreplyrate {
            get {
                return this.icmprxechoreplyrateField;
            }
            set {
                this.icmprxechoreplyrateField = value;
            }
        }

        public ulong icmptottxechoreply {
            get {
                return this.icmptottxechoreplyField;
            }
            set {
                this.icmptottxechoreplyField = value;
            }
        }

        public uint icmptxechoreplyrate {
            get {
                return this.icmptxechoreplyrateField;
            }
            set {
                this.icmptxechoreplyrateField = value;
            }
        }

        public ulong icmptotrxecho {
            get {
                return this.icmptotrxechoField;
            }
            set {
                this.icmptotrxechoField = value;
            }
        }

        public uint icmprxechorate {
            get {
                return this.icmprxechorateField;
            }
            set {
                this.icmprxechorateField = value;
            }
        }

        public uint icmpcurratethreshold {
            get {
                return this.icmpcurratethresholdField;
            }
            set {
                this.icmpcurratethresholdField = value;
            }
        }

        public ulong icmptotportunreachablerx {
            get {
                return this.icmptotportunreachablerxField;
            }
            set {
                this.icmptotportunreachablerxField = value;
            }
        }

        public ulong icmptotportunreachabletx {
            get {
                return this.icmptotportunreachabletxField;
            }
            set {
                this.icmptotportunreachabletxField = value;
            }
        }

        public ulong icmptotneedfragrx {
            get {
                return this.icmptotneedfragrxField;
            }
            set {
                this.icmptotneedfragrxField = value;
            }
        }

        public ulong icmptotthresholdexceeds {
            get {
                return this.icmptotthresholdexceedsField;
            }
            set {
                this.icmptotthresholdexceedsField = value;
            }
        }

        public ulong icmptotpktsdropped {
            get {
                return this.icmptotpktsdroppedField;
            }
            set {
                this.icmptotpktsdroppedField = value;
            }
        }

        public ulong icmptotbadchecksum {
            get {
                return this.icmptotbadchecksumField;
            }
            set {
                this.icmptotbadchecksumField = value;
            }
        }

        public ulong icmptotnonfirstipfrag {
            get {
                return this.icmptotnonfirstipfragField;
            }
            set {
                this.icmptotnonfirstipfragField = value;
            }
        }

        public ulong icmptotinvalidbodylen {
            get {
                return this.icmptotinvalidbodylenField;
            }
            set {
                this.icmptotinvalidbodylenField = value;
            }
        }

        public ulong icmptotnotcpconn {
            get {
                return this.icmptotnotcpconnField;
            }
            set {
                this.icmptotnotcpconnField = value;
            }
        }

        public ulong icmptotnoudpconn {
            get {
                return this.icmptotnoudpconnField;
            }
            set {
                this.icmptotnoudpconnField = value;
            }
        }

        public ulong icmptotinvalidtcpseqno {
            get {
                return this.icmptotinvalidtcpseqnoField;
            }
            set {
                this.icmptotinvalidtcpseqnoField = value;
            }
        }

        public ulong icmptotinvalidnextmtuval {
            get {
                return this.icmptotinvalidnextmtuvalField;
            }
            set {
                this.icmptotinvalidnextmtuvalField = value;
            }
        }

        public ulong icmptotbignextmtu {
            get {
                return this.icmptotbignextmtuField;
            }
            set {
                this.icmptotbignextmtuField = value;
            }
        }

        public ulong icmptotinvalidprotocol {
            get {
                return this.icmptotinvalidprotocolField;
            }
            set {
                this.icmptotinvalidprotocolField = value;
            }
        }

        public ulong icmptotbadpmtuipchecksum {
            get {
                return this.icmptotbadpmtuipchecksumField;
            }
            set {
                this.icmptotbadpmtuipchecksumField = value;
            }
        }

        public ulong icmptotpmtunolink {
            get {
                return this.icmptotpmtunolinkField;
            }
            set {
                this.icmptotpmtunolinkField = value;
            }
        }

        public ulong icmptotpmtudiscoverydisabled {
            get {
                return this.icmptotpmtudiscoverydisabledField;
            }
            set {
                this.icmptotpmtudiscoverydisabledField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public class statprotocolicmpResult
    {

        private uint rcField;

        private string messageField;

        private protocolicmpstats[] listField;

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

        public protocolicmpstats[] List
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public  class protocolhttpstats {
        private ulong httptotrequestsField;

        private uint httprequestsrateField;

        private ulong httptotresponsesField;

        private uint httpresponsesrateField;

        private ulong httptotrxrequestbytesField;

        private uint httprxrequestbytesrateField;

        private ulong httptotrxresponsebytesField;

        private uint httprxresponsebytesrateField;

        private ulong httptotgetsField;

        private uint httpgetsrateField;

        private ulong httptotpostsField;

        private uint httppostsrateField;

        private ulong httptotothersField;

        private uint httpothersrateField;

        private ulong httptot10requestsField;

        private uint http10requestsrateField;

        private ulong httptot11requestsField;

        private uint http11requestsrateField;

        private ulong httptotclenrequestsField;

        private uint httpclenrequestsrateField;

        private ulong httptotchunkedrequestsField;

        private uint httpchunkedrequestsrateField;

        private ulong httptot10responsesField;

        private uint http10responsesrateField;

        private ulong httptot11responsesField;

        private uint http11responsesrateField;

        private ulong httptotclenresponsesField;

        private uint httpclenresponsesrateField;

        private ulong httptotchunkedresponsesField;

        private uint httpchunkedresponsesrateField;

        private ulong httperrnoreusemultipartField;

        private uint httperrnoreusemultipartrateField;

        private ulong httptotnoclenchunkresponsesField;

        private uint httpnoclenchunkresponsesrateField;

        private ulong httperrincompleteheadersField;

        private ulong httperrincompleterequestsField;

        private uint httperrincompleterequestsrateField;

        private ulong httperrincompleteresponsesField;

        private uint httperrincompleteresponsesrateField;

        private ulong httperrlargecontentField;

        private ulong httperrlargechunkField;

        private ulong httperrlargectlenField;

        public ulong httptotrequests {
            get {
                return this.httptotrequestsField;
            }
            set {
                this.httptotrequestsField = value;
            }
        }

        public uint httprequestsrate {
            get {
                return this.httprequestsrateField;
            }
            set {
                this.httprequestsrateField = value;
            }
        }

        public ulong httptotresponses {
            get {
                return this.httptotresponsesField;
            }
            set {
                this.httptotresponsesField = value;
            }
        }

        public uint httpresponsesrate {
            get {
                return this.httpresponsesrateField;
            }
            set {
                this.httpresponsesrateField = value;
            }
        }

        public ulong httptotrxrequestbytes {
            get {
                return this.httptotrxrequestbytesField;
            }
            set {
                this.httptotrxrequestbytesField = value;
            }
        }

        public uint httprxrequestbytesrate {
            get {
                return this.httprxrequestbytesrateField;
            }
            set {
                this.httprxrequestbytesrateField = value;
            }
        }

        public ulong httptotrxresponsebytes {
            get {
                return this.httptotrxresponsebytesField;
            }
            set {
                this.httptotrxresponsebytesField = value;
            }
        }

        public uint httprxresponsebytesrate {
            get {
                return this.httprxresponsebytesrateField;
            }
            set {
                this.httprxresponsebytesrateField = value;
            }
        }

        public ulong httptotgets {
            get {
                return this.httptotgetsField;
            }
            set {
                this.httptotgetsField = value;
            }
        }

        public uint httpgetsrate {
            get {
                return this.httpgetsrateField;
            }
            set {
                this.httpgetsrateField = value;
            }
        }

        public ulong httptotposts {
            get {
                return this.httptotpostsField;
            }
            set {
                this.httptotpostsField = value;
            }
        }

        public uint httppostsrate {
            get {
                return this.httppostsrateField;
            }
            set {
                this.httppostsrateField = value;
            }
        }

        public ulong httptotothers {
            get {
                return this.httptotothersField;
            }
            set {
                this.httptotothersField = value;
            }
        }

        public uint httpothersrate {
            get {
                return this.httpothersrateField;
            }
            set {
                this.httpothersrateField = value;
            }
        }

        public ulong httptot10requests {
            get {
                return this.httptot10requestsField;
            }
            set {
                this.httptot10requestsField = value;
            }
        }

        public uint http10requestsrate {
            get {
                return this.http10requestsrateField;
            }
            set {
                this.http10requestsrateField = value;
            }
        }

        public ulong httptot11requests {
            get {
                return this.httptot11requestsField;
            }
            set {
                this.httptot11requestsField = value;
            }
        }

        public uint http11requestsrate {
            get {
                return this.http11requestsrateField;
            }
            set {
                this.http11requestsrateField = value;
            }
        }

        public ulong httptotclenrequests {
            get {
                return this.httptotclenrequestsField;
            }
            set {
                this.httptotclenrequestsField = value;
            }
        }

        public uint httpclenrequestsrate {
            get {
                return this.httpclenrequestsrateField;
            }
            set {
                this.httpclenrequestsrateField = value;
            }
        }

        public ulong httptotchunkedrequests {
            get {
                return this.httptotchunkedrequestsField;
            }
            set {
                this.httptotchunkedrequestsField = value;
            }
        }

        public uint httpchunkedrequestsrate {
            get {
                return this.httpchunkedrequestsrateField;
            }
            set {
                this.httpchunkedrequestsrateField = value;
            }
        }

        public ulong httptot10responses {
            get {
                return this.httptot10responsesField;
            }
            set {
                this.httptot10responsesField = value;
            }
        }

        public uint http10responsesrate {
            get {
                return this.http10responsesrateField;
            }
            set {
                this.http10responsesrateField = value;
            }
        }

        public ulong httptot11responses {
            get {
                return this.httptot11responsesField;
            }
            set {
                this.httptot11responsesField = value;
            }
        }

        public uint http11responsesrate {
            get {
                return this.http11responsesrateField;
            }
            set {
                this.http11responsesrateField = value;
            }
        }

        public ulong httptotclenresponses {
            get {
                return this.httptotclenresponsesField;
            }
            set {
                this.httptotclenresponsesField = value;
            }
        }

        public uint httpclenresponsesrate {
            get {
                return this.httpclenresponsesrateField;
            }
            set {
                this.httpclenresponsesrateField = value;
            }
        }

        public ulong httptotchunkedresponses {
            get {
                return this.httptotchunkedresponsesField;
            }
            set {
                this.httptotchunkedresponsesField = value;
            }
        }

        public uint httpchunkedresponsesrate {
            get {
                return this.httpchunkedresponsesrateField;
            }
            set {
                this.httpchunkedresponsesrateField = value;
            }
        }

        public ulong httperrnoreusemultipart {
            get {
                return this.httperrnoreusemultipartField;
            }
            set {
                this.httperrnoreusemultipartField = value;
            }
        }

        public uint httperrnoreusemultipartrate {
            get {
                return this.httperrnoreusemultipartrateField;
            }
            set {
                this.httperrnoreusemultipartrateField = value;
            }
        }

        public ulong httptotnoclenchunkresponses {
            get {
                return this.httptotnoclenchunkresponsesField;
            }
            set {
                this.httptotnoclenchunkresponsesField = value;
            }
        }

        public uint httpnoclenchunkresponsesrate {
            get {
                return this.httpnoclenchunkresponsesrateField;
            }
            set {
                this.httpnoclenchunkresponsesrateField = value;
            }
        }

        public ulong httperrincompleteheaders {
            get {
                return this.httperrincompleteheadersField;
            }
            set {
                this.httperrincompleteheadersField = value;
            }
        }

        public ulong httperrincompleterequests {
            get {
                return this.httperrincompleterequestsField;
            }
            set {
                this.httperrincompleterequestsField = value;
            }
        }

        public uint httperrincompleterequestsrate {
            get {
                return this.httperrincompleterequestsrateField;
            }
            set {
                this.httperrincompleterequestsrateField = value;
            }
        }

        public ulong httperrincompleteresponses {
            get {
                return this.httperrincompleteresponsesField;
            }
            set {
                this.httperrincompleteresponsesField = value;
            }
        }

        public uint httperrincompleteresponsesrate {
            get {
                return this.httperrincompleteresponsesrateField;
            }
            set {
                this.httperrincompleteresponsesrateField = value;
            }
        }

        public ulong httperrlargecontent {
            get {
                return this.httperrlargecontentField;
            }
            set {
                this.httperrlargecontentField = value;
            }
        }

        public ulong httperrlargechunk {
            get {
                return this.httperrlargechunkField;
            }
            set {
                this.httperrlargechunkField = value;
            }
        }

        public ulong httperrlargectlen {
            get {
                return this.httperrlargectlenField;
            }
            set {
                this.httperrlargectlenField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "urn:NSConfig")]
    public class statprotocolhttpResult
    {

        private uint rcField;

        private string messageField;

        private protocolhttpstats[] listField;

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

        public protocolhttpstats[] List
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
