using System.Reflection;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using System.IO;
using System.Data;
using System.Runtime.Serialization;
using System.Resources;
using System;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;

namespace ServerUtilisation
{
	/// <summary>
	/// This class describes a ServerUtilisation report, which queries a SQL dataset and 
	/// generates a human-readable report.
	/// </summary>
	[Serializable]
	[ReportType]
	[Description("ReportName", "ReportDescription")]
	public class ServerUtilisation : DataSetReportType, ISerializable
	{		
		#region Private data members
		/// <summary>
		/// The current Version of the class, for serialisation
		/// </summary>
		private const int c_CurrentVersion = 2;

		/// <summary>
		/// The database to fetch the report data from
		/// </summary>
		private DatabaseConnection m_DB;

		/// <summary>
		/// The default value of Top N
		/// </summary>
		private int m_topN = 10;
		/// <summary>
		/// The Xenserver pool(s) containing the servers for which the report is run
		/// </summary>
		private ObjectSingleSelection m_Farm = new ObjectSingleSelection();

		/// <summary>
		/// What XenServer servers (and folders thereof) the report is about
		/// </summary>
		private ObjectSelection m_ServerSelection = new ObjectSelection ();

		/// <summary>
		/// The time span that the report is about. 
		/// </summary>
		private Interval m_Span;

		/// <summary>
		/// The default value of percentage threshold	
		/// </summary>
		private int m_threshold = 5;
		
		/// <summary>
		/// This report's version (for serialisation)
		/// </summary>
		private int m_Version = c_CurrentVersion;

		/// <summary>
		/// Decide whether to show contents when folder selected
		/// </summary>
		private bool m_showFolderContents;

		/// <summary>
		/// The output formats supported by this report.
		/// </summary>
		private static IReportFormat[] c_AllFormats;

		/// <summary>
		/// The resource manager for this report.
		/// </summary>
		private static ResourceManager c_Resources;
		#endregion

		#region Construction and Initialisation
		/// <summary>
		/// This report's constructor sets the filter type of the server selection.
		/// </summary>
		public ServerUtilisation ()
		{
			// Server selection entries are combined with AND.
			m_ServerSelection.FilterType = FilterType.Descendants;
		}

		static ServerUtilisation()
		{
			// The base name must match the embedded resource name, or every GetString call fails
			// at run time.
			c_Resources = new ResourceManager("ServerUtilisation.Localisation.LocalisedStrings", Assembly.GetExecutingAssembly());

			// Array order matters: the first entry is the default format.
			IReportFormat[] allFormats = {HTMLFormat.Instance, CSVFormat.Instance};
			c_AllFormats = allFormats;
		}

		/// <summary>
		/// The resource manager for this report.
		/// </summary>
		public static ResourceManager Resources
		{
			get { return c_Resources; }
		}
		#endregion

		#region Serialization and Deserialization
		/// <summary>
		/// Constructor to allow the report to be deserialized.
		/// </summary>
		/// <param name="info">The SerializationInfo object from which to retrieve the data</param>
		/// <param name="context">The StreamingContext for this serialization/deserialization.</param> 
		public ServerUtilisation (SerializationInfo info, StreamingContext context)
		{
			// Fields keep their initialiser defaults until read. The first missing key aborts
			// every read after it, so the version stays 1 for a stream without "m_Version", and
			// any new optional field must be read last.
			m_Version = 1;
			try 
			{
				// We have to handle optional fields like report files with care
				// because they are not guaranteed to exist in old serialised reports.
				m_DB = (DatabaseConnection)info.GetValue("m_DB", typeof(DatabaseConnection));
				m_topN = info.GetInt32("m_topN");
				m_Farm = (ObjectSingleSelection)info.GetValue("m_Farm", typeof(ObjectSingleSelection));
				m_ServerSelection = (ObjectSelection)info.GetValue("m_ServerSelection", typeof(ObjectSelection));
				m_threshold = info.GetInt32("m_threshold");
				m_Span = (Interval)info.GetValue("m_Span", typeof(Interval));
				m_Version = info.GetInt32("m_Version");
				// As this is a parameter with a default value, we can ignore the absence 
				// of it in reports that were deserialised. 
				m_showFolderContents = info.GetBoolean("m_showFolderContents");
			}
			catch (SerializationException)
			{
				// A failed read is not reported; fields read before it keep their stored values
				// and the rest keep their defaults.
				return;
			}
		}

