/*
 * Builds an alerts report for one selected farm over a time span, narrowed by server and alert
 * selections, and renders it as HTML or CSV. Validate asks each parameter category to check the
 * report in a fixed order. RetrieveDataSet confirms the farm selection still exists, then fills a
 * report-parameters row. It splits the span into windows from the granularity and lets Database
 * run the queries, which add their tables to the DataSet and hand resolved times back through ref
 * arguments. Render passes the produced stream to the chosen format, which must implement
 * IAlertsFormat. Settings persist through custom serialization keyed by field name, with a version
 * number written alongside.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Runtime.Serialization;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using DescriptionAttribute = Obrotro.CMI.ReportCentre.Interface.DescriptionAttribute;
using ObjectSelector = Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;

namespace Alerts
{
    [Serializable]
    [Description("ReportName", "ReportDescription")]
    [ReportType()]
    public class Alerts : DataSetReportType, ISerializable
    {
        #region Constructor and serialization

        /// <summary>
        /// Stamped into every serialized copy by GetObjectData and used as the starting value of
        /// m_Version for newly constructed reports.
        /// </summary>
        private const int c_CurrentVersion = 3;

        /// <summary>
        /// Single farm choice; RetrieveDataSet uses the first entry of its filtered selection as
        /// the object name, so that selection must not be empty when the report runs.
        /// </summary>
        private ObjectSingleSelection m_Farm = new ObjectSingleSelection();

        /// <summary>
        /// Servers to report on; passed to the database queries and, when its filtered selection is
        /// non-empty, listed in a selected-servers table.
        /// </summary>
        private ObjectSelection m_ServerSelection = new ObjectSelection();

        private DatabaseConnection m_DB;

        /// <summary>
        /// Chooses how RetrieveDataSet splits the span into windows; GetObjectData does not write
        /// it, and as an enum field it starts as AutoEnum, the first member.
        /// </summary>
        private GranularityEnum m_Granularity;

        /// <summary>
        /// Resolved against the request time through GetStart and GetEnd; a resolved start of
        /// DateTime.MinValue switches the report to covering all available data.
        /// </summary>
        private Interval m_Span;

        /// <summary>
        /// Supplies the localized error messages and the NoData and AllData strings used while
        /// building the parameters row.
        /// </summary>
        [NonSerialized]
        private static readonly ResourceManager c_Resources = new ResourceManager("Alerts.Localisation.LocalisedStrings",
            System.Reflection.Assembly.GetExecutingAssembly());

        public static ResourceManager Resources
        {
            get
            {
                return c_Resources;
            }
        }       

        private bool m_showFolderContents;

        /// <summary>
        /// RetrieveDataSet passes this to the database and reads its Count for the selected-alerts
        /// column, so it has to be non-null by the time the report runs.
        /// </summary>
        private Hashtable m_AlertSelection;

        private bool m_showSelectedAlerts;

        /// <summary>
        /// Starts at the current version for new reports; the deserializing constructor replaces it
        /// with the stored value, or leaves 1 if reading stops earlier.
        /// </summary>
        private int m_Version = c_CurrentVersion;

        /// <summary>
        /// Server selection starts unfiltered; only this constructor sets that, the deserializing
        /// one reads the stored selection instead.
        /// </summary>
        public Alerts()
        {
            m_ServerSelection.FilterType = FilterType.None;
        }


        /// <summary>
        /// Order matters: DefaultFormat returns the first entry, so HTML is the default and CSV the
        /// alternative.
        /// </summary>
        [NonSerialized]
        private static readonly IReportFormat[] c_AllFormats = new IReportFormat[]
            {
                HTMLFormat.Instance,
                CSVFormat.Instance
            };

        /// <summary>
        /// Separate resource set from c_Resources, exposed through AlertResources for code outside
        /// this class.
        /// </summary>
        private static readonly ResourceManager c_AlertResources = new ResourceManager("Alerts.Localisation.Alerts",
            System.Reflection.Assembly.GetExecutingAssembly());

        public static ResourceManager AlertResources
        {
            get
            {
                return c_AlertResources;
            }
        }

        /// <summary>
        /// Index 0 of c_AllFormats, which is the HTML format.
        /// </summary>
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

		public override string Render(Stream dataSet, string path, IReportFormat format)
		{
			// The cast throws InvalidCastException for any format that does not implement
			// IAlertsFormat; the format receives this report so it can read the settings.
			return ((IAlertsFormat) format).RenderAlerts(dataSet, path, this);
		}

        /// <summary>
        /// Checks SDB, farm, server, alert and report-selection parameters in that order. A result
        /// with CanContinue false is returned at once and later categories are skipped. Otherwise
        /// the first non-fatal result is kept and returned after all checks, or null if none
        /// failed. For example, a non-fatal farm error followed by a fatal alert error returns the
        /// alert error.
        /// </summary>
        public override ValidationError Validate()
        {
            ValidationError result;
            ValidationError resultToBeReturned = null;

            result = ((ICategoryDescriptor)new SDBParams()).Validate(this);
            if (result != null)
            {
                // We've found an error
                if (!result.CanContinue)
                {
                    // Immediate fatal error
                    return result;
                }
                // Only the earliest non-fatal error survives; later non-fatal results are dropped.
                if (resultToBeReturned == null)
                {
                    resultToBeReturned = result;
                }
            }

            result = ((ICategoryDescriptor)new FarmParams()).Validate(this);
            if (result != null)
            {
                // We've found an error
                if (!result.CanContinue)
                {
                    // Immediate fatal error
                    return result;
                }
                if (resultToBeReturned == null)
                {
                    resultToBeReturned = result;
                }
            }

            result = ((ICategoryDescriptor)new ServerParams()).Validate(this);
            if (result != null)
            {
                // We've found an error
                if (!result.CanContinue)
                {
                    // Immediate fatal error
                    return result;
                }
                if (resultToBeReturned == null)
                {
                    resultToBeReturned = result;
                }
            }

            result = ((ICategoryDescriptor)new AlertParams()).Validate(this);
            if (result != null)
            {
                // We've found an error
                if (!result.CanContinue)
                {
                    // Immediate fatal error
                    return result;
                }
                if (resultToBeReturned == null)
                {
                    resultToBeReturned = result;
                }
            }

            result = ((ICategoryDescriptor)new ReportSelectionParams()).Validate(this);
            if (result != null)
            {
                // We've found an error
                if (!result.CanContinue)
                {
                    // Immediate fatal error
                    return result;
                }
                if (resultToBeReturned == null)
                {
                    resultToBeReturned = result;
                }
            }

            return resultToBeReturned;
        }

        /// <summary>
        /// Reads fields in the order written by GetObjectData. A SerializationException, such as a
        /// missing key, stops reading silently, and each later field keeps its initializer value.
        /// For example, data without m_showFolderContents still restores the database, farm,
        /// servers, span and version, but leaves both flags false and m_AlertSelection null.
        /// </summary>
        public Alerts(SerializationInfo info, StreamingContext context)
        {
            // Kept at 1 if reading fails before m_Version, so data whose first keys cannot be read
            // counts as version 1.
            m_Version = 1;
            try
            {
                m_DB = (DatabaseConnection) info.GetValue("m_DB", typeof (DatabaseConnection));
                m_Farm = (ObjectSingleSelection) info.GetValue("m_Farm", typeof (ObjectSingleSelection));
                m_ServerSelection = (ObjectSelection) info.GetValue("m_ServerSelection", typeof (ObjectSelection));
                m_Span = (Interval) info.GetValue("m_Span", typeof (Interval));
                m_Version = info.GetInt32("m_Version");
                m_showFolderContents = info.GetBoolean("m_showFolderContents");
                m_AlertSelection = (Hashtable) info.GetValue("m_AlertSelection", typeof (Hashtable));
                m_showSelectedAlerts = info.GetBoolean("m_showSelectedAlerts");
            }
            catch (SerializationException)
            {
            }
        }

        /// <summary>
        /// Key names must match those read by the deserializing constructor. The constant version
        /// is written rather than m_Version, so re-saving a report read from older data stamps it
        /// with the current version.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_DB", m_DB);
            info.AddValue("m_Farm", m_Farm);
            info.AddValue("m_ServerSelection", m_ServerSelection);
            info.AddValue("m_Span", m_Span);
            info.AddValue("m_Version", c_CurrentVersion);
            info.AddValue("m_showFolderContents", m_showFolderContents);
            info.AddValue("m_AlertSelection", m_AlertSelection);
            info.AddValue("m_showSelectedAlerts", m_showSelectedAlerts);
        }

        #endregion

        #region Properties

        [ArgumentOrdinal(5)]
        [Description("SDBName", "SDBDescription")]
        [ArgumentCategory(typeof (SDBParams))]
        public DatabaseConnection DB
        {
            get
            {
                // Its ConnectionString is what RetrieveDataSet hands to the Database it creates.
                return m_DB;
            }
            set
            {
                m_DB = value;
            }
        }

        [SelectionType("FARM")]
        [ArgumentCategory(typeof(FarmParams))]
        [ArgumentOrdinal(10)]
        [Description("FarmSelectionName", "FarmSelectionDescription")]
        [FilteredType("FARM")]
        public ObjectSingleSelection Farm
        {
            get
            {
                // RetrieveDataSet reads FilteredSelection[0] from this and checks it with
                // SelectionsStillValid before querying.
                return m_Farm;
            }
            set
            {
                m_Farm = value;
            }
        }

        [SelectionType("SERVERFOLDER")]
        [SelectionType("SERVER")]
        [Description("ServerSelectionName", "ServerSelectionDescription")]
        [FilteredType("SERVER")]
        [ArgumentCategory(typeof(ServerParams))]
        [ArgumentOrdinal(15)]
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

        [CustomUI(typeof (ObjectCheckedTree))]
		[TypeConverter(typeof (HashtableConverter))]
        [ArgumentCategory(typeof(AlertParams))]
        [ArgumentOrdinal(7)]
        [Description("AlertSelectionName", "AlertSelectionDescription")]
        public Hashtable AlertSelection
        {
            get
            {
                // Shown in property grids through HashtableConverter as its number of entries.
                return m_AlertSelection;
            }
            set
            {
                m_AlertSelection = value;
            }
        }

        // Report control
        [Description("SpanName", "SpanDescription")]
        [ArgumentOrdinal(20)]
        [ArgumentCategory(typeof(ReportSelectionParams))]
        public Interval Span
        {
            get
            {
                // Interpreted relative to the moment RetrieveDataSet starts, not the moment the
                // report was configured.
                return m_Span;
            }
            set
            {
                m_Span = value;
            }
        }

        [Description("ShowFolderContentsName", "ShowFolderContentsDescription")]
        [ArgumentOrdinal(30)]
        [ArgumentCategory(typeof(ReportSelectionParams))]
        public bool ShowFolderContents
        {
            get
            {
                // Passed unchanged to the database queries along with the server selection.
                return m_showFolderContents;
            }
            set
            {
                m_showFolderContents = value;
            }
        }

		[Description("ShowSelectedAlerts", "ShowSelectedAlertsDescription")]
		[ArgumentOrdinal(40)]
        [ArgumentCategory(typeof(ReportSelectionParams))]
		public bool ShowSelectedAlerts
		{
			get
			{
				// Passed unchanged to the database queries along with the alert selection.
				return m_showSelectedAlerts;
			}
			set
			{
				m_showSelectedAlerts = value;
			}
		}
        // If Granularity is GranularityAuto, then the report type will
        // calculate the most suitable Granularity.
        [TypeConverter("Obrotro.CMI.ReportCentre.Interface.GlobalisedEnumConverter, RCInterfaceV1")]
        public enum GranularityEnum
        {
            /// <summary>
            /// Being the first member, this is the value any unassigned field of this enum holds.
            /// </summary>
            [Description("AutoEnum")] AutoEnum,
            [Description("HourEnum")] HourEnum,
            [Description("DayEnum")] DayEnum,
            [Description("WeekEnum")] WeekEnum,
            /// <summary>
            /// In RetrieveDataSet, Week2Enum and Week4Enum map to day granularity with interval
            /// sizes of 14 and 28 days.
            /// </summary>
            [Description("Week2Enum")] Week2Enum,
            [Description("Week4Enum")] Week4Enum,
        }
        #endregion

        /// <summary>
        /// Lets a property grid show an alert selection as a count: a Hashtable converted to string
        /// becomes its entry count, so three entries display as "3". All other conversions fall
        /// through to the base TypeConverter.
        /// </summary>
        private class HashtableConverter : TypeConverter
        {
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof (System.String))
                {
                    return true;
                }
                return base.CanConvertFrom(context, sourceType);
            }

            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
                                             object value, Type destinationType)
            {
                if (destinationType.Equals(typeof (System.String)) && value is Hashtable)
                {
                    Hashtable hashtable = (Hashtable)value;
                    return hashtable.Count.ToString();
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }

            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof (System.DateTime))
                {
                    return true;
                }
                return base.CanConvertTo(context, destinationType);
            }
        }

        /// <summary>
        /// Returns the filled DataSet, named by RootElementName, or null after logging an error
        /// when the farm selection is no longer valid or anything throws. Callers cannot tell those
        /// two null cases apart from the return value.
        /// </summary>
        protected override DataSet RetrieveDataSet()
        {
            try
            {
                // Check that the selection still exist in the selector.
                ObjectSelector.ObjectSelection[] allSelections = new ObjectSelector.ObjectSelection[]
                                                                     {
                                                                         m_Farm,
                                                                     };
                
                // Only the farm selection is rechecked here; the server and alert selections go to
                // the database as they are.
                if (!ReportParams.SelectionsStillValid(allSelections))
                {
                    // selection is invalid, so report error and exit
                    LogError(Resources.GetString("ErrorInvalidSpec"));
                    return null;
                }

                DataSet dataSet = new DataSet(RootElementName);
                // This name labels the database job, the farm column and the query parameters.
                string objectName = Farm.FilteredSelection[0].Name;
                Database database = new Database(m_DB.ConnectionString, this);
                // Create a job to query database.
                database.CreateJob(objectName);
                // One timestamp anchors both span ends and the generated-at value, so they agree
                // even if resolving the span takes time.
                DateTime requestTime = DateTime.Now;
                // Get unadjusted dates from user selection
                DateTime unAdjstartTime = m_Span.GetStart(requestTime);
                DateTime unAdjEndTime = m_Span.GetEnd(requestTime);
                // Copies taken before the database call: the start-time and end-time strings show
                // these, while the -datetime columns get the unadjusted values after the database
                // may have changed them through ref.
                DateTime adjstartTime = unAdjstartTime;
                DateTime adjEndTime = unAdjEndTime;
                // DateTime.MinValue means that no value was found; the database can fill these
                // through ref, and any still at MinValue after the call are reported as missing.
                DateTime relevantStartTime = DateTime.MinValue;
                DateTime relevantEndTime = DateTime.MinValue;
                DateTime updateTime = DateTime.MinValue;

                // Table for parameters
                DataTable reportParamsTable = new DataTable("report-parameters");
                reportParamsTable.Columns.Add("farm", typeof (string));
                reportParamsTable.Columns.Add("rpt-ver", typeof (int));
                reportParamsTable.Columns.Add("start-time", typeof (string));
                reportParamsTable.Columns.Add("end-time", typeof (string));
                reportParamsTable.Columns.Add("update-time", typeof (string));
                reportParamsTable.Columns.Add("start-time-datetime", typeof (DateTime));
                reportParamsTable.Columns.Add("end-time-datetime", typeof (DateTime));
                reportParamsTable.Columns.Add("generated-at", typeof (string));
                reportParamsTable.Columns.Add("generated-by", typeof (string));
                reportParamsTable.Columns.Add("selected-alerts", typeof (int));
           
                DataRow row;
                row = reportParamsTable.NewRow();
                row["farm"] = objectName;

                // Defaults of 10 windows and a zero step are what the database receives when the
                // span has no start, because the granularity calculation is then skipped.
                int windowCount = 10;
                TimeSpan step = new TimeSpan(0);
                bool forwardToEndOfData = false;

                // If we get no time from the database, we want 
                // to forward till the end of the available data
                if (unAdjstartTime == DateTime.MinValue)
                {
                    forwardToEndOfData = true;
                }
                else
                {
                    // Establish Granularity
                    int indicatedIntervalSizeDays = 1;
                    Granularity.GranularityEnum requestedGranularity;

                    switch (m_Granularity)
                    {
                        case GranularityEnum.AutoEnum:
                            {
                                requestedGranularity = Granularity.GranularityEnum.Auto;
                                break;
                            }
                        case GranularityEnum.HourEnum:
                            {
                                requestedGranularity = Granularity.GranularityEnum.Hours;
                                break;
                            }
                        case GranularityEnum.Week4Enum:
                            {
                                indicatedIntervalSizeDays = 28;
                                requestedGranularity = Granularity.GranularityEnum.Days;
                                break;
                            }
                        case GranularityEnum.Week2Enum:
                            {
                                indicatedIntervalSizeDays = 14;
                                requestedGranularity = Granularity.GranularityEnum.Days;
                                break;
                            }
                        case GranularityEnum.WeekEnum:
                            {
                                indicatedIntervalSizeDays = 7;
                                requestedGranularity = Granularity.GranularityEnum.Days;
                                break;
                            }
                        // DayEnum lands here, giving day granularity with the default one-day
                        // interval size.
                        default:
                            {
                                // If none of the above matched, we must have gotten a DayRange.
                                requestedGranularity = Granularity.GranularityEnum.Days;
                                break;
                            }
                    }

                    // Sets windowCount and, through the out, step from the span length and the
                    // chosen granularity.
                    windowCount = Granularity.HowManyColumns(unAdjEndTime - unAdjstartTime,
                                                             requestedGranularity, indicatedIntervalSizeDays,
                                                             out step);
                }

                // Generation time and user are filled before the row is added; the remaining
                // columns are set later on the same row object.
                row["generated-at"] = ReportParams.FormatGenerationTime(requestTime);
                row["generated-by"] = ReportParams.UserString();

                // Added before the database call; values assigned to row afterwards still end up
                // in the table because the table holds this same DataRow.
                reportParamsTable.Rows.Add(row);

                // Send Parameters to the Database and make it run all SQL queries
                database.SendParametersAndRunSQL(objectName, ref unAdjstartTime, ref unAdjEndTime, ref relevantStartTime,
                                                 ref relevantEndTime, ref updateTime, windowCount, step, 
                                                 m_ServerSelection, m_AlertSelection, m_showFolderContents,
                                                 m_showSelectedAlerts, dataSet);

                const String NO_DATA = "NoData";
                // Used both for a missing start when covering all data and for a missing update
                // time.
                string noDataString = Resources.GetString(NO_DATA);

                // If we were forwarding the end of the dataset, localize the string
                // FORWARDED_TO_END_OF_DATA
                if (forwardToEndOfData)
                {
                    const String ALL_DATA = "AllData";
                    string allDataString = Resources.GetString(ALL_DATA);
                    // Checked again after the database call: if the start is still MinValue no
                    // data was found, and AllData is formatted with the NoData text. Otherwise it
                    // is formatted with the relevant start the database returned. The end uses
                    // relevantEndTime either way.
                    if (unAdjstartTime == DateTime.MinValue)
                        row["start-time"] = String.Format(allDataString, noDataString);
                    else
                        row["start-time"] = String.Format(allDataString, relevantStartTime);

                    row["end-time"] = String.Format(allDataString, relevantEndTime);
                }
                else
                {
                    // Not forwarding, so the columns show the span as resolved before the database
                    // call.
                    row["start-time"] = adjstartTime;
                    row["end-time"] = adjEndTime;
                }

                // An update time the database left at MinValue is shown as the NoData text instead
                // of a date.
                if (updateTime == DateTime.MinValue)
                    row["update-time"] = noDataString;
                else
                {
                    row["update-time"] = updateTime;
                }

                // Set seconds values.
                row["start-time-datetime"] = unAdjstartTime;
                // Unlike the string columns, these hold the values as they stand after the
                // database call.
                row["end-time-datetime"] = unAdjEndTime;
                // Set report version
                row["rpt-ver"] = 1;

                // Added after the query tables, so it follows them in the DataSet's table order.
                dataSet.Tables.Add(reportParamsTable);
                database.DeleteJob();

                // Only a non-empty filtered server selection produces a selected-servers table;
                // otherwise the table is absent.
                if (m_ServerSelection.FilteredSelection.Length > 0)
                {
                    // Add an element specifying which servers we're reporting on
                    DataTable tableServerSelection = dataSet.Tables.Add("selected-servers");
                    tableServerSelection.Columns.Add("selection", typeof (string));
                    ReportParams.AddSelectionToTable(m_ServerSelection, tableServerSelection);
                }

                // Written after the row was added to its table, which still updates the stored
                // row; the count is of Hashtable entries.
                row["selected-alerts"] = m_AlertSelection.Count;



                return dataSet;
            }
            catch (Exception e)
            {
                // The localized prefix and the exception message go on separate lines of the
                // logged text.
                String text = Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message;
                LogError(text);
                return null;
            }
        }

        protected override string RootElementName
        {
            // Used as the DataSet name when RetrieveDataSet creates it.
            get { return "alerts-output"; }
        }
    }
}
