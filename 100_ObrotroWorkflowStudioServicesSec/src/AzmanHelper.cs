using System;

using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace Obrotro.WorkflowStudio.Services.Security
{
    using Microsoft.Win32;

    /// <summary>
    /// Azman role extra information
    /// </summary>
    public class AzmanRoleInfo // extend AzmanRoleInfo clas, for storing RoleOperations.
    {
        // variables exposed by CmdLets
        public string RoleName;
        /// <summary>
        /// These fields start null until assigned, and RoleOperations is null rather than an empty
        /// array.
        /// </summary>
        public string RoleDescription;

        // variables for storing customzations
        public int[] RoleOperations;
    }

    /// <summary>
    /// Role assignment information.
    /// </summary>
    [Serializable]
    public class AzmanRoleAssignmentInfo
    {
        // variables exposed by CmdLets
        public string RoleName;
        /// <summary>
        /// AccountName and AccountSid are independent fields with no link enforced here, so whoever
        /// fills one must keep the other consistent.
        /// </summary>
        public string AccountName;
        public string ScopeName;
        public AccountType AccountType;
        public string AccountSid;
    }
}
