namespace Obrotro.WorkflowStudio.Cmdlets
{
    /// <summary>
    /// Specifies the mode in which Workflow Studio is running.
    /// </summary>
    public enum WFSMode
    {
        /// <summary>
        /// The mode is unknown.
        /// </summary>
        Unknown, 

        /// <summary>
        /// Workflow Studio is running in single-computer mode.
        /// </summary>
        SingleComputer, 

        /// <summary>
        /// Workflow Studio is running in Active Directory mode.
        /// </summary>
        ActiveDirectory
    }
}
