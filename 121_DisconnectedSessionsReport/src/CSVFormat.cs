/*
 * Renders the disconnected-sessions report as a CSV file by running an XSLT transform over the
 * report's XML data stream into "Report.CSV", inside the format's subdirectory of the output path.
 * Only one instance exists, created by the static field. Serialization writes a helper type in its
 * place, and deserializing that helper hands back the same shared instance instead of a copy.
 */
using System;
using System.IO;
using System.Reflection;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using Obrotro.CMI.ReportCentre.Interface;
using System.Runtime.Serialization;

namespace DisconnectedSessionsReport
{
    [Serializable]
    [DescriptionAttribute("CSVFormatName", "CSVFormatDescription")]
    public class CSVFormat : CSVXsltReportFormat, IDisconnectedSessionsReportFormat, ISerializable
    {
        [NonSerialized]
        private static CSVFormat c_Instance = new CSVFormat();

        [Serializable]
        private class SerialisationHelper : IObjectReference
        {
            object IObjectReference.GetRealObject(StreamingContext ctx)
            {
                return Instance;
            }
        }

        private const string DISCONNECTED_SESSIONS_REPORT_XSLT_FILE = "DisconnectedSessionsReportCSV";
        private const string DISCONNECTED_SESSIONS_REPORT_CSV_FILE = "Report.CSV";

        /// <summary>
        /// Private so only the static field creates the instance; the stylesheet path is therefore
        /// resolved once, when the type's static fields are initialised.
        /// </summary>
        private CSVFormat() : base(DefaultXsltFileName) { }

        public virtual string RenderDisconnectedSessionsReport(Stream dataSet, string path, DisconnectedSessionsReport report)
        {
            try
            {
                string filepath = Path.Combine(Path.Combine(path, this.DirectoryName), DISCONNECTED_SESSIONS_REPORT_CSV_FILE);
                this.TransformXml(dataSet, filepath);
                // Returns only the file name, "Report.CSV", not the full path; on any failure the
                // error is logged on the report and null is returned instead.
                return Path.GetFileName(filepath);
            }
            catch (Exception e)
            {
                string strError = DisconnectedSessionsReport.Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message;
                report.LogError(strError);
            }

            return null;
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
        {
            info.SetType(typeof(SerialisationHelper));
        }

        private static string DefaultXsltFileName
        {
            get
            {
                string codebase = Assembly.GetExecutingAssembly().Location;

                // Picks a stylesheet per language next to the assembly: if the "Language" resource
                // were "en" and the assembly sat in C:\App, this gives
                // C:\App\DisconnectedSessionsReportCSV.en.xslt.
                return Path.Combine(Path.GetDirectoryName(codebase), DISCONNECTED_SESSIONS_REPORT_XSLT_FILE + "." + DisconnectedSessionsReport.Resources.GetString("Language") + ".xslt");
            }
        }

        public static CSVFormat Instance { get { return c_Instance; } }
    }
}
