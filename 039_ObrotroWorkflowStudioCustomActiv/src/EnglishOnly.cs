namespace Obrotro.WorkflowStudio.CustomActivities.WorkflowMgmt.V2
{
    /// <summary>
    /// Strings that are never translated: property names for validation errors and the user
    /// tracking key.
    /// </summary>
    internal class EnglishOnly
    {
        internal const string ActivityProp_StopOnError = "StopOnError";
        internal const string Activity_Prop_WorkflowName = "WorkflowName";
        internal const string Activity_Prop_WorkflowParameters = "WorkflowParameters";
        internal const string UserTrack_Key_StartWorkflow_NoRunInDUI = "StartWorkflow";
    }
}
