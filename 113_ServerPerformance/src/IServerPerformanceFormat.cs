using System;
using System.IO;

namespace ServerPerformance
{
    /// <summary>
    /// Interface to ServerPerformance report.
    /// </summary>
    public interface IServerPerformanceFormat
    {
        /// <summary>
        /// Called to render a report format.
        /// </summary>
        /// <returns>Name of 'main' file in format, eg Report.HTM, report.csv.</returns>
        String RenderServerPerformance(Stream dataSet, String path, ServerPerformance report);
    }
}
