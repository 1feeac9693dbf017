namespace Obrotro.WorkflowStudio.Helpers.UISecurityHelper
{
    /// <summary>
    /// Trace ids that the management UI logs under SourceNameConstants.MUI. TraceHelper reads the
    /// message of each id from the helpers' resources as EVENTID_&lt;id&gt;.
    /// </summary>
    public enum MUITraceId
    {
        /// <summary>
        /// {0} could not be added to the role {1}.
        /// </summary>
        AddingRoleAssignmentFailed = 6301,

        /// <summary>
        /// {0} could not be removed from the role {1}.
        /// </summary>
        RoleRemoveAssignmentFailed = 6302
    }
}
