using System;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Reflection;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using ObjectSelector = Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;

namespace ApplicationReport
{
    /// <summary>
    /// An interface used by HTML and CSV Application report formats.
    /// </summary>
    public interface IApplicationReportFormat
    {
        /// <summary>
        /// Performs the transformation between xml and a specified report type.
        /// </summary>
        /// <param name="dataSet">The xml structure to be transformed.</param>
        /// <param name="path">The path to store the output file.</param>
        /// <param name="report">The entire Application report object.</param>
        /// <returns>The name of the created file.</returns>
        string RenderApplicationReport(Stream dataSet, string path, ApplicationReport report);
    }
    
    [Serializable, Obrotro.CMI.ReportCentre.Interface.Description("HTMLFormatName", "HTMLFormatDescription")]
    public class HTMLFormat : Obrotro.CMI.ReportCentre.ReportTypes.ReportLib.XsltReportFormat, IApplicationReportFormat, ISerializable
    {
        private const string  APPLICATION_REPORT_XSLT_FILE  = "ApplicationReportHTML";
        private const string  APPLICATION_REPORT_HTML_FILE  = "Report.HTML";
        /// <summary>
        /// Created during static initialization, so the XSLT path is computed from the resource
        /// language when the type is first used.
        /// </summary>
        private static HTMLFormat      c_Instance           = new HTMLFormat();      // private instance for the singleton
        private HTMLFormat() : base(DefaultXsltFileName) {}// private constructor for the singleton

        /// <summary>
        /// This property returns the directory into which files should be transformed
        /// </summary>

        public override string DirectoryName
        {
            // HTML output is written under this subdirectory of the target path.
            get { return "HTML"; }
        }

        /// <summary>
        /// This transformation occurs with the settings defined by the language-specific ApplicationReportHTML xslt file
        /// </summary>
        /// <param name="dataSet">The xml structure containing the data to transform.</param>
        /// <param name="path">The path to store the output file.</param>
        /// <param name="report">The entire Application report object.</param>
        /// <returns>The name of the transformed document.</returns>
        public virtual String RenderApplicationReport(Stream dataSet, String path, ApplicationReport report)
        {
            try
            {
                // Output goes to a fixed file name under the format's subdirectory. A path of
                // "out" gives out\HTML\Report.HTML.
                String fileName = Path.Combine(Path.Combine(path,DirectoryName),APPLICATION_REPORT_HTML_FILE);
                TransformXml(dataSet, fileName);
                // Only the bare file name is returned, not the full path.
                return Path.GetFileName(fileName);
            }
            catch (Exception e)
            {
                // Any failure in building the path or transforming is logged on the report and not
                // rethrown. The caller sees only a null return.
                String message = ApplicationReport.Resources.GetString("ErrorUnexpectedError")+"\n"+e.Message;
                report.LogError(message);
            }

            /*If we make it here, the file hasn't been rendered */
            return null;
        }
       
        //This method implements the ISerializable interface. Serialisation is redirected to the SerialisationHelper class,
        //which acts as an IObjectReference. The reason for this is that there is no public constructor for the 
        //report format classes and instead we want to use the report format singletons.
        #region ISerializable Members
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
        {
            // Redirects serialization to the helper type, so that deserializing yields the
            // existing singleton rather than a second HTMLFormat built without the private
            // constructor.
            info.SetType(typeof(SerialisationHelper));
        }
        #endregion

        [Serializable]
        private class SerialisationHelper : IObjectReference
        {

            #region IObjectReference Members

            public object GetRealObject(StreamingContext ctx)
            {
                // Runs on deserialization and swaps in the singleton, so every deserialized
                // HTMLFormat is the same object as Instance.
                return HTMLFormat.Instance;
            }

            #endregion
        }

        ///The singleton instance of this class.
        public static HTMLFormat Instance{get { return c_Instance; }}

        ///The name of the XSL transform file used for this report format.
        private static string DefaultXsltFileName
        {
        get
            {
                string filename = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // The transform sits beside the executing assembly and is chosen by the resource
                // "Language" string. For example, an assembly in bin with Language "en" gives
                // bin\ApplicationReportHTML.en.xslt.
                return Path.Combine(Path.GetDirectoryName(filename), APPLICATION_REPORT_XSLT_FILE + '.' + ApplicationReport.Resources.GetString("Language") + ".xslt");
            }
        }

    }

