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
    public class scstats
    {
        
        private ulong scpolicyurlhitsField;
        
        private uint scpolicyurlhitsrateField;
        
        private ulong sctotcondtriggeredField;
        
        private uint sccondtriggeredrateField;
        
        private ulong scpopupsField;
        
        private uint scpopupsrateField;
        
        private ulong sctotreissuedrequestsField;
        
        private uint screissuedrequestsrateField;
        
        private ulong scsessionreqsField;
        
        private uint scsessionreqsrateField;
        
        private ulong scaltconturlsField;
        
        private uint scaltconturlsrateField;
        
        private ulong scpostreqsField;
        
        private uint scpostreqsrateField;
        
        private ulong scresetstatsField;
        
        private uint scresetstatsrateField;
        
        private ulong scunsupbrowField;
        
        private uint scunsupbrowrateField;
        
        private ulong scfaultycookiesField;
        
        private uint scfaultycookiesrateField;
        
        public ulong scpolicyurlhits
        {
            get
            {
                return this.scpolicyurlhitsField;
            }
            set
            {
                this.scpolicyurlhitsField = value;
            }
        }
        
        public uint scpolicyurlhitsrate
        {
            get
            {
                return this.scpolicyurlhitsrateField;
            }
            set
            {
                this.scpolicyurlhitsrateField = value;
            }
        }
        
        public ulong sctotcondtriggered
        {
            get
            {
                return this.sctotcondtriggeredField;
            }
            set
            {
                this.sctotcondtriggeredField = value;
            }
        }
        
        public uint sccondtriggeredrate
        {
            get
            {
                return this.sccondtriggeredrateField;
            }
            set
            {
                this.sccondtriggeredrateField = value;
            }
        }
        
        public ulong scpopups
        {
            get
            {
                return this.scpopupsField;
            }
            set
            {
                this.scpopupsField = value;
            }
        }
        
        public uint scpopupsrate
        {
            get
            {
                return this.scpopupsrateField;
            }
            set
            {
                this.scpopupsrateField = value;
            }
        }
        
        public ulong sctotreissuedrequests
        {
            get
            {
                return this.sctotreissuedrequestsField;
            }
            set
            {
                this.sctotreissuedrequestsField = value;
            }
        }
        
        public uint screissuedrequestsrate
        {
            get
            {
                return this.screissuedrequestsrateField;
            }
            set
            {
                this.screissuedrequestsrateField = value;
            }
        }
        
        public ulong scsessionreqs
        {
            get
            {
                return this.scsessionreqsField;
            }
            set
            {
                this.scsessionreqsField = value;
            }
        }
        
        public uint scsessionreqsrate
        {
            get
            {
                return this.scsessionreqsrateField;
            }
            set
            {
                this.scsessionreqsrateField = value;
            }
        }
        
        public ulong scaltconturls
        {
            get
            {
                return this.scaltconturlsField;
            }
            set
            {
                this.scaltconturlsField = value;
            }
        }
        
        public uint scaltconturlsrate
        {
            get
            {
                return this.scaltconturlsrateField;
            }
            set
            {
                this.scaltconturlsrateField = value;
            }
        }
        
        public ulong scpostreqs
        {
            get
            {
                return this.scpostreqsField;
            }
            set
            {
                this.scpostreqsField = value;
            }
        }
        
        public uint scpostreqsrate
        {
            get
            {
                return this.scpostreqsrateField;
            }
            set
            {
                this.scpostreqsrateField = value;
            }
        }
        
        public ulong scresetstats
        {
            get
            {
                return this.scresetstatsField;
            }
            set
            {
                this.scresetstatsField = value;
            }
        }
        
        public uint scresetstatsrate
        {
            get
            {
                return this.scresetstatsrateField;
            }
            set
            {
                this.scresetstatsrateField = value;
            }
        }
        
        public ulong scunsupbrow
        {
            get
            {
                return this.scunsupbrowField;
            }
            set
            {
                this.scunsupbrowField = value;
            }
        }
        
        public uint scunsupbrowrate
        {
            get
            {
                return this.scunsupbrowrateField;
            }
            set
            {
                this.scunsupbrowrateField = value;
            }
        }
        
        public ulong scfaultycookies
        {
            get
            {
                return this.scfaultycookiesField;
            }
            set
            {
                this.scfaultycookiesField = value;
            }
        }
        
        public uint scfaultycookiesrate
        {
            get
            {
                return this.scfaultycookiesrateField;
            }
            set
            {
                this.scfaultycookiesrateField = value;
            }
        }
    }
}
