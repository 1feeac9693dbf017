namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class sslstats {
        
        private uint sslcardsField;
        
        private uint sslnumcardsupField;
        
        private uint sslenginestatusField;
        
        private ulong ssltotsessionsField;
        
        private uint sslsessionsrateField;
        
        private ulong ssltottransactionsField;
        
        private uint ssltransactionsrateField;
        
        private ulong ssltotsslv2transactionsField;
        
        private uint sslsslv2transactionsrateField;
        
        private ulong ssltotsslv3transactionsField;
        
        private uint sslsslv3transactionsrateField;
        
        private ulong ssltottlsv1transactionsField;
        
        private uint ssltlsv1transactionsrateField;
        
        private ulong ssltotsslv2sessionsField;
        
        private uint sslsslv2sessionsrateField;
        
        private ulong ssltotsslv3sessionsField;
        
        private uint sslsslv3sessionsrateField;
        
        private ulong ssltottlsv1sessionsField;
        
        private uint ssltlsv1sessionsrateField;
        
        private ulong ssltotnewsessionsField;
        
        private uint sslnewsessionsrateField;
        
        private ulong ssltotsessionmissField;
        
        private uint sslsessionmissrateField;
        
        private ulong ssltotsessionhitsField;
        
        private uint sslsessionhitsrateField;
        
        private ulong sslbetotsessionsField;
        
        private uint sslbesessionsrateField;
        
        private ulong sslbetotsslv3sessionsField;
        
        private uint sslbesslv3sessionsrateField;
        
        private ulong sslbetottlsv1sessionsField;
        
        private uint sslbetlsv1sessionsrateField;
        
        private ulong sslbetotsessionmultiplexattemptsField;
        
        private uint sslbesessionmultiplexattemptsrateField;
        
        private ulong sslbetotsessionmultiplexattemptsuccessField;
        
        private uint sslbesessionmultiplexattemptsuccessrateField;
        
        private ulong sslbetotsessionmultiplexattemptfailsField;
        
        private uint sslbesessionmultiplexattemptfailsrateField;
        
        private ulong ssltotencField;
        
        private uint sslencrateField;
        
        private ulong ssltotdecField;
        
        private uint ssldecrateField;
        
        private ulong ssltotrenegsessionsField;
        
        private uint sslrenegsessionsrateField;
        
        private ulong ssltotsslv3renegsessionsField;
        
        private uint sslsslv3renegsessionsrateField;
        
        private ulong ssltottlsv1renegsessionsField;
        
        private uint ssltlsv1renegsessionsrateField;
        
        private ulong ssltotrsa512keyexchangesField;
        
        private uint sslrsa512keyexchangesrateField;
        
        private ulong ssltotrsa1024keyexchangesField;
        
        private uint sslrsa1024keyexchangesrateField;
        
        private ulong ssltotrsa2048keyexchangesField;
        
        private uint sslrsa2048keyexchangesrateField;
        
        private ulong ssltotdh512keyexchangesField;
        
        private uint ssldh512keyexchangesrateField;
        
        private ulong ssltotdh1024keyexchangesField;
        
        private uint ssldh1024keyexchangesrateField;
        
        private ulong ssltotdh2048keyexchangesField;
        
        private uint ssldh2048keyexchangesrateField;
        
        private ulong ssltot40bitrc4ciphersField;
        
        private uint ssl40bitrc4ciphersrateField;
        
        private ulong ssltot56bitrc4ciphersField;
        
        private uint ssl56bitrc4ciphersrateField;
        
        private ulong ssltot64bitrc4ciphersField;
        
        private uint ssl64bitrc4ciphersrateField;
        
        private ulong ssltot128bitrc4ciphersField;
        
        private uint ssl128bitrc4ciphersrateField;
        
        private ulong ssltot40bitdesciphersField;
        
        private uint ssl40bitdesciphersrateField;
        
        private ulong ssltot56bitdesciphersField;
        
        private uint ssl56bitdesciphersrateField;
        
        private ulong ssltot168bit3desciphersField;
        
        private uint ssl168bit3desciphersrateField;
        
        private ulong ssltotcipheraes128Field;
        
        private uint sslcipheraes128rateField;
        
        private ulong ssltotcipheraes256Field;
        
        private uint sslcipheraes256rateField;
        
        private ulong ssltot40bitrc2ciphersField;
        
        private uint ssl40bitrc2ciphersrateField;
        
        private ulong ssltot56bitrc2ciphersField;
        
        private uint ssl56bitrc2ciphersrateField;
        
        private ulong ssltot128bitrc2ciphersField;
        
        private uint ssl128bitrc2ciphersrateField;
        
        private ulong ssltot128bitideaciphersField;
        
        private uint ssl128bitideaciphersrateField;
        
        private ulong ssltotnullciphersField;
        
        private uint sslnullciphersrateField;
        
        private ulong ssltotmd5macField;
        
        private uint sslmd5macrateField;
        
        private ulong ssltotshamacField;
        
        private uint sslshamacrateField;
        
        private ulong ssltotsslv2handshakesField;
        
        private uint sslsslv2handshakesrateField;
        
        private ulong ssltotsslv3handshakesField;
        
        private uint sslsslv3handshakesrateField;
        
        private ulong ssltottlsv1handshakesField;
        
        private uint ssltlsv1handshakesrateField;
        
        private ulong ssltotsslv2clientauthenticationsField;
        
        private uint sslsslv2clientauthenticationsrateField;
        
        private ulong ssltotsslv3clientauthenticationsField;
        
        private uint sslsslv3clientauthenticationsrateField;
        
        private ulong ssltottlsv1clientauthenticationsField;
        
        private uint ssltlsv1clientauthenticationsrateField;
        
        private ulong ssltotrsaauthorizationsField;
        
        private uint sslrsaauthorizationsrateField;
        
        private ulong ssltotdhauthorizationsField;
        
        private uint ssldhauthorizationsrateField;
        
        private ulong ssltotdssauthorizationsField;
        
        private uint ssldssauthorizationsrateField;
        
        private ulong ssltotnullauthorizationsField;
        
        private uint sslnullauthorizationsrateField;
        
        private ulong ssltotbkendsessionrenegotiateField;
        
        private uint sslbkendsessionrenegotiaterateField;
        
        private ulong ssltotbkendsslv3renegoField;
        
        private uint sslbkendsslv3renegorateField;
        
        private ulong ssltotbkendtlsvlrenegoField;
        
        private uint sslbkendtlsvlrenegorateField;
        
        private ulong sslbetotrsa512keyexchangesField;
        
        private uint sslbersa512keyexchangesrateField;
        
        private ulong sslbetotrsa1024keyexchangesField;
        
        private uint sslbersa1024keyexchangesrateField;
        
        private ulong sslbetotrsa2048keyexchangesField;
        
        private uint sslbersa2048keyexchangesrateField;
        
        private ulong sslbetotdh512keyexchangesField;
        
        private uint sslbedh512keyexchangesrateField;
        
        private ulong sslbetotdh1024keyexchangesField;
        
        private uint sslbedh1024keyexchangesrateField;
        
        private ulong sslbetotdh2048keyexchangesField;
        
        private uint sslbedh2048keyexchangesrateField;
        
        private ulong sslbetot40bitrc4ciphersField;
        
        private uint sslbe40bitrc4ciphersrateField;
        
        private ulong sslbetot56bitrc4ciphersField;
        
        private uint sslbe56bitrc4ciphersrateField;
        
        private ulong sslbetot64bitrc4ciphersField;
        
        private uint sslbe64bitrc4ciphersrateField;
        
        private ulong sslbetot128bitrc4ciphersField;
        
        private uint sslbe128bitrc4ciphersrateField;
        
        private ulong sslbetot40bitdesciphersField;
        
        private uint sslbe40bitdesciphersrateField;
        
        private ulong sslbetot56bitdesciphersField;
        
        private uint sslbe56bitdesciphersrateField;
        
        private ulong sslbetot168bit3desciphersField;
        
        private uint sslbe168bit3desciphersrateField;
        
        private ulong ssltotbkendcipheraes128Field;
        
        private uint sslbkendcipheraes128rateField;
        
        private ulong ssltotbkendcipheraes256Field;
        
        private uint sslbkendcipheraes256rateField;
        
        private ulong sslbetot40bitrc2ciphersField;
        
        private uint sslbe40bitrc2ciphersrateField;
        
        private ulong sslbetot56bitrc2ciphersField;
        
        private uint sslbe56bitrc2ciphersrateField;
        
        private ulong sslbetot128bitrc2ciphersField;
        
        private uint sslbe128bitrc2ciphersrateField;
        
        private ulong sslbetot128bitideaciphersField;
        
        private uint sslbe128bitideaciphersrateField;
        
        private ulong sslbetotnullciphersField;
        
        private uint sslbenullciphersrateField;
        
        private ulong sslbetotmd5macField;
        
        private uint sslbemd5macrateField;
        
        private ulong sslbetotshamacField;
        
        private uint sslbeshamacrateField;
        
        private ulong sslbetotsslv3handshakesField;
        
        private uint sslbesslv3handshakesrateField;
        
        private ulong sslbetottlsv1handshakesField;
        
        private uint sslbetlsv1handshakesrateField;
        
        private ulong sslbetotsslv3clientauthenticationsField;
        
        private uint sslbesslv3clientauthenticationsrateField;
        
        private ulong sslbetottlsv1clientauthenticationsField;
        
        private uint sslbetlsv1clientauthenticationsrateField;
        
        private ulong sslbetotrsaauthorizationsField;
        
        private uint sslbersaauthorizationsrateField;
        
        private ulong sslbetotdhauthorizationsField;
        
        private uint sslbedhauthorizationsrateField;
        
        private ulong sslbetotdssauthorizationsField;
        
        private uint sslbedssauthorizationsrateField;
        
        private ulong sslbetotnullauthorizationsField;
        
        private uint sslbenullauthorizationsrateField;
        
        private ulong ssltotoffloadrsakeyexchangesField;
        
        private uint ssloffloadrsakeyexchangesrateField;
        
        private ulong ssltotoffloadsignrsaField;
        
        private uint ssloffloadsignrsarateField;
        
        private ulong ssltotoffloaddhkeyexchangesField;
        
        private uint ssloffloaddhkeyexchangesrateField;
        
        private ulong ssltotoffloadbulkrc4Field;
        
        private uint ssloffloadbulkrc4rateField;
        
        private ulong ssltotoffloadbulkdesField;
        
        private uint ssloffloadbulkdesrateField;
        
        private ulong ssltotoffloadbulkaesField;
        
        private uint ssloffloadbulkaesrateField;
        
        private ulong ssltotenchwField;
        
        private uint sslenchwrateField;
        
        private ulong ssltotencswField;
        
        private uint sslencswrateField;
        
        private ulong ssltotencfeField;
        
        private uint sslencferateField;
        
        private ulong ssltothwencfeField;
        
        private uint sslhwencferateField;
        
        private ulong ssltotswencfeField;
        
        private uint sslswencferateField;
        
        private ulong ssltotencbeField;
        
        private uint sslencberateField;
        
        private ulong ssltothwencbeField;
        
        private uint sslhwencberateField;
        
        private ulong ssltotswencbeField;
        
        private uint sslswencberateField;
        
        private ulong ssltotdechwField;
        
        private uint ssldechwrateField;
        
        private ulong ssltotdecswField;
        
        private uint ssldecswrateField;
        
        private ulong ssltotdecfeField;
        
        private uint ssldecferateField;
        
        private ulong ssltothwdecfeField;
        
        private uint sslhwdecferateField;
        
        private ulong ssltotswdecfeField;
        
        private uint sslswdecferateField;
        
        private ulong ssltotdecbeField;
        
        private uint ssldecberateField;
        
        private ulong ssltothwdecbeField;
        
        private uint sslhwdecberateField;
        
        private ulong ssltotswdecbeField;
        
        private uint sslswdecberateField;
        
        private uint sslcardstatusField;
        
        private ulong sslbemaxmultiplexedsessionsField;
        
        private uint sslbemaxmultiplexedsessionsrateField;
        
        public uint sslcards {
            get {
                return this.sslcardsField;
            }
            set {
                this.sslcardsField = value;
            }
        }
        
        public uint sslnumcardsup {
            get {
                return this.sslnumcardsupField;
            }
            set {
                this.sslnumcardsupField = value;
            }
        }
        
        public uint sslenginestatus {
            get {
                return this.sslenginestatusField;
            }
            set {
                this.sslenginestatusField = value;
            }
        }
        
        public ulong ssltotsessions {
            get {
                return this.ssltotsessionsField;
            }
            set {
                this.ssltotsessionsField = value;
            }
        }
        
        public uint sslsessionsrate {
            get {
                return this.sslsessionsrateField;
            }
            set {
                this.sslsessionsrateField = value;
            }
        }
        
        public ulong ssltottransactions {
            get {
                return this.ssltottransactionsField;
            }
            set {
                this.ssltottransactionsField = value;
            }
        }
        
        public uint ssltransactionsrate {
            get {
                return this.ssltransactionsrateField;
            }
            set {
                this.ssltransactionsrateField = value;
            }
        }
        
        public ulong ssltotsslv2transactions {
            get {
                return this.ssltotsslv2transactionsField;
            }
            set {
                this.ssltotsslv2transactionsField = value;
            }
        }
        
        public uint sslsslv2transactionsrate {
            get {
                return this.sslsslv2transactionsrateField;
            }
            set {
                this.sslsslv2transactionsrateField = value;
            }
        }
        
        public ulong ssltotsslv3transactions {
            get {
                return this.ssltotsslv3transactionsField;
            }
            set {
                this.ssltotsslv3transactionsField = value;
            }
        }
        
        public uint sslsslv3transactionsrate {
            get {
                return this.sslsslv3transactionsrateField;
            }
            set {
                this.sslsslv3transactionsrateField = value;
            }
        }
        
        public ulong ssltottlsv1transactions {
            get {
                return this.ssltottlsv1transactionsField;
            }
            set {
                this.ssltottlsv1transactionsField = value;
            }
        }
        
        public uint ssltlsv1transactionsrate {
            get {
                return this.ssltlsv1transactionsrateField;
            }
            set {
                this.ssltlsv1transactionsrateField = value;
            }
        }
        
        public ulong ssltotsslv2sessions {
            get {
                return this.ssltotsslv2sessionsField;
            }
            set {
                this.ssltotsslv2sessionsField = value;
            }
        }
        
        public uint sslsslv2sessionsrate {
            get {
                return this.sslsslv2sessionsrateField;
            }
            set {
                this.sslsslv2sessionsrateField = value;
            }
        }
        
        public ulong ssltotsslv3sessions {
            get {
                return this.ssltotsslv3sessionsField;
            }
            set {
                this.ssltotsslv3sessionsField = value;
            }
        }
        
        public uint sslsslv3sessionsrate {
            get {
                return this.sslsslv3sessionsrateField;
            }
            set {
                this.sslsslv3sessionsrateField = value;
            }
        }
        
        public ulong ssltottlsv1sessions {
            get {
                return this.ssltottlsv1sessionsField;
            }
            set {
                this.ssltottlsv1sessionsField = value;
            }
        }
        
        public uint ssltlsv1sessionsrate {
            get {
                return this.ssltlsv1sessionsrateField;
            }
            set {
                this.ssltlsv1sessionsrateField = value;
            }
        }
        
        public ulong ssltotnewsessions {
            get {
                return this.ssltotnewsessionsField;
            }
            set {
                this.ssltotnewsessionsField = value;
            }
        }
        
        public uint sslnewsessionsrate {
            get {
                return this.sslnewsessionsrateField;
            }
            set {
                this.sslnewsessionsrateField = value;
            }
        }
        
        public ulong ssltotsessionmiss {
            get {
                return this.ssltotsessionmissField;
            }
            set {
                this.ssltotsessionmissField = value;
            }
        }
        
        public uint sslsessionmissrate {
            get {
                return this.sslsessionmissrateField;
            }
            set {
                this.sslsessionmissrateField = value;
            }
        }
        
        public ulong ssltotsessionhits {
            get {
                return this.ssltotsessionhitsField;
            }
            set {
                this.ssltotsessionhitsField = value;
            }
        }
        
        public uint sslsessionhitsrate {
            get {
                return this.sslsessionhitsrateField;
            }
            set {
                this.sslsessionhitsrateField = value;
            }
        }
        
        public ulong sslbetotsessions {
            get {
                return this.sslbetotsessionsField;
            }
            set {
                this.sslbetotsessionsField = value;
            }
        }
        
        public uint sslbesessionsrate {
            get {
                return this.sslbesessionsrateField;
            }
            set {
                this.sslbesessionsrateField = value;
            }
        }
        
        public ulong sslbetotsslv3sessions {
            get {
                return this.sslbetotsslv3sessionsField;
            }
            set {
                this.sslbetotsslv3sessionsField = value;
            }
        }
        
        public uint sslbesslv3sessionsrate {
            get {
                return this.sslbesslv3sessionsrateField;
            }
            set {
                this.sslbesslv3sessionsrateField = value;
            }
        }
        
        public ulong sslbetottlsv1sessions {
            get {
                return this.sslbetottlsv1sessionsField;
            }
            set {
                this.sslbetottlsv1sessionsField = value;
            }
        }
        
        public uint sslbetlsv1sessionsrate {
            get {
                return this.sslbetlsv1sessionsrateField;
            }
            set {
                this.sslbetlsv1sessionsrateField = value;
            }
        }
        
        public ulong sslbetotsessionmultiplexattempts {
            get {
                return this.sslbetotsessionmultiplexattemptsField;
            }
            set {
                this.sslbetotsessionmultiplexattemptsField = value;
            }
        }
        
        public uint sslbesessionmultiplexattemptsrate {
            get {
                return this.sslbesessionmultiplexattemptsrateField;
            }
            set {
                this.sslbesessionmultiplexattemptsrateField = value;
            }
        }
        
        public ulong sslbetotsessionmultiplexattemptsuccess {
            get {
                return this.sslbetotsessionmultiplexattemptsuccessField;
            }
            set {
                this.sslbetotsessionmultiplexattemptsuccessField = value;
            }
        }
        
        public uint sslbesessionmultiplexattemptsuccessrate {
            get {
                return this.sslbesessionmultiplexattemptsuccessrateField;
            }
            set {
                this.sslbesessionmultiplexattemptsuccessrateField = value;
            }
        }
        
        public ulong sslbetotsessionmultiplexattemptfails {
            get {
                return this.sslbetotsessionmultiplexattemptfailsField;
            }
            set {
                this.sslbetotsessionmultiplexattemptfailsField = value;
            }
        }
        
        public uint sslbesessionmultiplexattemptfailsrate {
            get {
                return this.sslbesessionmultiplexattemptfailsrateField;
            }
            set {
                this.sslbesessionmultiplexattemptfailsrateField = value;
            }
        }
        
        public ulong ssltotenc {
            get {
                return this.ssltotencField;
            }
            set {
                this.ssltotencField = value;
            }
        }
        
        public uint sslencrate {
            get {
                return this.sslencrateField;
            }
            set {
                this.sslencrateField = value;
            }
        }
        
        public ulong ssltotdec {
            get {
                return this.ssltotdecField;
            }
            set {
                this.ssltotdecField = value;
            }
        }
        
        public uint ssldecrate {
            get {
                return this.ssldecrateField;
            }
            set {
                this.ssldecrateField = value;
            }
        }
        
        public ulong ssltotrenegsessions {
            get {
                return this.ssltotrenegsessionsField;
            }
            set {
                this.ssltotrenegsessionsField = value;
            }
        }
        
        public uint sslrenegsessionsrate {
            get {
                return this.sslrenegsessionsrateField;
            }
            set {
                this.sslrenegsessionsrateField = value;
            }
        }
        
        public ulong ssltotsslv3renegsessions {
            get {
                return this.ssltotsslv3renegsessionsField;
            }
            set {
                this.ssltotsslv3renegsessionsField = value;
            }
        }
        
        public uint sslsslv3renegsessionsrate {
            get {
                return this.sslsslv3renegsessionsrateField;
            }
            set {
                this.sslsslv3renegsessionsrateField = value;
            }
        }
        
        public ulong ssltottlsv1renegsessions {
            get {
                return this.ssltottlsv1renegsessionsField;
            }
            set {
                this.ssltottlsv1renegsessionsField = value;
            }
        }
        
        public uint ssltlsv1renegsessionsrate {
            get {
                return this.ssltlsv1renegsessionsrateField;
            }
            set {
                this.ssltlsv1renegsessionsrateField = value;
            }
        }
        
        public ulong ssltotrsa512keyexchanges {
            get {
                return this.ssltotrsa512keyexchangesField;
            }
            set {
                this.ssltotrsa512keyexchangesField = value;
            }
        }
        
        public uint sslrsa512keyexchangesrate {
            get {
                return this.sslrsa512keyexchangesrateField;
            }
            set {
                this.sslrsa512keyexchangesrateField = value;
            }
        }
        
        public ulong ssltotrsa1024keyexchanges {
            get {
                return this.ssltotrsa1024keyexchangesField;
            }
            set {
                this.ssltotrsa1024keyexchangesField = value;
            }
        }
        
        public uint sslrsa1024keyexchangesrate {
            get {
                return this.sslrsa1024keyexchangesrateField;
            }
            set {
                this.sslrsa1024keyexchangesrateField = value;
            }
        }
        
        public ulong ssltotrsa2048keyexchanges {
            get {
                return this.ssltotrsa2048keyexchangesField;
            }
            set {
                this.ssltotrsa2048keyexchangesField = value;
            }
        }
        
        public uint sslrsa2048keyexchangesrate {
            get {
                return this.sslrsa2048keyexchangesrateField;
            }
            set {
                this.sslrsa2048keyexchangesrateField = value;
            }
        }
        
        public ulong ssltotdh512keyexchanges {
            get {
                return this.ssltotdh512keyexchangesField;
            }
            set {
                this.ssltotdh512keyexchangesField = value;
            }
        }
        
        public uint ssldh512keyexchangesrate {
            get {
                return this.ssldh512keyexchangesrateField;
            }
            set {
                this.ssldh512keyexchangesrateField = value;
            }
        }
        
        public ulong ssltotdh1024keyexchanges {
            get {
                return this.ssltotdh1024keyexchangesField;
            }
            set {
                this.ssltotdh1024keyexchangesField = value;
            }
        }
        
        public uint ssldh1024keyexchangesrate {
            get {
                return this.ssldh1024keyexchangesrateField;
            }
            set {
                this.ssldh1024keyexchangesrateField = value;
            }
        }
        
        public ulong ssltotdh2048keyexchanges {
            get {
                return this.ssltotdh2048keyexchangesField;
            }
            set {
                this.ssltotdh2048keyexchangesField = value;
            }
        }
        
        public uint ssldh2048keyexchangesrate {
            get {
                return this.ssldh2048keyexchangesrateField;
            }
            set {
                this.ssldh2048keyexchangesrateField = value;
            }
        }
        
        public ulong ssltot40bitrc4ciphers {
            get {
                return this.ssltot40bitrc4ciphersField;
            }
            set {
                this.ssltot40bitrc4ciphersField = value;
            }
        }
        
        public uint ssl40bitrc4ciphersrate {
            get {
                return this.ssl40bitrc4ciphersrateField;
            }
            set {
                this.ssl40bitrc4ciphersrateField = value;
            }
        }
        
        public ulong ssltot56bitrc4ciphers {
            get {
                return this.ssltot56bitrc4ciphersField;
            }
            set {
                this.ssltot56bitrc4ciphersField = value;
            }
        }
        
        public uint ssl56bitrc4ciphersrate {
            get {
                return this.ssl56bitrc4ciphersrateField;
            }
            set {
                this.ssl56bitrc4ciphersrateField = value;
            }
        }
        
        public ulong ssltot64bitrc4ciphers {
            get {
                return this.ssltot64bitrc4ciphersField;
            }
            set {
                this.ssltot64bitrc4ciphersField = value;
            }
        }
        
        public uint ssl64bitrc4ciphersrate {
            get {
                return this.ssl64bitrc4ciphersrateField;
            }
            set {
                this.ssl64bitrc4ciphersrateField = value;
            }
        }
        
        public ulong ssltot128bitrc4ciphers {
            get {
                return this.ssltot128bitrc4ciphersField;
            }
            set {
                this.ssltot128bitrc4ciphersField = value;
            }
        }
        
        public uint ssl128bitrc4ciphersrate {
            get {
                return this.ssl128bitrc4ciphersrateField;
            }
            set {
                this.ssl128bitrc4ciphersrateField = value;
            }
        }
        
        public ulong ssltot40bitdesciphers {
            get {
                return this.ssltot40bitdesciphersField;
            }
            set {
                this.ssltot40bitdesciphersField = value;
            }
        }
        
        public uint ssl40bitdesciphersrate {
            get {
                return this.ssl40bitdesciphersrateField;
            }
            set {
                this.ssl40bitdesciphersrateField = value;
            }
        }
        
        public ulong ssltot56bitdesciphers {
            get {
                return this.ssltot56bitdesciphersField;
            }
            set {
                this.ssltot56bitdesciphersField = value;
            }
        }
        
        public uint ssl56bitdesciphersrate {
            get {
                return this.ssl56bitdesciphersrateField;
            }
            set {
                this.ssl56bitdesciphersrateField = value;
            }
        }
        
        public ulong ssltot168bit3desciphers {
            get {
                return this.ssltot168bit3desciphersField;
            }
            set {
                this.ssltot168bit3desciphersField = value;
            }
        }
        
        public uint ssl168bit3desciphersrate {
            get {
                return this.ssl168bit3desciphersrateField;
            }
            set {
                this.ssl168bit3desciphersrateField = value;
            }
        }
        
        public ulong ssltotcipheraes128 {
            get {
                return this.ssltotcipheraes128Field;
            }
            set {
                this.ssltotcipheraes128Field = value;
            }
        }
        
        public uint sslcipheraes128rate {
            get {
                return this.sslcipheraes128rateField;
            }
            set {
                this.sslcipheraes128rateField = value;
            }
        }
        
        public ulong ssltotcipheraes256 {
            get {
                return this.ssltotcipheraes256Field;
            }
            set {
                this.ssltotcipheraes256Field = value;
            }
        }
        
        public uint sslcipheraes256rate {
            get {
                return this.sslcipheraes256rateField;
            }
            set {
                this.sslcipheraes256rateField = value;
            }
        }
        
        public ulong ssltot40bitrc2ciphers {
            get {
                return this.ssltot40bitrc2ciphersField;
            }
            set {
                this.ssltot40bitrc2ciphersField = value;
            }
        }
        
        public uint ssl40bitrc2ciphersrate {
            get {
                return this.ssl40bitrc2ciphersrateField;
            }
            set {
                this.ssl40bitrc2ciphersrateField = value;
            }
        }
        
        public ulong ssltot56bitrc2ciphers {
            get {
                return this.ssltot56bitrc2ciphersField;
            }
            set {
                this.ssltot56bitrc2ciphersField = value;
            }
        }
        
        public uint ssl56bitrc2ciphersrate {
            get {
                return this.ssl56bitrc2ciphersrateField;
            }
            set {
                this.ssl56bitrc2ciphersrateField = value;
            }
        }
        
        public ulong ssltot128bitrc2ciphers {
            get {
                return this.ssltot128bitrc2ciphersField;
            }
            set {
                this.ssltot128bitrc2ciphersField = value;
            }
        }
        
        public uint ssl128bitrc2ciphersrate {
            get {
                return this.ssl128bitrc2ciphersrateField;
            }
            set {
                this.ssl128bitrc2ciphersrateField = value;
            }
        }
        
        public ulong ssltot128bitideaciphers {
            get {
                return this.ssltot128bitideaciphersField;
            }
            set {
                this.ssltot128bitideaciphersField = value;
            }
        }
        
        public uint ssl128bitideaciphersrate {
            get {
                return this.ssl128bitideaciphersrateField;
            }
            set {
                this.ssl128bitideaciphersrateField = value;
            }
        }
        
        public ulong ssltotnullciphers {
            get {
                return this.ssltotnullciphersField;
            }
            set {
                this.ssltotnullciphersField = value;
            }
        }
        
        public uint sslnullciphersrate {
            get {
                return this.sslnullciphersrateField;
            }
            set {
                this.sslnullciphersrateField = value;
            }
        }
        
        public ulong ssltotmd5mac {
            get {
                return this.ssltotmd5macField;
            }
            set {
                this.ssltotmd5macField = value;
            }
        }
        
        public uint sslmd5macrate {
            get {
                return this.sslmd5macrateField;
            }
            set {
                this.sslmd5macrateField = value;
            }
        }
        
        public ulong ssltotshamac {
            get {
                return this.ssltotshamacField;
            }
            set {
                this.ssltotshamacField = value;
            }
        }
        
        public uint sslshamacrate {
            get {
                return this.sslshamacrateField;
            }
            set {
                this.sslshamacrateField = value;
            }
        }
        
        public ulong ssltotsslv2handshakes {
            get {
                return this.ssltotsslv2handshakesField;
            }
            set {
                this.ssltotsslv2handshakesField = value;
            }
        }
        
        public uint sslsslv2handshakesrate {
            get {
                return this.sslsslv2handshakesrateField;
            }
            set {
                this.sslsslv2handshakesrateField = value;
            }
        }
        
        public ulong ssltotsslv3handshakes {
            get {
                return this.ssltotsslv3handshakesField;
            }
            set {
                this.ssltotsslv3handshakesField = value;
            }
        }
        
        public uint sslsslv3handshakesrate {
            get {
                return this.sslsslv3handshakesrateField;
            }
            set {
                this.sslsslv3handshakesrateField = value;
            }
        }
        
        public ulong ssltottlsv1handshakes {
            get {
                return this.ssltottlsv1handshakesField;
            }
            set {
                this.ssltottlsv1handshakesField = value;
            }
        }
        
        public uint ssltlsv1handshakesrate {
            get {
                return this.ssltlsv1handshakesrateField;
            }
            set {
                this.ssltlsv1handshakesrateField = value;
            }
        }
        
        public ulong ssltotsslv2clientauthentications {
            get {
                return this.ssltotsslv2clientauthenticationsField;
            }
            set {
                this.ssltotsslv2clientauthenticationsField = value;
            }
        }
        
        public uint sslsslv2clientauthenticationsrate {
            get {
                return this.sslsslv2clientauthenticationsrateField;
            }
            set {
                this.sslsslv2clientauthenticationsrateField = value;
            }
        }
        
        public ulong ssltotsslv3clientauthentications {
            get {
                return this.ssltotsslv3clientauthenticationsField;
            }
            set {
                this.ssltotsslv3clientauthenticationsField = value;
            }
        }
        
        public uint sslsslv3clientauthenticationsrate {
            get {
                return this.sslsslv3clientauthenticationsrateField;
            }
            set {
                this.sslsslv3clientauthenticationsrateField = value;
            }
        }
        
        public ulong ssltottlsv1clientauthentications {
            get {
                return this.ssltottlsv1clientauthenticationsField;
            }
            set {
                this.ssltottlsv1clientauthenticationsField = value;
            }
        }
        
        public uint ssltlsv1clientauthenticationsrate {
            get {
                return this.ssltlsv1clientauthenticationsrateField;
            }
            set {
                this.ssltlsv1clientauthenticationsrateField = value;
            }
        }
        
        public ulong ssltotrsaauthorizations {
            get {
                return this.ssltotrsaauthorizationsField;
            }
            set {
                this.ssltotrsaauthorizationsField = value;
            }
        }
        
        public uint sslrsaauthorizationsrate {
            get {
                return this.sslrsaauthorizationsrateField;
            }
            set {
                this.sslrsaauthorizationsrateField = value;
            }
        }
        
        public ulong ssltotdhauthorizations {
            get {
                return this.ssltotdhauthorizationsField;
            }
            set {
                this.ssltotdhauthorizationsField = value;
            }
        }
        
        public uint ssldhauthorizationsrate {
            get {
                return this.ssldhauthorizationsrateField;
            }
            set {
                this.ssldhauthorizationsrateField = value;
            }
        }
        
        public ulong ssltotdssauthorizations {
            get {
                return this.ssltotdssauthorizationsField;
            }
            set {
                this.ssltotdssauthorizationsField = value;
            }
        }
        
        public uint ssldssauthorizationsrate {
            get {
                return this.ssldssauthorizationsrateField;
            }
            set {
                this.ssldssauthorizationsrateField = value;
            }
        }
        
        public ulong ssltotnullauthorizations {
            get {
                return this.ssltotnullauthorizationsField;
            }
            set {
                this.ssltotnullauthorizationsField = value;
            }
        }
        
        public uint sslnullauthorizationsrate {
            get {
                return this.sslnullauthorizationsrateField;
            }
            set {
                this.sslnullauthorizationsrateField = value;
            }
        }
        
        public ulong ssltotbkendsessionrenegotiate {
            get {
                return this.ssltotbkendsessionrenegotiateField;
            }
            set {
                this.ssltotbkendsessionrenegotiateField = value;
            }
        }
        
        public uint sslbkendsessionrenegotiaterate {
            get {
                return this.sslbkendsessionrenegotiaterateField;
            }
            set {
                this.sslbkendsessionrenegotiaterateField = value;
            }
        }
        
        public ulong ssltotbkendsslv3renego {
            get {
                return this.ssltotbkendsslv3renegoField;
            }
            set {
                this.ssltotbkendsslv3renegoField = value;
            }
        }
        
        public uint sslbkendsslv3renegorate {
            get {
                return this.sslbkendsslv3renegorateField;
            }
            set {
                this.sslbkendsslv3renegorateField = value;
            }
        }
        
        public ulong ssltotbkendtlsvlrenego {
            get {
                return this.ssltotbkendtlsvlrenegoField;
            }
            set {
                this.ssltotbkendtlsvlrenegoField = value;
            }
        }
        
        public uint sslbkendtlsvlrenegorate {
            get {
                return this.sslbkendtlsvlrenegorateField;
            }
            set {
                this.sslbkendtlsvlrenegorateField = value;
            }
        }
        
        public ulong sslbetotrsa512keyexchanges {
            get {
                return this.sslbetotrsa512keyexchangesField;
            }
            set {
                this.sslbetotrsa512keyexchangesField = value;
            }
        }
        
        public uint sslbersa512keyexchangesrate {
            get {
                return this.sslbersa512keyexchangesrateField;
            }
            set {
                this.sslbersa512keyexchangesrateField = value;
            }
        }
        
        public ulong sslbetotrsa1024keyexchanges {
            get {
                return this.sslbetotrsa1024keyexchangesField;
            }
            set {
                this.sslbetotrsa1024keyexchangesField = value;
            }
        }
        
        public uint sslbersa1024keyexchangesrate {
            get {
                return this.sslbersa1024keyexchangesrateField;
            }
            set {
                this.sslbersa1024keyexchangesrateField = value;
            }
        }
        
        public ulong sslbetotrsa2048keyexchanges {
            get {
                return this.sslbetotrsa2048keyexchangesField;
            }
            set {
                this.sslbetotrsa2048keyexchangesField = value;
            }
        }
        
        public uint sslbersa2048keyexchangesrate {
            get {
                return this.sslbersa2048keyexchangesrateField;
            }
            set {
                this.sslbersa2048keyexchangesrateField = value;
            }
        }
        
        public ulong sslbetotdh512keyexchanges {
            get {
                return this.sslbetotdh512keyexchangesField;
            }
            set {
                this.sslbetotdh512keyexchangesField = value;
            }
        }
        
        public uint sslbedh512keyexchangesrate {
            get {
                return this.sslbedh512keyexchangesrateField;
            }
            set {
                this.sslbedh512keyexchangesrateField = value;
            }
        }
        
        public ulong sslbetotdh1024keyexchanges {
            get {
                return this.sslbetotdh1024keyexchangesField;
            }
            set {
                this.sslbetotdh1024keyexchangesField = value;
            }
        }
        
        public uint sslbedh1024keyexchangesrate {
            get {
                return this.sslbedh1024keyexchangesrateField;
            }
            set {
                this.sslbedh1024keyexchangesrateField = value;
            }
        }
        
        public ulong sslbetotdh2048keyexchanges {
            get {
                return this.sslbetotdh2048keyexchangesField;
            }
            set {
                this.sslbetotdh2048keyexchangesField = value;
            }
        }
        
        public uint sslbedh2048keyexchangesrate {
            get {
                return this.sslbedh2048keyexchangesrateField;
            }
            set {
                this.sslbedh2048keyexchangesrateField = value;
            }
        }
        
        public ulong sslbetot40bitrc4ciphers {
            get {
                return this.sslbetot40bitrc4ciphersField;
            }
            set {
                this.sslbetot40bitrc4ciphersField = value;
            }
        }
        
        public uint sslbe40bitrc4ciphersrate {
            get {
                return this.sslbe40bitrc4ciphersrateField;
            }
            set {
                this.sslbe40bitrc4ciphersrateField = value;
            }
        }
        
        public ulong sslbetot56bitrc4ciphers {
            get {
                return this.sslbetot56bitrc4ciphersField;
            }
            set {
                this.sslbetot56bitrc4ciphersField = value;
            }
        }
        
        public uint sslbe56bitrc4ciphersrate {
            get {
                return this.sslbe56bitrc4ciphersrateField;
            }
            set {
                this.sslbe56bitrc4ciphersrateField = value;
            }
        }
        
        public ulong sslbetot64bitrc4ciphers {
            get {
                return this.sslbetot64bitrc4ciphersField;
            }
            set {
                this.sslbetot64bitrc4ciphersField = value;
            }
        }
        
        public uint sslbe64bitrc4ciphersrate {
            get {
                return this.sslbe64bitrc4ciphersrateField;
            }
            set {
                this.sslbe64bitrc4ciphersrateField = value;
            }
        }
        
        public ulong sslbetot128bitrc4ciphers {
            get {
                return this.sslbetot128bitrc4ciphersField;
            }
            set {
                this.sslbetot128bitrc4ciphersField = value;
            }
        }
        
        public uint sslbe128bitrc4ciphersrate {
            get {
                return this.sslbe128bitrc4ciphersrateField;
            }
            set {
                this.sslbe128bitrc4ciphersrateField = value;
            }
        }
        
        public ulong sslbetot40bitdesciphers {
            get {
                return this.sslbetot40bitdesciphersField;
            }
            set {
                this.sslbetot40bitdesciphersField = value;
            }
        }
        
        public uint sslbe40bitdesciphersrate {
            get {
                return this.sslbe40bitdesciphersrateField;
            }
            set {
                this.sslbe40bitdesciphersrateField = value;
            }
        }
        
        public ulong sslbetot56bitdesciphers {
            get {
                return this.sslbetot56bitdesciphersField;
            }
            set {
                this.sslbetot56bitdesciphersField = value;
            }
        }
        
        public uint sslbe56bitdesciphersrate {
            get {
                return this.sslbe56bitdesciphersrateField;
            }
            set {
                this.sslbe56bitdesciphersrateField = value;
            }
        }
        
        public ulong sslbetot168bit3desciphers {
            get {
                return this.sslbetot168bit3desciphersField;
            }
            set {
                this.sslbetot168bit3desciphersField = value;
            }
        }
        
        public uint sslbe168bit3desciphersrate {
            get {
                return this.sslbe168bit3desciphersrateField;
            }
            set {
                this.sslbe168bit3desciphersrateField = value;
            }
        }
        
        public ulong ssltotbkendcipheraes128 {
            get {
                return this.ssltotbkendcipheraes128Field;
            }
            set {
                this.ssltotbkendcipheraes128Field = value;
            }
        }
        
        public uint sslbkendcipheraes128rate {
            get {
                return this.sslbkendcipheraes128rateField;
            }
            set {
                this.sslbkendcipheraes128rateField = value;
            }
        }
        
        public ulong ssltotbkendcipheraes256 {
            get {
                return this.ssltotbkendcipheraes256Field;
            }
            set {
                this.ssltotbkendcipheraes256Field = value;
            }
        }
        
        public uint sslbkendcipheraes256rate {
            get {
                return this.sslbkendcipheraes256rateField;
            }
            set {
                this.sslbkendcipheraes256rateField = value;
            }
        }
        
        public ulong sslbetot40bitrc2ciphers {
            get {
                return this.sslbetot40bitrc2ciphersField;
            }
            set {
                this.sslbetot40bitrc2ciphersField = value;
            }
        }
        
        public uint sslbe40bitrc2ciphersrate {
            get {
                return this.sslbe40bitrc2ciphersrateField;
            }
            set {
                this.sslbe40bitrc2ciphersrateField = value;
            }
        }
        
        public ulong sslbetot56bitrc2ciphers {
            get {
                return this.sslbetot56bitrc2ciphersField;
            }
            set {
                this.sslbetot56bitrc2ciphersField = value;
            }
        }
        
        public uint sslbe56bitrc2ciphersrate {
            get {
                return this.sslbe56bitrc2ciphersrateField;
            }
            set {
                this.sslbe56bitrc2ciphersrateField = value;
            }
        }
        
        public ulong sslbetot128bitrc2ciphers {
            get {
                return this.sslbetot128bitrc2ciphersField;
            }
            set {
                this.sslbetot128bitrc2ciphersField = value;
            }
        }
        
        public uint sslbe128bitrc2ciphersrate {
            get {
                return this.sslbe128bitrc2ciphersrateField;
            }
            set {
                this.sslbe128bitrc2ciphersrateField = value;
            }
        }
        
        public ulong sslbetot128bitideaciphers {
            get {
                return this.sslbetot128bitideaciphersField;
            }
            set {
                this.sslbetot128bitideaciphersField = value;
            }
        }
        
        public uint sslbe128bitideaciphersrate {
            get {
                return this.sslbe128bitideaciphersrateField;
            }
            set {
                this.sslbe128bitideaciphersrateField = value;
            }
        }
        
        public ulong sslbetotnullciphers {
            get {
                return this.sslbetotnullciphersField;
            }
            set {
                this.sslbetotnullciphersField = value;
            }
        }
        
        public uint sslbenullciphersrate {
            get {
                return this.sslbenullciphersrateField;
            }
            set {
                this.sslbenullciphersrateField = value;
            }
        }
        
        public ulong sslbetotmd5mac {
            get {
                return this.sslbetotmd5macField;
            }
            set {
                this.sslbetotmd5macField = value;
            }
        }
        
        public uint sslbemd5macrate {
            get {
                return this.sslbemd5macrateField;
            }
            set {
                this.sslbemd5macrateField = value;
            }
        }
        
        public ulong sslbetotshamac {
            get {
                return this.sslbetotshamacField;
            }
            set {
                this.sslbetotshamacField = value;
            }
        }
        
        public uint sslbeshamacrate {
            get {
                return this.sslbeshamacrateField;
            }
            set {
                this.sslbeshamacrateField = value;
            }
        }
        
        public ulong sslbetotsslv3handshakes {
            get {
                return this.sslbetotsslv3handshakesField;
            }
            set {
                this.sslbetotsslv3handshakesField = value;
            }
        }
        
        public uint sslbesslv3handshakesrate {
            get {
                return this.sslbesslv3handshakesrateField;
            }
            set {
                this.sslbesslv3handshakesrateField = value;
            }
        }
        
        public ulong sslbetottlsv1handshakes {
            get {
                return this.sslbetottlsv1handshakesField;
            }
            set {
                this.sslbetottlsv1handshakesField = value;
            }
        }
        
        public uint sslbetlsv1handshakesrate {
            get {
                return this.sslbetlsv1handshakesrateField;
            }
            set {
                this.sslbetlsv1handshakesrateField = value;
            }
        }
        
        public ulong sslbetotsslv3clientauthentications {
            get {
                return this.sslbetotsslv3clientauthenticationsField;
            }
            set {
                this.sslbetotsslv3clientauthenticationsField = value;
            }
        }
        
        public uint sslbesslv3clientauthenticationsrate {
            get {
                return this.sslbesslv3clientauthenticationsrateField;
            }
            set {
                this.sslbesslv3clientauthenticationsrateField = value;
            }
        }
        
        public ulong sslbetottlsv1clientauthentications {
            get {
                return this.sslbetottlsv1clientauthenticationsField;
            }
            set {
                this.sslbetottlsv1clientauthenticationsField = value;
            }
        }
        
        public uint sslbetlsv1clientauthenticationsrate {
            get {
                return this.sslbetlsv1clientauthenticationsrateField;
            }
            set {
                this.sslbetlsv1clientauthenticationsrateField = value;
            }
        }
        
        public ulong sslbetotrsaauthorizations {
            get {
                return this.sslbetotrsaauthorizationsField;
            }
            set {
                this.sslbetotrsaauthorizationsField = value;
            }
        }
        
        public uint sslbersaauthorizationsrate {
            get {
                return this.sslbersaauthorizationsrateField;
            }
            set {
                this.sslbersaauthorizationsrateField = value;
            }
        }
        
        public ulong sslbetotdhauthorizations {
            get {
                return this.sslbetotdhauthorizationsField;
            }
            set {
                this.sslbetotdhauthorizationsField = value;
            }
        }
        
        public uint sslbedhauthorizationsrate {
            get {
                return this.sslbedhauthorizationsrateField;
            }
            set {
                this.sslbedhauthorizationsrateField = value;
            }
        }
        
        public ulong sslbetotdssauthorizations {
            get {
                return this.sslbetotdssauthorizationsField;
            }
            set {
                this.sslbetotdssauthorizationsField = value;
            }
        }
        
        public uint sslbedssauthorizationsrate {
            get {
                return this.sslbedssauthorizationsrateField;
            }
            set {
                this.sslbedssauthorizationsrateField = value;
            }
        }
        
        public ulong sslbetotnullauthorizations {
            get {
                return this.sslbetotnullauthorizationsField;
            }
            set {
                this.sslbetotnullauthorizationsField = value;
            }
        }
        
        public uint sslbenullauthorizationsrate {
            get {
                return this.sslbenullauthorizationsrateField;
            }
            set {
                this.sslbenullauthorizationsrateField = value;
            }
        }
        
        public ulong ssltotoffloadrsakeyexchanges {
            get {
                return this.ssltotoffloadrsakeyexchangesField;
            }
            set {
                this.ssltotoffloadrsakeyexchangesField = value;
            }
        }
        
        public uint ssloffloadrsakeyexchangesrate {
            get {
                return this.ssloffloadrsakeyexchangesrateField;
            }
            set {
                this.ssloffloadrsakeyexchangesrateField = value;
            }
        }
        
        public ulong ssltotoffloadsignrsa {
            get {
                return this.ssltotoffloadsignrsaField;
            }
            set {
                this.ssltotoffloadsignrsaField = value;
            }
        }
        
        public uint ssloffloadsignrsarate {
            get {
                return this.ssloffloadsignrsarateField;
            }
            set {
                this.ssloffloadsignrsarateField = value;
            }
        }
        
        public ulong ssltotoffloaddhkeyexchanges {
            get {
                return this.ssltotoffloaddhkeyexchangesField;
            }
            set {
                this.ssltotoffloaddhkeyexchangesField = value;
            }
        }
        
        public uint ssloffloaddhkeyexchangesrate {
            get {
                return this.ssloffloaddhkeyexchangesrateField;
            }
            set {
                this.ssloffloaddhkeyexchangesrateField = value;
            }
        }
        
        public ulong ssltotoffloadbulkrc4 {
            get {
                return this.ssltotoffloadbulkrc4Field;
            }
            set {
                this.ssltotoffloadbulkrc4Field = value;
            }
        }
        
        public uint ssloffloadbulkrc4rate {
            get {
                return this.ssloffloadbulkrc4rateField;
            }
            set {
                this.ssloffloadbulkrc4rateField = value;
            }
        }
        
        public ulong ssltotoffloadbulkdes {
            get {
                return this.ssltotoffloadbulkdesField;
            }
            set {
                this.ssltotoffloadbulkdesField = value;
            }
        }
        
        public uint ssloffloadbulkdesrate {
            get {
                return this.ssloffloadbulkdesrateField;
            }
            set {
                this.ssloffloadbulkdesrateField = value;
            }
        }
        
        public ulong ssltotoffloadbulkaes {
            get {
                return this.ssltotoffloadbulkaesField;
            }
            set {
                this.ssltotoffloadbulkaesField = value;
            }
        }
        
        public uint ssloffloadbulkaesrate {
            get {
                return this.ssloffloadbulkaesrateField;
            }
            set {
                this.ssloffloadbulkaesrateField = value;
            }
        }
        
        public ulong ssltotenchw {
            get {
                return this.ssltotenchwField;
            }
            set {
                this.ssltotenchwField = value;
            }
        }
        
        public uint sslenchwrate {
            get {
                return this.sslenchwrateField;
            }
            set {
                this.sslenchwrateField = value;
            }
        }
        
        public ulong ssltotencsw {
            get {
                return this.ssltotencswField;
            }
            set {
                this.ssltotencswField = value;
            }
        }
        
        public uint sslencswrate {
            get {
                return this.sslencswrateField;
            }
            set {
                this.sslencswrateField = value;
            }
        }
        
        public ulong ssltotencfe {
            get {
                return this.ssltotencfeField;
            }
            set {
                this.ssltotencfeField = value;
            }
        }
        
        public uint sslencferate {
            get {
                return this.sslencferateField;
            }
            set {
                this.sslencferateField = value;
            }
        }
        
        public ulong ssltothwencfe {
            get {
                return this.ssltothwencfeField;
            }
            set {
                this.ssltothwencfeField = value;
            }
        }
        
        public uint sslhwencferate {
            get {
                return this.sslhwencferateField;
            }
            set {
                this.sslhwencferateField = value;
            }
        }
        
        public ulong ssltotswencfe {
            get {
                return this.ssltotswencfeField;
            }
            set {
                this.ssltotswencfeField = value;
            }
        }
        
        public uint sslswencferate {
            get {
                return this.sslswencferateField;
            }
            set {
                this.sslswencferateField = value;
            }
        }
        
        public ulong ssltotencbe {
            get {
                return this.ssltotencbeField;
            }
            set {
                this.ssltotencbeField = value;
            }
        }
        
        public uint sslencberate {
            get {
                return this.sslencberateField;
            }
            set {
                this.sslencberateField = value;
            }
        }
        
        public ulong ssltothwencbe {
            get {
                return this.ssltothwencbeField;
            }
            set {
                this.ssltothwencbeField = value;
            }
        }
        
        public uint sslhwencberate {
            get {
                return this.sslhwencberateField;
            }
            set {
                this.sslhwencberateField = value;
            }
        }
        
        public ulong ssltotswencbe {
            get {
                return this.ssltotswencbeField;
            }
            set {
                this.ssltotswencbeField = value;
            }
        }
        
        public uint sslswencberate {
            get {
                return this.sslswencberateField;
            }
            set {
                this.sslswencberateField = value;
            }
        }
        
        public ulong ssltotdechw {
            get {
                return this.ssltotdechwField;
            }
            set {
                this.ssltotdechwField = value;
            }
        }
        
        public uint ssldechwrate {
            get {
                return this.ssldechwrateField;
            }
            set {
                this.ssldechwrateField = value;
            }
        }
        
        public ulong ssltotdecsw {
            get {
                return this.ssltotdecswField;
            }
            set {
                this.ssltotdecswField = value;
            }
        }
        
        public uint ssldecswrate {
            get {
                return this.ssldecswrateField;
            }
            set {
                this.ssldecswrateField = value;
            }
        }
        
        public ulong ssltotdecfe {
            get {
                return this.ssltotdecfeField;
            }
            set {
                this.ssltotdecfeField = value;
            }
        }
        
        public uint ssldecferate {
            get {
                return this.ssldecferateField;
            }
            set {
                this.ssldecferateField = value;
            }
        }
        
        public ulong ssltothwdecfe {
            get {
                return this.ssltothwdecfeField;
            }
            set {
                this.ssltothwdecfeField = value;
            }
        }
        
        public uint sslhwdecferate {
            get {
                return this.sslhwdecferateField;
            }
            set {
                this.sslhwdecferateField = value;
            }
        }
        
        public ulong ssltotswdecfe {
            get {
                return this.ssltotswdecfeField;
            }
            set {
                this.ssltotswdecfeField = value;
            }
        }
        
        public uint sslswdecferate {
            get {
                return this.sslswdecferateField;
            }
            set {
                this.sslswdecferateField = value;
            }
        }
        
        public ulong ssltotdecbe {
            get {
                return this.ssltotdecbeField;
            }
            set {
                this.ssltotdecbeField = value;
            }
        }
        
        public uint ssldecberate {
            get {
                return this.ssldecberateField;
            }
            set {
                this.ssldecberateField = value;
            }
        }
        
        public ulong ssltothwdecbe {
            get {
                return this.ssltothwdecbeField;
            }
            set {
                this.ssltothwdecbeField = value;
            }
        }
        
        public uint sslhwdecberate {
            get {
                return this.sslhwdecberateField;
            }
            set {
                this.sslhwdecberateField = value;
            }
        }
        
        public ulong ssltotswdecbe {
            get {
                return this.ssltotswdecbeField;
            }
            set {
                this.ssltotswdecbeField = value;
            }
        }
        
        public uint sslswdecberate {
            get {
                return this.sslswdecberateField;
            }
            set {
                this.sslswdecberateField = value;
            }
        }
        
        public uint sslcardstatus {
            get {
                return this.sslcardstatusField;
            }
            set {
                this.sslcardstatusField = value;
            }
        }
        
        public ulong sslbemaxmultiplexedsessions {
            get {
                return this.sslbemaxmultiplexedsessionsField;
            }
            set {
                this.sslbemaxmultiplexedsessionsField = value;
            }
        }
        
        public uint sslbemaxmultiplexedsessionsrate {
            get {
                return this.sslbemaxmultiplexedsessionsrateField;
            }
            set {
                this.sslbemaxmultiplexedsessionsrateField = value;
            }
        }
    }
}
