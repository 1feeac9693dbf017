/*
 * Validates the server step. It checks that the report is a ServerPerformance and that at least
 * one server remains in its ServerSelection's filtered selection. Its Order of 30 places it after
 * the farm step's 20.
 */
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.Interface;
using System.ComponentModel;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace ServerPerformance
{
    /// <summary>
    /// Class containing static information on the selection of servers.
    /// </summary>
    [WizardDescriptionAttribute("ServerCategory_WizardName", "ServerCategory_WizardDescription", StepDescriptionID = "ServerCategory_WizardStepDescription")]
    [EditorDescriptionAttribute("ServerCategory_EditorName", "ServerCategory_EditorDescription")]
    public class ServerParams : ICategoryDescriptor
    {
        #region ICategoryDescriptor Members

        int ICategoryDescriptor.Order
        {
            get { return 30; }
        }

        ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
        {
            ServerPerformance rep = toValidate as ServerPerformance;
            if (null == rep)
            {
                return new ValidationError(null, ServerPerformance.Resources.GetString("ErrorInvalidReportType"));
            }

            // Only an empty filtered selection fails; any count of one or more passes.
            if( rep.ServerSelection.FilteredSelection.Length < 1 )
            {
                // The error names the ServerSelection property.
                return new ValidationError(TypeDescriptor.GetProperties(rep)["ServerSelection"], ServerPerformance.Resources.GetString("ErrorNoServersSpecified") );
            }

            return null;
        }
        #endregion
    }
}
