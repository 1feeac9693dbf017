namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Error numbers of the library's validation errors; 101 is the number every activity
    /// validator gives a missing or invalid parameter.
    /// </summary>
    internal static class ErrorNumbers
    {
        public const int Error_Missing_Required_Parameter = 101;
    }
}
