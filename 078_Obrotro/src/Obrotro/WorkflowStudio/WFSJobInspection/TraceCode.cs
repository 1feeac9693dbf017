namespace Obrotro.WorkflowStudio.WFSJobInspection
{
    /// <summary>
    /// Trace ids of the job inspection window. TraceHelper reads the text of each from the
    /// helpers' resources as EVENTID_&lt;id&gt;.
    /// </summary>
    internal static class TraceCode
    {
        /// <summary>Event 8307: {0} (the designer's general error): the markup did not load cleanly.</summary>
        public const int WFSJobInspectionDesigner_Loader_Error = 8307;
    }
}
