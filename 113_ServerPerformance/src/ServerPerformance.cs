using System;
using System.Data;
using System.Data.SqlClient;
using System.Resources;
using System.Reflection;
using System.Runtime.Serialization;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace ServerPerformance
{
    /// <summary>
    /// Class providing a Server Performance report type based on the ReportTemplate DataSetReport
    /// </summary>
    [Serializable, ReportType,
        Description("ReportName", "ReportDescription")]
    public class ServerPerformance : DataSetReportType, ISerializable
    {
        // Version has been created because (.Net) has a bug which means that changes made to the
        // structure of the report type class will cause previously serialized check configurations to
        // fail. Each change to the structure should result in Version being incremented, and the class 
        // ReportType (and custom constructor and implementation of ISerializable) being modified to 
        // initialise the member variables appropriately.

        private const int c_CurrentVersion = 2;

        #region Member Variables

        // Parameters
        private DatabaseConnection m_DB;

        /// <summary>
        /// No range check is made here. Any limits come from ReportSelectionParams validation.
        /// </summary>
        private int m_topN = 10;
        /// <summary>
        /// Set explicitly because the enum's default value 0 is not a named member.
        /// </summary>
        private ServerPerformance.OrderByEnum m_OrderBy = ServerPerformance.OrderByEnum.SelectionEnum;
        private ObjectSingleSelection m_Farm = new ObjectSingleSelection();

        private ObjectSelection m_ServerSelection = new ObjectSelection();

        private Interval m_Span;
        private bool m_showFolderContents = false;

        private bool m_showNodataServers = false;

        // Version in the instance
        private int m_Version = c_CurrentVersion;

        #endregion

        #region Construction
        /// <summary>
        /// Public constructor defining Server as default selection type
        /// </summary>
        public ServerPerformance()
            : base()
        {

            // Only new instances get this. Deserialized ones take FilterType from the stored
            // selection.
            m_ServerSelection.FilterType = FilterType.Container;

        }

        /// <summary>
        /// Localisable string resources.
        /// </summary>
		public static ResourceManager Resources
		{
			get { return c_Resources; }
		}

        #endregion

        #region Serialisation

        /// <summary>
        /// Specialised constructor for use only by the .NET serialization mechanism.
        /// This constructor is thus required by this (serializable) class and can be private.
        /// </summary>
        /// <param name="info">Serialisation info object</param>
        /// <param name="context">Where we are serialising to/from</param>
        public ServerPerformance(SerializationInfo info, StreamingContext context)
        {
            // Starts at 1 so that a stream without "m_Version" still reads as version 1. This
            // constructor does not chain to the parameterless one, so only field initializers
            // apply and FilterType is not set to DirectServer here.
            m_Version = 1;

            // Fields are read in this order, and the first missing name throws and ends the reads.
            // Everything after it keeps its initializer, so in an older stream the two bools stay
            // false. New fields belong at the end.
            try
            {
				m_DB                = (DatabaseConnection)        info.GetValue("m_DB", typeof(DatabaseConnection));
                m_topN              = info.GetInt32("m_topN");
                m_OrderBy           = (OrderByEnum)               info.GetValue("m_OrderBy", typeof(OrderByEnum));

                m_Farm              = (ObjectSingleSelection)     info.GetValue("m_Farm", typeof(ObjectSingleSelection));
                m_ServerSelection   = (ObjectSelection)           info.GetValue("m_ServerSelection", typeof(ObjectSelection));
                m_Span              = (Interval)                  info.GetValue("m_Span", typeof(Interval));
                m_Version           = info.GetInt32("m_Version");
                m_showFolderContents= info.GetBoolean("m_showFolderContents");
                m_showNodataServers = info.GetBoolean("m_showNodataServers");
            }
            catch (SerializationException)
            {
            }
        }

        /// <summary>
        /// Serialisation function
        /// </summary>
        /// <param name="info">Serialisation info object</param>
        /// <param name="context">Where we are serialising to</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_DB", m_DB);
            info.AddValue("m_topN", m_topN);
            info.AddValue("m_OrderBy", m_OrderBy);
            
            info.AddValue("m_Farm",             m_Farm);
            info.AddValue("m_ServerSelection",  m_ServerSelection);
            info.AddValue("m_Span",             m_Span);
            // Always writes the current version rather than the loaded one, so an older
            // configuration is upgraded when it is saved again. The names used here must match the
            // keys read in the serialization constructor.
            info.AddValue("m_Version",          c_CurrentVersion);
            info.AddValue("m_showFolderContents", m_showFolderContents);
            info.AddValue("m_showNodataServers", m_showNodataServers);
        }

        #endregion

        #region ReportType Properties

        /// <summary>
        /// DataBase.
        /// </summary>
        [Description("SDBName", "SDBDescription"),
         ArgumentOrdinal(5), ArgumentCategory(typeof(SDBParams))]
        public DatabaseConnection DB
        {
            get
            {
                return this.m_DB;
            }
            set
            {
                this.m_DB = value;
            }
        }

        /// <summary>
        /// Farm. This is a single selection list.
        /// </summary>
        [Description("FarmSelectionName", "FarmSelectionDescription"),
         ArgumentOrdinal(10), ArgumentCategory(typeof(FarmParams)),
         SelectionType("FARM"), FilteredType("FARM")]
        public ObjectSingleSelection Farm
        {
            get
            {
                return m_Farm;
            }
            set
            {
                m_Farm = value;
            }
        }


        /// <summary>
        /// Server. This is a multiple selection list.
        /// </summary>
        [Description("ServerSelectionName", "ServerSelectionDescription"),
         ArgumentOrdinal(20), ArgumentCategory(typeof(ServerParams)),
         FilteredType("SERVER"),
         SelectionType("SERVER"),
         SelectionType("SERVERFOLDER")]
        public ObjectSelection ServerSelection
        {
            get
            {
                return m_ServerSelection;
            }
            set
            {
                m_ServerSelection = value;
            }
        }

        /// <summary>
        /// Specifies the output time span and period
        /// </summary>
        [Description("SpanName", "SpanDescription"),
         ArgumentOrdinal(30), ArgumentCategory(typeof(ReportSelectionParams))]
        public Interval Span
        {
            get
            {
                return m_Span;
            }
            set
            {
                m_Span = value;
            }
        }

               
        /// <summary>
        /// Number of top servers to report on.
        /// </summary>
        [Description("TopNName", "TopNDescription"),
         ArgumentOrdinal(40), ArgumentCategory(typeof(ReportSelectionParams))]
        public int TopN
        {
            get
            {
                return m_topN;
            }
            set
            {
                m_topN = value;
            }

        }

         /// <summary>
        /// Whether to show serversinfo with no data at all
        /// </summary>
        [Description("ShowNodataServersName", "ShowNodataServersDescription"),
        ArgumentOrdinal(50), ArgumentCategory(typeof(ReportSelectionParams))]
        public bool ShowNodataServers
        {
            get
            {
                return m_showNodataServers;
            }
            set
            {
                m_showNodataServers = value;
            }
        }

        /// <summary>
        /// Order the report by, SelectionEnum, CpuEnum, MemEnum, or ConcCountEnum
        /// </summary>
        [Description("OrderByName", "OrderByDescription"),
        ArgumentOrdinal(41), ArgumentCategory(typeof(ReportSelectionParams))]
        public ServerPerformance.OrderByEnum EnumArg
        {
            get
            {
                return m_OrderBy;
            }
            set
            {
                m_OrderBy = value;
            }
        }

        /// <summary>
        /// Resolved by assembly-qualified name when used, so the type or assembly name must match
        /// exactly. The Description strings are resource keys.
        /// </summary>
        [System.ComponentModel.TypeConverter("Obrotro.CMI.ReportCentre.Interface.GlobalisedEnumConverter, RCInterfaceV1")]
         public enum OrderByEnum
        {
            [Description("SelectionEnum")]
            SelectionEnum = 1,
            [Description("CpuEnum")]            
            CpuEnum,
            [Description("MemEnum")]
            MemEnum,
            [Description("ConcCountEnum")]
            ConcCountEnum

        }

        /// <summary>
        /// Whether or not to show the contents of the selected folders, or just show the names of the selected folders
        /// </summary>
        [Description("ShowFolderContentsName", "ShowFolderContentsDescription"),
         ArgumentOrdinal(60), ArgumentCategory(typeof(ReportSelectionParams))]
        public bool ShowFolderContents
        {
            get
            {
                return this.m_showFolderContents;
            }
            set
            {
                this.m_showFolderContents = value;
            }
        }

    #endregion // ReportType Properties

        #region Report Type Overrides

        /// <summary>
        /// Converts a dataset to a string output.
        /// </summary>
        /// <param name="dataSet">The already retrieved data set.</param>
        /// <param name="path">If the output is a file, this is the path and name
        ///    of the created file without extensions.</param>
        /// <param name="format">The format.</param>
        public override string Render(System.IO.Stream dataSet,
                                      string path,
                                      IReportFormat format)
        {
            // The cast throws InvalidCastException unless format implements
            // IServerPerformanceFormat. Every entry in c_AllFormats must implement it.
            return ((IServerPerformanceFormat)format).RenderServerPerformance(dataSet, path, this);
        }

		/// <summary>
		/// Validates the report type parameters.
		/// </summary>
		/// <returns>The errors or null.</returns>
		public override ValidationError Validate()
		{
            // Categories run in the order database, farm, server, then report selection. A
            // blocking error is returned at once. Otherwise the first continuable error is kept,
            // and null means no errors.
            ValidationError err;
            ValidationError returnErr = null;

            // Validate each of the categories in turn, stopping if we now can't continue

			err = ((ICategoryDescriptor)new SDBParams()).Validate(this);
            if (err != null)
            {
                if (!err.CanContinue)
                    return err;

                // Retain 1st error
                if (returnErr == null)
                    returnErr = err;
            }

            err = ((ICategoryDescriptor)new FarmParams()).Validate(this);
            if (err != null)
            {
                if (!err.CanContinue)
                    return err;

                // Retain 1st error
                if (returnErr == null)
                    returnErr = err;
            }

            err = ((ICategoryDescriptor)new ServerParams()).Validate(this);
            if (err != null)
            {
                if (!err.CanContinue)
                    return err;

                // Retain 1st error
                if (returnErr == null)
                    returnErr = err;
            }
            
            err = ((ICategoryDescriptor)new ReportSelectionParams()).Validate(this);
            if (err != null)
            {
                if (!err.CanContinue)
                    return err;

                // Retain 1st error
                if (returnErr == null)
                    returnErr = err;
            }

            return returnErr;
        }

        /// <summary>
        /// Gets the default format for this report
        /// </summary>
        public override Obrotro.CMI.ReportCentre.Interface.IReportFormat DefaultFormat
        {
            get
            {
                // Index 0 is HTMLFormat, so reordering c_AllFormats changes the default.
                return c_AllFormats[0];
            }
        }
         
        /// <summary>
        /// Gets the supported output formats.
        /// </summary>
        public override IReportFormat[] Formats
        {
            get
            {
                return c_AllFormats;
            }
        }

        /// <summary>
        /// Retrieve a dataset from the database
        /// </summary>
        protected override DataSet RetrieveDataSet()
        {
            try
            {
				// Returns null after logging, as the catch does. A null DataSet is the only
				// failure signal to the caller.
				if (!ReportParams.SelectionsStillValid(new ObjectSelection[] { m_Farm, m_ServerSelection}))
				{
					LogError(Resources.GetString("ErrorInvalidSpec"));
					return null;
				}

				// The DataSet name becomes the XML root element, "server-performance-output".
				DataSet ds = new DataSet(this.RootElementName);

				// A single selection, so only the first filtered entry is used. An empty
				// FilteredSelection throws, and the catch below handles it.
				string    farm    = this.Farm.FilteredSelection[0].Name;
			   

				Database  db      = new Database(this.m_DB.ConnectionString, this);

				// The job is created before parameters are sent and deleted only after the
				// parameter row is complete.
				db.CreateJob(farm);

				// Captured once so that the span bounds and generated-at share the same reference
				// time.
				DateTime now  = DateTime.Now;
                DateTime tmin = this.Span.GetStart(now);
				DateTime tmax = this.Span.GetEnd(now);
                
				DateTime tsdbupd = DateTime.MinValue;

                // Attach a XML element named report-parameters to the output
				DataTable tab = new DataTable("report-parameters");
				tab.Columns.Add("rpt-ver",              typeof(int));
				tab.Columns.Add("farm",                 typeof(string));
				tab.Columns.Add("start-time",           typeof(string));
				tab.Columns.Add("end-time",             typeof(string));
				tab.Columns.Add("update-time",          typeof(string));

				tab.Columns.Add("start-time-datetime",  typeof(DateTime));
				tab.Columns.Add("end-time-datetime",    typeof(DateTime));

				tab.Columns.Add("generated-at",         typeof(string));
				tab.Columns.Add("generated-by",         typeof(string));

				tab.Columns.Add("top-n",                typeof(int));

				DataRow row = tab.NewRow();
				
				row["farm"] = farm;

                // Must be decided before the query runs, because tmin is passed by ref below and
                // may be replaced. MinValue from GetStart marks an unbounded start.
                bool showAllTime = false;
                if (tmin == DateTime.MinValue)
                    showAllTime = true;

				// This output version is written as 1 and is independent of c_CurrentVersion,
				// which only governs serialization.
				row["rpt-ver"] = 1;
				row["top-n"] = TopN;
				row["generated-at"] = ReportParams.FormatGenerationTime(now);
				row["generated-by"] = ReportParams.UserString();
				// The row is added before most values are set. Later assignments still land
				// because the table holds this same row object.
				tab.Rows.Add(row);

                // tmin, tmax and tsdbupd come back through ref. If tmin or tsdbupd is still
                // DateTime.MinValue afterwards, the matching table was empty. The result tables
                // are added to ds before report-parameters and selected-servers.
                db.SendParametersAndRunSQL(farm, ref tmin, ref tmax, ref tsdbupd, this.m_ServerSelection, m_topN, m_OrderBy, m_showNodataServers, m_showFolderContents, ds);

                string noData = Resources.GetString("NoData");
                if (showAllTime)
                {
                    string strAllTime = Resources.GetString("AllData");
                    // "AllData" must contain a {0} placeholder. For example, it takes either the
                    // NoData text or the earliest time found.
                    if (tmin == DateTime.MinValue) // table was empty
                        row["start-time"] = string.Format(strAllTime, noData);
                    else
                        row["start-time"] = string.Format(strAllTime, tmin);
                    row["end-time"] = string.Format(strAllTime, tmax);
                }
                else
                {
				    row["start-time"] = tmin;
				    row["end-time"] = tmax;
                }
                
                // MinValue here means no update time was found, so the NoData text is shown
                // instead of a date.
                if (tsdbupd == DateTime.MinValue) // table was empty
                    row["update-time"] = noData;
                else
				    row["update-time"] = tsdbupd;

                // Format times in a standard sortable date format
				row["start-time-datetime"] = tmin;
                row["end-time-datetime"] = tmax;

                ds.Tables.Add(tab);

				db.DeleteJob();

				// Create a table containing the server/object selection
				tab = ds.Tables.Add("selected-servers");
				tab.Columns.Add("selection", typeof(string));

				// This table always comes last in the DataSet.
				ReportParams.AddSelectionToTable(m_ServerSelection, tab);

                return ds;
            }
            catch (Exception ex)
            {
                // Unexpected error
                string msg = Resources.GetString("ErrorUnexpectedError") + "\n" + ex.Message;
                LogError(msg);
                return null;
            }
        }

		/// <summary>
		/// Root element name for the report.
		/// </summary>
		protected override string RootElementName
		{
			get
			{
				return "server-performance-output";
			}
		}

        #endregion // Report Type Overrides

        /// <summary>
        /// Initialization of fields
        /// </summary>
        static ServerPerformance()
        {
			// The base name must match the embedded resource's namespace-qualified name, or every
			// GetString lookup fails at runtime.
			c_Resources = new ResourceManager("ServerPerformance.Localisation.LocalisedStrings", Assembly.GetExecutingAssembly());

			c_AllFormats = new IReportFormat[] { HTMLFormat.Instance, CSVFormat.Instance };
        }

        /// <summary>
        /// The set of output formats that this report supports.
        /// </summary>
        private static IReportFormat[] c_AllFormats;

        /// <summary>
        /// Resource manager for the localised strings.
        /// </summary>
        private static System.Resources.ResourceManager  c_Resources;
    }
}
