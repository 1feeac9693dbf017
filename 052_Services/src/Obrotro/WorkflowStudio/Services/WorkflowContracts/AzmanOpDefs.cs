namespace Obrotro.WorkflowStudio.Services.WorkflowContracts {
    using System.Runtime.Serialization;

    /// <summary>
    /// Description for AzmanOpDefs.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContract(Name = "AzmanOpDefs", Namespace = "http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    public enum AzmanOpDefs {
        
        [EnumMember()]
        UnknownOperation = 0,
        
        [EnumMember()]
        GetWorkflowRuntime = 1,
        
        [EnumMember()]
        GetWorkflow = 2,
        
        [EnumMember()]
        StartWorkflow = 3,
        
        [EnumMember()]
        StopWorkflow = 4,
        
        [EnumMember()]
        SuspendWorkflow = 5,
        
        [EnumMember()]
        ResumeWorkflow = 6,
        
        [EnumMember()]
        GetRunningWorkflowCount = 7,
        
        [EnumMember()]
        SubscribeForEvents = 8,
        
        [EnumMember()]
        GetSecurityRoles = 9,
        
        [EnumMember()]
        GetSecurityRoleAssignments = 10,
        
        [EnumMember()]
        AddSecurityRoleAssignment = 11,
        
        [EnumMember()]
        RemoveSecurityRoleAssignment = 12,
        
        [EnumMember()]
        DeployWorkflow = 13,
        
        [EnumMember()]
        GetDeploymentHistory = 14,
        
        [EnumMember()]
        GetDeployedWorkflow = 15,
        
        [EnumMember()]
        ScheduleWorkflow = 16,
        
        [EnumMember()]
        GetRuntimeConfigInfo = 17,
        
        [EnumMember()]
        SetRuntimeConfigInfo = 18,
        
        [EnumMember()]
        RemoveWorkflow = 19,
        
        [EnumMember()]
        RemoveScheduledWorkflow = 20,
        
        [EnumMember()]
        EnableWorkflowSchedule = 21,
        
        [EnumMember()]
        RunScheduledWorkflow = 22,
        
        [EnumMember()]
        UpdateRuntimeLogging = 23,
        
        [EnumMember()]
        GetDataset = 24,
        
        [EnumMember()]
        CleanUpRuntime = 25,
    }
}
