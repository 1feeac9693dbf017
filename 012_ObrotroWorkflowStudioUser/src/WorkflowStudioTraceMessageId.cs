namespace Obrotro.WorkflowStudio.User
{
    /// <summary>
    /// Trace message ids of the binding expansion in ActivityBase; each value is the number in its
    /// name, and TraceHelper reads its text from the resource EVENTID_&lt;number&gt;.
    /// </summary>
    public enum WorkflowStudioTraceMessageId
    {
        WF360189 = 360189,
        WF360229 = 360229,
        WF360230 = 360230,
        WF360231 = 360231,
        WF360232 = 360232,
        WF360233 = 360233,
        WF360234 = 360234,
        WF360235 = 360235,
        WF360236 = 360236,
    }
}
