/*
 * Defines the usage report type, which holds the database, farm, user/group and time span
 * parameters and validates them category by category. It gathers the report data into a DataSet
 * and hands that data to an HTML or CSV format. The static constructor loads the localised strings
 * before building the format list, because the formats read those strings when they are created.
 * RetrieveDataSet runs a database job for the selected farm and fills a parameters table and a
 * user selection table.
 */
using System;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Data;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using DescriptionAttribute = Obrotro.CMI.ReportCentre.Interface.DescriptionAttribute;

namespace UsageReport
{
	[Serializable]
	[DescriptionAttribute("ReportName", "ReportDescription")]
	[ReportTypeAttribute]
	public class UsageReport : DataSetReportType, ISerializable
	{
		#region private fields
		// Static Members
		private static IReportFormat[] c_AllFormats;
		/// <summary>
		/// Used across these classes for localised messages and XSLT paths; it must be set before
		/// the format instances are created.
		/// </summary>
		private static ResourceManager c_Resources;

		// Private fields
		private ObjectSingleSelection m_Farm = new ObjectSingleSelection();
		private DatabaseConnection m_DB;
		private Interval m_Span;
		private int m_Version = 1; // current version

		private UserGroupSelection m_UserGroupSelection = new UserGroupSelection();

		private const int c_CurrentVersion = 1;
		#endregion

		#region UsageReport construction

		public UsageReport()
		{	}

		public static ResourceManager Resources
		{
			get { return c_Resources; }
		}
		#endregion
	
		#region Parameter serialisation
		/// <summary>
		/// Field initialisers run before this body, so any entry missing from the payload leaves
		/// its field at the default, and the first SerializationException stops the remaining
		/// reads. For example, a payload holding only m_DB, m_Farm and m_Span fails at m_Version,
		/// which leaves the version current and the user/group selection empty; that selection then
		/// fails validation.
		/// </summary>
		public UsageReport(SerializationInfo info, StreamingContext context)
		{
			m_Version = c_CurrentVersion;
			try
			{
				m_DB = (DatabaseConnection)info.GetValue("m_DB", typeof(DatabaseConnection));
				m_Farm = (ObjectSingleSelection)info.GetValue("m_Farm", typeof(ObjectSingleSelection));
				m_Span = (Interval)info.GetValue("m_Span", typeof(Interval));

				// New for this version
				m_Version = info.GetInt32("m_Version");
				m_UserGroupSelection = (UserGroupSelection)info.GetValue("m_UserGroupSelection", typeof(UserGroupSelection));
			}
			catch (SerializationException) 
			{}
		}

		[DescriptionAttribute("SDBName", "SDBDescription")]
		[ArgumentCategoryAttribute(typeof(SDBParams)), ArgumentOrdinalAttribute(5)]
		public DatabaseConnection DB
		{
			get { return m_DB; }
			set { m_DB = value; }
		}

		[DescriptionAttribute("FarmSelectionName", "FarmSelectionDescription")]
		[ArgumentCategoryAttribute(typeof(FarmParams)), ArgumentOrdinalAttribute(10)]
		[SelectionTypeAttribute("FARM"), FilteredTypeAttribute("FARM")]
		public ObjectSingleSelection Farm
		{
			get { return m_Farm; }
			set { m_Farm = value; }
		}
		
		[DescriptionAttribute("UserGroupSelectionName", "UserGroupSelectionDescription")]
		[ArgumentCategoryAttribute(typeof(AdvancedUserGroupControl)), ArgumentOrdinalAttribute(16)]
		public UserGroupSelection UserGroupSelection
		{
			get { return m_UserGroupSelection; }
			set { m_UserGroupSelection = value; }
		}

