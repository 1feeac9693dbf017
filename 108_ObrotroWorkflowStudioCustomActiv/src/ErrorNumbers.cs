namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    /// <summary>
    /// Error numbers of the library's validation errors; 101 is the number every activity
    /// validator gives a missing or invalid parameter.
    /// </summary>
    internal enum ErrorNumbers
    {
        Error_MandatoryMissing = 101
    }
}
