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
    public class snmpstats
    {
        
        private ulong snmptotrxpktsField;
        
        private uint snmprxpktsrateField;
        
        private ulong snmptottxpktsField;
        
        private uint snmptxpktsrateField;
        
        private ulong snmptotgetreqsField;
        
        private uint snmpgetreqsrateField;
        
        private ulong snmptotgetnextreqsField;
        
        private uint snmpgetnextreqsrateField;
        
        private ulong snmptotgetbulkreqsField;
        
        private uint snmpgetbulkreqsrateField;
        
        private ulong snmptotresponsesField;
        
        private uint snmpresponsesrateField;
        
        private ulong snmptottrapsField;
        
        private ulong snmptoterrreqdroppedField;
        
        private ulong snmptotparseerrsField;
        
        private ulong snmptotbadversionsField;
        
        private ulong snmptotbadcommnameField;
        
        private ulong snmptotbadcommuseField;
        
        private ulong snmpunsupportedsecuritylevelField;
        
        private ulong snmpnotintimewindowField;
        
        private ulong snmpunknownusernameField;
        
        private ulong snmpunknownengineidsField;
        
        private ulong snmpwrongdigestsField;
        
        private ulong snmpdecryptionerrorsField;
        
        public ulong snmptotrxpkts
        {
            get
            {
                return this.snmptotrxpktsField;
            }
            set
            {
                this.snmptotrxpktsField = value;
            }
        }
        
        public uint snmprxpktsrate
        {
            get
            {
                return this.snmprxpktsrateField;
            }
            set
            {
                this.snmprxpktsrateField = value;
            }
        }
        
        public ulong snmptottxpkts
        {
            get
            {
                return this.snmptottxpktsField;
            }
            set
            {
                this.snmptottxpktsField = value;
            }
        }
        
        public uint snmptxpktsrate
        {
            get
            {
                return this.snmptxpktsrateField;
            }
            set
            {
                this.snmptxpktsrateField = value;
            }
        }
        
        public ulong snmptotgetreqs
        {
            get
            {
                return this.snmptotgetreqsField;
            }
            set
            {
                this.snmptotgetreqsField = value;
            }
        }
        
        public uint snmpgetreqsrate
        {
            get
            {
                return this.snmpgetreqsrateField;
            }
            set
            {
                this.snmpgetreqsrateField = value;
            }
        }
        
        public ulong snmptotgetnextreqs
        {
            get
            {
                return this.snmptotgetnextreqsField;
            }
            set
            {
                this.snmptotgetnextreqsField = value;
            }
        }
        
        public uint snmpgetnextreqsrate
        {
            get
            {
                return this.snmpgetnextreqsrateField;
            }
            set
            {
                this.snmpgetnextreqsrateField = value;
            }
        }
        
        public ulong snmptotgetbulkreqs
        {
            get
            {
                return this.snmptotgetbulkreqsField;
            }
            set
            {
                this.snmptotgetbulkreqsField = value;
            }
        }
        
        public uint snmpgetbulkreqsrate
        {
            get
            {
                return this.snmpgetbulkreqsrateField;
            }
            set
            {
                this.snmpgetbulkreqsrateField = value;
            }
        }
        
        public ulong snmptotresponses
        {
            get
            {
                return this.snmptotresponsesField;
            }
            set
            {
                this.snmptotresponsesField = value;
            }
        }
        
        public uint snmpresponsesrate
        {
            get
            {
                return this.snmpresponsesrateField;
            }
            set
            {
                this.snmpresponsesrateField = value;
            }
        }
        
        public ulong snmptottraps
        {
            get
            {
                return this.snmptottrapsField;
            }
            set
            {
                this.snmptottrapsField = value;
            }
        }
        
        public ulong snmptoterrreqdropped
        {
            get
            {
                return this.snmptoterrreqdroppedField;
            }
            set
            {
                this.snmptoterrreqdroppedField = value;
            }
        }
        
        public ulong snmptotparseerrs
        {
            get
            {
                return this.snmptotparseerrsField;
            }
            set
            {
                this.snmptotparseerrsField = value;
            }
        }
        
        public ulong snmptotbadversions
        {
            get
            {
                return this.snmptotbadversionsField;
            }
            set
            {
                this.snmptotbadversionsField = value;
            }
        }
        
        public ulong snmptotbadcommname
        {
            get
            {
                return this.snmptotbadcommnameField;
            }
            set
            {
                this.snmptotbadcommnameField = value;
            }
        }
        
        public ulong snmptotbadcommuse
        {
            get
            {
                return this.snmptotbadcommuseField;
            }
            set
            {
                this.snmptotbadcommuseField = value;
            }
        }
        
        public ulong snmpunsupportedsecuritylevel
        {
            get
            {
                return this.snmpunsupportedsecuritylevelField;
            }
            set
            {
                this.snmpunsupportedsecuritylevelField = value;
            }
        }
        
        public ulong snmpnotintimewindow
        {
            get
            {
                return this.snmpnotintimewindowField;
            }
            set
            {
                this.snmpnotintimewindowField = value;
            }
        }
        
        public ulong snmpunknownusername
        {
            get
            {
                return this.snmpunknownusernameField;
            }
            set
            {
                this.snmpunknownusernameField = value;
            }
        }
        
        public ulong snmpunknownengineids
        {
            get
            {
                return this.snmpunknownengineidsField;
            }
            set
            {
                this.snmpunknownengineidsField = value;
            }
        }
        
        public ulong snmpwrongdigests
        {
            get
            {
                return this.snmpwrongdigestsField;
            }
            set
            {
                this.snmpwrongdigestsField = value;
            }
        }
        
        public ulong snmpdecryptionerrors
        {
            get
            {
                return this.snmpdecryptionerrorsField;
            }
            set
            {
                this.snmpdecryptionerrorsField = value;
            }
        }
    }
}