		[DescriptionAttribute("SpanName", "SpanDescription")]
		[ArgumentCategoryAttribute(typeof(ReportSelectionParams)), ArgumentOrdinalAttribute(20)]
		public Interval Span
		{
			get { return m_Span; }
			set { m_Span = value; }
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_DB", m_DB);
			info.AddValue("m_Farm", m_Farm);
			info.AddValue("m_Span", m_Span);
			// The constant is written rather than m_Version, so a re-saved report carries the
			// current version number.
			info.AddValue("m_Version", c_CurrentVersion);
			info.AddValue("m_UserGroupSelection", m_UserGroupSelection);
		}
		#endregion

		#region DataSetReportType members

		public override String Render(Stream dataSet, String path, IReportFormat format)
		{
			// Throws InvalidCastException for a format that does not implement IUsageReportFormat;
			// both entries in c_AllFormats implement it.
			return ((IUsageReportFormat)format).RenderUsageReport(dataSet, path, this);
		}

		/// <summary>
		/// Runs the checks in SDB, farm, user/group, details order. An error whose CanContinue is
		/// false is returned at once; otherwise the first continuable error is kept and returned at
		/// the end. For example, a continuable farm error followed by a blocking span error returns
		/// the span error.
		/// </summary>
		public override ValidationError Validate()
		{
			ValidationError ret;
			ValidationError suggestWizard = null;

			// Check whether the DB is a summary DB
			ret = new SDBParams().Validate(this);
			if (ret != null)
			{
				if (!ret.CanContinue)
					return ret;
				if (suggestWizard == null)
					suggestWizard = ret;
			}

			// Check Farm selection
			ret = new FarmParams().Validate(this);
			if (ret != null)
			{
				if (!ret.CanContinue)
					return ret;			
				if (suggestWizard == null)
					suggestWizard = ret;
			}

			// User/Group selection
			ret = new UserGroupSelectionParams().Validate(this);
			if (ret != null)
			{
				if (!ret.CanContinue)
					return ret;
				if (suggestWizard == null)
					suggestWizard = ret;
			}

			// Report selection
			ret = new ReportSelectionParams().Validate(this);
			if (ret != null)
			{
				if (!ret.CanContinue)
					return ret;
				if (suggestWizard == null)
					suggestWizard = ret;
			}

			return suggestWizard;
		}

		public override IReportFormat DefaultFormat
		{
			// This is HTML, since the static constructor puts HTMLFormat.Instance first.
			get { return c_AllFormats[0]; }
		}
		public override IReportFormat[] Formats
		{
			get { return c_AllFormats; }
		}

		#endregion
	
