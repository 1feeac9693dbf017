/*
 * Renders a configuration logging report into files by running XSLT stylesheets over an XML data
 * set, with one format writing HTML pages and the other a single CSV file. Each format class is a
 * process-wide singleton whose stylesheet path is built when the instance is created, from the
 * executing assembly's folder and a language resource. The HTML format runs a main pass for the
 * summary page and then one detail pass for each qualifying event. Both formats turn failures into
 * a warning on the report and return null instead of a file name.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;
using System.Xml.Xsl;
using System.Xml;
using System.IO;
using System.Text;

using Obrotro.CMI.ReportCentre;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using Obrotro.CMI;



namespace ConfigurationLoggingReport
{
    #region HTML Format
    [Serializable]
    [Description("HTMLFormatName", "HTMLFormatDescription")]
    public class HTMLFormat : XsltReportFormat, IConfigurationLoggingFormat, ISerializable
    {
        private HTMLFormat()
            : base(DefaultXsltFileName)
        {
        }

        /// <summary>
        /// Subfolder under the caller's output path where every HTML page of this report is
        /// written.
        /// </summary>
        public override string DirectoryName
        {
            get
            {
                return "HTML";
            }
        }

        private const string CONFIG_LOGGING_XSLT_FILE = "ConfigurationLoggingReportHTML";
        private const string CONFIG_LOGGING_HTML_FILE = "Report.HTML";

        /// <summary>
        /// Returns the main page's file name without its folder, or null after logging a warning if
        /// loading, setup or any detail pass throws.
        /// </summary>
        public virtual string RenderConfigurationLogging(System.IO.Stream dataSet,
                                            string path,
                                            ConfigurationLogging report)
        {
            System.Xml.XmlDocument doc;
            System.Xml.Xsl.XsltArgumentList mainPassParams;
            System.Xml.Xsl.XsltArgumentList detailPassParams;
            System.Xml.XmlDocument tempDoc;
            System.Xml.XmlNode paramNode;
            System.Xml.XmlNodeList nodeList;
            string entryKey;
            string logEntryFile;
            string mainPage;

            try
            {
                string fullPath = System.IO.Path.Combine(path, DirectoryName);
                string resultPath = System.IO.Path.Combine(fullPath, CONFIG_LOGGING_HTML_FILE);

                mainPassParams = new XsltArgumentList();
                // The main pass has no single entry to show, so it gets the placeholder key
                // "ignore" next to pass "Main".
                mainPassParams.AddParam("logentrykey", "", "ignore");
                mainPassParams.AddParam("pass", "", "Main");

                doc = new System.Xml.XmlDocument();
                // With no resolver, external references in the loaded data set are not fetched.
                doc.XmlResolver = null;
                doc.Load(dataSet);

                // A failed summary page is only traced, so the detail pages are still attempted.
                try
                {
                    TransformXml(doc, resultPath, mainPassParams);
                }
                catch (System.Exception e)
                {
                    System.Diagnostics.Trace.WriteLine("Exception after first TransformXML at " + System.DateTime.Now.ToString() + "\n" + e.Message);
                }

                // setup the entry report pass
                detailPassParams = new XsltArgumentList();
                detailPassParams.AddParam("pass", "", "properties");

                tempDoc = new XmlDocument();
                // Builds an empty document whose root has the same name as the data set's root, so
                // detail-pass templates see the same root element.
                tempDoc.LoadXml(string.Format("<{0}></{0}>", doc.DocumentElement.Name));

                // Only the first report-parameters element is copied, and it stays in the
                // temporary document for every detail pass.
                paramNode = tempDoc.ImportNode(doc.SelectSingleNode("descendant::report-parameters"), true);
                tempDoc.DocumentElement.AppendChild(paramNode);

                // Only events with a non-empty PLINK child get a detail page.
                nodeList = doc.DocumentElement.SelectNodes("descendant::TADMINEVENT[ string-length( PLINK ) != 0 ]");
                foreach (System.Xml.XmlNode node in nodeList)
                {
                    // A matching event with no KEY child gives a null here and the exception ends
                    // the whole render through the outer handler.
                    entryKey = node["KEY"].InnerText;
                    // The suffix is appended with no separator, so a PLINK of "Entry17." gives the
                    // file "Entry17.HTML".
                    logEntryFile = node["PLINK"].InnerText + "HTML";
                    resultPath = System.IO.Path.Combine(fullPath, logEntryFile);

                    // The key is added per entry and removed at the end of the loop, because
                    // AddParam throws if a parameter of that name already exists.
                    detailPassParams.AddParam("logentrykey", "", entryKey);

                    paramNode = tempDoc.ImportNode(node, true);
                    tempDoc.DocumentElement.AppendChild(paramNode);
                    TransformXml(tempDoc, resultPath, detailPassParams);
                    // Removing the event keeps the next detail pass from seeing earlier entries.
                    tempDoc.DocumentElement.RemoveChild(paramNode);

                    detailPassParams.RemoveParam("logentrykey", "");
                }


                mainPage = System.IO.Path.GetFileName(CONFIG_LOGGING_HTML_FILE);
            }
            catch (System.Exception e)
            {
                string errorMsg = ConfigurationLogging.ProgramResources.GetString("ErrorUnexpectedError") + "\n" + e.Message + "\n";
                report.LogWarning(errorMsg);
                return null;
            }
            return mainPage;
        }

        #region Serialisation support

        /// <summary>
        /// Serialises only a type marker, so no instance state is written.
        /// </summary>
        void ISerializable.GetObjectData(
                            SerializationInfo info,
                            StreamingContext ctx
                            )
        {
            info.SetType(typeof(SerialisationHelper));
        }

        [Serializable]
        private class SerialisationHelper : IObjectReference
        {
            /// <summary>
            /// On deserialisation the shared singleton is returned in place of a new object.
            /// </summary>
            public object GetRealObject(StreamingContext ctx)
            {
                return Instance;
            }
        }

        #endregion

        /// <summary>
        /// Example: with a Language resource of "en" this gives
        /// ConfigurationLoggingReportHTML.en.xslt beside the executing assembly.
        /// </summary>
        private static string DefaultXsltFileName
        {
            get
            {
                string defaultXsltDir = Assembly.GetExecutingAssembly().Location;

                string filename =  System.IO.Path.Combine(System.IO.Path.GetDirectoryName(defaultXsltDir),
                                                CONFIG_LOGGING_XSLT_FILE + "." +
                                                ConfigurationLogging.ProgramResources.GetString("Language") + ".xslt");


               
                return filename;
            }

        }

        /// <summary>
        /// Built during type initialisation; the private constructor leaves this as the only
        /// instance.
        /// </summary>
        private static HTMLFormat c_Instance = new HTMLFormat();
        public static HTMLFormat Instance
        {
            get
            {
                return c_Instance;
            }
        }
    }
    #endregion

    #region CSVFormat
    [Serializable]
    [Description("CSVFormatName", "CSVFormatDescription")]
    public class CSVFormat : CSVXsltReportFormat, IConfigurationLoggingFormat, ISerializable
    {
        private CSVFormat()
            : base(DefaultXsltFileName)
        {
        }


        private const string CONFIG_LOGGING_XSLT_FILE = "ConfigurationLoggingReportCSV";
        private const string CONFIG_LOGGING_CSV_FILE = "Report.CSV";

        /// <summary>
        /// Runs one main pass straight from the stream to Report.CSV and returns that file name, or
        /// null after logging a warning.
        /// </summary>
        public virtual string RenderConfigurationLogging(System.IO.Stream dataSet,
                                                            string path,
                                                            ConfigurationLogging report)
        {
            System.Xml.Xsl.XsltArgumentList mainPassParams;
            try
            {
                string fullPath = System.IO.Path.Combine(System.IO.Path.Combine(path, DirectoryName), CONFIG_LOGGING_CSV_FILE);
                mainPassParams = new XsltArgumentList();
                new XsltArgumentList();
                // Same placeholder key and pass name as the HTML summary pass, so the CSV
                // stylesheet can tell it apart from a detail pass.
                mainPassParams.AddParam("logentrykey", "", "ignore");
                mainPassParams.AddParam("pass", "", "Main");
                TransformXml(dataSet, fullPath, mainPassParams);
                return System.IO.Path.GetFileName(fullPath);
                
            }
            catch (System.Exception e)
            {
                string errorMsg = ConfigurationLogging.ProgramResources.GetString("ErrorUnexpectedError")+"\n"+e.Message;
                report.LogWarning(errorMsg);
            }
            return null;
        }

        #region Serialisation support

        /// <summary>
        /// As with the HTML format, a type marker is serialised and deserialisation yields the
        /// singleton.
        /// </summary>
        void ISerializable.GetObjectData(
                            SerializationInfo info,
                            StreamingContext ctx
                            )
        {
            info.SetType(typeof(SerialisationHelper));
        }

        [Serializable]
        private class SerialisationHelper : IObjectReference
        {
            public object GetRealObject(StreamingContext ctx)
            {
                return Instance;
            }
        }

        #endregion

        /// <summary>
        /// Same naming rule as the HTML stylesheet, with the CSV prefix.
        /// </summary>
        private static string DefaultXsltFileName
        {
            get
            {
                return System.IO.Path.Combine(
                            System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                            CONFIG_LOGGING_XSLT_FILE + "." +
                            ConfigurationLogging.ProgramResources.GetString("Language") + ".xslt"
                            );
            }

        }

        /// <summary>
        /// Single shared instance, created when the type is initialised.
        /// </summary>
        private static CSVFormat c_Instance = new CSVFormat();
        public static CSVFormat Instance
        {
            get
            {
                return c_Instance;
            }
        }
    }
    #endregion

}
