/*
 * Declares the contract for rendering a disconnected-sessions report from a data stream to a
 * string.
 */
using System;

using System.IO;

namespace DisconnectedSessionsReport
{
    public interface IDisconnectedSessionsReportFormat
    {
        String RenderDisconnectedSessionsReport(Stream dataSet, String path, DisconnectedSessionsReport report);
    }
}
