/*
 * Defines a serializable report type that the report framework configures through its attributed
 * properties, checks through category descriptors and then runs. RetrieveDataSet opens a database
 * job for the chosen farm and has the database fill the data set for the chosen servers over the
 * span. It then adds a report-parameters table and a selected-servers table. Render passes the
 * resulting stream to the chosen format, which must implement IClientTypeFormat. Settings persist
 * through ISerializable under field-named keys, which the deserializing constructor reads back in
 * a fixed order.
 */
using System;
using System.IO;
using System.Data;
using System.Resources;
using System.Reflection;
using System.Runtime.Serialization;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace ClientType
{
	/// <summary>
	/// Client type report: the share of each client type (and its versions) among the sessions
	/// on the chosen servers of one farm over a span, read from the summary database.
	/// </summary>
	[Serializable]
	[ReportType]
	[Description("ReportName", "ReportDescription")]
	public class ClientType : DataSetReportType, ISerializable
	{
		/// <summary>
		/// GetObjectData always writes this constant, whatever version was read, so a report that
		/// is saved again carries the current number.
		/// </summary>
		private const int c_CurrentVersion = 2;

		private DatabaseConnection m_DB;
		private ObjectSingleSelection m_Farm = new ObjectSingleSelection();
		private ObjectSelection m_ServerSelection = new ObjectSelection();
		private Interval m_Span;
		private int m_Version = c_CurrentVersion;
		private bool m_showFolderContents;

		private static ResourceManager c_Resources =
			new ResourceManager("ClientType.Localisation.LocalisedStrings", Assembly.GetExecutingAssembly());

		// DefaultFormat takes the first entry, so HTML is the default.
		private static IReportFormat[] c_AllFormats = new IReportFormat[] { HTMLFormat.Instance, CSVFormat.Instance };

		public ClientType()
		{
			m_ServerSelection.FilterType = FilterType.Descendants;
		}

		public ClientType(SerializationInfo info, StreamingContext context)
		{
			// A stream lacking a later field keeps what was read before it.
			m_Version = 1;
			try
			{
				m_DB = (DatabaseConnection)info.GetValue("m_DB", typeof(DatabaseConnection));
				m_Farm = (ObjectSingleSelection)info.GetValue("m_Farm", typeof(ObjectSingleSelection));
				m_ServerSelection = (ObjectSelection)info.GetValue("m_ServerSelection", typeof(ObjectSelection));
				m_Span = (Interval)info.GetValue("m_Span", typeof(Interval));
				// Example: a stream without m_Version keeps m_Version at 1 and
				// m_showFolderContents false, with the four fields above it already read.
				m_Version = info.GetInt32("m_Version");
				m_showFolderContents = info.GetBoolean("m_showFolderContents");
			}
			catch (SerializationException)
			{
			}
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_DB", m_DB);
			info.AddValue("m_Farm", m_Farm);
			info.AddValue("m_ServerSelection", m_ServerSelection);
			info.AddValue("m_Span", m_Span);
			info.AddValue("m_Version", c_CurrentVersion);
			info.AddValue("m_showFolderContents", m_showFolderContents);
		}

		public static ResourceManager Resources
		{
			get { return c_Resources; }
		}

		public override string Render(Stream dataSet, string path, IReportFormat format)
		{
			// The cast throws for any format that does not implement IClientTypeFormat.
			return ((IClientTypeFormat)format).RenderClientType(dataSet, path, this);
		}

		/// <summary>
		/// Checks the database, farm, server and details categories in order; a blocking error is
		/// returned at once, otherwise the first continuable one (or null).
		/// </summary>
		public override ValidationError Validate()
		{
			ValidationError retVal = null;
			ICategoryDescriptor[] categories = new ICategoryDescriptor[]
				{ new SDBParams(), new FarmParams(), new ServerParams(), new ReportSelectionParams() };
			foreach (ICategoryDescriptor category in categories)
			{
				ValidationError error = category.Validate(this);
				if (error != null)
				{
					// Example: if the farm category gives a continuable error and the server
					// category a blocking one, the blocking one is returned.
					if (!error.CanContinue)
						return error;
					if (retVal == null)
						retVal = error;
				}
			}
			return retVal;
		}

		public override IReportFormat DefaultFormat
		{
			get { return c_AllFormats[0]; }
		}

		public override IReportFormat[] Formats
		{
			get { return c_AllFormats; }
		}

		// The chart library looks for this data set name.
		protected override string RootElementName
		{
			get { return "client-type-output"; }
		}

		protected override DataSet RetrieveDataSet()
		{
			try
			{
				if (!ReportParams.SelectionsStillValid(new ObjectSelection[] { m_Farm, m_ServerSelection }))
				{
					LogError(Resources.GetString("ErrorInvalidSpec"));
					return null;
				}

				DataSet ds = new DataSet(RootElementName);
				// Takes the first farm, so an empty selection throws here and is logged below as
				// an unexpected error.
				string farm = Farm.FilteredSelection[0].Name;
				Database db = new Database(m_DB.ConnectionString, this);
				db.CreateJob(farm);

				DateTime now = DateTime.Now;
				// Both ends are resolved against the same now, which is also the generated-at
				// time.
				DateTime start = m_Span.GetStart(now);
				DateTime end = m_Span.GetEnd(now);
				DateTime updateTime = DateTime.MinValue;
				// Tested before the database call, because that call may replace start and end.
				bool allData = (start == DateTime.MinValue);

				DataTable parameters = new DataTable("report-parameters");
				parameters.Columns.Add("rpt-ver", typeof(int));
				parameters.Columns.Add("farm", typeof(string));
				parameters.Columns.Add("start-time", typeof(string));
				parameters.Columns.Add("end-time", typeof(string));
				parameters.Columns.Add("update-time", typeof(string));
				parameters.Columns.Add("start-time-datetime", typeof(DateTime));
				parameters.Columns.Add("end-time-datetime", typeof(DateTime));
				parameters.Columns.Add("generated-at", typeof(string));
				parameters.Columns.Add("generated-by", typeof(string));

				DataRow r = parameters.NewRow();
				r["farm"] = farm;
				r["generated-at"] = ReportParams.FormatGenerationTime(now);
				r["generated-by"] = ReportParams.UserString();
				parameters.Rows.Add(r);

				// start, end and updateTime are passed by ref and come back as the database set
				// them, which is why the time columns are filled only afterwards.
				db.SendParametersAndRunSQL(farm, ref start, ref end, ref updateTime, m_ServerSelection, m_showFolderContents, ds);

				string noData = Resources.GetString("NoData");
				if (allData)
				{
					string allDataText = Resources.GetString("AllData");
					// If the database left the start at DateTime.MinValue, the NoData text takes
					// the place of the date.
					r["start-time"] = String.Format(allDataText, start == DateTime.MinValue ? (object)noData : start);
					r["end-time"] = String.Format(allDataText, end);
				}
				else
				{
					r["start-time"] = start;
					r["end-time"] = end;
				}
				// updateTime stays at DateTime.MinValue unless the database sets it, and then
				// shows as the NoData text.
				r["update-time"] = (updateTime == DateTime.MinValue) ? (object)noData : updateTime;
				r["start-time-datetime"] = start;
				r["end-time-datetime"] = end;
				r["rpt-ver"] = 1;
				ds.Tables.Add(parameters);

				// Reached only after the query results and the parameters table are already in ds.
				db.DeleteJob();

				// Added after the query, so this table comes after the tables the database put
				// into ds.
				DataTable dt = ds.Tables.Add("selected-servers");
				dt.Columns.Add("selection", typeof(string));
				ReportParams.AddSelectionToTable(m_ServerSelection, dt);

				return ds;
			}
			catch (Exception e)
			{
				// Every failure ends as a logged message and a null data set, never as an
				// exception to the caller.
				LogError(Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message);
				return null;
			}
		}

		[ArgumentOrdinal(5)]
		[ArgumentCategory(typeof(SDBParams))]
		[Description("SDBName", "SDBDescription")]
		public DatabaseConnection DB
		{
			get { return m_DB; }
			set { m_DB = value; }
		}

		[SelectionType("FARM")]
		[FilteredType("FARM")]
		[Description("FarmSelectionName", "FarmSelectionDescription")]
		[ArgumentOrdinal(10)]
		[ArgumentCategory(typeof(FarmParams))]
		public ObjectSingleSelection Farm
		{
			get { return m_Farm; }
			set { m_Farm = value; }
		}

		[SelectionType("SERVER")]
		[SelectionType("SERVERFOLDER")]
		[FilteredType("SERVER")]
		[ArgumentCategory(typeof(ServerParams))]
		[Description("ServerSelectionName", "ServerSelectionDescription")]
		[ArgumentOrdinal(20)]
		public ObjectSelection ServerSelection
		{
			get { return m_ServerSelection; }
			set { m_ServerSelection = value; }
		}

		[ArgumentCategory(typeof(ReportSelectionParams))]
		[Description("SpanName", "SpanDescription")]
		[ArgumentOrdinal(30)]
		public Interval Span
		{
			get { return m_Span; }
			set { m_Span = value; }
		}

		[ArgumentCategory(typeof(ReportSelectionParams))]
		[Description("ShowFolderContentsName", "ShowFolderContentsDescription")]
		[ArgumentOrdinal(40)]
		public bool ShowFolderContents
		{
			get { return m_showFolderContents; }
			set { m_showFolderContents = value; }
		}
	}
}
