namespace Obrotro.WorkflowStudio.Services.WorkflowContracts {
    using System.Runtime.Serialization;
    using System;
    [System.Runtime.Serialization.DataContractAttribute(Name="GetWorkflowRuntimeResponse", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowCo" +
        "ntracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public class GetWorkflowRuntimeResponse : object, System.Runtime.Serialization.IExtensibleDataObject {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private CTXWorkflowRuntime[] WorkflowRuntimeField;
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CTXWorkflowRuntime[] WorkflowRuntime {
            get {
                return this.WorkflowRuntimeField;
            }
            set {
                this.WorkflowRuntimeField = value;
            }
        }
    }
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Workflow.ComponentModel.ActivityExecutionStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXWFDeploymentInstance[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXWFScheduleInstance[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXWFScheduleInstance))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXScheduleTriggerInfo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXScheduleTriggerInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StringObjectDictionary))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleWorkflowRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StartWorkflowResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXWorkflowInstance[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXWorkflowInstance))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXTrackingQueryOption))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXTrackingDataItemValue[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXTrackingDataItemValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WorkflowsInRuntime[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WorkflowsInRuntime))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetWorkflowResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXTrackingWorkflowInstance[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXTrackingWorkflowInstance))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActivityEventNotificationRecord[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActivityEventNotificationRecord))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EventNotificationRecord))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UserEventNotificationRecord[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UserEventNotificationRecord))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WorkflowEventNotificationRecord[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WorkflowEventNotificationRecord))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXRoleInfo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXRoleInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AzmanOpDefs[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AzmanOpDefs))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetSecurityRoleAssignmentsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DeployWorkflowResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXRoleAssignmentInfo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXRoleAssignmentInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AccountType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AddSecurityRoleAssignmentRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AddSecurityRoleAssignmentResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RemoveSecurityRoleAssignmentRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RemoveSecurityRoleAssignmentResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetRuntimeConfigInfoRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetRuntimeConfigInfoResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXRuntimeConfigInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXRuntimeCertificateInfo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXRuntimeCertificateInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXRuntimeConfigInfo.RuntimeConfigInfoType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SetRuntimeConfigInfoRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetMissingRefAssembliesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SubscribeForEventsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TrackingProfileDictionary))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EventNotificationRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, object>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Guid[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<System.Guid, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Workflow.Runtime.Tracking.TrackingWorkflowEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetSecurityRoleAssignmentsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXWFDeploymentInstance))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SetRuntimeConfigInfoResponse))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CTXWorkflowRuntime", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowCo" +
        "ntracts")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Workflow.Runtime.WorkflowStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GetWorkflowRuntimeResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CTXWorkflowRuntime[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RuntimeFlags))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RuntimeStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DeployWorkflowRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PassMoreBytesRequest))]
    public class CTXWorkflowRuntime : object, System.Runtime.Serialization.IExtensibleDataObject {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private object ConnectionInterfaceField;

        private RuntimeFlags RuntimeFlagsField;

        private string ServerNameField;

        private string ServiceNameField;

        private RuntimeStatus ServiceStatusField;

        private string ServiceUsernameField;

        private int WindowsServiceIdField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public object ConnectionInterface {
            get {
                return this.ConnectionInterfaceField;
            }
            set {
                this.ConnectionInterfaceField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public RuntimeFlags RuntimeFlags {
            get {
                return this.RuntimeFlagsField;
            }
            set {
                this.RuntimeFlagsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ServerName {
            get {
                return this.ServerNameField;
            }
            set {
                this.ServerNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ServiceName {
            get {
                return this.ServiceNameField;
            }
            set {
                this.ServiceNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public RuntimeStatus ServiceStatus {
            get {
                return this.ServiceStatusField;
            }
            set {
                this.ServiceStatusField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ServiceUsername {
            get {
                return this.ServiceUsernameField;
            }
            set {
                this.ServiceUsernameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int WindowsServiceId {
            get {
                return this.WindowsServiceIdField;
            }
            set {
                this.WindowsServiceIdField = value;
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeployWorkflowRequest", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowCo" +
        "ntracts")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public class DeployWorkflowRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string AssemblyStrongNameField;
        private bool LocalPathField;
        private string PasswordEncryptionKeyIdentifierField;
        private byte[] WorkflowAssemblyField;
        private string WorkflowFilePathField;
        private string WorkflowNameField;
        private byte[] WorkflowRulesField;
        private CTXWorkflowRuntime[] WorkflowRuntimeField;

        private byte[] WorkflowXAMLField;

        private bool XAMLOnlyWorkflowField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AssemblyStrongName {
            get {
                return this.AssemblyStrongNameField;
            }
            set {
                this.AssemblyStrongNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool LocalPath {
            get {
                return this.LocalPathField;
            }
            set {
                this.LocalPathField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PasswordEncryptionKeyIdentifier {
            get {
                return this.PasswordEncryptionKeyIdentifierField;
            }
            set {
                this.PasswordEncryptionKeyIdentifierField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] WorkflowAssembly {
            get {
                return this.WorkflowAssemblyField;
            }
            set {
                this.WorkflowAssemblyField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkflowFilePath {
            get {
                return this.WorkflowFilePathField;
            }
            set {
                this.WorkflowFilePathField = value;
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
        public byte[] WorkflowRules {
            get {
                return this.WorkflowRulesField;
            }
            set {
                this.WorkflowRulesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public CTXWorkflowRuntime[] WorkflowRuntime {
            get {
                return this.WorkflowRuntimeField;
            }
            set {
                this.WorkflowRuntimeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] WorkflowXAML {
            get {
                return this.WorkflowXAMLField;
            }
            set {
                this.WorkflowXAMLField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool XAMLOnlyWorkflow {
            get {
                return this.XAMLOnlyWorkflowField;
            }
            set {
                this.XAMLOnlyWorkflowField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PassMoreBytesRequest", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowCo" +
        "ntracts")]
    public class PassMoreBytesRequest : object, System.Runtime.Serialization.IExtensibleDataObject {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private byte[] ByteArrayField;

        private string NameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ByteArray {
            get {
                return this.ByteArrayField;
            }
            set {
                this.ByteArrayField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="GetMissingRefAssembliesResponse", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowCo" +
        "ntracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public class GetMissingRefAssembliesResponse : object, System.Runtime.Serialization.IExtensibleDataObject {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string[] RefAssemblyNamesField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] RefAssemblyNames {
            get {
                return this.RefAssemblyNamesField;
            }
            set {
                this.RefAssemblyNamesField = value;
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeployWorkflowResponse", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowCo" +
        "ntracts")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public class DeployWorkflowResponse : object, System.Runtime.Serialization.IExtensibleDataObject {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private CTXWFDeploymentInstance[] WFDeploymentField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public CTXWFDeploymentInstance[] WFDeployment {
            get {
                return this.WFDeploymentField;
            }
            set {
                this.WFDeploymentField = value;
            }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="CTXWFDeploymentInstance", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowCo" +
        "ntracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public class CTXWFDeploymentInstance : object, System.Runtime.Serialization.IExtensibleDataObject {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string DeployedBy_NameField;

        private string DeployedBy_SIDField;

        private System.DateTime DeployedOnField;

        private System.Guid DeploymentInstanceIdField;

        private string RulesPathField;

        private CTXWFScheduleInstance[] ScheduledWorkflowInstanceField;

        private string WorkflowNameField;

        private string WorkflowPathField;

        private CTXWorkflowRuntime WorkflowRuntimeField;

        private string WorkflowStrongNameField;

        private string XAMLPathField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string DeployedBy_Name {
            get {
                return this.DeployedBy_NameField;
            }
            set {
                this.DeployedBy_NameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string DeployedBy_SID {
            get {
                return this.DeployedBy_SIDField;
            }
            set {
                this.DeployedBy_SIDField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.DateTime DeployedOn {
            get {
                return this.DeployedOnField;
            }
            set {
                this.DeployedOnField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid DeploymentInstanceId {
            get {
                return this.DeploymentInstanceIdField;
            }
            set {
                this.DeploymentInstanceIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string RulesPath {
            get {
                return this.RulesPathField;
            }
            set {
                this.RulesPathField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public CTXWFScheduleInstance[] ScheduledWorkflowInstance {
            get {
                return this.ScheduledWorkflowInstanceField;
            }
            set {
                this.ScheduledWorkflowInstanceField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string WorkflowName {
            get {
                return this.WorkflowNameField;
            }
            set {
                this.WorkflowNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string WorkflowPath {
            get {
                return this.WorkflowPathField;
            }
            set {
                this.WorkflowPathField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public CTXWorkflowRuntime WorkflowRuntime {
            get {
                return this.WorkflowRuntimeField;
            }
            set {
                this.WorkflowRuntimeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string WorkflowStrongName {
            get {
                return this.WorkflowStrongNameField;
            }
            set {
                this.WorkflowStrongNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string XAMLPath {
            get {
                return this.XAMLPathField;
            }
            set {
                this.XAMLPathField = value;
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CTXWFScheduleInstance", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowCo" +
        "ntracts")]
    public class CTXWFScheduleInstance : object, System.Runtime.Serialization.IExtensibleDataObject {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private bool DeletedField;
        private System.Guid DeploymentInstanceIdField;
        private bool DisabledField;
        private System.Guid JobIdField;
        private System.Nullable<System.DateTime> NextScheduledRunTimeField;
        private System.Guid ParentInstanceIdField;
        private System.Guid ParentJobIdField;
        private byte[] ScheduleDetailBytesField;
        private string ScheduleSummaryTextField;
        private CTXScheduleTriggerInfo[] ScheduleTriggerInfoField;
        private bool ScheduledField;
        private string ScheduledBy_NameField;
        private string ScheduledBy_SIDField;
        private System.DateTime ScheduledOnField;
        private System.Guid WorkflowInstanceIdField;
        private StringObjectDictionary WorkflowParameterDictionaryField;
        private CTXWorkflowRuntime WorkflowRuntimeField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool Deleted {
            get {
                return this.DeletedField;
            }
            set {
                this.DeletedField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid DeploymentInstanceId {
            get {
                return this.DeploymentInstanceIdField;
            }
            set {
                this.DeploymentInstanceIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool Disabled {
            get {
                return this.DisabledField;
            }
            set {
                this.DisabledField = value;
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
        public System.Nullable<System.DateTime> NextScheduledRunTime {
            get {
                return this.NextScheduledRunTimeField;
            }
            set {
                this.NextScheduledRunTimeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid ParentInstanceId {
            get {
                return this.ParentInstanceIdField;
            }
            set {
                this.ParentInstanceIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Guid ParentJobId {
            get {
                return this.ParentJobIdField;
            }
            set {
                this.ParentJobIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public byte[] ScheduleDetailBytes {
            get {
                return this.ScheduleDetailBytesField;
            }
            set {
                this.ScheduleDetailBytesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ScheduleSummaryText {
            get {
                return this.ScheduleSummaryTextField;
            }
            set {
                this.ScheduleSummaryTextField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public CTXScheduleTriggerInfo[] ScheduleTriggerInfo {
            get {
                return this.ScheduleTriggerInfoField;
            }
            set {
                this.ScheduleTriggerInfoField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool Scheduled {
            get {
                return this.ScheduledField;
            }
            set {
                this.ScheduledField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ScheduledBy_Name {
            get {
                return this.ScheduledBy_NameField;
            }
            set {
                this.ScheduledBy_NameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ScheduledBy_SID {
            get {
                return this.ScheduledBy_SIDField;
            }
            set {
                this.ScheduledBy_SIDField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.DateTime ScheduledOn {
            get {
                return this.ScheduledOnField;
            }
            set {
                this.ScheduledOnField = value;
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
        public StringObjectDictionary WorkflowParameterDictionary {
            get {
                return this.WorkflowParameterDictionaryField;
            }
            set {
                this.WorkflowParameterDictionaryField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public CTXWorkflowRuntime WorkflowRuntime {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="CTXScheduleTriggerInfo", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowCo" +
        "ntracts")]
    public class CTXScheduleTriggerInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private bool EnabledField;
        private string TriggerDetailsField;
        private string TriggerTypeField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool Enabled {
            get {
                return this.EnabledField;
            }
            set {
                this.EnabledField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string TriggerDetails {
            get {
                return this.TriggerDetailsField;
            }
            set {
                this.TriggerDetailsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string TriggerType {
            get {
                return this.TriggerTypeField;
            }
            set {
                this.TriggerTypeField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StringObjectDictionary", Namespace="http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowCo" +
        "ntracts")]
    public class StringObjectDictionary : object, System.Runtime.Serialization.IExtensibleDataObject {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Collections.Generic.Dictionary<string, object> ObjectDictionary {
            get {
                return this.ObjectDictionaryField;
            }
            set {
                this.ObjectDictionaryField = value;
            }
        }
        private System.Collections.Generic.Dictionary<string, object> ObjectDictionaryField = new System.Collections.Generic.Dictionary<string, object>();
    }
}
