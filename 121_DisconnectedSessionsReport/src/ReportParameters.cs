/*
 * Three serializable category descriptors give the DisconnectedSessionsReport parameter wizard its
 * category order values (20, 30, 40) and per-category validation. Each Validate first casts the
 * report and returns null when the category is valid, or a ValidationError otherwise. Farm
 * validation requires exactly one selected farm, writes that farm into ServerSelection.Scope, and
 * then asks DBMSInfo whether the farm's data is usable in the report's DB. The server category
 * then checks ServerSelection's filtered selection, and the details category checks that the
 * reporting interval spans at least one hour.
 */
using System;
using System.Text;

using System.ComponentModel;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using ObjectSelector = Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;

namespace DisconnectedSessionsReport
{
    /// <summary>
    /// Represents the Farm category of report parameters.
    /// </summary>
    [WizardDescription("FarmCategory_WizardName", "FarmCategory_WizardDescription",
                       StepDescriptionID = "FarmCategory_WizardStepDescription")]
    [EditorDescription("FarmCategory_EditorName", "FarmCategory_EditorDescription")]
    [Serializable]
    public class FarmParams : ICategoryDescriptor
    {
        #region ICategoryDescriptor Members

        /// <summary>
        /// Smaller than the server (30) and details (40) values, so the Farm category has the
        /// lowest order of the three.
        /// </summary>
        int ICategoryDescriptor.Order
        {
            get
            {
                return 20; /* See CRS2.2.1 spec for parameter ordering in the wizard. */
            }
        }

        /// <summary>
        /// Returns null on success; every failure after the type check is bound to the Farm
        /// property descriptor, so the error points at that parameter.
        /// </summary>
        ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
        {
            DisconnectedSessionsReport pThis = toValidate as DisconnectedSessionsReport;
            // Any other report type, or null, fails without a property, since there is no Farm
            // parameter to point at.
            if (pThis == null)
            {
                return new ValidationError(
                    null,
                    DisconnectedSessionsReport.Resources.GetString("ErrorInvalidReportType"));
            }

            // Make sure that one farm is selected.
            ObjectSelector.SelectedObject[] selectedFarms = pThis.Farm.FilteredSelection;
            // Both an empty selection and a multiple selection fail, e.g. two farms give Length 2,
            // which is not 1.
            if (1 != selectedFarms.Length)
            {
                return new ValidationError(
                    TypeDescriptor.GetProperties(pThis)["Farm"],
                    DisconnectedSessionsReport.Resources.GetString("ErrorMustChooseOneFarm"));
            }

            // Copy the selected farm scope to the target server selection parameter.
            // Because we don't expose the server selector for this report, this is the only way
            // we'll get our hands on a value.
            pThis.ServerSelection.Scope = selectedFarms[0];

            // Filled through ref by IsFarmInDB and only read in the Error case below.
            string sDBMessage = "";
            DBMSInfo.FarmInDB bResult
                    = DBMSInfo.IsFarmInDB(selectedFarms[0].Name, pThis.DB, ref sDBMessage);

            String sText;
            switch (bResult)
            {
                case DBMSInfo.FarmInDB.NotPresent: /* Problem. */
                    // The database outcomes pass an extra true flag, which the selection errors
                    // above do not.
                    return new ValidationError(TypeDescriptor.GetProperties(pThis)["Farm"],
                                               DisconnectedSessionsReport.Resources.GetString("ErrorFarmNotInDB"),
                                               true);
                case DBMSInfo.FarmInDB.UnsupportedSchema: /* Problem. */
                    return new ValidationError(TypeDescriptor.GetProperties(pThis)["Farm"],
                                               DisconnectedSessionsReport.Resources.GetString("ErrorDBBadSchemaVersion"),
                                               true);
                case DBMSInfo.FarmInDB.NotSummaryDB: /* Problem. */
                    return new ValidationError(TypeDescriptor.GetProperties(pThis)["Farm"],
                                                DisconnectedSessionsReport.Resources.GetString("ErrorNotSummaryDB"),
                                                true);
                // The result here is still returned as a ValidationError; only the flag and
                // message differ from the cases above.
                case DBMSInfo.FarmInDB.Error: /* We don't know what's going on - warn but let through. */
                    // The resource string is used as a composite format with sDBMessage as
                    // argument {0}.
                    sText = DisconnectedSessionsReport.Resources.GetString("ErrorFarmInDBFailed");
                    return new ValidationError(TypeDescriptor.GetProperties(pThis)["Farm"],
                                                String.Format(sText, sDBMessage),
                                                true);
                case DBMSInfo.FarmInDB.Present: /* Everything is fine. */
                // Present and any unlisted enum value both fall through to success.
                default:
                    break;
            }

            return null;
        }