    [Serializable, Obrotro.CMI.ReportCentre.Interface.Description("CSVFormatName", "CSVFormatDescription")]
    public class CSVFormat : Obrotro.CMI.ReportCentre.ReportTypes.ReportLib.CSVXsltReportFormat, IApplicationReportFormat, ISerializable
    {
        private const string APPLICATION_REPORT_XSLT_FILE = "ApplicationReportCSV";
        private const string APPLICATION_REPORT_CSV_FILE = "Report.CSV";
        private static CSVFormat c_Instance = new CSVFormat();// private instance for the singleton
        private CSVFormat() : base(DefaultXsltFileName) { }// private constructor for the singleton

        /// <summary>
        /// This transformation occurs with the settings defined by the language-specific ApplicationReportCSV xslt file
        /// </summary>
        /// <param name="dataSet">The xml structure containing the data to transform.</param>
        /// <param name="path">The path to store the output file.</param>
        /// <param name="report">The entire Application report object.</param>
        /// <returns>The name of the transformed document.</returns>
        public virtual String RenderApplicationReport(Stream dataSet,
                                              String path,
                                              ApplicationReport report)
        {
            try
            {
                string fileName = Path.Combine(Path.Combine(path, this.DirectoryName), APPLICATION_REPORT_CSV_FILE);
                this.TransformXml(dataSet, fileName);
                return Path.GetFileName(fileName);
            }
            catch (Exception e)
            {
                // As in the HTML format, errors are logged to the report and end in a null return.
                string message = ApplicationReport.Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message;
                report.LogError(message);
            }

            /*If we make it here, the file hasn't been rendered */
            return null;
        }

        //This method implements the ISerializable interface. Serialisation is redirected to the SerialisationHelper class,
        //which acts as an IObjectReference. The reason for this is that there is no public constructor for the 
        //report format classes and instead we want to use the report format singletons.
        #region ISerializable Members
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
        {
            // Same redirection as the HTML format; a deserialized CSVFormat resolves to Instance
            // through the helper below.
            info.SetType(typeof(SerialisationHelper));
        }
        #endregion

        [Serializable]
        private class SerialisationHelper : IObjectReference
        {

            #region IObjectReference Members

            public object GetRealObject(StreamingContext ctx)
            {
                // Returns the singleton in place of the deserialized helper.
                return CSVFormat.Instance;
            }

            #endregion
        }

        /// <summary>
        /// The name of the XSL transform file used for this report format.
        /// </summary>
        private static string DefaultXsltFileName
        {
            get
            {
                string filename = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // Same naming rule as the HTML format. An assembly in bin with Language "en" gives
                // bin\ApplicationReportCSV.en.xslt.
                return Path.Combine(Path.GetDirectoryName(filename), APPLICATION_REPORT_XSLT_FILE + '.' + ApplicationReport.Resources.GetString("Language") + ".xslt");
            }
        }

        /// <summary>
        /// The singleton instance of this class.
        /// </summary>
        public static CSVFormat Instance { get { return c_Instance; } }
    }

    /// <summary>
    /// Collects the Farm and other Category-level settings on the Wizard's Farm panel.
    /// </summary>
    [WizardDescription("FarmCategory_WizardName", "FarmCategory_WizardDescription", StepDescriptionID = "FarmCategory_WizardStepDescription")]
    [EditorDescription("FarmCategory_EditorName", "FarmCategory_EditorDescription")]
    public class FarmParams : ICategoryDescriptor
    {
        #region ICategoryDescriptor Members

        /// <summary>
        /// Specifies the order of this type in the sequence.
        /// </summary>
        int ICategoryDescriptor.Order { get { return 10; } }

        ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
        {
            ApplicationReport report = toValidate as ApplicationReport;

            // The "as" cast yields null for any other report type, which is reported here and not
            // allowed to throw further down.
            if (report == null)
            {
                return new ValidationError(null, ApplicationReport.Resources.GetString("ErrorInvalidReportType"));
            }

            ObjectSelector.SelectedObject[] lstFarm = report.Farm.FilteredSelection;
            // Exactly one farm is accepted; an empty selection and a multi-farm selection are both
            // rejected. Indexing at [0] below relies on this check.
            if (lstFarm.Length != 1)
                return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], ApplicationReport.Resources.GetString("ErrorMustChooseOneFarm"));
            ObjectSelector.SelectedObject objFarm = lstFarm[0];

            // Setting the farm as the scope of both the application and server selections limits
            // their choices to that farm. This category's order of 10 places it before those at 20
            // and 30, which both read the scoped selections.
            report.ApplicationSelection.Scope = report.MFCOMServerSelection.Scope = objFarm;

