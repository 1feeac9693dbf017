/*
 * Defines a serializable report specification that holds a database connection, a farm, a server
 * selection, a time span and a folder-contents flag, checks them category by category, and builds
 * a DataSet of report data plus a metadata row. RetrieveDataSet first confirms the farm and server
 * selections are still valid, then has Database run its SQL, which may rewrite the start, end,
 * update time and sample period through ref arguments. The returned values fill a
 * report-parameters table, and a selected-servers table is added after it. Rendering is handed to
 * the chosen format, and serialization writes each field by name for the deserialization
 * constructor to read back.
 */
using System;
using System.Text;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Data;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace DisconnectedSessionsReport
{
    /// <summary>
    /// With ISerializable, GetObjectData and the deserialization constructor alone decide which
    /// fields persist, so their key strings must stay identical.
    /// </summary>
    [Serializable]
    [ReportType]
    [Description("ReportName", "ReportDescription")]
    public class DisconnectedSessionsReport : DataSetReportType, System.Runtime.Serialization.ISerializable
    {
        #region Variables

        /// <summary>
        /// Written by GetObjectData in place of m_Version, so every save is stamped with this
        /// value.
        /// </summary>
        private const int c_CurrentVersion = 2;

        /// <summary>
        /// serialisable arguments
        /// </summary>
        private DatabaseConnection m_DB;
        /// <summary>
        /// New instances start with empty selections rather than null; deserialization replaces
        /// them.
        /// </summary>
        private ObjectSingleSelection m_Farm = new ObjectSingleSelection();
        private ObjectSelection m_ServerSelection = new ObjectSelection();
        private Interval m_Span;

        // The version number of this spec.
        private int m_Version = c_CurrentVersion;
        private bool m_showFolderContents = false;
        #endregion

        public DisconnectedSessionsReport()
        {
            // Only runs for newly created specs; a deserialized spec takes its stored selection
            // instead.
            m_ServerSelection.FilterType = FilterType.Descendants;
        }

        #region Rendering

        public override string Render(System.IO.Stream dataSet, string path, IReportFormat format)
        {
            // A format that does not implement IDisconnectedSessionsReportFormat makes this cast
            // throw InvalidCastException.
            return ((IDisconnectedSessionsReportFormat)format).RenderDisconnectedSessionsReport(dataSet, path, this);
        }
        #endregion
        #region Validation

        /// <summary>
        /// Checks the four argument categories in a fixed order. The first error whose CanContinue
        /// is false is returned at once; otherwise the first continuable error is kept and returned
        /// at the end, or null if every category passes. Example: a continuable SDB error followed
        /// by a fatal farm error returns the farm error.
        /// </summary>
        public override ValidationError Validate()
        {
            ValidationError retnVal = null;
            ValidationError error;
            error = ((ICategoryDescriptor)new SDBParams()).Validate(this);
            if (error != null)
            {
                if (!error.CanContinue)
                    return error;
                // The null test keeps the earliest continuable error rather than the latest.
                if (retnVal == null) retnVal = error;
            }
            error = ((ICategoryDescriptor)new FarmParams()).Validate(this);
            if (error != null)
            {
                if (!error.CanContinue)
                    return error;
                if (retnVal == null) retnVal = error;
            }
            error = ((ICategoryDescriptor)new ServerParams()).Validate(this);
            if (error != null)
            {
                if (!error.CanContinue)
                    return error;
                if (retnVal == null) retnVal = error;
            }
            error = ((ICategoryDescriptor)new ReportSelectionParams()).Validate(this);
            if (error != null)
            {
                if (!error.CanContinue)
                    return error;
                if (retnVal == null) retnVal = error;
            }
           
            return retnVal;
        }

        #endregion

        #region Formats

        /// <summary>
        /// Looks up the localised strings embedded in this assembly under the given base name.
        /// </summary>
        private static ResourceManager c_Resources = new
         ResourceManager("DisconnectedSessionsReport.Localisation.LocalisedStrings",
            Assembly.GetExecutingAssembly());

        private static IReportFormat[] c_AllFormats = new IReportFormat[]
        {
            HTMLFormat.Instance,
            CSVFormat.Instance
        };
        public override IReportFormat DefaultFormat
        {
            get
            {
                // The default is whichever format is first in c_AllFormats, so reordering the
                // array changes it.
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


        #endregion

        #region Localisation


        public static ResourceManager Resources
        {
            get
            {
                return c_Resources;
            }
        }

        #endregion

        #region Serialization

         
        public DisconnectedSessionsReport(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
        {
            // Preset so that a stream missing the m_Version entry leaves the spec marked as
            // version 1.
            m_Version = 1;
            // Keys are read in order and a missing one ends reading without an error. Fields read
            // earlier keep their loaded values and later ones keep their defaults. Example: a
            // stream lacking m_showFolderContents loads everything else and leaves the flag false.
            try
            {
                m_DB = (DatabaseConnection)info.GetValue("m_DB",
                    typeof(DatabaseConnection));
                m_Farm = (ObjectSingleSelection)info.GetValue("m_Farm",
                     typeof(ObjectSingleSelection));
                m_ServerSelection = (ObjectSelection)info.GetValue("m_ServerSelection",
                     typeof(ObjectSelection));
                m_Span = (Interval)info.GetValue("m_Span", typeof(Interval));
                m_Version = info.GetInt32("m_Version");
                m_showFolderContents = info.GetBoolean("m_showFolderContents");
            }
            catch (System.Runtime.Serialization.SerializationException) { }
        }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
           System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("m_DB", m_DB);
            info.AddValue("m_Farm", m_Farm);
            info.AddValue("m_ServerSelection", m_ServerSelection);
            info.AddValue("m_Span", m_Span);
            // Stores the current version rather than m_Version, so re-saving a spec loaded as
            // version 1 records it as version 2.
            info.AddValue("m_Version", c_CurrentVersion);
            info.AddValue("m_showFolderContents", m_showFolderContents);
            
        }
        #endregion

        #region Arguments
        /// <summary>
        /// SDB Chosen by Report
        /// </summary>
        [ArgumentCategory(typeof(SDBParams))]
        [ArgumentOrdinal(5)]
        [Description("SDBName", "SDBDescription")]
        public DatabaseConnection DB
        {
            get { return m_DB; }
            set { m_DB = value; }
        }

        /// <summary>
        /// ArgumentOrdinal values 5, 10, 20, 30 and 40 order the arguments. Each ArgumentCategory
        /// type matches a descriptor that Validate checks.
        /// </summary>
        [ArgumentCategory(typeof(FarmParams))]
        [Description("FarmSelectionName", "FarmSelectionDescription")]
        [ArgumentOrdinal(10)]
        [SelectionType("FARM")]
        [FilteredType("FARM")]
        public ObjectSingleSelection Farm
        {
            get { return m_Farm; }
            set { m_Farm = value; }
        }

        [ArgumentCategory(typeof(ServerParams))]
        [Description("ServerSelectionName", "ServerSelectionDescription")]
        [ArgumentOrdinal(20)]
        [SelectionType("SERVERFOLDER")]
        [SelectionType("SERVER")]
        [FilteredType("SERVER")]
        public ObjectSelection ServerSelection
        {
            get { return m_ServerSelection; }
            set { m_ServerSelection = value; }
        }

        /// <summary>
        /// Span and ShowFolderContents share the ReportSelectionParams category, so a single
        /// validation call covers both.
        /// </summary>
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
            get
            {
                return m_showFolderContents;
            }
            set
            {
                m_showFolderContents = value;
            }
        }
        #endregion

        #region IDataSetReporType members

        /// <summary>
        /// Returns null after logging when the selections are no longer valid or when anything
        /// throws. Otherwise it returns a DataSet named by RootElementName.
        /// </summary>
        protected override DataSet RetrieveDataSet()
        {
            DataSet retnValue;
            try
            {
                //
                // Check that the selections are still valid in our farm
                //
                ObjectSelection[] selections = new ObjectSelection[]
        {
            m_Farm,
            m_ServerSelection
        };
                // The single farm selection goes in the same ObjectSelection array as the server
                // selection, so both are checked in one call.
                if (!ReportParams.SelectionsStillValid(selections))
                {
                    LogError(Resources.GetString("ErrorInvalidSpec"));
                    retnValue = null;
                }
                else
                {
                    DataSet data = new DataSet(RootElementName);

                    // Uses the first filtered farm; an empty FilteredSelection throws here and is
                    // reported through the general catch below.
                    String farmName = Farm.FilteredSelection[0].Name;

                    Database database = new Database(m_DB.ConnectionString, this);
                    // CreateJob runs before SendParametersAndRunSQL, and DeleteJob runs once the
                    // report-parameters table has been added to the DataSet.
                    database.CreateJob(farmName);

                    // Taken once so the span bounds and the generated-at text share one reference
                    // time.
                    DateTime now = DateTime.Now;
                    DateTime actualStart = m_Span.GetStart(now);
                    DateTime actualEnd = m_Span.GetEnd(now);
                    DateTime updateTime = DateTime.MinValue;

                    bool fullDataSet = false;
                    // Decided before the database call: a start of DateTime.MinValue means the
                    // span has no lower bound.
                    if (actualStart == DateTime.MinValue) fullDataSet = true;

                    //
                    // Record some report parameter information
                    //
                    
                    // The rpt-ver column carries a version number so that output
                    // produced for an older stylesheet can be told apart.
                    DataTable reportParams = new DataTable("report-parameters");
                    reportParams.Columns.Add("rpt-ver", typeof(int));
                    reportParams.Columns.Add("farm", typeof(String));
                    reportParams.Columns.Add("start-time", typeof(String));
                    reportParams.Columns.Add("end-time", typeof(String));
                    reportParams.Columns.Add("start-time-datetime", typeof(DateTime));
                    reportParams.Columns.Add("end-time-datetime", typeof(DateTime));
                    reportParams.Columns.Add("update-time", typeof(String));
                    reportParams.Columns.Add("top-n", typeof(int));
                    reportParams.Columns.Add("generated-at", typeof(String));
                    reportParams.Columns.Add("generated-by", typeof(String));
                    reportParams.Columns.Add("sample-period", typeof(String));

                    DataRow paramRow = reportParams.NewRow();

                    paramRow["farm"] = farmName;
                    paramRow["generated-at"] =
                        ReportParams.FormatGenerationTime(now);
                    paramRow["generated-by"] = ReportParams.UserString();

                    reportParams.Rows.Add(paramRow);

                    TimeSpan samplePeriod = TimeSpan.Zero;

                    // Start, end, update time and sample period go by ref, so every value read
                    // from them afterwards is whatever this call left there.
                    database.SendParametersAndRunSQL(
                        farmName,
                        ref actualStart,
                        ref actualEnd,
                        ref updateTime,
                        ref samplePeriod,
                        m_ServerSelection,
                        m_showFolderContents,
                        data);


                    // Stands in for a start that is still unbounded after the query, and for an
                    // update time that was never set.
                    string noneText = Resources.GetString("NoData");
                    if (fullDataSet)
                    {
                        string allDataText = Resources.GetString("AllData");
                        // Checked again because the database call may have replaced the unbounded
                        // start with a real time.
                        if (actualStart == DateTime.MinValue)
                        {
                            paramRow["start-time"] =
                                String.Format(allDataText, noneText);
                        }
                        else
                        {
                            paramRow["start-time"] =
                                String.Format(allDataText, actualStart);

                        }
                        // In the full-data case the end time is also wrapped in the AllData text.
                        paramRow["end-time"] = String.Format(allDataText, actualEnd);
                    }
                    else
                    {
                        // DateTime values are put in String columns as they are, not through a
                        // resource format string.
                        paramRow["start-time"] = actualStart;
                        paramRow["end-time"] = actualEnd;
                    }
                    if (updateTime == DateTime.MinValue)
                    {
                        paramRow["update-time"] = noneText;
                    }
                    else
                    {
                        paramRow["update-time"] = updateTime;
                    }

                    //
                    // Calculate a sample period if there is one
                    //
                    if (samplePeriod != TimeSpan.Zero)
                    {
                        // Convert.ToInt32 rounds TotalHours to the nearest whole hour. Example:
                        // 336 hours divides by 24 into 14 days, and 14 divides by 7 into 2 weeks,
                        // giving SamplePeriodWeeks with 2. 36 hours is not a multiple of 24 and
                        // stays as 36 hours; 48 hours gives 2 days.
                        int periodHours = Convert.ToInt32(samplePeriod.TotalHours);
                        string periodText;
                        if (periodHours >= 24 && periodHours % 24 == 0)
                        {
                            periodHours /= 24;
                            if (periodHours >= 7 && periodHours % 7 == 0)
                            {
                                periodHours /= 7;
                                periodText = Resources.GetString(
                                    (periodHours == 1 ? "SamplePeriodWeek" : "SamplePeriodWeeks"));
                            }
                            else
                            {
                                periodText = Resources.GetString(
                                    (periodHours == 1 ? "SamplePeriodDay" : "SamplePeriodDays"));
                            }
                        }
                        else
                        {
                            periodText = Resources.GetString(
                                (periodHours == 1 ? "SamplePeriodHour" : "SamplePeriodHours"));
                        }
                        // periodHours now holds hours, days or weeks, depending on which branch
                        // divided it.
                        paramRow["sample-period"] = String.Format(periodText, periodHours);

                    }
                    // The DateTime columns hold the same start and end as the text columns,
                    // without formatting.
                    paramRow["start-time-datetime"] = actualStart;
                    paramRow["end-time-datetime"] = actualEnd;
                    // Fixed at 1 and separate from c_CurrentVersion, which versions the serialized
                    // spec.
                    paramRow["rpt-ver"] = 1;
                    data.Tables.Add(reportParams);
                    database.DeleteJob();

                    //
                    // Record the parameters from the server selection
                    // (/data/selected-servers)
                    //
                    DataTable selectedServers = data.Tables.Add("selected-servers");
                    selectedServers.Columns.Add("selection", typeof(String));
                    // Fills the single selection column from the server selection.
                    ReportParams.AddSelectionToTable(m_ServerSelection, selectedServers);

                    retnValue = data;
                }
            }
            catch (Exception e)
            {
                // Joins the localised prefix and the exception text with a newline. Returning null
                // tells the caller that no DataSet was produced.
                string msg = Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message;

                LogError(msg);
                retnValue = null;
            }

            return retnValue;
        }

        #endregion

        protected override string RootElementName
        {
            // Used as the DataSet name in RetrieveDataSet, so it becomes the root element when the
            // DataSet is written as XML.
            get { return "disconnected-sessions-report-output"; }
        }
    }
}
