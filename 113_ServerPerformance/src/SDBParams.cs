/*
 * Validates the summary database step by asking DBMSInfo whether the report's DB is a summary
 * database with a supported schema. Each negative result is mapped to its own ValidationError, and
 * any other result passes with null. Its Order of 10 is the lowest of the four category
 * descriptors shown.
 */
using System;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using Obrotro.CMI.ReportCentre.Interface;

namespace ServerPerformance
{
    /// <summary>
    /// Class containing static information on the Summary Database selection.
    /// </summary>
    [WizardDescriptionAttribute("DBCategory_WizardName", "DBCategory_WizardDescription", StepDescriptionID = "DBCategory_WizardStepDescription")]
    [EditorDescriptionAttribute("DBCategory_EditorName", "DBCategory_EditorDescription")]
    public class SDBParams : ICategoryDescriptor
    {
        #region ICategoryDescriptor Members

        int ICategoryDescriptor.Order
        {
            get { return 10; }
        }

        ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
        {
            ServerPerformance rep = toValidate as ServerPerformance;
            if (null == rep)
            {
                return new ValidationError(null, ServerPerformance.Resources.GetString("ErrorInvalidReportType"));
            }

            // IsSummaryDB fills actual through ref, and it is used only to format the message for
            // the Error case.
            String actual = String.Empty;
            switch (DBMSInfo.IsSummaryDB(rep.DB, ref actual))
            {
                case DBMSInfo.SummaryDBCheck.IsNotSummaryDB:
                    // These errors pass null as the property, so they point at no single property,
                    // unlike FarmParams, which names Farm.
                    return new ValidationError(null, ServerPerformance.Resources.GetString("ErrorNotSummaryDB"));

                case DBMSInfo.SummaryDBCheck.UnsupportedSchema:
                    return new ValidationError(null, ServerPerformance.Resources.GetString("ErrorDBBadSchemaVersion"));

                case DBMSInfo.SummaryDBCheck.Error:
                {
                    String failed = ServerPerformance.Resources.GetString("ErrorSummaryDBCheckFailed");
                    return new ValidationError(null, string.Format(failed, actual));
                }
            }

            // Reached when the check result matches none of the three failure cases.
            return null;
        }

        #endregion
    }
}