            return null;
        }

        #endregion
    }

    /// <summary>
    /// Collects the Application-level params categories on the Wizard's Applications panel.
    /// </summary>
    [WizardDescription("ApplicationCategory_WizardName", "ApplicationCategory_WizardDescription", StepDescriptionID = "ApplicationCategory_WizardStepDescription")]
    [EditorDescription("ApplicationCategory_EditorName", "ApplicationCategory_EditorDescription")]
    public class ApplicationParams : ICategoryDescriptor
    {
        #region ICategoryDescriptor Members

        /// <summary>
        /// Specifies the order of this type in the sequence.
        /// </summary>
        int ICategoryDescriptor.Order { get { return 20; } }


        ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
        {
            ApplicationReport report = toValidate as ApplicationReport;

            if (report == null)
            {
                return new ValidationError(null, ApplicationReport.Resources.GetString("ErrorInvalidReportType"));
            }

            // An empty application selection is refused before the stream check is run.
            if (report.ApplicationSelection.FilteredSelection.Length < 1)
            {
                return new ValidationError(TypeDescriptor.GetProperties(report)["ApplicationSelection"], ApplicationReport.Resources.GetString("ErrorNoApplicationsSpecified")); 
            }
            ApplicationReport.AppComposition composition = report.CheckForStreamApps();
            if (composition == ApplicationReport.AppComposition.OnlyStreamApps)
            {
                return new ValidationError(TypeDescriptor.GetProperties(report)["ApplicationSelection"], ApplicationReport.Resources.GetString("ErrorOnlyStreamAppsSelected"));
            }
            if (composition == ApplicationReport.AppComposition.SomeStreamApps)
            {
                ValidationError error = new ValidationError(TypeDescriptor.GetProperties(report)["ApplicationSelection"], ApplicationReport.Resources.GetString("ErrorSomeStreamAppsSelected"));
                // A mix of streamed and other applications is only a warning the user may continue
                // past. A selection of streamed applications alone is refused outright above.
                error.CanContinue = true;
                return error;
            }
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Collects the Server-level params categories on the Wizard's Servers panel.
    /// </summary>
    [WizardDescription("ServerCategory_WizardName", "ServerCategory_WizardDescription", StepDescriptionID = "ServerCategory_WizardStepDescription")]
    [EditorDescription("ServerCategory_EditorName", "ServerCategory_EditorDescription")]
    public class ServerParams : ICategoryDescriptor
    {
        #region ICategoryDescriptor Members

        /// <summary>
        /// Specifies the order of this type in the sequence.
        /// </summary>
        int ICategoryDescriptor.Order { get { return 30; } }

        ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
        {
            ApplicationReport report = toValidate as ApplicationReport;

            if (report == null)
            {
                return new ValidationError(null, ApplicationReport.Resources.GetString("ErrorInvalidReportType"));
            }

            // At least one server must remain after filtering.
            if (report.MFCOMServerSelection.FilteredSelection.Length < 1)
            {
                return new ValidationError(TypeDescriptor.GetProperties(report)["MFCOMServerSelection"], ApplicationReport.Resources.GetString("ErrorNoServersSpecified"));
            }

            return null;
        }

        #endregion
    }


    /// <summary>
    /// Collects the ReportSelection-level params categories on the Wizard's Extended Report Details panel.
    /// </summary>
    [EditorDescription("DetailsCategory_EditorName", "DetailsCategory_EditorDescription")]
    [WizardDescription("DetailsCategory_WizardName", "DetailsCategory_WizardDescription", StepDescriptionID = "DetailsCategory_WizardStepDescription")]
    public class ReportSelectionParams : ICategoryDescriptor
    {
        #region ICategoryDescriptor Members

        /// <summary>
        /// Specifies the order of this type in the sequence.
        /// </summary>
        int ICategoryDescriptor.Order { get { return 40; } }

        /// <summary>
        /// Validates that this report selection has enough parameters to be runnable.
        /// </summary>
        /// <param name="toValidate">The report object to validate.</param>
        /// <returns>An error description or null if the specified report object can be run.</returns>
        ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
        {
            ApplicationReport report = toValidate as ApplicationReport;

            if (report == null)
            {
                return new ValidationError(null, ApplicationReport.Resources.GetString("ErrorInvalidReportType"));
            }

            // Repeats the server check so that this final category also refuses a report with no
            // servers. Here the error is not tied to a property.
            if (report.MFCOMServerSelection.FilteredSelection.Length < 1)
            {
                return new ValidationError(null, ApplicationReport.Resources.GetString("ErrorNoServersSpecified"));
            }

            return null;
        }

        #endregion
    }
}
