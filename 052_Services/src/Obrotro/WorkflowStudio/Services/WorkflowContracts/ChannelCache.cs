namespace Obrotro.WorkflowStudio.Services.WorkflowContracts {
    using System.Runtime.Serialization;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="ScheduleWorkflowRequest", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    public class ScheduleWorkflowRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Guid DeploymentInstanceIdField;
        
        private System.Guid JobIdField;
        
        private System.Guid ParentInstanceIdField;
        
        private System.Guid ParentJobIdField;
        
        private bool RunImmediatelyField;
        
        private byte[] ScheduleInfoBytesField;
        
        private System.Guid WorkflowInstanceIdField;
        
        private string WorkflowNameField;
        
        private StringObjectDictionary WorkflowParameterDictionaryField;
        
        private GALRETIAWorkflowRuntime[] WorkflowRuntimeField;
        
        private string WorkflowStrongNameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid DeploymentInstanceId {
            get {
                return this.DeploymentInstanceIdField;
            }
            set {
                this.DeploymentInstanceIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid JobId {
            get {
                return this.JobIdField;
            }
            set {
                this.JobIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentInstanceId {
            get {
                return this.ParentInstanceIdField;
            }
            set {
                this.ParentInstanceIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentJobId {
            get {
                return this.ParentJobIdField;
            }
            set {
                this.ParentJobIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RunImmediately {
            get {
                return this.RunImmediatelyField;
            }
            set {
                this.RunImmediatelyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ScheduleInfoBytes {
            get {
                return this.ScheduleInfoBytesField;
            }
            set {
                this.ScheduleInfoBytesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid WorkflowInstanceId {
            get {
                return this.WorkflowInstanceIdField;
            }
            set {
                this.WorkflowInstanceIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkflowName {
            get {
                return this.WorkflowNameField;
            }
            set {
                this.WorkflowNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public StringObjectDictionary WorkflowParameterDictionary {
            get {
                return this.WorkflowParameterDictionaryField;
            }
            set {
                this.WorkflowParameterDictionaryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime {
            get {
                return this.WorkflowRuntimeField;
            }
            set {
                this.WorkflowRuntimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkflowStrongName {
            get {
                return this.WorkflowStrongNameField;
            }
            set {
                this.WorkflowStrongNameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="StartWorkflowResponse", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    public class StartWorkflowResponse : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private GALRETIAWorkflowInstance[] WorkflowField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public GALRETIAWorkflowInstance[] Workflow {
            get {
                return this.WorkflowField;
            }
            set {
                this.WorkflowField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="GALRETIAWorkflowInstance", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    public class GALRETIAWorkflowInstance : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Guid JobIdField;
        
        private System.Guid WorkflowInstanceIdField;
        
        private GALRETIAWorkflowRuntime WorkflowRuntimeField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid JobId {
            get {
                return this.JobIdField;
            }
            set {
                this.JobIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid WorkflowInstanceId {
            get {
                return this.WorkflowInstanceIdField;
            }
            set {
                this.WorkflowInstanceIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public GALRETIAWorkflowRuntime WorkflowRuntime {
            get {
                return this.WorkflowRuntimeField;
            }
            set {
                this.WorkflowRuntimeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="UndeployWorkflowRequest", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    public class UndeployWorkflowRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Guid DeploymentInstanceIdField;
        
        private string WorkflowNameField;
        
        private GALRETIAWorkflowRuntime[] WorkflowRuntimeField;
        
        private string WorkflowStrongNameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid DeploymentInstanceId {
            get {
                return this.DeploymentInstanceIdField;
            }
            set {
                this.DeploymentInstanceIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkflowName {
            get {
                return this.WorkflowNameField;
            }
            set {
                this.WorkflowNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime {
            get {
                return this.WorkflowRuntimeField;
            }
            set {
                this.WorkflowRuntimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkflowStrongName {
            get {
                return this.WorkflowStrongNameField;
            }
            set {
                this.WorkflowStrongNameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="RunScheduledWorkflowRequest", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    public class RunScheduledWorkflowRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Guid JobIdField;
        
        private GALRETIAWorkflowRuntime[] WorkflowRuntimeField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid JobId {
            get {
                return this.JobIdField;
            }
            set {
                this.JobIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime {
            get {
                return this.WorkflowRuntimeField;
            }
            set {
                this.WorkflowRuntimeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="RemoveWorkflowScheduleRequest", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    public class RemoveWorkflowScheduleRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Guid DeploymentInstanceIdField;
        
        private System.Guid JobIDField;
        
        private System.Guid ParentJobIDField;
        
        private bool RevokeIfLastJobField;
        
        private string WorkflowNameField;
        
        private GALRETIAWorkflowRuntime[] WorkflowRuntimeField;
        
        private string WorkflowStrongNameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid DeploymentInstanceId {
            get {
                return this.DeploymentInstanceIdField;
            }
            set {
                this.DeploymentInstanceIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid JobID {
            get {
                return this.JobIDField;
            }
            set {
                this.JobIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ParentJobID {
            get {
                return this.ParentJobIDField;
            }
            set {
                this.ParentJobIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RevokeIfLastJob {
            get {
                return this.RevokeIfLastJobField;
            }
            set {
                this.RevokeIfLastJobField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkflowName {
            get {
                return this.WorkflowNameField;
            }
            set {
                this.WorkflowNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime {
            get {
                return this.WorkflowRuntimeField;
            }
            set {
                this.WorkflowRuntimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkflowStrongName {
            get {
                return this.WorkflowStrongNameField;
            }
            set {
                this.WorkflowStrongNameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="EnableWorkflowScheduleRequest", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    public class EnableWorkflowScheduleRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Guid DeploymentInstanceIdField;
        
        private bool DisableField;
        
        private System.Guid JobIDField;
        
        private string WorkflowNameField;
        
        private GALRETIAWorkflowRuntime[] WorkflowRuntimeField;
        
        private string WorkflowStrongNameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid DeploymentInstanceId {
            get {
                return this.DeploymentInstanceIdField;
            }
            set {
                this.DeploymentInstanceIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Disable {
            get {
                return this.DisableField;
            }
            set {
                this.DisableField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid JobID {
            get {
                return this.JobIDField;
            }
            set {
                this.JobIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkflowName {
            get {
                return this.WorkflowNameField;
            }
            set {
                this.WorkflowNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GALRETIAWorkflowRuntime[] WorkflowRuntime {
            get {
                return this.WorkflowRuntimeField;
            }
            set {
                this.WorkflowRuntimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkflowStrongName {
            get {
                return this.WorkflowStrongNameField;
            }
            set {
                this.WorkflowStrongNameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="StopWorkflowRequest", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    public class StopWorkflowRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool TerminateField;
        
        private string TerminateMessageField;
        
        private GALRETIAWorkflowInstance[] WorkflowInstanceField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Terminate {
            get {
                return this.TerminateField;
            }
            set {
                this.TerminateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TerminateMessage {
            get {
                return this.TerminateMessageField;
            }
            set {
                this.TerminateMessageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GALRETIAWorkflowInstance[] WorkflowInstance {
            get {
                return this.WorkflowInstanceField;
            }
            set {
                this.WorkflowInstanceField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="StopWorkflowResponse", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    public class StopWorkflowResponse : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private GALRETIAWorkflowInstance[] WorkflowField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public GALRETIAWorkflowInstance[] Workflow {
            get {
                return this.WorkflowField;
            }
            set {
                this.WorkflowField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="SuspendWorkflowRequest", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    public class SuspendWorkflowRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string SuspendMessageField;
        
        private GALRETIAWorkflowInstance[] WorkflowInstanceField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SuspendMessage {
            get {
                return this.SuspendMessageField;
            }
            set {
                this.SuspendMessageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GALRETIAWorkflowInstance[] WorkflowInstance {
            get {
                return this.WorkflowInstanceField;
            }
            set {
                this.WorkflowInstanceField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="SuspendWorkflowResponse", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    public class SuspendWorkflowResponse : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private GALRETIAWorkflowInstance[] WorkflowField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public GALRETIAWorkflowInstance[] Workflow {
            get {
                return this.WorkflowField;
            }
            set {
                this.WorkflowField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="ResumeWorkflowRequest", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    public class ResumeWorkflowRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private GALRETIAWorkflowInstance[] WorkflowInstanceField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public GALRETIAWorkflowInstance[] WorkflowInstance {
            get {
                return this.WorkflowInstanceField;
            }
            set {
                this.WorkflowInstanceField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="ResumeWorkflowResponse", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    public class ResumeWorkflowResponse : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private GALRETIAWorkflowInstance[] WorkflowField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public GALRETIAWorkflowInstance[] Workflow {
            get {
                return this.WorkflowField;
            }
            set {
                this.WorkflowField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="GetWorkflowRequest", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    public class GetWorkflowRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool IncludeChildJobsField;
        
        private bool IncludeTrackingDataField;
        
        private long MaxClientMessageSizeField;
        
        private GALRETIATrackingQueryOption QueryOptionField;
        
        private WorkflowsInRuntime[] WorkflowsField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IncludeChildJobs {
            get {
                return this.IncludeChildJobsField;
            }
            set {
                this.IncludeChildJobsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IncludeTrackingData {
            get {
                return this.IncludeTrackingDataField;
            }
            set {
                this.IncludeTrackingDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long MaxClientMessageSize {
            get {
                return this.MaxClientMessageSizeField;
            }
            set {
                this.MaxClientMessageSizeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GALRETIATrackingQueryOption QueryOption {
            get {
                return this.QueryOptionField;
            }
            set {
                this.QueryOptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WorkflowsInRuntime[] Workflows {
            get {
                return this.WorkflowsField;
            }
            set {
                this.WorkflowsField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="GALRETIATrackingQueryOption", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    public class GALRETIATrackingQueryOption : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.DateTime StatusMaxDateTimeField;
        
        private System.DateTime StatusMinDateTimeField;
        
        private GALRETIATrackingDataItemValue[] TrackingDataItemsField;
        
        private System.Workflow.Runtime.WorkflowStatus WorkflowStatusField;
        
        private string WorkflowTypeField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.DateTime StatusMaxDateTime {
            get {
                return this.StatusMaxDateTimeField;
            }
            set {
                this.StatusMaxDateTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.DateTime StatusMinDateTime {
            get {
                return this.StatusMinDateTimeField;
            }
            set {
                this.StatusMinDateTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public GALRETIATrackingDataItemValue[] TrackingDataItems {
            get {
                return this.TrackingDataItemsField;
            }
            set {
                this.TrackingDataItemsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Workflow.Runtime.WorkflowStatus WorkflowStatus {
            get {
                return this.WorkflowStatusField;
            }
            set {
                this.WorkflowStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string WorkflowType {
            get {
                return this.WorkflowTypeField;
            }
            set {
                this.WorkflowTypeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="GALRETIATrackingDataItemValue", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    public class GALRETIATrackingDataItemValue : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string DataValueField;
        
        private string FieldNameField;
        
        private string QualifiedNameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string DataValue {
            get {
                return this.DataValueField;
            }
            set {
                this.DataValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string FieldName {
            get {
                return this.FieldNameField;
            }
            set {
                this.FieldNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string QualifiedName {
            get {
                return this.QualifiedNameField;
            }
            set {
                this.QualifiedNameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="WorkflowsInRuntime", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    public class WorkflowsInRuntime : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Guid[] JobIdsField;
        
        private System.Guid[] WorkflowInstanceIdsField;
        
        private GALRETIAWorkflowRuntime WorkflowRuntimeField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid[] JobIds {
            get {
                return this.JobIdsField;
            }
            set {
                this.JobIdsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid[] WorkflowInstanceIds {
            get {
                return this.WorkflowInstanceIdsField;
            }
            set {
                this.WorkflowInstanceIdsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public GALRETIAWorkflowRuntime WorkflowRuntime {
            get {
                return this.WorkflowRuntimeField;
            }
            set {
                this.WorkflowRuntimeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="GetWorkflowResponse", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    public class GetWorkflowResponse : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Guid ClientIDField;
        
        private bool MoreInstancesField;
        
        private bool MoreOfAnInstanceField;
        
        private GALRETIATrackingWorkflowInstance[] TrackingWorkflowInstanceField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ClientID {
            get {
                return this.ClientIDField;
            }
            set {
                this.ClientIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MoreInstances {
            get {
                return this.MoreInstancesField;
            }
            set {
                this.MoreInstancesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MoreOfAnInstance {
            get {
                return this.MoreOfAnInstanceField;
            }
            set {
                this.MoreOfAnInstanceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GALRETIATrackingWorkflowInstance[] TrackingWorkflowInstance {
            get {
                return this.TrackingWorkflowInstanceField;
            }
            set {
                this.TrackingWorkflowInstanceField = value;
            }
        }
    }
}
