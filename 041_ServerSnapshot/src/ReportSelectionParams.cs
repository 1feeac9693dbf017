/*
 * Describes the report's details parameter category for the editor and wizard, giving it an Order
 * value of 40. Its validation checks only that the report being validated is a ServerSnapshot.
 */
using System.Resources;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.Interface.CustomUI;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace ServerSnapshot
{
    /// <summary>
    /// report-specific parameters
    /// </summary>
    [
    EditorDescription("DetailsCategory_EditorName", "DetailsCategory_EditorDescription"),
    WizardDescription("DetailsCategory_WizardName", "DetailsCategory_WizardDescription", 
    StepDescriptionID="DetailsCategory_WizardStepDescription"),
    ]
    public class ReportSelectionParams : ICategoryDescriptor
    {

        #region ICategoryDescriptor Members

        int ICategoryDescriptor.Order
        {
            get { return 40; }
        }

        Obrotro.CMI.ReportCentre.Interface.ValidationError  ICategoryDescriptor.Validate(Obrotro.CMI.ReportCentre.Interface.IReportType toValidate)
        {
            // Any other report type yields an error with no property attached; a ServerSnapshot
            // always passes, since null means valid.
            ServerSnapshot ss = toValidate as ServerSnapshot;
            if (ss == null)
                return new ValidationError (null, ServerSnapshot.Resources.GetString("ErrorInvalidReportType"));


			return null;
        }

        #endregion

    }
}
