/*
 * Two report formats, HTML and CSV, turn the report's XML data stream into files under a
 * per-format subdirectory of the target path by running an XSLT file that sits beside the assembly
 * and whose name carries the language resource. Each format is a single shared instance, and its
 * serialization resolves back to that instance. The HTML format also draws a chart from the same
 * stream before the transform, so it must rewind the stream. Four category descriptors check
 * report parameters: summary database, one farm, application choice, and time span with TopN. The
 * farm check also sets the application selection's scope.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;
using ChartLibrary = Obrotro.CMI.ReportCenter.ChartLibrary;
using Interface = Obrotro.CMI.ReportCentre.Interface;
using ReportLib = Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using SqlClient = System.Data.SqlClient;
using static global::ApplicationUsage.ApplicationUsage;

namespace ApplicationUsage
{
    #region HTMLFormat class
    /// <summary>
    /// Report format for HTML output
    /// </summary>
    [Serializable]
    [Obrotro.CMI.ReportCentre.Interface.Description("HTMLFormatName", "HTMLFormatDescription")]
    public class HTMLFormat : ReportLib.XsltReportFormat, IApplicationUsageFormat, ISerializable
    {
        /// <summary>
        /// Private, so the static c_Instance below is the only instance; the base class receives
        /// the language-specific XSLT path built by DefaultXsltFileName.
        /// </summary>
        HTMLFormat()
            : base(DefaultXsltFileName)
        { }

        // Filename constants
        private const string APPLICATION_USAGE_XSLT_FILE = "ApplicationUsageHTML";
        private const string APPLICATION_USAGE_HTML_FILE = "Report.HTML";
        private const string APPLICATION_USAGE_GRAPH_FILE = "ApplicationUsage.png";
        /// <summary>
        /// Builds the stylesheet path in the folder of the executing assembly; for example, a
        /// Language resource of "en" gives "&lt;assembly folder&gt;/ApplicationUsageHTML.en.xslt".
        /// </summary>
        private static string DefaultXsltFileName {
            get
            {
                string myLocation = Assembly.GetExecutingAssembly().Location;

                return Path.Combine(Path.GetDirectoryName(myLocation), APPLICATION_USAGE_XSLT_FILE + "." + Resources.GetString("Language") + ".xslt");
            }
        }

        /// <summary>
        /// A directory that is to contain the output of this report format.
        /// The directory will be created under the report directory.
        /// </summary>
        public override string DirectoryName
        {
          // RenderApplicationUsage joins this name onto the target path, so the graph and
          // Report.HTML both land in "<path>/HTML".
          get{ return "HTML"; }
        }

        /// <summary>
        /// Do the rendering according to this format
        /// </summary>
        /// <param name="dataSet">dataset to be rendered</param>
        /// <param name="path">target directory to hold the generated files.  Already created.</param>
        /// <param name="report">report that receives warnings and errors</param>
        ///
        /// <returns>html entry point, which the client will open in a browser</returns>
        public virtual string RenderApplicationUsage(System.IO.Stream dataSet, string path, ApplicationUsage report)
        {
            // Any failure in graph, rewind or transform ends here: it is logged as an error on the
            // report and the method returns null instead of throwing.
            try
            {
                // Create and save the graph
                long dataStreamPosition = dataSet.Position;
                // The chart has its own try so that a charting failure only becomes a warning and
                // the HTML report is still produced.
                try
                {
                    ChartLibrary.ApplicationUsage.Graph graph = new ChartLibrary.ApplicationUsage.Graph();
                    // The graph image is saved in the same subdirectory as Report.HTML.
                    string graphOutputFile = Path.Combine(Path.Combine(path, this.DirectoryName), APPLICATION_USAGE_GRAPH_FILE);

                    graph.Generate(dataSet, graphOutputFile);
                }
                catch (Exception e)
                {
                    string warningMsg = Resources.GetString("ErrorGeneratingChart") + "\n" + e.Message;

                    report.LogWarning(warningMsg);
                    // Ignore, so as to always generate the report.
                }
                // The graph step may have read the stream, so it is moved back to the position
                // recorded before the chart. Without this the transform would read from wherever
                // the chart left off. It runs whether the chart succeeded or not.
                dataSet.Seek(dataStreamPosition, SeekOrigin.Begin);

                // Transform the report into HTML
                string reportOutputFile = Path.Combine(Path.Combine(path, this.DirectoryName), APPLICATION_USAGE_HTML_FILE);
                
                // Runs the inherited XSLT transform from the rewound stream into Report.HTML.
                TransformXml(dataSet, reportOutputFile);

                // return the file name
                return Path.GetFileName(reportOutputFile);
            }
            catch (Exception e)
            {
                // The resource text and the exception message go on separate lines of one error
                // entry.
                string errorMsg = Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message;

                report.LogError(errorMsg);
            }

            // So as to satisfy the compiler
            return null;
        }

        #region ISerializable Members

        /// <summary>
        /// No state is written, only the helper type. On deserialization the helper is created and
        /// GetRealObject swaps it for the shared Instance, so a deserialized reference always
        /// points to this process's single HTMLFormat.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
        {
            info.SetType(typeof(SerialisationHelper));
        }

        [Serializable]
        private class SerialisationHelper : IObjectReference
        {
            /// <summary>
            /// Called by the formatter after the helper is deserialized; the object it returns
            /// replaces the helper in the object graph.
            /// </summary>
            public System.Object GetRealObject(StreamingContext ctx)
            {
                return Instance;
            }
        }

        #endregion

        /// <summary>
        /// Exposes the single instance, which is created when the type is initialized.
        /// </summary>
        public static HTMLFormat Instance { get { return c_Instance; } }
        private static HTMLFormat c_Instance = new HTMLFormat();
    }
    #endregion

    #region CSVFormat class
    /// <summary>
    /// Report format for CSV output
    /// </summary>
    [Serializable]
    [Obrotro.CMI.ReportCentre.Interface.Description("CSVFormatName", "CSVFormatDescription")]
    public class CSVFormat : ReportLib.CSVXsltReportFormat, IApplicationUsageFormat, ISerializable
    {
        /// <summary>
        /// Private, so the static c_Instance is the only instance; the base CSV XSLT format
        /// receives the language-specific stylesheet path.
        /// </summary>
        CSVFormat()
            : base(DefaultXsltFileName)
        { }
        
        // Filename constants
        private const string APPLICATION_USAGE_XSLT_FILE = "ApplicationUsageCSV";
        private const string APPLICATION_USAGE_CSV_FILE = "Report.CSV";
        /// <summary>
        /// Same rule as the HTML format, with the CSV stem: for Language "en" it gives
        /// "&lt;assembly folder&gt;/ApplicationUsageCSV.en.xslt".
        /// </summary>
        private static string DefaultXsltFileName {
            get
            {
                string myLocation = Assembly.GetExecutingAssembly().Location;

                return Path.Combine(Path.GetDirectoryName(myLocation), APPLICATION_USAGE_XSLT_FILE + "." + Resources.GetString("Language") + ".xslt");
            }
        }

        /// <summary>
        /// Do the rendering according to this format
        /// </summary>
        /// <param name="dataSet">dataset to be rendered</param>
        /// <param name="path">target directory to hold the generated files.  Already created.</param>
        /// <param name="report">report that receives errors</param>
        ///
        /// <returns>name of the generated CSV file</returns>
        public virtual string RenderApplicationUsage(Stream dataSet, string path, ApplicationUsage report)
        {
            // There is no chart step here, so the stream is read from its current position without
            // being saved or rewound. Failures are logged as errors and null is returned.
            try
            {
                // Transform the report into CSV
                string reportOutputFile = Path.Combine(Path.Combine(path, this.DirectoryName), APPLICATION_USAGE_CSV_FILE);

                // The output goes to "<path>/<DirectoryName>/Report.CSV", where DirectoryName
                // comes from the base class.
                TransformXml(dataSet, reportOutputFile);

                // return the file name
                return Path.GetFileName(reportOutputFile);
            }
            catch (Exception e)
            {
                string errorMsg = Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message;

                report.LogError(errorMsg);
            }

            // So as to satisfy the compiler
            return null;
        }

        #region ISerializable Members

        /// <summary>
        /// Serializes only the helper type, so deserialization yields the shared CSVFormat Instance
        /// and never a new copy.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
        {
            info.SetType(typeof(SerialisationHelper));
        }

        [Serializable]
        private class SerialisationHelper : IObjectReference
        {
            public System.Object GetRealObject(StreamingContext ctx)
            {
                return Instance;
            }
        }

        #endregion

        /// <summary>
        /// Exposes the single instance created at type initialization.
        /// </summary>
        public static CSVFormat Instance { get { return c_Instance; } }
        private static CSVFormat c_Instance = new CSVFormat();
    }
    #endregion

    #region SDBParams class
    [Interface.WizardDescription("DBCategory_WizardName", "DBCategory_WizardDescription", StepDescriptionID = "DBCategory_WizardStepDescription")]
    [Interface.EditorDescription("DBCategory_EditorName", "DBCategory_EditorDescription")]
    public class SDBParams : Interface.ICategoryDescriptor
    {
        #region ICategoryDescriptor Members

        /// <summary>
        /// Returns 5, the lowest of the four category descriptors in this file (5, 10, 30, 40).
        /// </summary>
        int Interface.ICategoryDescriptor.Order
        {
            get { return 5; }
        }

        /// <summary>
        /// Returns null when the database passes the summary check. It returns an error with no
        /// property attached for a wrong report type, a database that is not a summary database, an
        /// unsupported schema, or a failed check.
        /// </summary>
        Interface.ValidationError Interface.ICategoryDescriptor.Validate(Interface.IReportType toValidate)
        {
            ApplicationUsage report = toValidate as ApplicationUsage;
            if (report == null)
            {
                return new Interface.ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
            }

            // Filled by reference by IsSummaryDB; it is only used to format the message in the
            // Error case.
            string schemaVersion = "";
            ReportLib.DBMSInfo.SummaryDBCheck check = ReportLib.DBMSInfo.IsSummaryDB(report.DB, ref schemaVersion);

            switch (check)
            {
                case ReportLib.DBMSInfo.SummaryDBCheck.IsNotSummaryDB:
                    return new Interface.ValidationError(null, Resources.GetString("ErrorNotSummaryDB"));

                case ReportLib.DBMSInfo.SummaryDBCheck.UnsupportedSchema:
                    return new Interface.ValidationError(null, Resources.GetString("ErrorDBBadSchemaVersion"));

                case ReportLib.DBMSInfo.SummaryDBCheck.Error:
                    string errorMsg = Resources.GetString("ErrorSummaryDBCheckFailed");
                    return new Interface.ValidationError(null, string.Format(errorMsg, schemaVersion));

                // Any other check result gives no validation error.
                default:
                    return null;
            }
        }

        #endregion
    }
    #endregion

    #region FarmParams class
    [Interface.WizardDescription("FarmCategory_WizardName", "FarmCategory_WizardDescription", StepDescriptionID = "FarmCategory_WizardStepDescription")]
    [Interface.EditorDescription("FarmCategory_EditorName", "FarmCategory_EditorDescription")]
    public class FarmParams : Interface.ICategoryDescriptor
    {
        #region ICategoryDescriptor Members

        /// <summary>
        /// Returns 10, placing this descriptor between the database (5) and application (30)
        /// descriptors.
        /// </summary>
        int Interface.ICategoryDescriptor.Order
        {
            get { return 10; }
        }

        /// <summary>
        /// The report's Farm property must have exactly one selected object in its filtered
        /// selection; that farm is then looked up in the report's database.
        /// </summary>
        Interface.ValidationError Interface.ICategoryDescriptor.Validate(Interface.IReportType toValidate)
        {
            // Check whether exactly one farm has been selected
            ApplicationUsage report = toValidate as ApplicationUsage;
            if (report == null)
            {
                return new Interface.ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
            }

            Interface.CommonTypes.ObjectSelector.SelectedObject[] chosen = report.Farm.FilteredSelection;
            // Both zero and several selected farms fail here, with the error attached to the Farm
            // property.
            if (chosen.Length != 1)
            {
                return new Interface.ValidationError(TypeDescriptor.GetProperties(report)["Farm"], Resources.GetString("ErrorMustChooseOneFarm"));
            }
            // As a side effect, the chosen farm becomes the scope of the application selection.
            // This is set before the database lookup, so it stays set even if that lookup fails
            // below.
            report.ApplicationSelection.Scope = chosen[0];

            string schemaVersion = "";
            // The farm is matched by the selected object's Name; schemaVersion is filled by
            // reference and only used in the Error message.
            ReportLib.DBMSInfo.FarmInDB check = ReportLib.DBMSInfo.IsFarmInDB(chosen[0].Name, report.DB, ref schemaVersion);

            switch (check)
            {
                case ReportLib.DBMSInfo.FarmInDB.NotPresent:
                    // Unlike the report-type and farm-count errors, each database-related error
                    // here passes true as the third argument.
                    return new Interface.ValidationError(TypeDescriptor.GetProperties(report)["Farm"], Resources.GetString("ErrorFarmNotInDB"), true);

                case ReportLib.DBMSInfo.FarmInDB.UnsupportedSchema:
                    return new Interface.ValidationError(TypeDescriptor.GetProperties(report)["Farm"], Resources.GetString("ErrorDBBadSchemaVersion"), true);

                case ReportLib.DBMSInfo.FarmInDB.NotSummaryDB:
                    return new Interface.ValidationError(TypeDescriptor.GetProperties(report)["Farm"], Resources.GetString("ErrorNotSummaryDB"), true);
                
                case ReportLib.DBMSInfo.FarmInDB.Error:
                    string errorMsg = Resources.GetString("ErrorFarmInDBFailed");
                    return new Interface.ValidationError(TypeDescriptor.GetProperties(report)["Farm"], string.Format(errorMsg, schemaVersion), true);

                // Any other lookup result means the farm passed and no error is returned.
                default:
                    return null;
            }
        }

        #endregion
    }
    #endregion

    #region ApplicationParams class
    [Interface.EditorDescription("ApplicationCategory_EditorName", "ApplicationCategory_EditorDescription")]
    [Interface.WizardDescription("ApplicationCategory_WizardName", "ApplicationCategory_WizardDescription", StepDescriptionID="ApplicationCategory_WizardStepDescription")]
    public class ApplicationParams : Interface.ICategoryDescriptor
    {
        #region ICategoryDescriptor Members

        /// <summary>
        /// Returns 30, after the farm descriptor (10) whose Validate sets the application selection
        /// scope.
        /// </summary>
        int Interface.ICategoryDescriptor.Order
        {
            get { return 30; }
        }

        /// <summary>
        /// Rejects an empty filtered application selection. It then asks the report how content and
        /// stream applications make up the selection.
        /// </summary>
        Interface.ValidationError Interface.ICategoryDescriptor.Validate(Interface.IReportType toValidate)
        {
            ApplicationUsage report = toValidate as ApplicationUsage;
            if (report == null)
            {
                return new Interface.ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
            }

            // Check whether we have at least one application
            if (report.ApplicationSelection.FilteredSelection.Length < 1)
            {
                return new Interface.ValidationError(TypeDescriptor.GetProperties(report)["ApplicationSelection"], Resources.GetString("ErrorNoAppsSpecified"));
            }

            // We can throw a warning if edge cases are hit
            ApplicationUsage.AppComposition composition = report.CheckForContentAndStreamApps();

            // A selection made up only of content and stream applications is an error with no
            // CanContinue set.
            if (composition == ApplicationUsage.AppComposition.OnlyContentAndStreamApps)
            {
                return new Interface.ValidationError(TypeDescriptor.GetProperties(report)["ApplicationSelection"], Resources.GetString("ErrorOnlyContentAndStreamAppsSelected"));
            }
            else if (composition == ApplicationUsage.AppComposition.SomeContentAndStreamApps)
            {
                // A selection that mixes them with other applications still returns an error, but
                // CanContinue is set to true, so it acts as a warning.
                Interface.ValidationError result = new Interface.ValidationError(TypeDescriptor.GetProperties(report)["ApplicationSelection"], Resources.GetString("ErrorSomeContentAndStreamAppsSelected"));
                result.CanContinue = true;
                return result;
            }

            // Any other composition passes.
            return null;
        }

        #endregion
    }
    #endregion

    #region ReportSelectionParams class
    [Interface.WizardDescription("DetailsCategory_WizardName", "DetailsCategory_WizardDescription", StepDescriptionID = "DetailsCategory_WizardStepDescription")]
    [Interface.EditorDescription("DetailsCategory_EditorName", "DetailsCategory_EditorDescription")]
    public class ReportSelectionParams : Interface.ICategoryDescriptor
    {
        #region ICategoryDescriptor Members

        /// <summary>
        /// Returns 40, the highest Order of the four descriptors in this file.
        /// </summary>
        int Interface.ICategoryDescriptor.Order
        {
            get { return 40; }
        }

        Interface.ValidationError Interface.ICategoryDescriptor.Validate(Interface.IReportType toValidate)
        {
            ApplicationUsage report = toValidate as ApplicationUsage;
            if (report == null)
            {
                return new Interface.ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
            }

            // One "now" is captured so that the span's start and end are both resolved against the
            // same instant.
            DateTime dt = DateTime.Now;
            Interface.CommonTypes.Interval currentSpan = report.Span;

            // The span must be bigger than 1 hour. Because
            // of the structure of the summary DB, this is
            // essential
            if (currentSpan != null)
            {
                // Spans under one hour are treated like a missing span. For example, a 30-minute
                // span gives 0.5 hours and is rejected, while exactly 1 hour passes; an end before
                // the start gives a negative value and is also rejected.
                if ((currentSpan.GetEnd(dt) - currentSpan.GetStart(dt)).TotalHours < 1)
                {
                    currentSpan = null;
                }
            }

            if (currentSpan == null)
            {
                return new Interface.ValidationError(TypeDescriptor.GetProperties(report)["Span"], Resources.GetString("ErrorInvalidTimeSpan"));
            }

            // TopN of zero or below is rejected, with the error attached to the TopN property.
            if (report.TopN < 1)
            {
                return new Interface.ValidationError(TypeDescriptor.GetProperties(report)["TopN"], Resources.GetString("ErrorInvalidTopN"));
            }

            return null;
        }

        #endregion
    }
    #endregion

    #region IApplicationUsageFormat interface
    /// <summary>
    /// Implemented by both HTMLFormat and CSVFormat. The render call returns the generated file's
    /// name, or null after logging an error on the report.
    /// </summary>
    public interface IApplicationUsageFormat
    {
        string RenderApplicationUsage(Stream dataSet, string path, ApplicationUsage report);
    }
    #endregion
}
