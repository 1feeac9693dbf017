/*
 * Renders a server snapshot as CSV by running the report's XML data stream through a
 * language-specific XSLT file into Report.CSV, and exposes the format as one shared object. The
 * private constructor and the static c_Instance make Instance the only object of this class.
 * Serialization writes just a type marker, and its helper resolves back to that same instance on
 * deserialization. Rendering errors are logged on the supplied report instead of being thrown.
 */
using System;
using System.Runtime.Serialization;
using System.Reflection;
using System.IO;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;


namespace ServerSnapshot
{
    [
    Serializable ,
    Description("CSVFormatName", "CSVFormatDescription"),
    ]
    public class CSVFormat : CSVXsltReportFormat, IServerSnapshotFormat, ISerializable
    {
        [Serializable ]
        private class SerialisationHelper : IObjectReference
        {
            /// <summary>
            /// Called by the serializer after deserialization; handing back the shared instance
            /// means a deserialized report refers to the same format object.
            /// </summary>
            public object GetRealObject(StreamingContext ctx)
            {
                return Instance;
            }
        }

        #region Constructor

        private CSVFormat(): base(DefaultXsltFileName)
        {
        }

        #endregion
        #region Fields

        private static CSVFormat c_Instance = new CSVFormat();

        private const string SERVER_SNAPSHOT_XSLT_FILE = "ServerSnapshotCSV";
        private const string SERVER_SNAPSHOT_CSV_FILE = "Report.CSV";


        #endregion

        #region IServerSnapshotFormat Members

        public virtual string RenderServerSnapshot(System.IO.Stream dataSet, string path, ServerSnapshot report)
        {
            string fileName;
            try
            {
                // Output goes into the base class's DirectoryName folder below path. Only the bare
                // name "Report.CSV" is returned, or null once any exception has been logged on the
                // report.
                fileName = Path.Combine(Path.Combine(path, DirectoryName), SERVER_SNAPSHOT_CSV_FILE);
                TransformXml(dataSet, fileName);
                return Path.GetFileName(fileName);
            }
            catch (Exception e)
            {
                string errorMessage = ServerSnapshot.Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message;
                report.LogError(errorMessage);
            }
            return null;
        }

        #endregion

        #region ISerializable Members

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
        {
            // No fields are written; the stream records only the helper type, so none of this
            // object's state travels through serialization.
            info.SetType(typeof(SerialisationHelper ));
        }

        #endregion

        #region Defaults

        private static string DefaultXsltFileName
        {
            get
            {
                string myLocation = Assembly
                    .GetExecutingAssembly()
                    .Location;
                // The file is looked for next to the executing assembly; for example, a Language
                // resource of "en" gives ServerSnapshotCSV.en.xslt in that folder.
                return Path.Combine(
                    Path.GetDirectoryName(myLocation),
                    SERVER_SNAPSHOT_XSLT_FILE + "." + ServerSnapshot.Resources.GetString("Language")
                    + ".xslt");
            }
        }
        #endregion

        /// <ignore />
        public static CSVFormat Instance
        {
            get
            {
                return c_Instance;
            }
        }
    }
}
