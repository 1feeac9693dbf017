namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    /// <summary>
    /// Error numbers that validators give their ValidationErrors.
    /// </summary>
    internal static class UtilityErrorNumber
    {
        /// <summary>A required input is missing or invalid (the number every validator here uses).</summary>
        internal const int ActivityMissingInput_ERRORNUM = 101;
    }
}
