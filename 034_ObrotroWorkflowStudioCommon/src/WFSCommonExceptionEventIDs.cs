namespace Obrotro.WorkflowStudio.Common
{
    /// <summary>
    /// Event ids that this library logs exceptions under, through TraceHelper.TraceException.
    /// </summary>
    public enum WFSCommonExceptionEventIDs
    {
        /// <summary>
        /// An assembly could not be loaded while resolving a reference; logged under the general
        /// exception id (EventID.GeneralException).
        /// </summary>
        ERR_AsmResolverMethodEX = 1002
    }
}
