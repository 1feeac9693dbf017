using System.Diagnostics.CodeAnalysis;

namespace Obrotro.CMI.PSE.Utils
{
    /// <summary>
    /// Provides details of completion status of the ProcessLauncher.Start()
    /// method.
    /// </summary>
    #pragma warning disable 1591
    [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags")]
    public enum LaunchCompletionStatus : int
    {
#pragma warning restore 1591
        /// <summary>
        /// Task completed successfully
        /// </summary>
        Complete = 0,
        /// <summary>
        /// Task was canceled
        /// </summary>
        Canceled = 1,
        /// <summary>
        /// Task aborted with an exception
        /// </summary>
        Failed   = 2,
    }
}
