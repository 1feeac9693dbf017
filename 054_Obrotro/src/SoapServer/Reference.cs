namespace SoapServer {
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="MapiReturn", Namespace="http://schemas.datacontract.org/2004/07/SoapServer")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MapiReturn : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Collections.Generic.Dictionary<object, object> dataField;
        
        private string exceptionTypeField;
        
        private System.Collections.Generic.Dictionary<object, object> innerExceptionDataField;
        
        private string innerExceptionMessageField;
        
        private string innerExceptionSourceField;
        
        private string innerExceptionStackTraceField;
        
        private string innerExceptionTypeField;
        
        private string messageField;
        
        private string nextGUIDField;
        
        private System.Collections.Generic.KeyValuePair<string, MapiReturn>[] partialReturnField;
        
        private int returnCodeField;
        
        private string sourceField;
        
        private string stackTraceField;
        
        private int totalPartialReturnField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<object, object> data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string exceptionType {
            get {
                return this.exceptionTypeField;
            }
            set {
                this.exceptionTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<object, object> innerExceptionData {
            get {
                return this.innerExceptionDataField;
            }
            set {
                this.innerExceptionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string innerExceptionMessage {
            get {
                return this.innerExceptionMessageField;
            }
            set {
                this.innerExceptionMessageField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string innerExceptionSource {
            get {
                return this.innerExceptionSourceField;
            }
            set {
                this.innerExceptionSourceField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string innerExceptionStackTrace {
            get {
                return this.innerExceptionStackTraceField;
            }
            set {
                this.innerExceptionStackTraceField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string innerExceptionType {
            get {
                return this.innerExceptionTypeField;
            }
            set {
                this.innerExceptionTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string nextGUID {
            get {
                return this.nextGUIDField;
            }
            set {
                this.nextGUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.KeyValuePair<string, MapiReturn>[] partialReturn {
            get {
                return this.partialReturnField;
            }
            set {
                this.partialReturnField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int returnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string stackTrace {
            get {
                return this.stackTraceField;
            }
            set {
                this.stackTraceField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int totalPartialReturn {
            get {
                return this.totalPartialReturnField;
            }
            set {
                this.totalPartialReturnField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="TransactionCommand", Namespace="http://schemas.datacontract.org/2004/07/SoapServer")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TransactionCommand : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string command_Field;

        private System.Collections.Generic.KeyValuePair<string, string>[] fields_Field;

        private string name_Field;

        private System.Collections.Generic.KeyValuePair<string, string>[] parameters_Field;
        
        private System.Collections.Generic.KeyValuePair<string, string>[][] records_Field;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string command_ {
            get {
                return this.command_Field;
            }
            set {
                this.command_Field = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Collections.Generic.KeyValuePair<string, string>[] fields_ {
            get {
                return this.fields_Field;
            }
            set {
                this.fields_Field = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string name_ {
            get {
                return this.name_Field;
            }
            set {
                this.name_Field = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Collections.Generic.KeyValuePair<string, string>[] parameters_ {
            get {
                return this.parameters_Field;
            }
            set {
                this.parameters_Field = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Collections.Generic.KeyValuePair<string, string>[][] records_ {
            get {
                return this.records_Field;
            }
            set {
                this.records_Field = value;
            }
        }
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class CommandSetClient : System.ServiceModel.ClientBase<ICommandSet>, ICommandSet {
    public CommandSetClient() {
    }
    
    public CommandSetClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public CommandSetClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public CommandSetClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public CommandSetClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    public SoapServer.MapiReturn ExecuteMapiReturnNext(out System.Collections.Generic.KeyValuePair<string, SoapServer.MapiReturn>[] records, out string message, string nextGUID) {
        return base.Channel.ExecuteMapiReturnNext(out records, out message, nextGUID);
    }
    
    public SoapServer.MapiReturn ExecuteAdd(out string resultId, string command, System.Collections.Generic.KeyValuePair<string, string>[] record) {
        return base.Channel.ExecuteAdd(out resultId, command, record);
    }
    
    public SoapServer.MapiReturn ExecuteDelete(string command, System.Collections.Generic.KeyValuePair<string, string>[] parameters) {
        return base.Channel.ExecuteDelete(command, parameters);
    }
    
    public SoapServer.MapiReturn ExecuteGet(out System.Collections.Generic.KeyValuePair<string, string>[][] records, string command, System.Collections.Generic.KeyValuePair<string, string>[] parameters, string sortField, bool ascending, string[] fields) {
        return base.Channel.ExecuteGet(out records, command, parameters, sortField, ascending, fields);
    }
    
    public SoapServer.MapiReturn ExecuteGetFirst(out System.Collections.Generic.KeyValuePair<string, string>[][] records, out int totalCount, out string nextGUID, string command, System.Collections.Generic.KeyValuePair<string, string>[] parameters, string sortField, bool ascending, string[] fields) {
        return base.Channel.ExecuteGetFirst(out records, out totalCount, out nextGUID, command, parameters, sortField, ascending, fields);
    }
    
    public SoapServer.MapiReturn ExecuteGetNext(out System.Collections.Generic.KeyValuePair<string, string>[][] records, string nextGUID) {
        return base.Channel.ExecuteGetNext(out records, nextGUID);
    }
    
    public SoapServer.MapiReturn ExecuteInfo(out System.Collections.Generic.KeyValuePair<string, string>[][] records, string command, System.Collections.Generic.KeyValuePair<string, string>[] parameters, string[] fields) {
        return base.Channel.ExecuteInfo(out records, command, parameters, fields);
    }
    
    public SoapServer.MapiReturn ExecuteRun(string command, System.Collections.Generic.KeyValuePair<string, string>[] parameters) {
        return base.Channel.ExecuteRun(command, parameters);
    }
    
    public SoapServer.MapiReturn ExecuteRunWithReturn(out string rv, string command, System.Collections.Generic.KeyValuePair<string, string>[] parameters) {
        return base.Channel.ExecuteRunWithReturn(out rv, command, parameters);
    }
    
    public SoapServer.MapiReturn ExecuteRunByteArrayInput(string command, System.Collections.Generic.KeyValuePair<string, string>[] parameters, byte[] dataIn) {
        return base.Channel.ExecuteRunByteArrayInput(command, parameters, dataIn);
    }
    
    public SoapServer.MapiReturn ExecuteRunByteArrayInputFirst(string command, System.Collections.Generic.KeyValuePair<string, string>[] parameters, byte[] dataIn, int totalLength, string nextGUID) {
        return base.Channel.ExecuteRunByteArrayInputFirst(command, parameters, dataIn, totalLength, nextGUID);
    }
    
    public SoapServer.MapiReturn ExecuteRunByteArrayInputNext(string nextGUID, byte[] dataIn) {
        return base.Channel.ExecuteRunByteArrayInputNext(nextGUID, dataIn);
    }
    
    public SoapServer.MapiReturn ExecuteRunByteArrayOutput(out byte[] dataOut, string command, System.Collections.Generic.KeyValuePair<string, string>[] parameters) {
        return base.Channel.ExecuteRunByteArrayOutput(out dataOut, command, parameters);
    }
    
    public SoapServer.MapiReturn ExecuteRunByteArrayOutputFirst(out byte[] dataOut, out int totalLength, out string nextGUID, string command, System.Collections.Generic.KeyValuePair<string, string>[] parameters) {
        return base.Channel.ExecuteRunByteArrayOutputFirst(out dataOut, out totalLength, out nextGUID, command, parameters);
    }
    
    public SoapServer.MapiReturn ExecuteRunByteArrayOutputNext(out byte[] dataOut, string nextGUID) {
        return base.Channel.ExecuteRunByteArrayOutputNext(out dataOut, nextGUID);
    }
    
    public SoapServer.MapiReturn ExecuteSet(string command, System.Collections.Generic.KeyValuePair<string, string>[] parameters, System.Collections.Generic.KeyValuePair<string, string>[] fields) {
        return base.Channel.ExecuteSet(command, parameters, fields);
    }
    
    public SoapServer.MapiReturn ExecuteSetList(string command, System.Collections.Generic.KeyValuePair<string, string>[] parameters, System.Collections.Generic.KeyValuePair<string, string>[][] records) {
        return base.Channel.ExecuteSetList(command, parameters, records);
    }
    
    public SoapServer.MapiReturn ExecuteMacroSet(SoapServer.TransactionCommand[] commands) {
        return base.Channel.ExecuteMacroSet(commands);
    }
    
    public int KeepAlive(int data) {
        return base.Channel.KeepAlive(data);
    }
}
