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
    public class protocoludpstats
    {
        
        private ulong udptotrxpktsField;
        
        private uint udprxpktsrateField;
        
        private ulong udptotrxbytesField;
        
        private uint udprxbytesrateField;
        
        private ulong udptottxpktsField;
        
        private uint udptxpktsrateField;
        
        private ulong udptottxbytesField;
        
        private uint udptxbytesrateField;
        
        private uint udpcurratethresholdField;
        
        private ulong udptotunknownsvcpktsField;
        
        private ulong udpbadchecksumField;
        
        private ulong udpcurratethresholdexceedsField;
        
        public ulong udptotrxpkts
        {
            get
            {
                return this.udptotrxpktsField;
            }
            set
            {
                this.udptotrxpktsField = value;
            }
        }
        
        public uint udprxpktsrate
        {
            get
            {
                return this.udprxpktsrateField;
            }
            set
            {
                this.udprxpktsrateField = value;
            }
        }
        
        public ulong udptotrxbytes
        {
            get
            {
                return this.udptotrxbytesField;
            }
            set
            {
                this.udptotrxbytesField = value;
            }
        }
        
        public uint udprxbytesrate
        {
            get
            {
                return this.udprxbytesrateField;
            }
            set
            {
                this.udprxbytesrateField = value;
            }
        }
        
        public ulong udptottxpkts
        {
            get
            {
                return this.udptottxpktsField;
            }
            set
            {
                this.udptottxpktsField = value;
            }
        }
        
        public uint udptxpktsrate
        {
            get
            {
                return this.udptxpktsrateField;
            }
            set
            {
                this.udptxpktsrateField = value;
            }
        }
        
        public ulong udptottxbytes
        {
            get
            {
                return this.udptottxbytesField;
            }
            set
            {
                this.udptottxbytesField = value;
            }
        }
        
        public uint udptxbytesrate
        {
            get
            {
                return this.udptxbytesrateField;
            }
            set
            {
                this.udptxbytesrateField = value;
            }
        }
        
        public uint udpcurratethreshold
        {
            get
            {
                return this.udpcurratethresholdField;
            }
            set
            {
                this.udpcurratethresholdField = value;
            }
        }
        
        public ulong udptotunknownsvcpkts
        {
            get
            {
                return this.udptotunknownsvcpktsField;
            }
            set
            {
                this.udptotunknownsvcpktsField = value;
            }
        }
        
        public ulong udpbadchecksum
        {
            get
            {
                return this.udpbadchecksumField;
            }
            set
            {
                this.udpbadchecksumField = value;
            }
        }
        
        public ulong udpcurratethresholdexceeds
        {
            get
            {
                return this.udpcurratethresholdexceedsField;
            }
            set
            {
                this.udpcurratethresholdexceedsField = value;
            }
        }
    }
}
