/*
 * Validates the details step of a ServerPerformance report. The report type is checked first, then
 * the Span, then TopN, and the first failure is returned. Span must cover at least one hour, and
 * TopN must be at least 1.
 */
using System;
using System.ComponentModel;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace ServerPerformance
{
    /// <summary>
    /// Class containing static information on the report parameters selection in ServerPerformance.
    /// </summary>
    [EditorDescriptionAttribute("DetailsCategory_EditorName", "DetailsCategory_EditorDescription")]
    [WizardDescriptionAttribute("DetailsCategory_WizardName", "DetailsCategory_WizardDescription", StepDescriptionID = "DetailsCategory_WizardStepDescription")]
    public class ReportSelectionParams : ICategoryDescriptor
    {
        #region ICategoryDescriptor Members

        int ICategoryDescriptor.Order
        {
            get { return 40; }
        }

        ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
        {
            ServerPerformance rep = toValidate as ServerPerformance;
            if( null == rep )
            {
                return new ValidationError(null, ServerPerformance.Resources.GetString("ErrorInvalidReportType"));
            }

            // Both ends of the interval are resolved against one captured time, so start and end
            // are measured from the same moment.
            DateTime now = DateTime.Now;
            Interval checkedInterval = rep.Span;
            // A span that resolves to 45 minutes gives 0.75 TotalHours and is rejected, while
            // exactly 60 minutes passes.
            if (checkedInterval != null && (checkedInterval.GetEnd(now) - checkedInterval.GetStart(now)).TotalHours < 1)
            {
                // A too-short span is set to null so that it shares the invalid-span error with a
                // missing span.
                checkedInterval = null;
            }
            if (checkedInterval == null)
            {
                return new ValidationError(TypeDescriptor.GetProperties(rep)["Span"], ServerPerformance.Resources.GetString("ErrorInvalidTimeSpan"));
            }

            // A TopN of 0 or below fails, and 1 is the smallest accepted value.
            if (rep.TopN < 1)
            {
                return new ValidationError(TypeDescriptor.GetProperties(rep)["TopN"], ServerPerformance.Resources.GetString("ErrorInvalidTopN"));
            }
       
            return null;
        }

        #endregion
    }
}
