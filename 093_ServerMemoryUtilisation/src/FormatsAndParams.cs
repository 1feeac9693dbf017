/*
 * Turns a report's XML data stream into an HTML or CSV file through XSLT, and checks a
 * ServerMemoryUtilisation report's settings in four categories. Each format class is a singleton
 * built by a private constructor. Its stylesheet path is built from the executing assembly's
 * folder and the "Language" resource, and serialization is redirected to a helper that resolves
 * back to that singleton. Rendering writes to path/DirectoryName/Report.<ext>, returns only the
 * file name, and on any exception logs to the report and returns null. Each validator returns null
 * on success or a ValidationError, and the farm validator also stores the chosen farm in
 * ServerSelection.Scope.
 */
namespace ServerMemoryUtilisation
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using Obrotro.CMI.ReportCentre.Interface;
    using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
    using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
    using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
    using System.Xml.Serialization;
    using TypeDescriptor = System.ComponentModel.TypeDescriptor;
    using static global::ServerMemoryUtilisation.ServerMemoryUtilisation;
    using ObjectSelector = Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;

    [Description("HTMLFormatName", "HTMLFormatDescription")]
    [Serializable]
    public class HTMLFormat : XsltReportFormat, IServerMemoryUtilisationFormat, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Base name of the stylesheet; DefaultXsltFileName appends the Language resource and
        /// ".xslt".
        /// </summary>
        private const string SERVER_MEMORY_UTILISATION_XSLT_FILE = "ServerMemoryUtilisationHTML";
        /// <summary>
        /// Fixed output file name, written inside the DirectoryName subfolder of the caller's path.
        /// </summary>
        private const string SERVER_MEMORY_UTILISATION_HTML_FILE = "Report.HTML";

        /// <summary>
        /// Private so that c_Instance is the only instance; the stylesheet path is computed once,
        /// when that instance is created at type initialization.
        /// </summary>
        private HTMLFormat()
            : base(DefaultXsltFileName)
        {
        }

        /// <summary>
        /// Subfolder under the caller's output path that receives the HTML file.
        /// </summary>
        public override string DirectoryName
        {
            get
            {
                return "HTML";
            }
        }

        #region IServerMemoryUtilisationFormat Members

        /// <summary>
        /// For path "C:\out" the file goes to "C:\out\HTML\Report.HTML" and "Report.HTML" is
        /// returned. Any exception from building the path or transforming is caught, logged through
        /// report.LogError as the localized "ErrorUnexpectedError" text, a newline and the
        /// exception message, and turned into a null result.
        /// </summary>
        public virtual string RenderServerMemoryUtilisation(System.IO.Stream dataSet, string path, ServerMemoryUtilisation report)
        {
            try
            {
                string strResult = System.IO.Path.Combine(System.IO.Path.Combine(path, DirectoryName), SERVER_MEMORY_UTILISATION_HTML_FILE);

                TransformXml(dataSet, strResult);

                // Only the bare file name is returned, so the caller must combine it with path and
                // DirectoryName itself.
                return System.IO.Path.GetFileName(strResult);
            }
            catch (Exception ex)
            {
                string Message = Resources.GetString("ErrorUnexpectedError") + "\n" + ex.Message;
                report.LogError(Message);
            }
            // Reached only after an exception was caught; null tells the caller rendering failed.
            return null;
        }

        /// <summary>
        /// No field data is written; setting the type makes deserialization construct
        /// SerialisationHelper instead of HTMLFormat.
        /// </summary>
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctx)
        {
            info.SetType(typeof(HTMLFormat.SerialisationHelper));
        }

        [Serializable()]
        private class SerialisationHelper : System.Runtime.Serialization.IObjectReference
        {
            /// <summary>
            /// Because the helper implements IObjectReference, the formatter replaces it with this
            /// returned object, so every deserialized reference becomes the existing singleton.
            /// </summary>
            public object GetRealObject(System.Runtime.Serialization.StreamingContext ctx)
            {
                return Instance;
            }
        }

        #endregion

        static string DefaultXsltFileName
        {
            get
            {
                string location = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // With a Language resource value of L, this yields "<assembly
                // folder>\ServerMemoryUtilisationHTML.L.xslt".
                return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(location), SERVER_MEMORY_UTILISATION_XSLT_FILE + "." + Resources.GetString("Language") + ".xslt");
            }
        }

        /// <summary>
        /// Created during type initialization, so the Language resource read then fixes the
        /// stylesheet for the life of the process.
        /// </summary>
        private static HTMLFormat c_Instance = new HTMLFormat();

        public static HTMLFormat Instance
        {
            get { return c_Instance; }
        }
    }

    [Description("CSVFormatName", "CSVFormatDescription")]
    [Serializable]
    public class CSVFormat : CSVXsltReportFormat, IServerMemoryUtilisationFormat, System.Runtime.Serialization.ISerializable
    {
        private const string SERVER_MEMORY_UTILISATION_XSLT_FILE = "ServerMemoryUtilisationCSV";
        private const string SERVER_MEMORY_UTILISATION_CSV_FILE = "Report.CSV";

        /// <summary>
        /// Same singleton pattern as HTMLFormat; DirectoryName is not overridden here and comes
        /// from CSVXsltReportFormat.
        /// </summary>
        private CSVFormat()
            : base(DefaultXsltFileName)
        {
        }

        #region IServerMemoryUtilisationFormat Members

        /// <summary>
        /// Produces path\&lt;DirectoryName&gt;\Report.CSV and returns "Report.CSV", or logs the
        /// exception through the report and returns null.
        /// </summary>
        public virtual string RenderServerMemoryUtilisation(System.IO.Stream dataSet, string path, ServerMemoryUtilisation report)
        {
            try
            {
                string strResult = System.IO.Path.Combine(System.IO.Path.Combine(path, DirectoryName), SERVER_MEMORY_UTILISATION_CSV_FILE);

                TransformXml(dataSet, strResult);

                return System.IO.Path.GetFileName(strResult);
            }
            catch (Exception ex)
            {
                string Message = Resources.GetString("ErrorUnexpectedError") + "\n" + ex.Message;
                report.LogError(Message);
            }
            return null;
        }

        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctx)
        {
            // Redirects deserialization to the helper, which hands back the CSVFormat singleton.
            info.SetType(typeof(CSVFormat.SerialisationHelper));
        }

        [Serializable()]
        private class SerialisationHelper : System.Runtime.Serialization.IObjectReference
        {
            public object GetRealObject(System.Runtime.Serialization.StreamingContext ctx)
            {
                return Instance;
            }
        }

        #endregion

        static string DefaultXsltFileName
        {
            get
            {
                string location = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // Resolves to "<assembly folder>\ServerMemoryUtilisationCSV.<Language>.xslt".
                return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(location), SERVER_MEMORY_UTILISATION_XSLT_FILE + "." + Resources.GetString("Language") + ".xslt");
            }
        }

        private static CSVFormat c_Instance = new CSVFormat();

        public static CSVFormat Instance
        {
            get { return c_Instance; }
        }
    }

    [WizardDescription("DBCategory_WizardName", "DBCategory_WizardDescription", StepDescriptionID = "DBCategory_WizardStepDescription")]
    [EditorDescription("DBCategory_EditorName", "DBCategory_EditorDescription")]
    public class SDBParams : ICategoryDescriptor
    {
        #region ICategoryDescripter Members

        int ICategoryDescriptor.Order
        {
            // Lowest Order of the four categories here; the others use 20, 30 and 40.
            get { return 10; }
        }

        ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
        {
            ServerMemoryUtilisation report = toValidate as ServerMemoryUtilisation;
            if (report == null)
            {
                // A null first argument leaves the error unattached to any property; the same
                // applies to the database errors below.
                return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
            }

            // Do some check that the database provided is actually a database of the right type
            //
            // - schema version sanity
            // - not a mid-tiered database
            //
            string strErrorDetails = "";
            // strErrorDetails is filled through ref and is used only for the Error result.
            DBMSInfo.SummaryDBCheck check = DBMSInfo.IsSummaryDB(report.DB, ref strErrorDetails);
            // Any result not listed, including a valid summary database, falls through to null and
            // passes.
            switch (check)
            {
                case DBMSInfo.SummaryDBCheck.IsNotSummaryDB:
                    return new ValidationError(null, Resources.GetString("ErrorNotSummaryDB"));
                case DBMSInfo.SummaryDBCheck.UnsupportedSchema:
                    return new ValidationError(null, Resources.GetString("ErrorDBBadSchemaVersion"));
                case DBMSInfo.SummaryDBCheck.Error:
                    string strError = Resources.GetString("ErrorSummaryDBCheckFailed");
                    // The resource string is used as a format string, so its placeholder receives
                    // the detail text from the check.
                    return new ValidationError(null, string.Format(strError, strErrorDetails));
            }

            return null;
        }

        #endregion
    }

    [EditorDescription("FarmCategory_EditorName", "FarmCategory_EditorDescription")]
    [WizardDescription("FarmCategory_WizardName", "FarmCategory_WizardDescription", StepDescriptionID = "FarmCategory_WizardStepDescription")]
    public class FarmParams : ICategoryDescriptor
    {
        #region ICategoryDescripter Members

        int ICategoryDescriptor.Order
        {
            get { return 20; }
        }

        ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
        {
            ServerMemoryUtilisation report = toValidate as ServerMemoryUtilisation;
            if (report == null)
            {
                return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
            }

            ObjectSelector.SelectedObject[] arrFilteredSelection = report.Farm.FilteredSelection;
            // Zero farms and several farms are both rejected, and the error is attached to the
            // Farm property.
            if (arrFilteredSelection.Length != 1)
            {
                return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], Resources.GetString("ErrorMustChooseOneFarm"));
            }
            // Side effect: the server selection is scoped to the chosen farm before the database
            // check, so the scope stays set even if that check then fails.
            report.ServerSelection.Scope = arrFilteredSelection[0];

            string strErrorDetail = "";
            // The farm is looked up by name in the report's database.
            DBMSInfo.FarmInDB check = DBMSInfo.IsFarmInDB(arrFilteredSelection[0].Name, report.DB, ref strErrorDetail);
            switch (check)
            {
                case DBMSInfo.FarmInDB.NotPresent:
                    return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], Resources.GetString("ErrorFarmNotInDB"), true);

                case DBMSInfo.FarmInDB.Error:
                // default shares the Error branch, so any result other than the listed ones counts
                // as a failure; only Present passes.
                default:
                    string strError = Resources.GetString("ErrorFarmInDBFailed");
                    return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], string.Format(strError, strErrorDetail), true);

                case DBMSInfo.FarmInDB.UnsupportedSchema:
                    return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], Resources.GetString("ErrorDBBadSchemaVersion"), true);

                case DBMSInfo.FarmInDB.NotSummaryDB:
                    return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], Resources.GetString("ErrorNotSummaryDB"), true);

                case DBMSInfo.FarmInDB.Present:
                    break;
            }
            return null;
        }

        #endregion
    }

    [EditorDescription("ServerCategory_EditorName", "ServerCategory_EditorDescription")]
    [WizardDescription("ServerCategory_WizardName", "ServerCategory_WizardDescription", StepDescriptionID = "ServerCategory_WizardStepDescription")]
    public class ServerParams : ICategoryDescriptor
    {
        #region ICategoryDescriptor Members

        int ICategoryDescriptor.Order
        {
            get { return 30; }
        }

        ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
        {
            ServerMemoryUtilisation report = toValidate as ServerMemoryUtilisation;
            if (report == null)
            {
                return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
            }

            // At least one server must remain after filtering; the error is attached to
            // ServerSelection.
            if (report.ServerSelection.FilteredSelection.Length < 1)
            {
                return new ValidationError(TypeDescriptor.GetProperties(report)["ServerSelection"], Resources.GetString("ErrorNoServersSpecified"));
            }
            return null;
        }

        #endregion
    }

    [WizardDescription("DetailsCategory_WizardName", "DetailsCategory_WizardDescription", StepDescriptionID = "DetailsCategory_WizardStepDescription")]
    [EditorDescription("DetailsCategory_EditorName", "DetailsCategory_EditorDescription")]
    public class ReportSelectionParams : ICategoryDescriptor
    {
        #region ICategoryDescripter Members

        int ICategoryDescriptor.Order
        {
            get { return 40; }
        }

        ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
        {
            ServerMemoryUtilisation report = toValidate as ServerMemoryUtilisation;
            if (report == null)
            {
                return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
            }

            // Now is read once so the interval's start and end are resolved against the same
            // instant.
            DateTime now = DateTime.Now;
            Interval span = report.Span;
            // A missing span or one shorter than an hour is rejected; for example, 30 minutes
            // gives 0.5 hours, which fails, while exactly one hour passes.
            if (span == null || span.GetEnd(now).Subtract(span.GetStart(now)).TotalHours < 1)
            {
                return new ValidationError(TypeDescriptor.GetProperties(report)["Span"], Resources.GetString("ErrorInvalidTimeSpan"));
            }

            // TopN must be at least 1; zero and negative values are rejected.
            if (report.TopN < 1)
            {
                return new ValidationError(TypeDescriptor.GetProperties(report)["TopN"], Resources.GetString("ErrorInvalidTopN"));
            }

            // TopMem must be at least 1, otherwise the error is reported against that property.
            if (report.TopMem < 1)
            {
                return new ValidationError(TypeDescriptor.GetProperties(report)["TopMem"], Resources.GetString("ErrorInvalidThreshold"));
            }

            return null;
        }

        #endregion
    }

    /// <summary>
    /// Implementations take the XML data stream, the base output folder and the report used for
    /// error logging, and return the written file name or null on failure.
    /// </summary>
    public interface IServerMemoryUtilisationFormat
    {
        string RenderServerMemoryUtilisation(System.IO.Stream dataSet, string path, ServerMemoryUtilisation report);
    }
}