		/// <summary>
		/// Method retrieving object data for serialisation.
		/// </summary>
		/// <param name="info">The SerializationInfo for this serialisation</param>
		/// <param name="context">The StreamingContext for this serialisation.</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_DB" , m_DB);
			info.AddValue("m_topN" , m_topN);
			info.AddValue("m_Farm" , m_Farm);
			info.AddValue("m_ServerSelection" , m_ServerSelection);
			info.AddValue("m_threshold" , m_threshold);
			info.AddValue("m_Span" , m_Span);
			// The current version is always written, not the loaded one, so re-saving an old
			// report records it at version 2.
			info.AddValue("m_Version", c_CurrentVersion);
			info.AddValue("m_showFolderContents", m_showFolderContents);
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// The parameter that contains arguments related to the configuration of the database in which the event data is to be found.
		/// They are separated into a separate category since this configuration is likely to remain the same, and queries about particular 
		/// PoolList of interest occur frequently over the same data.
		/// </summary>
		
		[ArgumentCategory(typeof(SDBParams))]
		[Description("SDBName", "SDBDescription")]
		[ArgumentOrdinal(5)]
		public DatabaseConnection DB
        {
            get { return m_DB; }
            set { m_DB = value; }
        }

        /// <summary>
        /// Gets and sets the farm selection
        /// </summary>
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
		[FilteredType ("SERVER")]
		[ArgumentCategory(typeof(ServerParams))]
		[Description("ServerSelectionName", "ServerSelectionDescription")]
		[ArgumentOrdinal(20)]
		public ObjectSelection ServerSelection
        {
            get { return m_ServerSelection; }
            set { m_ServerSelection = value; }
        }

		[Description("SpanName", "SpanDescription")]
		[ArgumentCategory(typeof(ReportSelectionParams))]
        [ArgumentOrdinal(30)]
		public Interval Span
        {
            get { return m_Span; }
            set { m_Span = value; }
        }

       [ArgumentOrdinal(40)]
		  [Description("TopNName", "TopNDescription")]
		  [ArgumentCategory(typeof(ReportSelectionParams))]
		  public int TopN
		  {
			  get { return m_topN; }
			  set { m_topN = value; }
		  }

		  [Description("PercentThreshold", "PercentThresholdDescription")]
		  [ArgumentOrdinal(42)]
		  [ArgumentCategory(typeof(ReportSelectionParams))]
		  public int Threshold
		  {
			  get { return m_threshold; }
			  set { m_threshold = value; }
		  }
        [ArgumentCategory(typeof(ReportSelectionParams))]
		  [Description("ShowFolderContentsName", "ShowFolderContentsDescription")]
		  [ArgumentOrdinal(50)]
		  public bool ShowFolderContents
		  {
			  get { return m_showFolderContents; }
			  set { m_showFolderContents = value; }
		  }
		#endregion

