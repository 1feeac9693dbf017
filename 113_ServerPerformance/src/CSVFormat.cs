using System;
using System.IO;
using System.Reflection;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using System.Runtime.Serialization;

namespace ServerPerformance
{
    /// <summary>
    /// Renders CSV data.
    /// </summary>
    [Serializable]
    [DescriptionAttribute("CSVFormatName", "CSVFormatDescription")]
    public class CSVFormat : CSVXsltReportFormat, IServerPerformanceFormat, ISerializable
    {
        /// <summary>
        /// Constructor is private to ensure only one instance is used.
        /// </summary>
        private CSVFormat() 
            :base( DefaultXsltFileName )
        {
        }

        /// <summary>
        /// Sole instance of this class.
        /// </summary>
        private static readonly CSVFormat c_Instance = new CSVFormat();

        /// <summary>
        /// Combined below into "ServerPerformanceCSV.&lt;Language&gt;.xslt", with &lt;Language&gt;
        /// taken from the resources.
        /// </summary>
        private const String SERVER_PERFORMANCE_XSLT_FILE = "ServerPerformanceCSV";
        private const String SERVER_PERFORMANCE_CSV_FILE  = @"Report.CSV";

        /// <summary>
        /// Main entry point for rendering of the data set as CSV.
        /// </summary>
        /// <returns>File to look for 'Root' file generated.</returns>
        public virtual String RenderServerPerformance( Stream dataSet, String path, ServerPerformance report )
        {
            try
            {
                // Written to <path>\<DirectoryName>\Report.CSV. Only the file name is returned.
                String csv = Path.Combine(Path.Combine(path, this.DirectoryName), SERVER_PERFORMANCE_CSV_FILE);
                this.TransformXml(dataSet, csv);
                return Path.GetFileName(csv);
            }
            catch (Exception ex)
            {
                // Failures are logged as a warning and null is returned instead of the exception
                // propagating.
                String error = ServerPerformance.Resources.GetString("ErrorUnexpectedError") + "\n" + ex.Message;
                report.LogWarning(error);
            }
            return null;
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
        {
            // Deserialisation goes through SerialisationHelper, so it yields the existing Instance
            // rather than a copy.
            info.SetType(typeof(SerialisationHelper));
        }

        static String DefaultXsltFileName
        {
            get
            {
                // Looked up beside the executing assembly and resolved only once, when the sole
                // instance is built.
                String location = Assembly.GetExecutingAssembly().Location;
                return Path.Combine(Path.GetDirectoryName(location), SERVER_PERFORMANCE_XSLT_FILE + "." + ServerPerformance.Resources.GetString("Language") + ".xslt");
            }
        }

        /// <summary>
        /// Trivial singleton.
        /// </summary>
        public static CSVFormat Instance
        {
            get
            {
                return c_Instance;
            }
        }

        /// <summary>
        /// Stands in for the sole instance when serialised.
        /// </summary>
        [Serializable]
        private class SerialisationHelper : IObjectReference
        {
            /// <summary>
            /// Support for XML serialisation using binary.
            /// </summary>
            /// <param name="ctx">Other formatter's context.</param>
            /// <returns>Object to deserialise as.</returns>
            public Object GetRealObject(StreamingContext ctx)
            {
                return CSVFormat.Instance;
            }
        }
    }
}
