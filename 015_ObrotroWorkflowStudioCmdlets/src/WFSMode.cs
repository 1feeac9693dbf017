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
        ActiveDirectory,

        // The management console's names: the editions it tells apart (nothing in this suite runs in one of
        // them yet), and the other spellings of the two modes.
        Viewer,
        Administrator,
        WFSFull,
        Studio,
        Security,
        RushAnalytics,
        Single = SingleComputer,
        Standalone = SingleComputer,
        Multi = ActiveDirectory,
        WFSServer = ActiveDirectory
    }
}