		#region DataSet Report
		protected override DataSet RetrieveDataSet()
		{
			try
			{
				// Stops before any database work when a saved selection no longer matches current
				// objects; a null data set signals failure to the caller.
				if (!ReportParams.SelectionsStillValid(new ObjectSelection[] { m_Farm, m_ServerSelection }))
				{
					LogError(ServerUtilisation.Resources.GetString("ErrorInvalidSpec"));
					return null;
				}

				DataSet ds = new DataSet(RootElementName);
				// The farm is a single selection, so only the first filtered entry is used. An
				// empty selection throws here and ends up in the general handler below.
				string farmName = Farm.FilteredSelection[0].Name;
				Database database = new Database(m_DB.ConnectionString, this);
				database.CreateJob(farmName);

				// Taken once so the span bounds and the generation time all refer to the same
				// instant.
				DateTime now = DateTime.Now;
				DateTime start = Span.GetStart(now);
				DateTime end = Span.GetEnd(now);
				DateTime updateTime = DateTime.MinValue;
				
				// create parameters table
				DataTable paramsTable = new DataTable("report-parameters");
				paramsTable.Columns.Add("rpt-ver", typeof(int));
				paramsTable.Columns.Add("farm", typeof(string));
				paramsTable.Columns.Add("start-time", typeof(string));
				paramsTable.Columns.Add("end-time", typeof(string));
				paramsTable.Columns.Add("start-time-datetime", typeof(System.DateTime));
				paramsTable.Columns.Add("end-time-datetime", typeof(System.DateTime));
				paramsTable.Columns.Add("update-time", typeof(string));
				paramsTable.Columns.Add("generated-at", typeof(string));
				paramsTable.Columns.Add("generated-by", typeof(string));
				paramsTable.Columns.Add("top-n", typeof(System.Int32));
				paramsTable.Columns.Add("percent-threshold", typeof(System.Int32));
				paramsTable.Rows.Add(paramsTable.NewRow());
				paramsTable.Rows[0]["farm"] = farmName;
				// Captured before the query because start and end are passed by reference and may
				// be replaced with the bounds of the data found. A minimum start means the span
				// covers all data.
				bool originalTimesSpecified = (start == DateTime.MinValue);
				paramsTable.Rows[0]["top-n"] = TopN;
				paramsTable.Rows[0]["percent-threshold"] = Threshold;
				paramsTable.Rows[0]["generated-at"] = ReportParams.FormatGenerationTime(now);
				paramsTable.Rows[0]["generated-by"] = ReportParams.UserString();
		
				// start and end may come back changed, and updateTime stays at DateTime.MinValue
				// when nothing sets it.
				database.SendParametersAndRunSQL(farmName, ref start, ref end, ref updateTime, m_ServerSelection, m_topN, m_threshold, m_showFolderContents, ds);
				string noData = ServerUtilisation.Resources.GetString("NoData");
				if (originalTimesSpecified)
				{
					string allData = ServerUtilisation.Resources.GetString("AllData");
					// A start still at the minimum after the query means no data was found, so the
					// placeholder text is shown instead of a date.
					if (start == DateTime.MinValue)
						paramsTable.Rows[0]["start-time"] = string.Format(allData, noData);
					else
						paramsTable.Rows[0]["start-time"] = string.Format(allData, start);
					paramsTable.Rows[0]["end-time"] = string.Format(allData, end);
				}
				else
				{
					paramsTable.Rows[0]["start-time"] = start;
					paramsTable.Rows[0]["end-time"] = end;
				}
				
				// DateTime.MinValue is the sentinel for no update time.
				if (updateTime == DateTime.MinValue)
					paramsTable.Rows[0]["update-time"] = noData;
				else 
					paramsTable.Rows[0]["update-time"] = updateTime;

				// some stylesheets want this information further processed
				paramsTable.Rows[0]["start-time-datetime"] = start;
				paramsTable.Rows[0]["end-time-datetime"] = end;

				// This output-data version is fixed at 1 and is separate from the serialisation
				// version.
				paramsTable.Rows[0]["rpt-ver"] = 1;
				ds.Tables.Add(paramsTable);
	
				database.DeleteJob();

				// The server selection is listed after the parameters table so the output records
				// what was asked for.
				DataTable t = ds.Tables.Add("selected-servers");
				t.Columns.Add("selection", typeof(string));
				ReportParams.AddSelectionToTable(m_ServerSelection, t);
				
				return ds;
			}
			catch (Exception e)
			{
				// Failures are logged and reported as a null data set rather than thrown.
				string error = ServerUtilisation.Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message;
				LogError(error);
				return null;
			}
		}

		/// <summary>
		/// Also used as the name of the generated DataSet.
		/// </summary>
		protected override string RootElementName
        {
            get { return "server-utilisation-output"; }
        }

		public override string Render(Stream dataSet, string path, IReportFormat format)
        {
            // The format must implement IServerUtilisationFormat or the cast throws; both entries
            // in the format list are expected to.
            return ((IServerUtilisationFormat)format).RenderServerUtilisation(dataSet, path, this);
        }

        /// <summary>
        /// Categories are checked in argument order. The first error that cannot continue is
        /// returned at once; otherwise the first continuable one is returned, or null when every
        /// category passes.
        /// </summary>
        public override ValidationError Validate()
        {
            ValidationError badResult;
            ValidationError result = null;

            badResult = new SDBParams().Validate(this);
            if (badResult != null)
            {
                if (!badResult.CanContinue)
                    return badResult;

                // We want to return the first non-continuable error, but we should still remember the first confirmation that was raised
                // in case it's needed.
                if (result == null)
                    result = badResult;
            }

            badResult = new FarmParams().Validate(this);
            if (badResult != null)
            {
                if (!badResult.CanContinue)
                    return badResult;

                // We want to return the first non-continuable error, but we should still remember the first confirmation that was raised
                // in case it's needed.
                if (result == null)
                    result = badResult;
            }

            badResult = new ServerParams().Validate(this);
            if (badResult != null)
            {
                if (!badResult.CanContinue)
                    return badResult;

                // We want to return the first non-continuable error, but we should still remember the first confirmation that was raised
                // in case it's needed.
                if (result == null)
                    result = badResult;
            }

            badResult = new ReportSelectionParams().Validate(this);
            if (badResult != null)
            {
                if (!badResult.CanContinue)
                    return badResult;

                // We want to return the first non-continuable error, but we should still remember the first confirmation that was raised
                // in case it's needed.
                if (result == null)
                    result = badResult;
            }

            return result;
        }

		public override IReportFormat DefaultFormat
		{
			// HTML, as the first entry of the format list.
			get { return ServerUtilisation.c_AllFormats[0]; }
		}

		public override IReportFormat[] Formats
		{
			get { return ServerUtilisation.c_AllFormats; }
		}
		#endregion

	}
}
