namespace Obrotro.WorkflowStudio.Services.WorkflowContracts {

    using System.Runtime.Serialization;

    /// <summary>
    /// Description for RuntimeFlags.
    /// </summary>

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContract(Name = "RuntimeFlags", Namespace = "http://schemas.datacontract.org/2004/07/Obrotro.WorkflowStudio.Services.WorkflowContracts")]
    [System.Flags]
    public enum RuntimeFlags {
        [EnumMember()]
        None = 0,

        [EnumMember()]
        ListenOnDefaultChannel = 1,

        [EnumMember()]
        UsingADRoles = 2,

        [EnumMember()]
        NotSpecified = 4096,
    }
}
