/*
 * Four category descriptors check an ApplicationAvailability report's settings, each returning a
 * ValidationError for the first problem found or null when its category passes. Each exposes a
 * fixed Order value (10 database, 20 farm, 30 applications, 40 details). Any object that is not an
 * ApplicationAvailability yields an ErrorInvalidReportType error with no property attached.
 * FarmParams also changes the report while validating, since it writes the chosen farm into
 * ApplicationSelection.Scope.
 */
using System;
using Obrotro.CMI.ReportCentre.Interface;
using CommonTypes = Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using static global::ApplicationAvailability.ApplicationAvailability;

namespace ApplicationAvailability
{
	[WizardDescription("ApplicationCategory_WizardName", "ApplicationCategory_WizardDescription", StepDescriptionID="ApplicationCategory_WizardStepDescription")]
	[EditorDescription("ApplicationCategory_EditorName", "ApplicationCategory_EditorDescription")]
	public class ApplicationParams: ICategoryDescriptor
	{
		public int Order { get { return 30; } }

		public ValidationError Validate(IReportType toValidate)
		{
			ApplicationAvailability ar = toValidate as ApplicationAvailability;
			if (ar == null) return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));
			// An empty filtered selection means no applications are chosen; the error is tied to
			// the ApplicationSelection property descriptor, so it names that property rather than
			// none.
			if (ar.ApplicationSelection.FilteredSelection.Length < 1)
			{
				return new ValidationError(System.ComponentModel.TypeDescriptor.GetProperties(ar)["ApplicationSelection"],
					Resources.GetString("ErrorNoApplicationsSpecified"));
			}
			ApplicationAvailability.AppComposition comp = ar.CheckForContentAndStreamApps();
			// A selection made up only of content and stream applications is rejected outright.
			if (comp == ApplicationAvailability.AppComposition.OnlyContentAndStreamApps)
			{
				return new ValidationError(System.ComponentModel.TypeDescriptor.GetProperties(ar)["ApplicationSelection"],
					Resources.GetString("ErrorOnlyContentAndStreamAppsSelected"));
			}
			// A mix of content and stream applications with other applications still produces an
			// error, but CanContinue is set to true on it, unlike the rejection above.
			if (comp == ApplicationAvailability.AppComposition.SomeContentAndStreamApps)
			{
				ValidationError ve = new ValidationError(System.ComponentModel.TypeDescriptor.GetProperties(ar)["ApplicationSelection"],
					Resources.GetString("ErrorSomeContentAndStreamAppsSelected"));
				ve.CanContinue = true;
				return ve;
			}
			return null;
		}
	}

	[WizardDescription("DBCategory_WizardName", "DBCategory_WizardDescription", StepDescriptionID="DBCategory_WizardStepDescription")]
	[EditorDescription("DBCategory_EditorName", "DBCategory_EditorDescription")]
	public class SDBParams: ICategoryDescriptor
	{
		public int Order { get { return 10; } }

		public ValidationError Validate(IReportType toValidate)
		{
			ApplicationAvailability ad = toValidate as ApplicationAvailability;
			if (ad == null) return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));

			// version is passed by ref for DBMSInfo to fill; it appears only in the message for
			// the Error case.
			string version = "";
			DBMSInfo.SummaryDBCheck isSummaryDB = DBMSInfo.IsSummaryDB(ad.DB, ref version);
			// Any result not listed in this switch falls through to null, so the database is
			// accepted.
			switch (isSummaryDB)
			{
				case DBMSInfo.SummaryDBCheck.IsNotSummaryDB: return new ValidationError(null, Resources.GetString("ErrorNotSummaryDB"));
				case DBMSInfo.SummaryDBCheck.UnsupportedSchema: return new ValidationError(null, Resources.GetString("ErrorDBBadSchemaVersion"));
				case DBMSInfo.SummaryDBCheck.Error:
					string msg = Resources.GetString("ErrorSummaryDBCheckFailed");
					return new ValidationError(null, string.Format(msg, version));
			}

			return null;
		}
	}

	[EditorDescription("FarmCategory_EditorName", "FarmCategory_EditorDescription")]
	[WizardDescription("FarmCategory_WizardName", "FarmCategory_WizardDescription", StepDescriptionID="FarmCategory_WizardStepDescription")]
	public class FarmParams: ICategoryDescriptor
	{
		public int Order { get { return 20; } }

		public ValidationError Validate(IReportType toValidate)
		{
			ApplicationAvailability ad = toValidate as ApplicationAvailability;
			if (ad == null) return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));

			ObjectSelection farmSelection = ad.Farm;
            SelectedObject[] fs = farmSelection.FilteredSelection;
			// Exactly one farm is required; both zero and several selected farms give the same
			// error.
			if (fs.Length != 1)
			{
				return new ValidationError(System.ComponentModel.TypeDescriptor.GetProperties(ad)["Farm"], Resources.GetString("ErrorMustChooseOneFarm"));
			}

			// Make sure farm selection and app. selection are consistent
			ad.ApplicationSelection.Scope = fs[0];

			// Check the database contains the farm in the selection, it must be at least selected ..
			string version = "";
			// The scope was already changed above, so it stays updated even when this database
			// check fails.
			DBMSInfo.FarmInDB farmIn = DBMSInfo.IsFarmInDB(fs[0].Name, ad.DB, ref version);
			switch (farmIn)
			{
				// These farm errors pass true as a third argument, which no other descriptor here
				// does.
				case DBMSInfo.FarmInDB.NotPresent: return new ValidationError(System.ComponentModel.TypeDescriptor.GetProperties(ad)["Farm"], Resources.GetString("ErrorFarmNotInDB"), true);
				case DBMSInfo.FarmInDB.UnsupportedSchema: return new ValidationError(System.ComponentModel.TypeDescriptor.GetProperties(ad)["Farm"], Resources.GetString("ErrorDBBadSchemaVersion"), true);
				case DBMSInfo.FarmInDB.NotSummaryDB: return new ValidationError(System.ComponentModel.TypeDescriptor.GetProperties(ad)["Farm"], Resources.GetString("ErrorNotSummaryDB"), true);
				case DBMSInfo.FarmInDB.Error:
					string msg = Resources.GetString("ErrorFarmInDBFailed");
					return new ValidationError(System.ComponentModel.TypeDescriptor.GetProperties(ad)["Farm"], string.Format(msg, version), true);
			}

			return null;
		}
	}

	[EditorDescription("DetailsCategory_EditorName", "DetailsCategory_EditorDescription")]
	[WizardDescription("DetailsCategory_WizardName", "DetailsCategory_WizardDescription", StepDescriptionID="DetailsCategory_WizardStepDescription")]
	public class ReportSelectionParams: ICategoryDescriptor
	{
		public int Order { get { return 40; } }

		public ValidationError Validate(IReportType toValidate)
		{
			ApplicationAvailability ar = toValidate as ApplicationAvailability;
			if (ar == null) return new ValidationError(null, Resources.GetString("ErrorInvalidReportType"));

			// Validate the time span is at least 1 hour
			DateTime now = DateTime.Now;
			CommonTypes.Interval ts = ar.Span;
			if (ts != null)
			{
				// Both ends are resolved against the same captured now so they are consistent; for
				// example, a 30 minute span gives TotalHours 0.5, ts is set to null, and it is
				// reported exactly like a missing span.
				TimeSpan diff = ts.GetEnd(now) - ts.GetStart(now);
				if (diff.TotalHours < 1)
				{
					ts = null;
				}
			}

			if (ts == null)
			{
				return new ValidationError(System.ComponentModel.TypeDescriptor.GetProperties(ar)["Span"], Resources.GetString("ErrorInvalidTimeSpan"));
			}
			// SLA must lie in 0 to 100 inclusive; 0 and 100 pass, while -1 or 101 fail.
			if (ar.SLA < 0 || ar.SLA > 100)
			{
				return new ValidationError(System.ComponentModel.TypeDescriptor.GetProperties(ar)["SLA"], Resources.GetString("ErrorInvalidSLA"));
			}

			return null;
		}
	}
}
