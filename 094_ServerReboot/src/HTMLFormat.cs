using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;

using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

using Obrotro.CMI.ReportCentre.Interface;
using static global::ServerReboot.ServerReboot;

namespace ServerReboot
{
    /// <summary>
    /// There is one shared instance. Serialization writes only a SerialisationHelper reference, and
    /// deserialization returns Instance, so no second HTMLFormat is created.
    /// </summary>
    [Serializable()]
    [Description ("HTMLFormatName","HTMLFormatDescription")]
    public class HTMLFormat : XsltReportFormat, IServerRebootFormat, ISerializable
    {
        // Private Members
        //
        private const string SERVER_REBOOT_XSLT_FILE = "ServerRebootHTML";
        private const string SERVER_REBOOT_HTML_FILE = "Report.HTML";
        
        /// <summary>
        /// This is built by the static initializer, which runs the private constructor and so reads
        /// the Language resource when the type is first used.
        /// </summary>
        private static HTMLFormat c_Instance = new HTMLFormat();
        
        [Serializable()]
        private class SerialisationHelper : IObjectReference
        {
            public Object GetRealObject (StreamingContext ctx)
            {
                return HTMLFormat.Instance;
            }
        }

        #region Constructor
        private HTMLFormat () 
            : base (DefaultXsltFileName) 
        {

        }
        #endregion

        #region Properties
        public override String DirectoryName 
        {
            get 
            {
                return "HTML";       
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Renders the Server Reboot report in HTML format.
        /// </summary>
        public virtual String RenderServerReboot (Stream dataSet, String path, ServerReboot report)
        {
            try 
            {
                long positionInStream = dataSet.Position;
                dataSet.Seek (0, SeekOrigin.Begin);
                
                // The output is always path\HTML\Report.HTML. Only the file name is returned,
                // relative to the HTML folder, and on failure a warning is logged and null is
                // returned.
                String htmlFile = Path.Combine (Path.Combine (path, DirectoryName), SERVER_REBOOT_HTML_FILE);
                this.TransformXml (dataSet, htmlFile);
                
                return Path.GetFileName (htmlFile);
            }
            catch (Exception ex)
            {
                string errorMsg = Resources.GetString ("ErrorUnexpectedError") + "\n" + ex.Message;
                report.LogWarning (errorMsg);
            }
            return null;
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// We want to replace the normal serialized object with a reference to the Instance static property
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ctx"></param>
        void ISerializable.GetObjectData (SerializationInfo info, StreamingContext ctx) 
        {
            // No fields are written. SetType alone makes the formatter recreate a
            // SerialisationHelper, whose GetRealObject returns Instance.
            info.SetType (typeof (SerialisationHelper));
        }



        #endregion

        #region Private Methods
        /// <summary>
        /// Gets the path of the Xslt File
        /// </summary>
        private static String DefaultXsltFileName
        {
            get 
            {
                String currentAssemblyLocation = Assembly.GetExecutingAssembly ().Location;

                // If Language is "en", this is ServerRebootHTML.en.xslt in the assembly's own
                // folder.
                return Path.Combine (Path.GetDirectoryName (currentAssemblyLocation), SERVER_REBOOT_XSLT_FILE + "." + Resources.GetString("Language") + ".xslt");
            }
        }
        #endregion

        #region Singleton Instance
        /// <summary>
        /// Use a 'Singleton' instance of the Report so we don't need to create and close it for each request - we just want to indicate
        /// The name of the report
        /// </summary>
        public static HTMLFormat Instance 
        {
            get
            {
                return c_Instance;
            }
        }
        #endregion
    }
}
