using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using static global::ClientType.ClientType;

namespace ClientType
{
	/// <summary>
	/// Summary description for ClientType parameters
	/// </summary>
	
	// this parameter category can have its description stored in a resources file
	[EditorDescription("DBCategory_EditorName", "DBCategory_EditorDescription")]
	// we need to specify the step name which will appear in the category tree behind the "wizard selector page"
	[WizardDescription("DBCategory_WizardName", "DBCategory_WizardDescription", StepDescriptionID="DBCategory_WizardStepDescription")]
	public class SDBParams : ICategoryDescriptor
	{
		#region ICategoryDescriptor Members
		/// <summary>
		/// This is the lowest Order of the four categories here (the others are 20, 30 and 40). The
		/// farm check relies on this database check having passed first.
		/// </summary>
		int ICategoryDescriptor.Order { get { return 10; } }
		ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
		{
			// Any other report type gets a validation error rather than a cast exception. The same
			// holds in every category below.
			ClientType report = toValidate as ClientType;
			if (report == null)
			{
                return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
			}

			// ok, go ahead and run the check...

			// check that the database is a summary database
			string checkString = "";
			// checkString receives the check's detail, which is used only in the Error case, as
			// the {0} argument of the message.
			DBMSInfo.SummaryDBCheck summaryDBCheck = DBMSInfo.IsSummaryDB(report.DB, ref checkString);
			// Any result not listed here falls through and passes.
			switch (summaryDBCheck)
			{
				case DBMSInfo.SummaryDBCheck.IsNotSummaryDB:
                    return new ValidationError(null, Resources.GetString("ErrorNotSummaryDB"));
				case DBMSInfo.SummaryDBCheck.Error:	
					string summaryDBCheckError = Resources.GetString("ErrorSummaryDBCheckFailed");
					return new ValidationError(null, string.Format(summaryDBCheckError, checkString));
				case DBMSInfo.SummaryDBCheck.UnsupportedSchema:
                    return new ValidationError(null, Resources.GetString("ErrorDBBadSchemaVersion"));
			}
			return null;
		}
		#endregion
	}

	// this parameter category can have its description stored in a resources file
	[EditorDescription("FarmCategory_EditorName", "FarmCategory_EditorDescription")]
	// we need to specify the step name which will appear in the category tree behind the "wizard selector page"
	[WizardDescription("FarmCategory_WizardName", "FarmCategory_WizardDescription", StepDescriptionID="FarmCategory_WizardStepDescription")]
	public class FarmParams : ICategoryDescriptor
	{
		#region ICategoryDescriptor Members
		int ICategoryDescriptor.Order { get { return 20; } }
		ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
		{
			ClientType report = toValidate as ClientType;
			if (report == null)
			{
                return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
			}
			// ok, go ahead and run the checks...
			SelectedObject[] filtered = report.Farm.FilteredSelection;
			// must have one selected
			if (filtered.Length != 1)
			{
			    // Zero farms and several farms are both rejected; only exactly one goes on.
			    return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], Resources.GetString("ErrorMustChooseOneFarm"));
			}
			// copy farm object into Server selection, since we don't actually have a proper farm parameter in
            // the report, due to schema problems as of Indigo Build One
		    // set this farm object (convert from farm object to server object in the process)
			report.ServerSelection.Scope = filtered[0];

			// check that the farm exists in the (already checked as summary) database
			string checkString = "";// in case error message is needed

            // Scope has already been set from the chosen farm, so it stays changed even when the
            // database check below fails. checkString fills {0} only for the Error result.
            DBMSInfo.FarmInDB result = DBMSInfo.IsFarmInDB(filtered[0].Name, report.DB, ref checkString);
			switch (result)
			{
				case DBMSInfo.FarmInDB.NotPresent:
                    return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], Resources.GetString("ErrorFarmNotInDB"), true);
			
				case DBMSInfo.FarmInDB.UnsupportedSchema:
                    return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], Resources.GetString("ErrorDBBadSchemaVersion"), true);

				case DBMSInfo.FarmInDB.NotSummaryDB:
                    return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], Resources.GetString("ErrorNotSummaryDB"), true);

				case DBMSInfo.FarmInDB.Error:
                    string err = Resources.GetString("ErrorFarmInDBFailed");
                    return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], 
                                          string.Format(err, checkString), true);
			}

			// all the error checks are done, we can carry on
			return null;
		}
		#endregion
	}

	// this parameter category can have its description stored in a resources file
	[EditorDescription("ServerCategory_EditorName", "ServerCategory_EditorDescription")]
	// we need to specify the step name which will appear in the category tree behind the "wizard selector page"
	[WizardDescription("ServerCategory_WizardName", "ServerCategory_WizardDescription", StepDescriptionID="ServerCategory_WizardStepDescription")]
	public class ServerParams : ICategoryDescriptor
	{
		#region ICategoryDescriptor Members
		int ICategoryDescriptor.Order { get { return 30; } }
		ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
		{
			ClientType report = toValidate as ClientType;
			if (report == null)
			{
                return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
			}
			// ok, go ahead and run the checks
			if (report.ServerSelection.FilteredSelection.Length < 1)
			{
				// The count is taken after filtering; one or more servers passes.
				return new ValidationError(TypeDescriptor.GetProperties(report)["ServerSelection"], Resources.GetString("ErrorNoServersSpecified"));
			}
			return null;
		}
		#endregion
	}

	// this parameter category can have its description stored in a resources file
	[EditorDescription("DetailsCategory_EditorName", "DetailsCategory_EditorDescription")]
	// we need to specify the step name which will appear in the category tree behind the "wizard selector page"
	[WizardDescription("DetailsCategory_WizardName", "DetailsCategory_WizardDescription", StepDescriptionID="DetailsCategory_WizardStepDescription")]
	public class ReportSelectionParams : ICategoryDescriptor
	{
		#region ICategoryDescriptor Members
		int ICategoryDescriptor.Order { get { return 40; } }
		ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
		{
			ClientType report = toValidate as ClientType;
			if (report == null)
			{
                return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
			}
			// ok, go ahead and run the checks
			DateTime now = DateTime.Now;
			Interval sp = report.Span;
			// A span shorter than one hour counts as no span. Both ends are resolved against the
			// same now, so 09:00 to 09:45 (0.75 h) fails and exactly one hour passes. An end
			// before the start gives a negative length and also fails.
			if((sp!=null) && (sp.GetEnd(now)-sp.GetStart(now)).TotalHours<1.0)
			{
				sp = null;
			}
			if (sp == null)
			{
				return new ValidationError(TypeDescriptor.GetProperties(report)["Span"], Resources.GetString("ErrorInvalidTimeSpan"));
			}
			return null;
		}
		#endregion
	}

    /// <summary>
    /// Both formats here return the name of the file they wrote under path, or null after logging
    /// the error through report.
    /// </summary>
    public interface IClientTypeFormat
    {
        string RenderClientType(Stream dataSet, string path, ClientType report);
    }
}