		#region DataSetReportType abstract members
		/// <summary>
		/// This method builds the dataset containing all of the data required for the report.
		/// </summary>
		/// <returns>The new DataSet.</returns>
		protected override DataSet RetrieveDataSet()
		{
			DataSet ds;
			String selectedFarm;
			Database DB;
			DateTime now;
			DateTime startTime, endTime, lastUpdateTime;
			string msg;

			try
			{
				ds = new System.Data.DataSet(RootElementName);
	
				// Relies on validation having ensured exactly one farm; with none, the index
				// fails, and the catch below logs the failure and returns null.
				selectedFarm = Farm.FilteredSelection[0].Name;
				DB = new Database(this.m_DB.ConnectionString, this);
				// The job is created for the farm before the SQL runs and is removed once the
				// tables are built.
				DB.CreateJob(selectedFarm);
			
				now = System.DateTime.Now;
				startTime = Span.GetStart(now);
				endTime = Span.GetEnd(now);
				lastUpdateTime = DateTime.MinValue;


				DataTable reportParameters = new DataTable("report-parameters");
				reportParameters.Columns.Add("farm", Type.GetType("System.String"));
				reportParameters.Columns.Add("rpt-ver", Type.GetType("System.Int32"));
				reportParameters.Columns.Add("start-time", Type.GetType("System.String"));
				reportParameters.Columns.Add("end-time", Type.GetType("System.String"));
				reportParameters.Columns.Add("update-time", Type.GetType("System.String"));
				reportParameters.Columns.Add("user-selection", Type.GetType("System.String"));
				reportParameters.Columns.Add("start-time-datetime", Type.GetType("System.DateTime"));
				reportParameters.Columns.Add("end-time-datetime", Type.GetType("System.DateTime"));
				reportParameters.Columns.Add("generated-at", Type.GetType("System.String"));
				reportParameters.Columns.Add("generated-by", Type.GetType("System.String"));

				// Create the row part (values added later)
				DataRow dr = reportParameters.NewRow();
				dr["farm"] = selectedFarm;

				bool showAll = false;
				// A minimum start time marks a request for all data; this is decided from the
				// requested span before the query can change startTime.
				if (startTime == DateTime.MinValue)
				{
					// Data required from the start of wnen the farm was created
					showAll = true;
				}

				// The row is added now and its time fields are filled after the query, so they
				// show the values the query returns through the ref arguments.
				dr["generated-at"] = ReportParams.FormatGenerationTime(now);
				dr["generated-by"] = ReportParams.UserString();
				reportParameters.Rows.Add(dr);
			
				DB.SendParametersAndRunSQL(selectedFarm, ref startTime, ref endTime, ref lastUpdateTime, UserGroupSelection, UserGroupSelection.IsWinNT, ds);

				String noData = Resources.GetString("NoData");
				if (showAll)
				{
					// Add the "all data" message
					String allData = Resources.GetString("AllData");
					// If the start time is still the minimum after the query, the NoData text goes
					// into the AllData format in place of a date.
					if (startTime == DateTime.MinValue)
						dr["start-time"] = String.Format(allData, noData);
					else
						dr["start-time"] = String.Format(allData, startTime);

					dr["end-time"] = String.Format(allData, endTime);
				}
				else
				{
					dr["start-time"] = startTime;
					dr["end-time"] = endTime;
				}

				// A minimum value means the query supplied no update time, so the NoData text is
				// shown instead.
				if (lastUpdateTime == DateTime.MinValue)
					dr["update-time"] = noData;
				else
					dr["update-time"] = lastUpdateTime;

				dr["start-time-datetime"] = startTime;
				dr["end-time-datetime"] = endTime;

				dr["rpt-ver"] = c_CurrentVersion;

				// User-Group selection
				DataTable users = ds.Tables.Add("user-selection");
				users.Columns.Add("selection", Type.GetType("System.String"));
				AddSelectionToTable(UserGroupSelection, users);

				ds.Tables.Add(reportParameters);

				DB.DeleteJob();

				return ds;
			}
			catch (Exception ex)
			{
				// Any failure, including the database calls, is logged and yields a null DataSet.
				msg = Resources.GetString("ErrorUnexpectedError") + "\n" + ex.Message;
				this.LogError(msg);
				return null;
			}
		}

		protected override string RootElementName
		{
			get { return "usage-report-output"; }
		}

		#endregion

		#region static constructor
		static UsageReport()
		{
			c_Resources = new ResourceManager("UsageReport.Localisation.LocalisedStrings",
				Assembly.GetExecutingAssembly());
			// The format classes' static initialisers read UsageReport.Resources, so c_Resources
			// must be assigned before this line touches their Instance properties.
			c_AllFormats = new IReportFormat[] { HTMLFormat.Instance, CSVFormat.Instance };
		}
		#endregion

		#region Internal functions
		/// <summary>
		/// Add users/groups to given table
		/// </summary>
		/// <param name="users">User object to populate list</param>
		/// <param name="tbl">Table to add to</param>
		private void AddSelectionToTable(UserGroupSelection users, DataTable tbl)
		{
			// Adds one row per selected identity, with its name in the only column; an empty
			// selection gives an empty table. AcceptChanges then marks the rows as unchanged.
			for (int i=0; i < users.Selection.Count; i++)
			{
				DataRow r = tbl.NewRow();
				r[0] = users.Selection[i].Name; // selection
				tbl.Rows.Add(r);
			}
			tbl.AcceptChanges();
		}
		#endregion
	}
}
