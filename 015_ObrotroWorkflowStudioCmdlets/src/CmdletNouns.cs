namespace Obrotro.WorkflowStudio.Cmdlets
{
    /// <summary>
    /// Nouns of the workflow studio cmdlets, as the cmdlet attributes name them.
    /// </summary>
    internal static class Nouns
    {
        public const string Workflow = "Workflow";
        public const string ExpressRuntime = "ExpressRuntime";
    }

    /// <summary>
    /// Nouns of the workflow and runtime cmdlets.
    /// </summary>
    internal static class CmdletConstants
    {
        public const string WORKFLOW = Nouns.Workflow;
        public const string WORKFLOW_RUNTIME = "WorkflowRuntime";
    }
}
