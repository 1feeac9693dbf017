using System;
using System.Data;
using System.IO;
using System.Security.Principal;
using System.Runtime.Serialization;
using System.Resources;
using System.Reflection;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace ServerReboot
{
    /// <summary>
    /// Report listing the reboots of servers in a farm.
    /// </summary>
    [DescriptionAttribute("ReportName", "ReportDescription")]
    [ReportType]
    [Serializable]
    public class ServerReboot : DataSetReportType, ISerializable
    {
        /// <summary>
        /// Stamped on every save; a stream without a version entry loads as 1.
        /// </summary>
        const int c_CurrentVersion = 2;

        /// <summary>
        /// Resource manager for internationalised string access
        /// </summary>
        static ResourceManager c_Resources = new ResourceManager("ServerReboot.Localisation.LocalisedStrings", Assembly.GetExecutingAssembly());

        DatabaseConnection m_DB;

        ObjectSingleSelection m_Farm = new ObjectSingleSelection();

        // The ordering of servers
        OrderByEnum m_OrderBy = OrderByEnum.RebootTimeEnum;

        ObjectSelection m_ServerSelection = new ObjectSelection();

        Interval m_Span;

        // Version of the currently saved report data.
        int m_Version = c_CurrentVersion;

        // Should the contents of a folder be shown?
        bool m_showFolderContents;

        /// <summary>
        /// The enumeration of report ordering
        /// </summary>
        [System.ComponentModel.TypeConverterAttribute("Obrotro.CMI.ReportCentre.Interface.GlobalisedEnumConverter, RCInterfaceV1")]
        public enum OrderByEnum
        {
            /// <summary>
            /// Server name
            /// </summary>
            [DescriptionAttribute("ServerNameEnum")]
            ServerNameEnum,

            /// <summary>
            /// Unavailable time
            /// </summary>
            [DescriptionAttribute("UnavailableTimeEnum")]
            UnavailableTimeEnum,

            /// <summary>
            /// Reboot time
            /// </summary>
            [DescriptionAttribute("RebootTimeEnum")]
            RebootTimeEnum,

            /// <summary>
            /// Available time
            /// </summary>
            [DescriptionAttribute("AvailableTimeEnum")]
            AvailableTimeEnum
        };

        /// <summary>
        /// Constructor
        /// </summary>
        public ServerReboot()
        {
            // Applies only to new reports; deserialized reports take the saved selection instead.
            m_ServerSelection.FilterType = FilterType.Descendants;
        }

        /// <summary>
        /// Provides access to resource manager for localisation
        /// </summary>
        /// <value> Resource manager for internationalised strings </value>
        public static ResourceManager Resources
        {
            get { return c_Resources; }
        }

        #region Serialization
        /// <summary>
        /// Initializes a new instance of ServerReboot from the serialized version of the report.
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Streaming context</param>
        public ServerReboot(SerializationInfo info, StreamingContext context)
        {
            // Streams saved before "m_Version" existed have no such entry, so the version stays 1.
            // The try block is left at the first missing entry, so fields read before it keep
            // their loaded values and later ones keep their defaults.
            m_Version = 1;

            try
            {
                m_DB    = (DatabaseConnection) info.GetValue("m_DB",    typeof( DatabaseConnection ));
                m_Farm  = (ObjectSingleSelection) info.GetValue("m_Farm", typeof(ObjectSingleSelection));
                m_OrderBy = (OrderByEnum) info.GetValue("m_OrderBy", typeof(OrderByEnum));
                m_ServerSelection = (ObjectSelection) info.GetValue("m_ServerSelection", typeof(ObjectSelection));
                m_Span  = (Interval)    info.GetValue("m_Span",  typeof( Interval ));

                // "m_Version" and "m_showFolderContents" are read last. This lets older streams
                // that lack them still load the five earlier fields.
                m_Version = info.GetInt32("m_Version");
                m_showFolderContents = info.GetBoolean("m_showFolderContents");
            }
            catch (SerializationException)
            {
                // We are loading an old version of the report.
            }
        }

        /// <summary>
        /// Save the report data in a serialized form.
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Streaming context</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_DB",   m_DB);
            info.AddValue("m_Farm", m_Farm);
            info.AddValue("m_OrderBy", m_OrderBy);
            info.AddValue("m_ServerSelection", m_ServerSelection);
            info.AddValue("m_Span", m_Span);
            // The current version is always written, not m_Version, so re-saving a report loaded
            // as version 1 stamps it as version 2.
            info.AddValue("m_Version", c_CurrentVersion);
            info.AddValue("m_showFolderContents", m_showFolderContents);
        }

        #endregion

        #region Serializable Properties

        /// <summary>
        /// The database to extract data from
        /// </summary>
        [DescriptionAttribute("SDBName", "SDBDescription")]
        [ArgumentCategoryAttribute(typeof( SDBParams ))]
        [ArgumentOrdinal(10)]
        public DatabaseConnection DB
        {
            get { return m_DB; }
            set { m_DB = value; }
        }

        /// <summary>Selection of farms to report on</summary>
        [ArgumentCategoryAttribute(typeof(FarmParams))]
        [ArgumentOrdinal(20)]
        [DescriptionAttribute("FarmSelectionName", "FarmSelectionDescription")]
        [SelectionType ("FARM" )]
        [FilteredType("FARM")]
        public ObjectSingleSelection Farm
        {
            get { return m_Farm; }
            set { m_Farm = value; }
        }

        /// <summary>Selection of servers/server folders to show results for</summary>
        [SelectionType ("SERVER" )]
        [DescriptionAttribute("ServerSelectionName", "ServerSelectionDescription")]
        [FilteredType("SERVER")]
        [SelectionType("SERVERFOLDER")]
        [ArgumentOrdinal(30)]
        [ArgumentCategoryAttribute(typeof(ServerParams))]
        public ObjectSelection ServerSelection
        {
            get { return m_ServerSelection; }
            set { m_ServerSelection = value; }
        }

        /// <summary>
        /// The time span to report on
        /// </summary>
        [ArgumentOrdinal(40)]
        [ArgumentCategoryAttribute(typeof(ReportSelectionParams))]
        [DescriptionAttribute("SpanName", "SpanDescription")]
        public Interval Span
        {
            get { return m_Span; }
            set { m_Span = value; }
        }

        /// <summary>
        /// The ordering of the report results
        /// </summary>
        [ArgumentOrdinal(60)]
        [ArgumentCategoryAttribute(typeof(ReportSelectionParams))]
        [DescriptionAttribute("OrderByName", "OrderByDescription")]
        public OrderByEnum EnumArg
        {
            get { return m_OrderBy; }
            set { m_OrderBy = value; }
        }

        /// <summary>
        /// Determines whether the contents of folders should be shown in the report.
        /// </summary>
        [ArgumentCategoryAttribute(typeof(ReportSelectionParams))]
        [DescriptionAttribute("ShowFolderContentsName", "ShowFolderContentsDescription")]
        [ArgumentOrdinal(70)]
        public bool ShowFolderContents
        {
            get { return m_showFolderContents; }
            set { m_showFolderContents = value; }
        }

        #endregion

        #region ReportType Implementation

        /// <summary>
        /// Formats for the report.
        /// </summary>
        static IReportFormat[] c_AllFormats =
        {
            HTMLFormat.Instance, CSVFormat.Instance
        };

        /// <summary>
        /// Produces the report output in the format requested.
        /// </summary>
        /// <param name="dataSet">Stream containing the dataset</param>
        /// <param name="path">File to write report to</param>
        /// <param name="format">Format of report</param>
        /// <returns>Certain formats produce a filename where the report is
        /// saved.  This is returned here.</returns>
        public override string Render(Stream dataSet, string path,
                                      IReportFormat format)
        {
            // Throws InvalidCastException if the format does not implement IServerRebootFormat;
            // every entry in c_AllFormats has to.
            return ((IServerRebootFormat) format).RenderServerReboot(dataSet, path, this);
        }

        /// <summary>
        /// Checks the report parameters are valid
        /// </summary>
        /// <returns> What's wrong with the parameters </returns>
        public override ValidationError Validate()
        {
            // Discover which categories of parameters there are

            ICategoryDescriptor[] categories =
            {
                new SDBParams(),
                new FarmParams(),
                new ServerParams(),
                new ReportSelectionParams()
            };

            // Validate categories in sequence
            ValidationError worst = null;
            // Categories are checked in array order. The first error that cannot continue is
            // returned at once. Otherwise the first continuable error is kept, not a later one,
            // despite the name "worst". Null means no errors.
            foreach (ICategoryDescriptor category in categories)
            {
                ValidationError dataItemError = category.Validate(this);

                if (dataItemError != null)
                {
                    if (!dataItemError.CanContinue)
                    {
                        return dataItemError;
                    }

                    if (worst == null)
                    {
                        worst = dataItemError;
                    }
                }
            }

            return worst;
        }

        /// <summary>
        /// Supplies the default format for the report
        /// </summary>
        public override IReportFormat DefaultFormat
        {
            // The default is whichever format is first in c_AllFormats, so reordering the array
            // changes it.
            get { return c_AllFormats[0] ; }
        }
        /// <summary>
        /// Enumeration of all available formats for report
        /// </summary>
        public override IReportFormat[] Formats
        {
            get { return c_AllFormats; }
        }
        #endregion

        /// <summary>
        /// Fills the dataset with data from the database.
        /// </summary>
        /// <returns> The gathered data-set </returns>
        protected override DataSet RetrieveDataSet()
        {
            DataSet dataSet;
            String  farm;

            try
            {
                ObjectSelection[] selections =
                {
                    Farm,
                    ServerSelection
                };
                // Saved selections may no longer match objects in the farm; a null data set
                // signals failure, the same as the catch below.
                if ( !ReportParams.SelectionsStillValid(selections) )
                {
                    LogError(Resources.GetString("ErrorInvalidSpec"));
                    return null;
                }

                dataSet = new DataSet(RootElementName);
                // Only the first farm is used. An empty filtered selection throws here and is
                // logged by the catch below.
                farm = Farm.FilteredSelection[0].Name;

                // The job is created for the farm before the query runs and deleted once the
                // parameters table is complete.
                Database database = new Database(m_DB.ConnectionString, this);

                // Create background job
                database.CreateJob(farm);

                // A single "now" feeds the span bounds and "generated-at", so they agree.
                DateTime now = DateTime.Now;
                DateTime start = Span.GetStart(now);
                DateTime end = Span.GetEnd(now);
                // MinValue is the "never updated" sentinel; the query may overwrite it through
                // ref.
                DateTime lastUpdate = DateTime.MinValue;

                // An initial table containing the parameters of the report
                DataTable parametersTable = new DataTable("report-parameters");
                parametersTable.Columns.Add("rpt-ver",        Type.GetType("System.Int32" ));
                parametersTable.Columns.Add("farm",           Type.GetType("System.String"));
                parametersTable.Columns.Add("start-time",     Type.GetType("System.String"));
                parametersTable.Columns.Add("end-time",       Type.GetType("System.String"));
                parametersTable.Columns.Add("update-time",    Type.GetType("System.String"));
                parametersTable.Columns.Add("start-time-datetime",    Type.GetType("System.DateTime"));
                parametersTable.Columns.Add("end-time-datetime",      Type.GetType("System.DateTime"));
                parametersTable.Columns.Add("generated-at",   Type.GetType("System.String"));
                parametersTable.Columns.Add("generated-by",   Type.GetType("System.String"));

                DataRow parametersRow = parametersTable.NewRow();
                parametersRow["farm"] = farm;

                bool showAllData = false;

                // Checked before the query because the query can rewrite start and end through
                // ref. A span starting at MinValue means "all data".
                if (start == DateTime.MinValue)
                {
                    showAllData = true;
                }

                parametersRow["generated-at"] = ReportParams.FormatGenerationTime(now);
                parametersRow["generated-by"] = ReportParams.UserString();

                // The row is added before most columns are set; later assignments still land in
                // it, and unset columns stay DBNull until filled below.
                parametersTable.Rows.Add(parametersRow);

                // Run the query for the selected servers
                database.SendParametersAndRunSQL (farm, ref start, ref end, ref lastUpdate, ServerSelection, m_OrderBy, m_showFolderContents ,dataSet);

                string noData = Resources.GetString("NoData");

                // Record the requested start/end times
                if (showAllData)
                {
                    string allDataString = Resources.GetString("AllData");

                    // Still MinValue after the query means no data was found. Otherwise start now
                    // holds the value the query returned.
                    if (start == DateTime.MinValue)
                    {
                        parametersRow["start-time"] = string.Format(allDataString, noData);
                    }
                    else
                    {
                        parametersRow["start-time"] = string.Format(allDataString, start);
                    }
                    parametersRow["end-time"]  = string.Format(allDataString, end);
                }
                else
                {
                    // DateTime values go into string columns and are stored as their string form;
                    // the raw values are kept in the "-datetime" columns.
                    parametersRow["start-time"] = start;
                    parametersRow["end-time"] = end;
                }

                if (lastUpdate == DateTime.MinValue)
                {
                    parametersRow["update-time"] = noData;
                }
                else
                {
                    parametersRow["update-time"] = lastUpdate;
                }

                // Put in raw forms as well, for easier sorting and comparing
                parametersRow["start-time-datetime"] = start;
                parametersRow["end-time-datetime"] = end;

                // This is the output data version, kept separate from c_CurrentVersion, which
                // versions only the saved settings.
                parametersRow["rpt-ver"] = 1;

                dataSet.Tables.Add(parametersTable);

                // delete any background job
                database.DeleteJob();

                // Save the contents of the server selection
                DataTable serverSelectionTable = dataSet.Tables.Add("selected-servers");
                serverSelectionTable.Columns.Add("selection", Type.GetType("System.String"));
                ReportParams.AddSelectionToTable(ServerSelection, serverSelectionTable);
            }
            catch (Exception e)
            {
                // The localised prefix and the exception text are joined by a newline; null tells
                // the caller no data set was produced.
                string errorText = Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message;
                LogError(errorText);
                return null;
            }

            return dataSet;
        }

        /// <summary>
        /// Name of root element in data set passed to CreateOutput
        /// </summary>
        protected override String RootElementName
        {
            get { return "server-reboot-output"; }
        }
    }
}
