using System;
using System.IO;
using System.Reflection;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using System.Runtime.Serialization;

namespace ServerPerformance
{
    /// <summary>
    /// Renders HTML data.
    /// </summary>
    [Serializable]
    [DescriptionAttribute("HTMLFormatName", "HTMLFormatDescription")]
    public class HTMLFormat : XsltReportFormat, IServerPerformanceFormat, ISerializable
    {
        /// <summary>
        /// Constructor is private to ensure only one instance is used.
        /// </summary>
        private HTMLFormat()
            : base(DefaultXsltFileName)
        {
        }

        /// <summary>
        /// Sole instance of this class.
        /// </summary>
        private static readonly HTMLFormat c_Instance = new HTMLFormat();

        /// <summary>
        /// Stylesheet base name. The full name is built as
        /// "ServerPerformanceHTML.&lt;Language&gt;.xslt", with &lt;Language&gt; taken from the
        /// resources.
        /// </summary>
        private const String SERVER_PERFORMANCE_XSLT_FILE = "ServerPerformanceHTML";
        private const String SERVER_PERFORMANCE_HTML_FILE = @"Report.HTML";

        /// <summary>
        /// Directory name that HTML files will be placed in.
        /// </summary>
        public override String DirectoryName
        {
            get
            {
                return "HTML";
            }
        }

        /// <summary>
        /// Main entry point for rendering of the data set as HTML.
        /// </summary>
        /// <returns>File to look for 'Root' file generated.</returns>
        public virtual String RenderServerPerformance(Stream dataSet, String path, ServerPerformance report)
        {
            try
            {
                // Output goes to <path>\<DirectoryName>\Report.HTML. Only the bare file name is
                // returned, so callers must combine it with that directory themselves.
                String html = Path.Combine(Path.Combine(path, DirectoryName), SERVER_PERFORMANCE_HTML_FILE);
                TransformXml(dataSet, html);
                return Path.GetFileName(html);
            }
            catch (Exception ex)
            {
                // Any failure becomes a logged warning and the method returns null instead of
                // throwing. Callers must treat null as "nothing rendered".
                String error = ServerPerformance.Resources.GetString("ErrorUnexpectedError") + "\n" + ex.Message;
                report.LogWarning(error);
            }
            return null;
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
        {
            // Serialising writes SerialisationHelper instead of this object, so deserialising
            // never creates a second instance.
            info.SetType(typeof(SerialisationHelper));
        }

        static String DefaultXsltFileName
        {
            get
            {
                // The stylesheet is looked up beside the executing assembly, not in the working
                // directory. It is resolved only once, when the sole instance is built, so the
                // Language resource at that moment decides which stylesheet is used.
                String location = Assembly.GetExecutingAssembly().Location;
                return Path.Combine(Path.GetDirectoryName(location), SERVER_PERFORMANCE_XSLT_FILE + "." + ServerPerformance.Resources.GetString("Language") + ".xslt");
            }
        }

        /// <summary>
        /// Trivial singleton.
        /// </summary>
        public static HTMLFormat Instance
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
                // Every deserialised reference resolves to the one shared instance.
                return HTMLFormat.Instance;
            }
        }
    }
}
