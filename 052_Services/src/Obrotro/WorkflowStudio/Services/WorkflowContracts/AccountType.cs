namespace Obrotro.WorkflowStudio.Services.WorkflowContracts {
    using System.Runtime.Serialization;

    /// <summary>
    /// Description for AccountType.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContract(Name = "AccountType", Namespace = "http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    [System.Flags]
    public enum AccountType {
        
        [EnumMember()]
        Unknown = 0,
        
        [EnumMember()]
        User = 1,
        
        [EnumMember()]
        Group = 2,
    }
}
