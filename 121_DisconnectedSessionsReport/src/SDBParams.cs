/*
 * Validates the database category of a disconnected-sessions report, first checking that the
 * object is that report type and then that its database connection is a supported Summary
 * Database. Validate returns null when every check passes and otherwise a ValidationError with a
 * localised message, so a caller treats null as success. The descriptor reports a fixed order
 * value of 10.
 */
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using DBMSInfo = Obrotro.CMI.ReportCentre.ReportTypes.ReportLib.DBMSInfo;

namespace DisconnectedSessionsReport
{
    [EditorDescriptionAttribute("DBCategory_EditorName", "DBCategory_EditorDescription")]
    [WizardDescriptionAttribute("DBCategory_WizardName", "DBCategory_WizardDescription", StepDescriptionID = "DBCategory_WizardStepDescription")]
    public class SDBParams : ICategoryDescriptor
    {
        int ICategoryDescriptor.Order { get { return 10; } }

        ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
        {
            DisconnectedSessionsReport report = toValidate as DisconnectedSessionsReport;
            if (report == null)
            {
                string errorStr = DisconnectedSessionsReport.Resources.GetString("ErrorInvalidReportType");
                return new ValidationError(null, errorStr);
            }

            // Check that the database connection points to a Summary DB
            string SDBError = "";
            // The check writes its failure detail into SDBError, which is used only for the Error
            // outcome, where it fills the message's placeholder.
            DBMSInfo.SummaryDBCheck summaryDBOk = DBMSInfo.IsSummaryDB(report.DB, ref SDBError);
            switch (summaryDBOk)
            {
                case DBMSInfo.SummaryDBCheck.IsNotSummaryDB:
                    {
                        string errorStr = DisconnectedSessionsReport.Resources.GetString("ErrorNotSummaryDB");
                        return new ValidationError(null, errorStr);
                    }

                case DBMSInfo.SummaryDBCheck.UnsupportedSchema:
                    {
                        string errorStr = DisconnectedSessionsReport.Resources.GetString("ErrorDBBadSchemaVersion");
                        return new ValidationError(null, errorStr);
                    }

                case DBMSInfo.SummaryDBCheck.Error:
                    {
                        string MsgErrorSummaryDBCheckFailed = DisconnectedSessionsReport.Resources.GetString("ErrorSummaryDBCheckFailed");
                        string errorStr = string.Format(MsgErrorSummaryDBCheckFailed, SDBError);
                        return new ValidationError(null, errorStr);
                    }

                // Any outcome not listed above is treated as valid.
                default:
                    break;
            }

            return null;  // report is valid
        }
    }
}
