/*
 * Renders the disconnected-sessions report as HTML. It first draws a chart image from the report
 * data stream, then rewinds that stream and runs an XSLT transform over it to write "Report.HTML";
 * both files go into an "HTML" subdirectory of the output path. Like the CSV format it is one
 * shared instance, and serialization substitutes a helper whose deserialization returns that
 * instance.
 */
using System;
using System.IO;
using System.Reflection;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using Obrotro.CMI.ReportCenter.ChartLibrary.Sessions.Disconnected;
using Obrotro.CMI.ReportCentre.Interface;
using System.Runtime.Serialization;

namespace DisconnectedSessionsReport
{
    [Serializable]
    [DescriptionAttribute("HTMLFormatName", "HTMLFormatDescription")]
    public class HTMLFormat : XsltReportFormat, IDisconnectedSessionsReportFormat, ISerializable
    {
        [NonSerialized]
        private static HTMLFormat c_Instance = new HTMLFormat();

        [Serializable]
        private class SerialisationHelper : IObjectReference
        {
            object IObjectReference.GetRealObject(StreamingContext ctx)
            {
                return Instance;
            }
        }

        private const string DISCONNECTED_SESSIONS_REPORT_XSLT_FILE = "DisconnectedSessionsReportHTML";
        private const string DISCONNECTED_SESSIONS_REPORT_HTML_FILE = "Report.HTML";
        private const string DISCONNECTED_SESSIONS_REPORT_GRAPH_FILE = "DisconnectedSessionsReport.png";

        private HTMLFormat()
            : base(DefaultXsltFileName)
        {
        }

        /// <summary>
        /// Used for both the chart and the page, so Report.HTML and DisconnectedSessionsReport.png
        /// end up side by side in the same folder.
        /// </summary>
        public override string DirectoryName { get { return "HTML"; } }

        private static string DefaultXsltFileName
        {
            get
            {
                string codebase = Assembly.GetExecutingAssembly().Location;

                // Same per-language naming as the CSV format, with the
                // DisconnectedSessionsReportHTML prefix, e.g.
                // DisconnectedSessionsReportHTML.en.xslt if "Language" were "en".
                return Path.Combine(Path.GetDirectoryName(codebase), DISCONNECTED_SESSIONS_REPORT_XSLT_FILE + "." + DisconnectedSessionsReport.Resources.GetString("Language") + ".xslt");
            }
        }

        public static HTMLFormat Instance
        {
            get
            {
                return c_Instance;
            }
        }

        public virtual string RenderDisconnectedSessionsReport(Stream dataSet, string path, DisconnectedSessionsReport report)
        {
            try
            {
                // The chart reads the same stream the transform needs, so the start position is
                // kept and restored afterwards; the stream must therefore be seekable.
                long position = dataSet.Position;

                try
                {
                    Graph graph = new Graph();
                    string graphFilepath = Path.Combine(Path.Combine(path, DirectoryName), DISCONNECTED_SESSIONS_REPORT_GRAPH_FILE);
                    graph.Generate(dataSet, graphFilepath);
                }
                catch (System.Exception e)
                {
                    // A chart failure is logged only as a warning, so the HTML page is still
                    // written, just without a working image.
                    string strError = DisconnectedSessionsReport.Resources.GetString("ErrorGeneratingChart") + "\n" + e.Message;
                    report.LogWarning(strError);
                }

                dataSet.Seek(position, SeekOrigin.Begin);

                string filepath = Path.Combine(Path.Combine(path, DirectoryName), DISCONNECTED_SESSIONS_REPORT_HTML_FILE);
                this.TransformXml(dataSet, filepath);
                return Path.GetFileName(filepath);
            }
            catch (Exception e)
            {
                // A failure in the seek or the transform is logged as an error and null is
                // returned instead of the file name.
                string strError = DisconnectedSessionsReport.Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message;
                report.LogError(strError);
            }

            return null;
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
        {
            info.SetType(typeof(SerialisationHelper));
        }
    }
}
