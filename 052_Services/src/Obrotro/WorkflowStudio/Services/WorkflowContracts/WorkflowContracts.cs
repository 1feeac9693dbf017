namespace Obrotro.WorkflowStudio.Services.WorkflowContracts {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GALRETIATrackingWorkflowInstance", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.Wo" +
        "rkflowContracts")]
    public class GALRETIATrackingWorkflowInstance : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private ActivityEventNotificationRecord[] ActivityEventsField;
        
        private System.DateTime InitializedField;
        
        private WorkflowsInRuntime[] InvokedWorkflowsField;
        
        private System.Guid InvokingWorkflowInstanceIdField;
        
        private System.Guid JobIdField;
        
        private UserEventNotificationRecord[] UserEventsField;
        
        private string WorkflowDefinitionField;
        
        private bool WorkflowDefinitionUpdatedField;
        
        private WorkflowEventNotificationRecord[] WorkflowEventsField;
        
        private System.Guid WorkflowInstanceIdField;
        
        private GALRETIAWorkflowRuntime WorkflowRuntimeField;
        
        private global::System.Workflow.Runtime.WorkflowStatus WorkflowStatusField;
        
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
        public ActivityEventNotificationRecord[] ActivityEvents {
            get {
                return this.ActivityEventsField;
            }
            set {
                this.ActivityEventsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.DateTime Initialized {
            get {
                return this.InitializedField;
            }
            set {
                this.InitializedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public WorkflowsInRuntime[] InvokedWorkflows {
            get {
                return this.InvokedWorkflowsField;
            }
            set {
                this.InvokedWorkflowsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid InvokingWorkflowInstanceId {
            get {
                return this.InvokingWorkflowInstanceIdField;
            }
            set {
                this.InvokingWorkflowInstanceIdField = value;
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
        public UserEventNotificationRecord[] UserEvents {
            get {
                return this.UserEventsField;
            }
            set {
                this.UserEventsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string WorkflowDefinition {
            get {
                return this.WorkflowDefinitionField;
            }
            set {
                this.WorkflowDefinitionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool WorkflowDefinitionUpdated {
            get {
                return this.WorkflowDefinitionUpdatedField;
            }
            set {
                this.WorkflowDefinitionUpdatedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public WorkflowEventNotificationRecord[] WorkflowEvents {
            get {
                return this.WorkflowEventsField;
            }
            set {
                this.WorkflowEventsField = value;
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public global::System.Workflow.Runtime.WorkflowStatus WorkflowStatus {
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EventNotificationRecord", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.Wo" +
        "rkflowContracts")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UserEventNotificationRecord))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WorkflowEventNotificationRecord))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActivityEventNotificationRecord))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class EventNotificationRecord : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private System.DateTime EventDateTimeField;
        
        private int EventOrderField;
        
        private System.Guid SourceJobIdField;
        
        private System.Guid SourceWFInstanceIdField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.DateTime EventDateTime {
            get {
                return this.EventDateTimeField;
            }
            set {
                this.EventDateTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int EventOrder {
            get {
                return this.EventOrderField;
            }
            set {
                this.EventOrderField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid SourceJobId {
            get {
                return this.SourceJobIdField;
            }
            set {
                this.SourceJobIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid SourceWFInstanceId {
            get {
                return this.SourceWFInstanceIdField;
            }
            set {
                this.SourceWFInstanceIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ActivityEventNotificationRecord", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.Wo" +
        "rkflowContracts")]
    public class ActivityEventNotificationRecord : EventNotificationRecord {
        
        private System.Guid ContextGuidField;
        
        private global::System.Workflow.ComponentModel.ActivityExecutionStatus ExecutionStatusField;
        
        private System.Guid ParentContextGuidField;
        
        private string QualifiedNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid ContextGuid {
            get {
                return this.ContextGuidField;
            }
            set {
                this.ContextGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public global::System.Workflow.ComponentModel.ActivityExecutionStatus ExecutionStatus {
            get {
                return this.ExecutionStatusField;
            }
            set {
                this.ExecutionStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid ParentContextGuid {
            get {
                return this.ParentContextGuidField;
            }
            set {
                this.ParentContextGuidField = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserEventNotificationRecord", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.Wo" +
        "rkflowContracts")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WorkflowEventNotificationRecord))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<System.Guid, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(global::System.Workflow.Runtime.Tracking.TrackingWorkflowEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UserEventNotificationRecord[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Guid[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, object>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(global::System.Workflow.Runtime.WorkflowStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetWorkflowRuntimeResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALRETIAWorkflowRuntime[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALRETIAWorkflowRuntime))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RuntimeFlags))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RuntimeStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DeployWorkflowRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PassMoreBytesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetMissingRefAssembliesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DeployWorkflowResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXWFDeploymentInstance[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXWFDeploymentInstance))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXWFScheduleInstance[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXWFScheduleInstance))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALRETIAScheduleTriggerInfo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALRETIAScheduleTriggerInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StringObjectDictionary))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleWorkflowRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StartWorkflowResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALRETIAWorkflowInstance[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALRETIAWorkflowInstance))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UndeployWorkflowRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RunScheduledWorkflowRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RemoveWorkflowScheduleRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnableWorkflowScheduleRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StopWorkflowRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StopWorkflowResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SuspendWorkflowRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SuspendWorkflowResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ResumeWorkflowRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ResumeWorkflowResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetWorkflowRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALRETIATrackingQueryOption))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALRETIATrackingDataItemValue[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALRETIATrackingDataItemValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WorkflowsInRuntime[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WorkflowsInRuntime))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetWorkflowResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALRETIATrackingWorkflowInstance[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALRETIATrackingWorkflowInstance))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActivityEventNotificationRecord[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActivityEventNotificationRecord))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EventNotificationRecord))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WorkflowEventNotificationRecord[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetRunningWFCountResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UpdateRuntimeLoggingRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetNextWorkflowsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetDeployedWorkflowRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DeployedWorkflowsInRuntime[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DeployedWorkflowsInRuntime))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetDeployedWorkflowResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetNextDeployedWorkflowsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetDeploymentHistoryRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetDeploymentHistoryResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXWFDeploymentHistoryInstance[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXWFDeploymentHistoryInstance))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetNextDeploymentHistoryRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetDatasetRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetDatasetResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetNextDatasetRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetSecurityRolesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetSecurityRolesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALRETIARoleInfo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALRETIARoleInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AzmanOpDefs[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AzmanOpDefs))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetSecurityRoleAssignmentsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetSecurityRoleAssignmentsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALRETIARoleAssignmentInfo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALRETIARoleAssignmentInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AccountType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AddSecurityRoleAssignmentRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AddSecurityRoleAssignmentResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RemoveSecurityRoleAssignmentRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RemoveSecurityRoleAssignmentResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetRuntimeConfigInfoRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetRuntimeConfigInfoResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALRETIARuntimeConfigInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALRETIARuntimeCertificateInfo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALRETIARuntimeCertificateInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GALRETIARuntimeConfigInfo.RuntimeConfigInfoType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SetRuntimeConfigInfoRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SetRuntimeConfigInfoResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SubscribeForEventsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TrackingProfileDictionary))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EventNotificationRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(global::System.Workflow.ComponentModel.ActivityExecutionStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class UserEventNotificationRecord : EventNotificationRecord {
        
        private System.Guid ContextGuidField;
        
        private bool DataIsNonSerializableField;
        
        private string DataNameField;
        
        private object DataValueField;
        
        private System.Guid ParentContextGuidField;
        
        private string QualifiedNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid ContextGuid {
            get {
                return this.ContextGuidField;
            }
            set {
                this.ContextGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool DataIsNonSerializable {
            get {
                return this.DataIsNonSerializableField;
            }
            set {
                this.DataIsNonSerializableField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string DataName {
            get {
                return this.DataNameField;
            }
            set {
                this.DataNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public object DataValue {
            get {
                return this.DataValueField;
            }
            set {
                this.DataValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid ParentContextGuid {
            get {
                return this.ParentContextGuidField;
            }
            set {
                this.ParentContextGuidField = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WorkflowEventNotificationRecord", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.Wo" +
        "rkflowContracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class WorkflowEventNotificationRecord : EventNotificationRecord {
        
        private string ErrorMsgField;
        
        private global::System.Workflow.Runtime.Tracking.TrackingWorkflowEvent WorkflowEventField;
        
        private string WorkflowExceptionField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ErrorMsg {
            get {
                return this.ErrorMsgField;
            }
            set {
                this.ErrorMsgField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public global::System.Workflow.Runtime.Tracking.TrackingWorkflowEvent WorkflowEvent {
            get {
                return this.WorkflowEventField;
            }
            set {
                this.WorkflowEventField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string WorkflowException {
            get {
                return this.WorkflowExceptionField;
            }
            set {
                this.WorkflowExceptionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetRunningWFCountResponse", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.Wo" +
        "rkflowContracts")]
    public class GetRunningWFCountResponse : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int CountField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Count {
            get {
                return this.CountField;
            }
            set {
                this.CountField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateRuntimeLoggingRequest", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.Wo" +
        "rkflowContracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class UpdateRuntimeLoggingRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string ListenerNameField;
        
        private string NewFileNameField;
        
        private System.Nullable<uint> NewNumOfFilesField;
        
        private string NewSourceLevelField;
        
        private string SourceNameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ListenerName {
            get {
                return this.ListenerNameField;
            }
            set {
                this.ListenerNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NewFileName {
            get {
                return this.NewFileNameField;
            }
            set {
                this.NewFileNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<uint> NewNumOfFiles {
            get {
                return this.NewNumOfFilesField;
            }
            set {
                this.NewNumOfFilesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NewSourceLevel {
            get {
                return this.NewSourceLevelField;
            }
            set {
                this.NewSourceLevelField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SourceName {
            get {
                return this.SourceNameField;
            }
            set {
                this.SourceNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetNextWorkflowsRequest", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.Wo" +
        "rkflowContracts")]
    public class GetNextWorkflowsRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Guid ClientIDField;
        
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDeployedWorkflowRequest", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.Wo" +
        "rkflowContracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetDeployedWorkflowRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool DeletedOnlyWorkflowsField;
        
        private bool IncludeDeletedField;
        
        private bool IncludeScheduleField;
        
        private long MaxClientMessageSizeField;
        
        private bool ScheduledOnlyWorkflowsField;
        
        private DeployedWorkflowsInRuntime[] WorkflowsField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DeletedOnlyWorkflows {
            get {
                return this.DeletedOnlyWorkflowsField;
            }
            set {
                this.DeletedOnlyWorkflowsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IncludeDeleted {
            get {
                return this.IncludeDeletedField;
            }
            set {
                this.IncludeDeletedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IncludeSchedule {
            get {
                return this.IncludeScheduleField;
            }
            set {
                this.IncludeScheduleField = value;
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
        public bool ScheduledOnlyWorkflows {
            get {
                return this.ScheduledOnlyWorkflowsField;
            }
            set {
                this.ScheduledOnlyWorkflowsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DeployedWorkflowsInRuntime[] Workflows {
            get {
                return this.WorkflowsField;
            }
            set {
                this.WorkflowsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeployedWorkflowsInRuntime", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.Wo" +
        "rkflowContracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DeployedWorkflowsInRuntime : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Guid[] DeployedWorkflowIdField;
        
        private System.Guid[] JobIdField;
        
        private string[] WorkflowNameField;
        
        private GALRETIAWorkflowRuntime WorkflowRuntimeField;
        
        private string[] WorkflowStrongNameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid[] DeployedWorkflowId {
            get {
                return this.DeployedWorkflowIdField;
            }
            set {
                this.DeployedWorkflowIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid[] JobId {
            get {
                return this.JobIdField;
            }
            set {
                this.JobIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string[] WorkflowName {
            get {
                return this.WorkflowNameField;
            }
            set {
                this.WorkflowNameField = value;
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string[] WorkflowStrongName {
            get {
                return this.WorkflowStrongNameField;
            }
            set {
                this.WorkflowStrongNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDeployedWorkflowResponse", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.Wo" +
        "rkflowContracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetDeployedWorkflowResponse : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Guid ClientIDField;
        
        private CTXWFDeploymentInstance[] DeployedWorkflowInstanceField;
        
        private bool MoreInstancesField;
        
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
        public CTXWFDeploymentInstance[] DeployedWorkflowInstance {
            get {
                return this.DeployedWorkflowInstanceField;
            }
            set {
                this.DeployedWorkflowInstanceField = value;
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
    }
}