        #endregion
    }

    /// <summary>
    /// Represents the Server parameter category.
    /// </summary>
    [WizardDescription("ServerCategory_WizardName", "ServerCategory_WizardDescription",
                       StepDescriptionID = "ServerCategory_WizardStepDescription")]
    [EditorDescription("ServerCategory_EditorName", "ServerCategory_EditorDescription")]
    [Serializable]
    public class ServerParams : ICategoryDescriptor
    {
        #region ICategoryDescriptor Members

        /// <summary>
        /// Sits between the farm (20) and details (40) values.
        /// </summary>
        int ICategoryDescriptor.Order
        {
            get
            {
                return 30; /* See CRS2.2.1 spec for parameter ordering in the wizard. */
            }
        }

        /// <summary>
        /// Same type check as the farm category, then a single count check.
        /// </summary>
        ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
        {
            DisconnectedSessionsReport pThis = toValidate as DisconnectedSessionsReport;
            if (pThis == null)
            {
                return new ValidationError(
                    null,
                    DisconnectedSessionsReport.Resources.GetString("ErrorInvalidReportType"));
            }

            // An empty filtered selection fails; one or more servers pass.
            if (pThis.ServerSelection.FilteredSelection.Length < 1)
            {
                return new ValidationError(
                    TypeDescriptor.GetProperties(pThis)["ServerSelection"],
                    DisconnectedSessionsReport.Resources.GetString("ErrorNoServersSpecified"));
            }

            return null;
        }

        #endregion
    }

    /// <summary>
    /// Represents the Details parameter category.
    /// </summary>
    [EditorDescription("DetailsCategory_EditorName", "DetailsCategory_EditorDescription")]
    [WizardDescription("DetailsCategory_WizardName", "DetailsCategory_WizardDescription",
                       StepDescriptionID = "DetailsCategory_WizardStepDescription")]
    [Serializable]
    public class ReportSelectionParams : ICategoryDescriptor
    {
        #region ICategoryDescriptor Members

        /// <summary>
        /// Highest of the three order values.
        /// </summary>
        int ICategoryDescriptor.Order
        {
            get
            {
                return 40; /* See CRS2.2.1 spec for parameter ordering in the wizard. */
            }
        }

        /// <summary>
        /// Only the Span parameter is checked here.
        /// </summary>
        ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
        {
            DisconnectedSessionsReport pThis = toValidate as DisconnectedSessionsReport;
            if (pThis == null)
            {
                return new ValidationError(
                    null,
                    DisconnectedSessionsReport.Resources.GetString("ErrorInvalidReportType"));
            }

            // Captured once so GetStart and GetEnd resolve against the same instant, which keeps
            // the computed length consistent for relative intervals.
            DateTime now = DateTime.Now;
            // Check for time span errors.
            Interval timeSpan = pThis.Span;
            if (timeSpan != null)
            {
                // For example, a span from 09:00 to 09:30 gives TotalHours 0.5 and fails. An end
                // before the start gives a negative value and also fails.
                TimeSpan difference = timeSpan.GetEnd(now) - timeSpan.GetStart(now);
                if (difference.TotalHours < 1.0)
                {
                    // Nulling the span folds a too-short interval into the same error path as a
                    // missing one.
                    timeSpan = null;
                }
            }
            if (timeSpan == null)
            {
                return new ValidationError(
                    TypeDescriptor.GetProperties(pThis)["Span"],
                    DisconnectedSessionsReport.Resources.GetString("ErrorInvalidTimeSpan"));
            }

            // A span of at least one hour passes.
            return null;
        }

        #endregion
    }
}
