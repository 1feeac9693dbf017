namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    /// <summary>
    /// Nouns of the data store cmdlets, as the cmdlet attributes name them.
    /// </summary>
    internal static class ObjectNouns
    {
        public const string Category = "Category";
        public const string Project = "Project";
        public const string DeploymentCacheData = "DeploymentCacheData";
    }

    /// <summary>
    /// Nouns of the server and store role cmdlets.
    /// </summary>
    internal static class CmdletNames
    {
        public const string SERVER = "Server";
        public const string STORE_ROLE_ASSIGNMENT = "StoreRoleAssignment";
    }
}
