/*
 * Defines a report type that collects its settings (database connection, farm, server selection,
 * time span, top-N count and a folder-contents flag), checks them by category, queries the
 * database into a DataSet and passes rendering to the chosen output format. The host fills the
 * attributed properties, then calls Validate, which asks each category descriptor in turn.
 * RetrieveDataSet checks that the selections still hold, creates a job for the farm, and runs the
 * SQL through SendParametersAndRunSQL, which can change the start, end, last-update and
 * sample-period values by ref. It then adds a "report-parameters" table and a "selected-servers"
 * table. Serialization writes every field with a version stamp, and deserialization accepts
 * streams that lack the later fields.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;
using ReportLib = Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;

namespace ConnectionsReport
{
    [Serializable]
    [Obrotro.CMI.ReportCentre.Interface.ReportType]
    [Description("ReportName", "ReportDescription")]
    public class ConnectionsReport : DataSetReportType, ISerializable
    {
        /// <summary>
        /// GetObjectData always writes this value as the version, whatever the object was loaded
        /// with.
        /// </summary>
        private const int c_CurrentVersion = 2;

        private ObjectSingleSelection m_Farm = new ObjectSingleSelection();
        private DatabaseConnection m_DB;
        /// <summary>
        /// Default number of top entries passed to the SQL when the user does not change it.
        /// </summary>
        private int m_TopN = 10;
        private ObjectSelection m_ServerSelection = new ObjectSelection();
        private Interval m_Span;
        /// <summary>
        /// A new instance is at the current version, and the deserialization constructor lowers it
        /// to 1 before reading.
        /// </summary>
        private int m_Version = c_CurrentVersion;
        private bool m_showFolderContents = false;

        /// <summary>
        /// The base name must match the embedded resource name, or every GetString call here fails
        /// to find its string.
        /// </summary>
        private static ResourceManager c_Resources =
                   new ResourceManager("ConnectionsReport.Localisation.LocalisedStrings",
                                       Assembly.GetExecutingAssembly());

        /// <summary>
        /// Index 0 is the default format. Render casts each format to IConnectionsReportFormat, so
        /// every entry must implement that interface.
        /// </summary>
        private static IReportFormat[] c_AllFormats = {
                                                          HTMLFormat.Instance, CSVFormat.Instance,
                                                      };

        public ConnectionsReport()
        {
            // The deserialization constructor does not set this, so a loaded object keeps whatever
            // filter the stored selection carries.
            m_ServerSelection.FilterType = FilterType.Descendants;
        }

        public static ResourceManager Resources
        {
            get
            {
                return c_Resources;
            }
        }

        public override string Render(Stream dataSet, string path, IReportFormat format)
        {
            // The cast throws InvalidCastException for a format that does not implement
            // IConnectionsReportFormat. Passing this lets the format read the report's settings
            // while it renders.
            return ((IConnectionsReportFormat)format).RenderConnectionsReport(
                dataSet, path, this);
        }

        // ISerializable implementation
        public ConnectionsReport(SerializationInfo info, StreamingContext context)
        {
            // Set first so that a stream with no "m_Version" entry counts as version 1.
            m_Version = 1;
            // Fields are read in the order they were added. A missing entry raises
            // SerializationException, which ends the reading, and every later field keeps its
            // initializer default. For example, a stream with no "m_Version" or
            // "m_showFolderContents" leaves the version at 1 and the flag at false.
            try
            {
                m_DB = (DatabaseConnection)info.GetValue("m_DB", typeof(DatabaseConnection));
                m_Farm = (ObjectSingleSelection)info.GetValue("m_Farm", typeof(ObjectSingleSelection));
                m_TopN = info.GetInt32("m_TopN");
                m_ServerSelection = (ObjectSelection)info.GetValue("m_ServerSelection", typeof(ObjectSelection));
                m_Span = (Interval)info.GetValue("m_Span", typeof(Interval));
                m_Version = info.GetInt32("m_Version");
                m_showFolderContents = info.GetBoolean("m_showFolderContents");
            }
            catch (SerializationException)
            {
            }
        }

        /// <summary>
        /// The key names must match those the deserialization constructor reads. Writing
        /// c_CurrentVersion rather than m_Version means that saving an object loaded as version 1
        /// stamps it as version 2.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_DB", m_DB);
            info.AddValue("m_Farm", m_Farm);
            info.AddValue("m_TopN", m_TopN);
            info.AddValue("m_ServerSelection", m_ServerSelection);
            info.AddValue("m_Span", m_Span);
            info.AddValue("m_Version", c_CurrentVersion);
            info.AddValue("m_showFolderContents", m_showFolderContents);
        }

        /// <summary>
        /// ArgumentCategory ties each property to the descriptor that Validate runs. The ordinals
        /// 5, 10, 20, 30, 40 and 50 give each argument its own position.
        /// </summary>
        [ArgumentCategory(typeof(SDBParams))]
        [Description("SDBName", "SDBDescription")]
        [ArgumentOrdinal(5)]
        public DatabaseConnection DB
        {
            get
            {
                return m_DB;
            }
            set
            {
                m_DB = value;
            }
        }

        /// <summary>
        /// RetrieveDataSet takes the farm name from the first entry of FilteredSelection.
        /// </summary>
        [ArgumentCategory(typeof(FarmParams))]
        [Description("FarmSelectionName", "FarmSelectionDescription")]
        [SelectionType("FARM")]
        [FilteredType("FARM")]
        [ArgumentOrdinal(10)]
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
        /// Accepts both servers and server folders. The selection is sent to the SQL and listed in
        /// the "selected-servers" table.
        /// </summary>
        [ArgumentCategory(typeof(ServerParams))]
        [Description("ServerSelectionName", "ServerSelectionDescription")]
        [SelectionType("SERVER")]
        [SelectionType("SERVERFOLDER")]
        [FilteredType("SERVER")]
        [ArgumentOrdinal(20)]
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
        /// RetrieveDataSet resolves this against the current time. A resolved start of
        /// DateTime.MinValue is treated as the whole period.
        /// </summary>
        [ArgumentCategory(typeof(ReportSelectionParams))]
        [Description("SpanName", "SpanDescription")]
        [ArgumentOrdinal(30)]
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
        /// Sent to the SQL and copied into the "top-n" column. It is not range-checked in this
        /// class.
        /// </summary>
        [ArgumentCategory(typeof(ReportSelectionParams))]
        [Description("TopNName", "TopNDescription")]
        [ArgumentOrdinal(40)]
        public int TopN
        {
            get
            {
                return m_TopN;
            }
            set
            {
                m_TopN = value;
            }
        }

        /// <summary>
        /// Only passed on to SendParametersAndRunSQL, which decides what it changes.
        /// </summary>
        [ArgumentCategory(typeof(ReportSelectionParams))]
        [Description("ShowFolderContentsName", "ShowFolderContentsDescription")]
        [ArgumentOrdinal(50)]
        public bool ShowFolderContents
        {
            get
            {
                return m_showFolderContents;
            }
            set
            {
                m_showFolderContents = value;
            }
        }

        public override IReportFormat DefaultFormat
        {
            get
            {
                return c_AllFormats[0];
            }
        }

        public override IReportFormat[] Formats
        {
            get
            {
                return c_AllFormats;
            }
        }

        /// <summary>
        /// Runs the database, farm, server and report-selection descriptors in that order. The
        /// first error whose CanContinue is false is returned at once. Otherwise the earliest error
        /// that can continue is returned, or null if none. For example, a continuable farm error
        /// followed by a blocking server error returns the server error.
        /// </summary>
        public override ValidationError Validate()
        {
            ValidationError errorMessage;
            ValidationError returnedError = null;

            errorMessage = ((ICategoryDescriptor)(new SDBParams())).Validate(this);
            if (errorMessage != null)
            {
                if (!errorMessage.CanContinue)
                {
                    return errorMessage;
                }

                // Keeps the first continuable error, so a later warning does not replace it.
                if (returnedError == null)
                {
                    returnedError = errorMessage;
                }
            }

            errorMessage = ((ICategoryDescriptor)(new FarmParams())).Validate(this);
            if (errorMessage != null)
            {
                if (!errorMessage.CanContinue)
                {
                    return errorMessage;
                }

                if (returnedError == null)
                {
                    returnedError = errorMessage;
                }
            }

            errorMessage = ((ICategoryDescriptor)(new ServerParams())).Validate(this);
            if (errorMessage != null)
            {
                if (!errorMessage.CanContinue)
                {
                    return errorMessage;
                }

                if (returnedError == null)
                {
                    returnedError = errorMessage;
                }
            }

            errorMessage = ((ICategoryDescriptor)(new ReportSelectionParams())).Validate(this);
            if (errorMessage != null)
            {
                if (!errorMessage.CanContinue)
                {
                    return errorMessage;
                }

                if (returnedError == null)
                {
                    returnedError = errorMessage;
                }
            }

            return returnedError;
        }
        /// <summary>
        /// Returns the populated DataSet, or null after logging when the selections are stale or
        /// any exception occurs.
        /// </summary>
        protected override DataSet RetrieveDataSet()
        {
            try
            {
                //first test that SC is still valid. This will have changed if user has
                //canceled logon to new SC and re-selected one from the dialog box
                ObjectSelection[] objectSelections = { m_Farm, m_ServerSelection };
                // Checks both selections together before any database work starts.
                if (!ReportParams.SelectionsStillValid(objectSelections))
                {
                    LogError(Resources.GetString("ErrorInvalidSpec"));
                    return null;
                }
                // An empty filtered selection throws here, and the catch below turns that into a
                // logged error.
                string farmName = Farm.FilteredSelection[0].Name;
                DataSet dataSet = new DataSet(RootElementName);

                Database db = new Database(m_DB.ConnectionString, this);
                // Paired with the DeleteJob call made once the SQL results and the parameter table
                // are in place.
                db.CreateJob(farmName);

                // One captured time is used for the span, start and end, and the "generated-at"
                // value, so all three agree.
                DateTime dtNow = System.DateTime.Now;

                DateTime start = m_Span.GetStart(dtNow);
                DateTime end = m_Span.GetEnd(dtNow);
                DateTime lastUpdateTime = DateTime.MinValue;
                bool isWholePeriod = false;
                // Decided before the SQL call, because that call may replace start through its ref
                // parameter.
                if (start == DateTime.MinValue)
                {
                    isWholePeriod = true;
                }

                DataTable paramTable = new DataTable("report-parameters");
                paramTable.Columns.Add("rpt-ver", typeof(int));
                paramTable.Columns.Add("farm", typeof(String));
                paramTable.Columns.Add("start-time", typeof(String));
                paramTable.Columns.Add("end-time", typeof(String));
                paramTable.Columns.Add("start-time-datetime", typeof(DateTime));
                paramTable.Columns.Add("end-time-datetime", typeof(DateTime));
                paramTable.Columns.Add("update-time", typeof(String));
                paramTable.Columns.Add("top-n", typeof(int));
                paramTable.Columns.Add("generated-at", typeof(String));
                paramTable.Columns.Add("generated-by", typeof(String));
                paramTable.Columns.Add("sample-period", typeof(String));
                
                // Only the fixed values are set now. The time fields wait for the values the SQL
                // call returns, and a row added to the table can still be written afterwards.
                DataRow row = paramTable.NewRow();
                row["farm"] = farmName;
                row["top-n"] = TopN;
                row["generated-at"] = ReportParams.FormatGenerationTime(dtNow);
                row["generated-by"] = ReportParams.UserString();

                paramTable.Rows.Add(row);

                // Zero means no sample period came back, and the "sample-period" column is then
                // left empty.
                TimeSpan samplePeriod = TimeSpan.Zero;
                // run the SQL stored procedures to populate the data set
                db.SendParametersAndRunSQL(
                        farmName,
                        ref start,
                        ref end,
                        ref lastUpdateTime,
                        ref samplePeriod,
                        this.m_ServerSelection,
                        this.m_TopN, m_showFolderContents,
                        dataSet);

                string NoData = Resources.GetString("NoData");
                if (isWholePeriod)
                {
                    string AllData = Resources.GetString("AllData");
                    // After the SQL call, a start that is still MinValue, or an end that is
                    // MaxValue, means no bound was found. The AllData text is then filled with the
                    // NoData text instead of a date.
                    if (start == DateTime.MinValue)
                        row["start-time"] = String.Format(AllData, NoData);
                    else
                        row["start-time"] = String.Format(AllData, start);
                    
                    if (end == DateTime.MaxValue)
                        row["end-time"] = String.Format(AllData, NoData);
                    else
                        row["end-time"] = String.Format(AllData, end);
                }
                else
                {
                    // DateTime values stored in these string columns are converted to text by the
                    // DataTable.
                    row["start-time"] = start;
                    row["end-time"] = end;
                }

                // MinValue means the SQL reported no last update.
                if (lastUpdateTime == DateTime.MinValue)
                {
                    row["update-time"] = NoData;
                }
                else
                {
                    row["update-time"] = lastUpdateTime;
                }

                if (samplePeriod != TimeSpan.Zero)
                {
                    string strSamplePeriod;
                    // Convert.ToInt32 rounds to the nearest whole hour. The same variable is then
                    // reused as a day or week count. For example, 168 hours becomes 7 days and
                    // then 1 week, which picks "SamplePeriodWeek". 336 hours becomes 2 weeks. 48
                    // hours becomes 2 days. 36 hours stays at 36 hours.
                    int hours = Convert.ToInt32(samplePeriod.TotalHours);
                    if (hours >= 24 && (hours % 24) == 0)
                    {
                        hours /= 24;
                        if (hours >= 7 && (hours % 7) == 0)
                        {
                            hours /= 7;
                            strSamplePeriod = Resources.GetString(hours == 1 ? "SamplePeriodWeek" : "SamplePeriodWeeks");
                        }
                        else
                        {
                            strSamplePeriod = Resources.GetString(hours == 1 ? "SamplePeriodDay" : "SamplePeriodDays");
                        }
                    }
                    else
                    {
                        strSamplePeriod = Resources.GetString(hours == 1 ? "SamplePeriodHour" : "SamplePeriodHours");
                    }
                    row["sample-period"] = String.Format(strSamplePeriod, hours);
                }

                // save start-time and end-time in datetime format so xls conversion can compare it
                // against session data to determine if sessions ended during the reporting period
                row["start-time-datetime"] = start;
                row["end-time-datetime"] = end;
                // This output layout version is fixed at 1 and is separate from the serialization
                // version.
                row["rpt-ver"] = 1;

                // Added to the same DataSet that SendParametersAndRunSQL filled, so the format
                // sees the parameters next to the results.
                dataSet.Tables.Add(paramTable);
                db.DeleteJob();

                // A single-column table that ReportParams.AddSelectionToTable fills from the
                // server selection.
                DataTable selectedServersTable = dataSet.Tables.Add("selected-servers");
                selectedServersTable.Columns.Add("selection", typeof(String));

                ReportParams.AddSelectionToTable(m_ServerSelection, selectedServersTable);

                return dataSet;
            }
            catch (Exception e)
            {
                // Every exception ends here: the localised prefix and the exception message are
                // logged on separate lines, and the caller gets null.
                string msg = Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message;
                LogError(msg);
                return null;
            }
        }

        protected override String RootElementName
        {
            get
            {
                // Used as the DataSet name when RetrieveDataSet creates it.
                return "connections-report-output";
            }
        }
    }
}
