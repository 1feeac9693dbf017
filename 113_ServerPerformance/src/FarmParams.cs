/*
 * Validates the farm step of a ServerPerformance report. It first checks that the report is a
 * ServerPerformance and that exactly one farm is in the filtered selection. It then copies that
 * farm into the server selection's scope and asks DBMSInfo whether the farm is present in the
 * report's database. The first failure comes back as a ValidationError, and null means the
 * category passed. Its Order of 20 lies between the 10 and 30 returned by SDBParams and
 * ServerParams.
 */
using System;
using System.ComponentModel;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.Interface;

namespace ServerPerformance
{
    /// <summary>
    /// Class containing static information on the Farm selection.
    /// </summary>
    [EditorDescriptionAttribute("FarmCategory_EditorName", "FarmCategory_EditorDescription")]
    [WizardDescriptionAttribute("FarmCategory_WizardName", "FarmCategory_WizardDescription", StepDescriptionID = "FarmCategory_WizardStepDescription")]
    public class FarmParams : ICategoryDescriptor
    {
        #region ICategoryDescriptor Members

        int ICategoryDescriptor.Order
        {
            get { return 20; }
        }

        ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
        {
            ServerPerformance rep = toValidate as ServerPerformance;
            if (null == rep)
            {
                return new ValidationError(null, ServerPerformance.Resources.GetString("ErrorInvalidReportType"));
            }

            SelectedObject[] serverScope = rep.Farm.FilteredSelection;

            // Zero farms and several farms both fail here; only a single selected farm passes.
            if ( serverScope.Length != 1 )
            {
                return new ValidationError(null, ServerPerformance.Resources.GetString("ErrorMustChooseOneFarm") );
            }
            // The scope is assigned before the database check, so it stays set even when that
            // check then returns an error.
            rep.ServerSelection.Scope = serverScope[0];

            // IsFarmInDB fills actual through ref, and only the Error case uses it, by formatting
            // it into the message.
            String actual = "";
            // Any result not matched by a case, such as the farm being present, falls through to
            // the null return.
            switch (DBMSInfo.IsFarmInDB(serverScope[0].Name, rep.DB, ref actual))
            {
                case DBMSInfo.FarmInDB.NotPresent:
                    // These errors name the Farm property and pass true as a third argument,
                    // unlike the report-type and farm-count errors above.
                    return new ValidationError(TypeDescriptor.GetProperties(rep)["Farm"], ServerPerformance.Resources.GetString("ErrorFarmNotInDB"), true);

                case DBMSInfo.FarmInDB.UnsupportedSchema:
                    return new ValidationError(TypeDescriptor.GetProperties(rep)["Farm"], ServerPerformance.Resources.GetString("ErrorDBBadSchemaVersion"), true);

                case DBMSInfo.FarmInDB.NotSummaryDB:
                    return new ValidationError(TypeDescriptor.GetProperties(rep)["Farm"], ServerPerformance.Resources.GetString("ErrorNotSummaryDB"), true);

                case DBMSInfo.FarmInDB.Error:
                {
                    String failed = ServerPerformance.Resources.GetString("ErrorFarmInDBFailed");
                    return new ValidationError(TypeDescriptor.GetProperties(rep)["Farm"], string.Format(failed, actual), true);
                }
            }

            return null;
        }

        #endregion
    }
}
