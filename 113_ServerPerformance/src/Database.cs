/*
 * Builds a server performance report from a summary database over OLE DB. A caller first runs
 * CreateJob, which opens the shared connection, checks the farm and registers a job whose id every
 * later statement filters on. SendParametersAndRunSQL then writes the farm and the selected
 * servers and folders as parameter rows under that job. It runs up to seven SQL statements in the
 * dialect of the detected database and merges their results into tables of the caller's DataSet.
 * DeleteJob removes the job and closes the connection. Errors are logged through the report object
 * and kept in m_exceptionMsg, which makes the result set collapse to a single Error table.
 */
namespace ServerPerformance
{
    using System;
    using System.Collections;
    using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
    using ReportLib = Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
    using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
    using ObjectSelector = Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
    using static global::ServerPerformance.ServerPerformance;
    using System.Diagnostics;
    using System.Text;
    using System.Data;
    using System.Data.OleDb;

    /// <summary>
    /// Holds one connection and one report job across calls, so the methods are expected to run in
    /// the order CreateJob, SendParametersAndRunSQL, DeleteJob; the later two read the connection
    /// and job id that CreateJob sets.
    /// </summary>
    public class Database
    {
        /// <summary>
        /// Kept only in decrypted form; CreateJob opens a new connection from it.
        /// </summary>
        private string m_connectionString;
        private Obrotro.CMI.ReportCentre.ReportTypes.ReportLib.DataSetReportType m_report;
        /// <summary>
        /// Opened by CreateJob and reused by every command in SendParametersAndRunSQL; DeleteJob
        /// closes it and sets it back to null.
        /// </summary>
        private OleDbConnection m_connection;
        /// <summary>
        /// Id returned by the job-creation procedure. Zero means no job exists, which makes
        /// SendParametersAndRunSQL skip all database work and DeleteJob skip the delete.
        /// </summary>
        private int m_jobID;
        /// <summary>
        /// Last exception caught; when set, its message becomes the second row of the Error table.
        /// </summary>
        private Exception m_caughtException;
        /// <summary>
        /// Set whenever an error or a no-data warning is reported, and never cleared in this class,
        /// so a message left by CreateJob carries into SendParametersAndRunSQL. Any non-null value
        /// at the end of that method replaces the whole result set with the Error table.
        /// </summary>
        private string m_exceptionMsg;
        /// <summary>
        /// Collects folder-to-server pairs for grouped selections while parameters are written; it
        /// lives as long as the object, so repeated calls on one instance keep adding to it.
        /// </summary>
        private ReportLib.FolderContents m_folderContents = new ReportLib.FolderContents();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connectionString">how to connect to the database</param>
        /// <param name="report">how to report errors</param>
        public Database(string connectionString, DataSetReportType report)
        {
            // The caller passes the encrypted form; only the result of decrypting it is stored and
            // later used to open connections.
            m_connectionString = Obrotro.CMI.ReportCentre.ReportTypes.ReportLib.DBMSInfo.DecryptConnectionString(connectionString);
            // Every error and warning raised in this class goes through this object's LogError or
            // LogWarning.
            m_report           = report;
        }

        /// <summary>
        /// Create a job in RPT_JOBS, that will be used to hold the report parameters.
        /// The actual values stored are sensitive to the value the database uses for datetime
        /// </summary>
        public void CreateJob(string farm)
        {
            try
            {
                // The connection opened here stays open after the method returns, including the
                // early return for a farm check that fails, and is closed only by DeleteJob.
                m_connection = new OleDbConnection(m_connectionString);
                m_connection.Open();
                string dbFarmName = null;
                // dbFarmName is filled by the check and used only in the generic failure message
                // below.
                DBMSInfo.FarmInDB farmInDB = DBMSInfo.IsFarmInDB(farm, m_connection, ref dbFarmName);
                // Any result other than Present logs one error and returns with m_jobID still
                // zero, so the later parameter and query work is skipped; m_exceptionMsg is not
                // set on this path.
                if(DBMSInfo.FarmInDB.Present != farmInDB)
                {
                    switch (farmInDB)
                    {
                        case DBMSInfo.FarmInDB.UnsupportedSchema:
                            m_report.LogError(Resources.GetString("ErrorDBBadSchemaVersion"));
                            break;
                        case DBMSInfo.FarmInDB.NotPresent:
                            m_report.LogError(Resources.GetString("ErrorFarmNotInDB"));
                            break;
                        case DBMSInfo.FarmInDB.NotSummaryDB:
                            m_report.LogError(Resources.GetString("ErrorNotSummaryDB"));
                            break;
                        // default shares the Error branch, so an unrecognised result still logs
                        // the generic farm-check failure with the farm name formatted into it.
                        default:
                        case DBMSInfo.FarmInDB.Error:
                            string message = Resources.GetString("ErrorFarmInDBFailed");
                            m_report.LogError(String.Format(message, dbFarmName));
                            break;
                    }
                    return;
                }
                // User, machine, process id and report name identify who ran the job; they are
                // passed to the stored procedure together with the UTC start time.
                string userName   = Environment.UserName;
                string machName   = Environment.MachineName;
                int    processID  = System.Diagnostics.Process.GetCurrentProcess().Id;
                string reportName = Resources.GetString("ReportName");

                // The procedure hands back the new job id through its return value, which OLE DB
                // exposes as a parameter with ReturnValue direction.
                OleDbCommand reportCreateJob   = new OleDbCommand("ReportCreateJob", m_connection);

                reportCreateJob.CommandType    = CommandType.StoredProcedure;

                // OLE DB binds stored procedure parameters by position, not by name, so the return
                // value comes first and the inputs must follow in the procedure's own order.
                OleDbParameter parameterRetVal    = reportCreateJob.Parameters.Add("RetVal",        OleDbType.Integer);
                parameterRetVal.Direction         = ParameterDirection.ReturnValue;
                OleDbParameter parameterReportName = reportCreateJob.Parameters.Add("sReportName",  OleDbType.VarWChar, 256);
                parameterReportName.Direction      = ParameterDirection.Input;
                parameterReportName.Value          = reportName;
                OleDbParameter parameterReportUser = reportCreateJob.Parameters.Add("sReportUser",  OleDbType.VarWChar, 32);
                parameterReportUser.Direction      = ParameterDirection.Input;
                parameterReportUser.Value          = userName;
                OleDbParameter parameterReportCenter = reportCreateJob.Parameters.Add("sReportCenter", OleDbType.VarWChar, 32);
                parameterReportCenter.Direction      = ParameterDirection.Input;
                parameterReportCenter.Value          = machName;
                OleDbParameter parameterProcessID    = reportCreateJob.Parameters.Add("iProcessID",    OleDbType.Integer);
                parameterProcessID.Direction         = ParameterDirection.Input;
                parameterProcessID.Value             = processID;
                // The start time is recorded in UTC, matching the UTC conversions the report
                // queries later apply to startTime and endTime.
                OleDbParameter parameterStartTime    = reportCreateJob.Parameters.Add("dStartTime",    OleDbType.DBTimeStamp);
                parameterStartTime.Direction         = ParameterDirection.Input;
                parameterStartTime.Value             = DateTime.UtcNow;

                // Whatever value ExecuteScalar returns is ignored; only the return parameter is
                // read.
                reportCreateJob.ExecuteScalar();

                // The unboxing cast needs an integer return value; a null would throw here and be
                // reported by the catch below as a job-creation failure.
                m_jobID = (int)parameterRetVal.Value;
            }
            catch (SystemException e)
            {
                // OleDbException derives from SystemException, so database errors land here. A
                // null or closed connection means Open never succeeded, so the message names a
                // connection failure; otherwise job creation failed. Setting m_exceptionMsg makes
                // the next SendParametersAndRunSQL call return only the Error table.
                m_caughtException = e;
                if (m_connection == null || m_connection.State == ConnectionState.Closed)
                {
                    m_exceptionMsg = Resources.GetString("ErrorConnectingToDatabase");
                    m_exceptionMsg += "\n" + e.Message;
                }
                else
                {
                    m_exceptionMsg = Resources.GetString("ErrorCreatingReportJob");
                    m_exceptionMsg += "\n" + e.Message;
                }
                
                m_report.LogError(m_exceptionMsg);
            }
        }

        /// <summary>
        /// Delete the report job from RPT_JOBS.  This has the side effect of removing the
        /// report parameters from RPT_PARAMETERS
        /// </summary>
        public void DeleteJob()
        {
            // A job id of zero means CreateJob never created a job, so only the connection needs
            // closing.
            if (m_jobID != 0)
            {
                // A failing delete is swallowed without logging: the connection stays open and
                // m_jobID keeps its value.
                try
                {
                    // Deleting the job row also removes its parameter rows; the connection is
                    // closed only after the delete, since the command runs on it.
                    OleDbCommand reportDeleteJob = new OleDbCommand("ReportDeleteJob", m_connection);
                    reportDeleteJob.CommandType  = CommandType.StoredProcedure;
                    OleDbParameter parameterJobID  = reportDeleteJob.Parameters.Add("iJobID", OleDbType.Integer);
                    parameterJobID.Direction       = ParameterDirection.Input;
                    parameterJobID.Value           = m_jobID;
                    reportDeleteJob.ExecuteScalar();
                    m_connection.Close();
                    m_connection = null;
                    // Resetting the id keeps a second DeleteJob call from attempting the delete
                    // again.
                    m_jobID      = 0;
                }
                catch (SystemException)
                {
                }
            }
            else if (m_connection != null)
            {
                // With no job, a connection left open by a failed farm check in CreateJob is
                // closed here.
                m_connection.Close();
                m_connection = null;
            }
        }

        /// <summary>
        /// Put the report parameters into RPT_PARAMETERS that are common to all DBMSes
        /// </summary>
        public void SendParametersAndRunSQL(string farmName, ref DateTime startTime, ref DateTime endTime, ref DateTime updateTime,
                                            ObjectSelector.ObjectSelection serverSel, Int32 topN, OrderByEnum orderBy, bool showNodataServers,
                                            bool showFolderContents, DataSet resultDataSet)
        {
            // Check start time
            if (startTime > DateTime.Now)
            {
                // A future start time sets m_exceptionMsg as well as logging a warning, so no
                // query runs and the method ends by replacing the result set with the Error table.
                m_exceptionMsg = Resources.GetString("ErrorInvalidTimeSpan");
                m_report.LogWarning(m_exceptionMsg);
            }
            else
            {
                // End time of the interval cannot be in the future...
                if (startTime == DateTime.MinValue || endTime > DateTime.Now)
                {
                    // endTime is a ref parameter, so the clamped value goes back to the caller.
                    // When startTime is DateTime.MinValue, meaning report from the earliest data,
                    // the end time is forced to now whatever was passed; a future endTime is also
                    // cut back to now.
                    endTime = DateTime.Now;
                }

                // Without a job id nothing is written or queried; the result set is then left
                // untouched unless m_exceptionMsg already holds an earlier error.
                if (m_jobID != 0)
                {
                    try
                    {
                        // Retrieve each selected object
                        ObjectSelector.SelectedObject[] originalSelection = serverSel.Selection;
                        // selectionList lines up entry for entry with serverSel.Selection: a null
                        // entry marks a server picked on its own, and a non-null entry lists the
                        // path strings of the servers under a picked folder. The loop relies on
                        // that, indexing originalSelection with the same counter.
                        ArrayList selectionList      = ReportParams.ProcessObjectSelection(serverSel);

                        // Maps each server name to its parent folder path, trailing slash
                        // included, taken from the first place the server appears. Result tables
                        // prefix server names with this path, so a server seen under two
                        // selections keeps only the first path.
                        Hashtable servers = new Hashtable();

                        // paramID is both the index into originalSelection and the grouping number
                        // stored with grouped servers and their folder row.
                        int paramID=0;
                        OleDbParameter sp, sp1, sp2, sp3;
                        try
                        {
                        // One command is built and its parameter values changed between
                        // executions, so each ExecuteScalar inserts one parameter row for the job.
                        OleDbCommand reportInsertParameters = new OleDbCommand("ReportInsertParameter", m_connection);
                        reportInsertParameters.CommandType  = CommandType.StoredProcedure;
                        // Insert constant report parameters
                            sp                           = reportInsertParameters.Parameters.Add("iJobID",      OleDbType.Integer);
                            sp.Direction                 = ParameterDirection.Input;
                            sp.Value                     = m_jobID;
                            sp                           = reportInsertParameters.Parameters.Add("iParamID",    OleDbType.Integer);
                            sp.Direction                 = ParameterDirection.Input;
                            // The first row stores the farm name under the farm parameter id with
                            // grouping 0.
                            sp.Value                     = (int)ReportFormatParameterInfo.ParameterIDValue.ParamFarm;
                            sp                           = reportInsertParameters.Parameters.Add("iGrouping",   OleDbType.Integer);
                            sp.Direction                 = ParameterDirection.Input;
                            sp.Value                     = 0;
                            sp                           = reportInsertParameters.Parameters.Add("sValue",      OleDbType.VarWChar, 1024);
                            sp.Direction                 = ParameterDirection.Input;
                            sp.Value                     = farmName;

                            // store the farm name as a parameter
                            reportInsertParameters.ExecuteScalar();

                        // Insert variable report parameters (servers/folders)
                            reportInsertParameters.Parameters.Clear();
                            // The job id is fixed once; sp3, sp2 and sp1 keep references to
                            // parameter id, grouping and value so the loop only changes their
                            // values.
                            sp                           = reportInsertParameters.Parameters.Add("iJobID",      OleDbType.Integer);
                            sp.Direction                 = ParameterDirection.Input;
                            sp.Value                     = m_jobID;
                            sp3                          = reportInsertParameters.Parameters.Add("iParamID",    OleDbType.Integer);
                            sp3.Direction                = ParameterDirection.Input;
                            sp2                          = reportInsertParameters.Parameters.Add("iGrouping",   OleDbType.Integer);
                            sp2.Direction                = ParameterDirection.Input;
                            sp1                          = reportInsertParameters.Parameters.Add("sValue",      OleDbType.VarWChar, 1024);
                            sp1.Direction                = ParameterDirection.Input;

                        // Look at each selection
                        paramID=0;
                        // sp3 is reset to the server id on each pass because a grouped pass ends
                        // by switching it to the folder id. Example: selections [server A, folder
                        // F holding B and C] give rows (server, -1, A), (server, 1, B), (server,
                        // 1, C), then (folder, 1, F's farm-relative name).
                        foreach (ArrayList individualSelectionList in selectionList)
                        {
                            // every server is stored with the server id
                            sp3.Value = (int)ReportFormatParameterInfo.ParameterIDValue.ParamServer;
                            // check if selection is an individually selected server
                            if(null == individualSelectionList)
                            {
                                // GROUPING -1 is individually selected server
                                sp2.Value                = -1;
                                // Only the first sighting of a server records its folder; a repeat
                                // still gets its own parameter row below.
                                if (true != servers.ContainsKey(originalSelection[paramID].Name))
                                {
                                    string fullName = ReportParams.FarmRelativeName(originalSelection[paramID].FullName);
                                    // The parent folder keeps the trailing slash, so "F/Sub/A"
                                    // gives "F/Sub/". A name with no slash gives LastIndexOf -1
                                    // and so an empty folder.
                                    string parentFolder = fullName.Substring(0,fullName.LastIndexOf("/")+1);
                                    servers.Add(originalSelection[paramID].Name, parentFolder);
                                }
                                // Individually selected servers are stored by short name, which
                                // the queries compare with the server name column.
                                sp1.Value                = originalSelection[paramID].Name;
                                reportInsertParameters.ExecuteScalar();
                            }
                            else
                            {
                                // GROUPING >= 0 denotes server group id
                                sp2.Value                = paramID;
                                // one report parameter for each retrieved object
                                foreach (string value in individualSelectionList)
                                {
                                    // Each value is a path ending in a server name; "F/B" splits
                                    // into server "B" and folder path "F/". A value with no slash
                                    // is taken whole as the server, with an empty folder path.
                                    int lastIndexSlash = value.LastIndexOf("/");
                                    string singleServer = value.Substring(lastIndexSlash+1);
                                    if(true != servers.ContainsKey(singleServer))
                                    {
                                        string fullPath = value.Substring(0,lastIndexSlash+1);
                                        servers.Add(singleServer, fullPath);
                                        // Only the first sighting reaches the folder contents, so
                                        // a server listed under two folders shows under the first
                                        // one only.
                                        this.m_folderContents.AddToFolder(fullPath, singleServer);
                                    }
                                    sp1.Value                = singleServer;
                                    // Every server gets a row, duplicates included, carrying this
                                    // selection's grouping number so the folder row below can be
                                    // joined to it.
                                    reportInsertParameters.ExecuteScalar();
                                }
                                // And for the server group name we have passed in ReportParams
                                sp3.Value = (int)ReportFormatParameterInfo.ParameterIDValue.ParamFolder;
                                // The folder row shares the grouping number with its servers; the
                                // queries' folder branch joins on equal grouping to roll server
                                // metrics up to this name.
                                sp1.Value                = ReportParams.FarmRelativeName(originalSelection[paramID].FullName);
                                reportInsertParameters.ExecuteScalar();
                            }
                            // Incremented for both kinds of selection, keeping it aligned with
                            // originalSelection.
                            paramID++;
                        }
                        }
                        catch (Exception e)
                        {
                            // Logged here and rethrown; the outer handler then finds
                            // m_exceptionMsg already set and does not log it again.
                            m_caughtException = e;
                            m_exceptionMsg = Resources.GetString("ErrorAddingReportParams")+"\n"+e.Message;
                            m_report.LogError(m_exceptionMsg) ;
                            throw;
                        }

                        // Fetch the end-time of the newest data in the database
                        // for the selected servers.
                        try
                        {
                            // Needs the server rows just written, since it reads them by job id;
                            // the latest data time goes back to the caller through the ref
                            // parameter updateTime.
                            updateTime   = ReportLib.DBMSInfo.GetLatestUpdateTimeForServers(m_connection,
                                (int)ReportFormatParameterInfo.ParameterIDValue.ParamServer, m_jobID, farmName);
                        }
                        catch (Exception e)
                        {
                            m_caughtException   = e;
                            m_exceptionMsg      = Resources.GetString("ErrorExecutingReportQuery");
                            m_exceptionMsg      += "\n"+e.Message;
                            m_report.LogError(m_exceptionMsg);
                            throw;
                        }

                        // Do the measurements queries
                        //get the servers from RPT_PARAMETERS
                        //get the starttime and endtime from the passed in metrics.
                        string localStartTime = null;
                        // Names of the six result tables; entry i is filled from queryText[i + 1],
                        // while queryText[0] fills a separate table.
                        string [] dataSetNames = { "Percent CPU", "Min Available Memory",
                                                   "Max Concurrent Sessions", "Heavy Percent CPU",
                                                   "Heavy Min Available Memory", "Heavy Max Concurrent Sessions"};
                        DataSet tempDataSet     = null;
                        OleDbDataAdapter adapter = null;
                        DataTable cpu, mem, sessions, heavyCPU, heavyMem, heavySessions, tempTable;
                        // Slot 0 finds the earliest CPU sample time; slots 1 to 3 give average
                        // CPU, minimum available memory and peak sessions per individually
                        // selected server and per folder; slots 4 to 6 give the same three figures
                        // per server with no grouping.
                        string [] queryText = new String[7];

                        // Keep quotes in the farm name from ending the SQL literals below
                        if (farmName != null)
                        {
                            // Doubling single quotes keeps a name such as "A'B" as one SQL
                            // literal, "A''B", in the text built below.
                            farmName = farmName.Replace("'", "''");
                        }

                        // The database type picks the SQL dialect: SQL Server and unknown types
                        // get T-SQL batches with variables, and Oracle versions get plain SELECTs
                        // with the values written inline.
                        switch (ReportLib.DBMSInfo.GetDatabaseType(m_connection))
                        {
                            case ReportLib.DBMSInfo.DatabaseTypeEnum.Unknown:
                            case ReportLib.DBMSInfo.DatabaseTypeEnum.SQLServer:
                            default:
                                // This query sits ready to be pasted into SQL Studio to help build
                                // and debug a new version of this report after the schema changes.
                                // PREPARE

                                if(startTime == DateTime.MinValue)
                                {
                                    // With no start time the T-SQL receives the bare number 0,
                                    // which CONVERT turns into SQL Server's base date, so the
                                    // range starts at the earliest datetime; otherwise the UTC
                                    // start time is inserted as a quoted string.
                                    localStartTime = "0";
                                }
                                else
                                {
                                    localStartTime = "'" +
                                    ReportFormatting.SQLDate(startTime.ToUniversalTime()) +"'";
                                }

                                // Style 120 reads text of the form yyyy-mm-dd hh:mi:ss, so
                                // ReportFormatting.SQLDate has to produce that form; both ends of
                                // the range are converted to UTC before formatting.
                                queryText[0] = @"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID + @"
    SET @pStartTime = CONVERT(DATETIME," + localStartTime + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName = '" + farmName + @"'

    -- NOTE: GROUPING -1 MEANS INDIVIDUALLY SELECTED SERVERS
    SELECT
        MIN(METRICUPDATETIME) STARTTIME
    FROM
        SDB_METRICS
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_METRIC ON FK_METRICID = PK_METRICID
            INNER JOIN LU_METRICCOUNTER ON FK_METRICCOUNTERID = PK_METRICCOUNTERID
                AND METRICCOUNTER = '% Processor Time'
            INNER JOIN LU_OBJECT ON FK_OBJECTID = PK_OBJECTID
                AND OBJECT = 'Processor'
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS server ON SERVERNAME = VALUE AND PARAMID = "
            + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString() + @" AND FK_JOBID = @pk_JobId
END;";
                                // Both halves of the UNION average the mean CPU metric: the first
                                // per server row with grouping -1, the second per folder row,
                                // joined to every server row sharing its grouping. TYPE tags each
                                // row so the merge code can tell servers from folders.
                                queryText[1] = @"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID + @"
    SET @pStartTime = CONVERT(DATETIME," + localStartTime + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName = '" + farmName + @"'

    -- NOTE: GROUPING -1 MEANS INDIVIDUALLY SELECTED SERVERS
    SELECT
        -- We can use encoded numbers for this at a later date, but for now, it's
        -- easier to develop/debug
        '<SERVER>' TYPE,
        server.VALUE SELECTION,
        AVG(MEANMETRICVALUE) AVERAGE_CPU
    FROM
        SDB_METRICS
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_METRIC ON FK_METRICID = PK_METRICID
            INNER JOIN LU_METRICCOUNTER ON FK_METRICCOUNTERID = PK_METRICCOUNTERID
                AND METRICCOUNTER = '% Processor Time'
            INNER JOIN LU_OBJECT ON FK_OBJECTID = PK_OBJECTID
                AND OBJECT = 'Processor'
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS server ON SERVERNAME = VALUE AND PARAMID = "
            + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString() + @" AND FK_JOBID = @pk_JobId
    WHERE
        METRICUPDATETIME BETWEEN @pStartTime AND @pEndTime
    AND
        GROUPING = -1
    GROUP BY server.VALUE, OBJECT
    UNION
    SELECT
        -- We can use encoded numbers for this at a later date, but for now, it's
        -- easier to develop/debug
        '<FOLDER>' TYPE,
        folder.VALUE SELECTION,
        AVG(MEANMETRICVALUE) AVERAGE_CPU
    FROM
        SDB_METRICS
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_METRIC ON FK_METRICID = PK_METRICID
            INNER JOIN LU_METRICCOUNTER ON FK_METRICCOUNTERID = PK_METRICCOUNTERID
                AND METRICCOUNTER = '% Processor Time'
            INNER JOIN LU_OBJECT ON FK_OBJECTID = PK_OBJECTID
                AND OBJECT = 'Processor'
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS server ON SERVERNAME = VALUE AND PARAMID = "
            + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString() + @" AND FK_JOBID = @pk_JobId,
        RPT_PARAMETERS folder
    WHERE
        METRICUPDATETIME BETWEEN @pStartTime AND @pEndTime
    AND
        folder.FK_JOBID = @pk_JobId
    AND
        folder.PARAMID = " + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamFolder).ToString() + @"
    AND
        folder.GROUPING = server.GROUPING
    GROUP BY folder.VALUE, OBJECT
END";

                                // Minimum available bytes divided by 1024*1024 gives megabytes, so
                                // 536870912 bytes becomes 512. TYPE is again the first column,
                                // which the merge loop reads by position.
                                queryText[2] = @"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID   + @"
    SET @pStartTime = CONVERT(DATETIME," + localStartTime + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName = '" + farmName + @"'

    -- NOTE: GROUPING -1 MEANS INDIVIDUALLY SELECTED SERVERS
    SELECT
        '<SERVER>' TYPE,
        server.VALUE SELECTION,
        MIN(MINMETRICVALUE)/(1024*1024) MIN_AVAIL_MEM
    FROM
        SDB_METRICS
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_METRIC ON FK_METRICID = PK_METRICID
            INNER JOIN LU_METRICCOUNTER ON FK_METRICCOUNTERID = PK_METRICCOUNTERID
                AND METRICCOUNTER = 'Available Bytes'
            INNER JOIN LU_OBJECT ON FK_OBJECTID = PK_OBJECTID
                AND OBJECT = 'Memory'
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS server ON SERVERNAME = VALUE AND PARAMID = "
            + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString() + @" AND FK_JOBID = @pk_JobId
    WHERE
        METRICUPDATETIME BETWEEN @pStartTime AND @pEndTime
    AND
        GROUPING = -1
    GROUP BY server.VALUE, OBJECT
    UNION
    SELECT
        '<FOLDER>' TYPE,
        folder.VALUE SELECTION,
        MIN(MINMETRICVALUE)/(1024*1024) MIN_AVAIL_MEM
    FROM
        SDB_METRICS
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_METRIC ON FK_METRICID = PK_METRICID
            INNER JOIN LU_METRICCOUNTER ON FK_METRICCOUNTERID = PK_METRICCOUNTERID
                AND METRICCOUNTER = 'Available Bytes'
            INNER JOIN LU_OBJECT ON FK_OBJECTID = PK_OBJECTID
                AND OBJECT = 'Memory'
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS server ON SERVERNAME = VALUE AND PARAMID = "
            + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString() + @" AND FK_JOBID = @pk_JobId,
        RPT_PARAMETERS folder
    WHERE
        METRICUPDATETIME BETWEEN @pStartTime AND @pEndTime
    AND
        folder.FK_JOBID = @pk_JobId
    AND
        folder.PARAMID = " + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamFolder).ToString() + @"
    AND
        folder.GROUPING = server.GROUPING
    GROUP BY folder.VALUE, OBJECT
END";
                                // Peak sessions count connected plus disconnected users. Besides
                                // samples inside the range, each server's last sample at or before
                                // the start time is included, so the session state in effect when
                                // the range begins also counts towards the maximum.
                                queryText[3] = @"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID + @"
    SET @pStartTime = CONVERT(DATETIME," + localStartTime + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName = '" + farmName + @"'

    SELECT
        '<SERVER>' TYPE,
        server.VALUE SELECTION,
        MAX(CONNECTED+DISCONNECTED) MAXCONCURRENT
    FROM
        SDB_CONNECTIONHISTORY main
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS server ON VALUE = SERVERNAME AND PARAMID = "
            + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString() + @" AND FK_JOBID = @pk_JobId,
        RPT_PARAMETERS folder
    WHERE
    (
        (TIMESTAMP > @pStartTime AND TIMESTAMP <= @pEndTime)
    OR
        TIMESTAMP = (
            SELECT MAX(TIMESTAMP)
            FROM
                SDB_CONNECTIONHISTORY
            WHERE
                FK_SERVERID = main.FK_SERVERID
            AND
                TIMESTAMP <= @pStartTime
        )
    )
    AND
        folder.FK_JOBID = @pk_JobId
    AND
        server.GROUPING = -1
    GROUP BY server.VALUE
    UNION
    SELECT
        '<FOLDER>' TYPE,
        folder.VALUE SELECTION,
        MAX(CONNECTED+DISCONNECTED) MAXCONCURRENT
    FROM
        SDB_CONNECTIONHISTORY main
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS server ON VALUE = SERVERNAME AND PARAMID = "
            + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString() + @" AND FK_JOBID = @pk_JobId,
        RPT_PARAMETERS folder
    WHERE
    (
        (TIMESTAMP > @pStartTime AND TIMESTAMP <= @pEndTime)
    OR
        TIMESTAMP = (
            SELECT MAX(TIMESTAMP)
            FROM
                SDB_CONNECTIONHISTORY
            WHERE
                FK_SERVERID = main.FK_SERVERID
            AND
                TIMESTAMP <= @pStartTime
        )
    )
    AND
        folder.FK_JOBID = @pk_JobId
    AND
        folder.PARAMID = " + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamFolder).ToString() + @"
    AND
        folder.GROUPING = server.GROUPING
    GROUP BY folder.VALUE
    END";
                                // We deliberately get the heavy user figures ungrouped
                                // We always show the top N regardless of what the order parameter was
                                queryText[4] = @"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID + @"
    SET @pStartTime = CONVERT(DATETIME," + localStartTime + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName = '" + farmName + @"'

    SELECT
        server.VALUE SERVER,
        AVG(MEANMETRICVALUE) AVERAGE_CPU
    FROM
        SDB_METRICS
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_METRIC ON FK_METRICID = PK_METRICID
            INNER JOIN LU_METRICCOUNTER ON FK_METRICCOUNTERID = PK_METRICCOUNTERID
                AND METRICCOUNTER = '% Processor Time'
            INNER JOIN LU_OBJECT ON FK_OBJECTID = PK_OBJECTID
                AND OBJECT = 'Processor'
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS server ON SERVERNAME = VALUE AND PARAMID = "
            + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString() + @" AND FK_JOBID = @pk_JobId
    WHERE
        METRICUPDATETIME BETWEEN @pStartTime AND @pEndTime

GROUP BY server.VALUE, OBJECT
END";
                                // Per-server minimum memory in megabytes over the range with no
                                // grouping filter, feeding the heavy-user memory table.
                                queryText[5] = @"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID + @"
    SET @pStartTime = CONVERT(DATETIME," + localStartTime + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName = '" + farmName + @"'

    SELECT
        server.VALUE SERVER,
        MIN(MINMETRICVALUE)/(1024*1024) MIN_AVAIL_MEM
    FROM
        SDB_METRICS
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_METRIC ON FK_METRICID = PK_METRICID
            INNER JOIN LU_METRICCOUNTER ON FK_METRICCOUNTERID = PK_METRICCOUNTERID
                AND METRICCOUNTER = 'Available Bytes'
            INNER JOIN LU_OBJECT ON FK_OBJECTID = PK_OBJECTID
                AND OBJECT = 'Memory'
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS server ON SERVERNAME = VALUE AND PARAMID = "
            + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString() + @" AND FK_JOBID = @pk_JobId
    WHERE
        METRICUPDATETIME BETWEEN @pStartTime AND @pEndTime
    GROUP BY server.VALUE, OBJECT
END";
                                // Per-server peak sessions, using the same start-time rule as slot
                                // 3 and no grouping, feeding the heavy-user sessions table.
                                queryText[6] = @"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID + @"
    SET @pStartTime = CONVERT(DATETIME," + localStartTime + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName = '" + farmName + @"'

    SELECT
        server.VALUE SERVER,
        MAX(CONNECTED+DISCONNECTED) MAXCONCURRENT
    FROM
        SDB_CONNECTIONHISTORY main
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS server ON VALUE = SERVERNAME AND PARAMID = "
            + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString() + @" AND FK_JOBID = @pk_JobId,
        RPT_PARAMETERS folder
    WHERE
    (
        (TIMESTAMP > @pStartTime AND TIMESTAMP <= @pEndTime)
    OR
        TIMESTAMP = (
            SELECT MAX(TIMESTAMP)
            FROM
                SDB_CONNECTIONHISTORY
            WHERE
                FK_SERVERID = main.FK_SERVERID
            AND
                TIMESTAMP <= @pStartTime
        )
    )
    GROUP BY server.VALUE

END";
                                break;

                            case ReportLib.DBMSInfo.DatabaseTypeEnum.Oracle7:
                            case ReportLib.DBMSInfo.DatabaseTypeEnum.Oracle8:
                            case ReportLib.DBMSInfo.DatabaseTypeEnum.Oracle9:
                                // For Oracle the start time is formatted even when it is
                                // DateTime.MinValue, and both ends go straight into the query text
                                // as TO_DATE calls instead of variables.
                                localStartTime = "TO_DATE('" +
                                    ReportFormatting.SQLDate(startTime.ToUniversalTime()) +"','YYYY-mM-dD hH24:mI:sS')";
                                string filteredEndTime = "TO_DATE('" +
                                    ReportFormatting.SQLDate(endTime.ToUniversalTime()) +"','YYYY-mM-dD hH24:mI:sS')";

                                // The Oracle forms write the joins as comma lists with the
                                // conditions in WHERE, and each keeps the output columns of its
                                // T-SQL counterpart so one merge routine serves both dialects.
                                queryText[0] = @"
    SELECT
        MIN(METRICUPDATETIME) STARTTIME
    FROM
        SDB_METRICS,
        LU_SERVER,
        LU_SERVERNAME,
        LU_METRIC,
        LU_METRICCOUNTER,
        LU_OBJECT,
        LU_FARMNAME,
        RPT_PARAMETERS server
    WHERE
        FK_SERVERID = PK_SERVERID
    AND
        FK_SERVERNAMEID = PK_SERVERNAMEID
    AND
        FK_METRICID = PK_METRICID
    AND
        FK_METRICCOUNTERID = PK_METRICCOUNTERID
    AND
        METRICCOUNTER = '% Processor Time'
    AND
        FK_OBJECTID = PK_OBJECTID
    AND
        OBJECT = 'Processor'
    AND
        FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = '" + farmName + @"'
    AND
        SERVERNAME = VALUE AND PARAMID = " + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString()
    + @" AND FK_JOBID = " +m_jobID.ToString() + @"
";

                                queryText[1] = @"
    SELECT
        '<SERVER>' TYPE,
        server.VALUE SELECTION,
        AVG(MEANMETRICVALUE) AVERAGE_CPU
    FROM
        SDB_METRICS,
        LU_SERVER,
        LU_SERVERNAME,
        LU_METRIC,
        LU_METRICCOUNTER,
        LU_OBJECT,
        LU_FARMNAME,
        RPT_PARAMETERS server
    WHERE
        FK_SERVERID = PK_SERVERID
    AND
        FK_SERVERNAMEID = PK_SERVERNAMEID
    AND
        FK_METRICID = PK_METRICID
    AND
        FK_METRICCOUNTERID = PK_METRICCOUNTERID
    AND
        METRICCOUNTER = '% Processor Time'
    AND
        FK_OBJECTID = PK_OBJECTID
    AND
        OBJECT = 'Processor'
    AND
        FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = '" + farmName + @"'
    AND
        SERVERNAME = VALUE AND PARAMID = " + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString()
    + @" AND FK_JOBID = " +m_jobID.ToString() + @"
    AND
        METRICUPDATETIME BETWEEN " + localStartTime + @" AND " + filteredEndTime + @"
    AND
        GROUPING = -1
    GROUP BY server.VALUE, OBJECT
    UNION
    SELECT
        '<FOLDER>' TYPE,
        folder.Value SELECTION,
        AVG(MEANMETRICVALUE) AVERAGE_CPU
    FROM
        SDB_METRICS,
        LU_SERVER,
        LU_SERVERNAME,
        LU_METRIC,
        LU_METRICCOUNTER,
        LU_OBJECT,
        LU_FARMNAME,
        RPT_PARAMETERS server,
        RPT_PARAMETERS folder
    WHERE
        FK_SERVERID = PK_SERVERID
    AND
        FK_SERVERNAMEID = PK_SERVERNAMEID
    AND
        FK_METRICID = PK_METRICID
    AND
        FK_METRICCOUNTERID = PK_METRICCOUNTERID
    AND
        METRICCOUNTER = '% Processor Time'
    AND
        FK_OBJECTID = PK_OBJECTID
    AND
        OBJECT = 'Processor'
    AND
        FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = '" + farmName + @"'
    AND
        SERVERNAME = server.VALUE AND server.PARAMID = " + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString()
    + @" AND server.FK_JOBID = " +m_jobID.ToString() + @"
    AND
        METRICUPDATETIME BETWEEN " + localStartTime + @" AND " + filteredEndTime + @"
    AND
        folder.FK_JOBID = " +m_jobID.ToString() + @"
    AND
        folder.PARAMID = " + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamFolder).ToString()
    + @"
    AND
        folder.GROUPING = server.GROUPING
    GROUP BY folder.VALUE, OBJECT
";

                                queryText[2] = @"
    SELECT
        '<SERVER>' TYPE,
        server.VALUE SELECTION,
        MIN(MINMETRICVALUE)/(1024*1024) MIN_AVAIL_MEM
    FROM
        SDB_METRICS,
        LU_SERVER,
        LU_SERVERNAME,
        LU_METRIC,
        LU_METRICCOUNTER,
        LU_OBJECT,
        LU_FARMNAME,
        RPT_PARAMETERS server
    WHERE
        FK_SERVERID = PK_SERVERID
    AND
        FK_SERVERNAMEID = PK_SERVERNAMEID
    AND
        FK_METRICID = PK_METRICID
    AND
        FK_METRICCOUNTERID = PK_METRICCOUNTERID
    AND
        METRICCOUNTER = 'Available Bytes'
    AND
        FK_OBJECTID = PK_OBJECTID
    AND
        OBJECT = 'Memory'
    AND
        FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = '" + farmName + @"'
    AND
        SERVERNAME = server.VALUE AND server.PARAMID = " + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString()
    + @" AND server.FK_JOBID = " +m_jobID.ToString() + @"
    AND
        METRICUPDATETIME BETWEEN " + localStartTime + @" AND " + filteredEndTime + @"
    AND
        GROUPING = -1
    GROUP BY server.VALUE, OBJECT
    UNION
    SELECT
        '<FOLDER>' TYPE,
        folder.Value SELECTION,
        MIN(MINMETRICVALUE)/(1024*1024) MIN_AVAIL_MEM
    FROM
        SDB_METRICS,
        LU_SERVER,
        LU_SERVERNAME,
        LU_METRIC,
        LU_METRICCOUNTER,
        LU_OBJECT,
        LU_FARMNAME,
        RPT_PARAMETERS server,
        RPT_PARAMETERS folder
    WHERE
        FK_SERVERID = PK_SERVERID
    AND
        FK_SERVERNAMEID = PK_SERVERNAMEID
    AND
        FK_METRICID = PK_METRICID
    AND
        FK_METRICCOUNTERID = PK_METRICCOUNTERID
    AND
        METRICCOUNTER = 'Available Bytes'
    AND
        FK_OBJECTID = PK_OBJECTID
    AND
        OBJECT = 'Memory'
    AND
        FK_FARMNAMEID = PK_FARMNAMEID
    AND
        FARMNAME = '" + farmName + @"'
    AND
        SERVERNAME = server.VALUE
    AND
        server.PARAMID = " + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString() + @" AND server.FK_JOBID = " +m_jobID.ToString() + @"
    AND
        METRICUPDATETIME BETWEEN " + localStartTime + @" AND " + filteredEndTime + @"
    AND
        folder.FK_JOBID = " +m_jobID.ToString() + @"
    AND
        folder.PARAMID = " + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamFolder).ToString()
    + @"
    AND
        folder.GROUPING = server.GROUPING
    GROUP BY folder.VALUE, OBJECT
";
                                // As in the T-SQL form, the OR branch adds each server's latest
                                // sample at or before the start time to those inside the range.
                                queryText[3] = @"
    SELECT
        '<SERVER>' TYPE,
        server.VALUE SELECTION,
        MAX(CONNECTED+DISCONNECTED) MAXCONCURRENT
    FROM
        SDB_CONNECTIONHISTORY main,
        LU_SERVER,
        LU_SERVERNAME,
        LU_FARMNAME,
        RPT_PARAMETERS server,
        RPT_PARAMETERS folder
    WHERE
        FK_SERVERID = PK_SERVERID
    AND
        FK_SERVERNAMEID = PK_SERVERNAMEID
    AND
        FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = '" + farmName + @"'
    AND
        server.VALUE = SERVERNAME
    AND
        server.PARAMID = " + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString()
    + @"
    AND
        server.FK_JOBID = " + m_jobID.ToString() + @"
    AND
    (
        (TIMESTAMP > " + localStartTime + @"  AND TIMESTAMP <= " + filteredEndTime + @")
    OR
        TIMESTAMP = (
            SELECT MAX(TIMESTAMP)
            FROM
                SDB_CONNECTIONHISTORY
            WHERE
                FK_SERVERID = main.FK_SERVERID
            AND
                TIMESTAMP <= " + localStartTime + @"
        )
    )
    AND
        folder.FK_JOBID = " + m_jobID.ToString() + @"
    AND
        server.GROUPING = -1
    GROUP BY server.VALUE
    UNION
    SELECT
        '<FOLDER>' TYPE,
        folder.VALUE SELECTION,
        MAX(CONNECTED+DISCONNECTED) MAXCONCURRENT
    FROM
        SDB_CONNECTIONHISTORY main,
        LU_SERVER,
        LU_SERVERNAME,
        LU_FARMNAME,
        RPT_PARAMETERS server,
        RPT_PARAMETERS folder
    WHERE
        FK_SERVERID = PK_SERVERID
    AND
        FK_SERVERNAMEID = PK_SERVERNAMEID
    AND
        FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = '" + farmName + @"'
    AND
        server.VALUE = SERVERNAME
    AND
        server.PARAMID = " + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString()
    + @"
    AND
        server.FK_JOBID = " + m_jobID.ToString() + @"
    AND
    (
        (TIMESTAMP > " + localStartTime + @"  AND TIMESTAMP <= " + filteredEndTime + @")
    OR
        TIMESTAMP = (
            SELECT MAX(TIMESTAMP)
            FROM
                SDB_CONNECTIONHISTORY
            WHERE
                FK_SERVERID = main.FK_SERVERID
            AND
                TIMESTAMP <= " + localStartTime + @"
        )
    )
    AND
        folder.FK_JOBID = " + m_jobID.ToString() + @"
    AND
        folder.PARAMID = " + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamFolder).ToString()  + @"
    AND
        folder.GROUPING = server.GROUPING
    GROUP BY folder.VALUE
";
                                // Slots 4 to 6 return per-server figures with no grouping,
                                // matching the T-SQL slots 4 to 6.
                                queryText[4] = @"
    SELECT
        server.VALUE SERVER,
        AVG(MEANMETRICVALUE) AVERAGE_CPU
    FROM
        SDB_METRICS,
        LU_SERVER,
        LU_SERVERNAME,
        LU_METRIC,
        LU_METRICCOUNTER,
        LU_OBJECT,
        LU_FARMNAME,
        RPT_PARAMETERS server
    WHERE
        FK_SERVERID = PK_SERVERID
    AND
        FK_SERVERNAMEID = PK_SERVERNAMEID
    AND
        FK_METRICID = PK_METRICID
    AND
        FK_METRICCOUNTERID = PK_METRICCOUNTERID
    AND
        METRICCOUNTER = '% Processor Time'
    AND
        FK_OBJECTID = PK_OBJECTID
    AND
         OBJECT = 'Processor'
    AND
        FK_FARMNAMEID = PK_FARMNAMEID
    AND
        FARMNAME = '" + farmName + @"'
    AND
        SERVERNAME = server.VALUE
    AND
        server.PARAMID = " + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString()
    + @"
    AND
        server.FK_JOBID = " + m_jobID.ToString() + @"
    AND
        METRICUPDATETIME BETWEEN " + localStartTime + @" AND " + filteredEndTime + @"
GROUP BY server.VALUE, OBJECT
";
                                queryText[5] = @"
    SELECT
        server.VALUE SERVER,
        MIN(MINMETRICVALUE)/(1024*1024) MIN_AVAIL_MEM
    FROM
        SDB_METRICS,
        LU_SERVER,
        LU_SERVERNAME,
        LU_METRIC,
        LU_METRICCOUNTER,
        LU_OBJECT,
        LU_FARMNAME,
        RPT_PARAMETERS server
    WHERE
        FK_SERVERID = PK_SERVERID
    AND
        FK_SERVERNAMEID = PK_SERVERNAMEID
    AND
        FK_METRICID = PK_METRICID
    AND
        FK_METRICCOUNTERID = PK_METRICCOUNTERID
    AND
        METRICCOUNTER = 'Available Bytes'
    AND
        FK_OBJECTID = PK_OBJECTID
    AND
        OBJECT = 'Memory'
    AND
        FK_FARMNAMEID = PK_FARMNAMEID
    AND
        FARMNAME = '" + farmName + @"'
    AND
        SERVERNAME = server.VALUE
    AND
        server.PARAMID = " + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString()
    + @"
    AND
        server.FK_JOBID = " + m_jobID.ToString() + @"
    AND
        METRICUPDATETIME BETWEEN " + localStartTime + @" AND " + filteredEndTime + @"
    GROUP BY server.VALUE, OBJECT
";
                                queryText[6] = @"
    SELECT
        server.VALUE SERVER,
        MAX(CONNECTED+DISCONNECTED) MAXCONCURRENT
    FROM
        SDB_CONNECTIONHISTORY main,
        LU_SERVER,
        LU_SERVERNAME,
        LU_FARMNAME,
        RPT_PARAMETERS server,
        RPT_PARAMETERS folder
    WHERE
        FK_SERVERID = PK_SERVERID
    AND
        FK_SERVERNAMEID = PK_SERVERNAMEID
    AND
        FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = '" + farmName + @"'
    AND
        server.VALUE = SERVERNAME
    AND
        server.PARAMID = " + ((int)ReportFormatParameterInfo.ParameterIDValue.ParamServer).ToString()
    + @"
    AND
        server.FK_JOBID = " + m_jobID.ToString() + @"
    AND
    (
        (TIMESTAMP > " + localStartTime + @"  AND TIMESTAMP <= " + filteredEndTime + @")
    OR
        TIMESTAMP = (
            SELECT MAX(TIMESTAMP)
            FROM
                SDB_CONNECTIONHISTORY
            WHERE
                FK_SERVERID = main.FK_SERVERID
            AND
                TIMESTAMP <= " + localStartTime + @"
        )
    )
    GROUP BY server.VALUE
";
                                break;
                        }

                        // All query results land in this scratch DataSet first; only tables built
                        // from it reach the caller's resultDataSet.
                        tempDataSet = new DataSet();

                        try
                        {
                            // One adapter is reused by swapping its command text; a CommandTimeout
                            // of 0 removes the time limit, so long queries are waited for.
                            adapter = new OleDbDataAdapter(queryText[1], m_connection);
                            adapter.SelectCommand.CommandTimeout = 0;
                            adapter.Fill(tempDataSet, dataSetNames[0]);
                            adapter.SelectCommand.CommandText = queryText[2];
                            adapter.Fill(tempDataSet, dataSetNames[1]);
                            adapter.SelectCommand.CommandText = queryText[3];
                            adapter.Fill(tempDataSet, dataSetNames[2]);
                            adapter.SelectCommand.CommandText = queryText[4];
                            adapter.Fill(tempDataSet, dataSetNames[3]);
                            adapter.SelectCommand.CommandText = queryText[5];
                            adapter.Fill(tempDataSet, dataSetNames[4]);
                            adapter.SelectCommand.CommandText = queryText[6];
                            adapter.Fill(tempDataSet, dataSetNames[5]);
                            // The earliest-sample query runs only when the caller asked for the
                            // whole history; its result sets startTime near the end of the method.
                            if(startTime == DateTime.MinValue)
                            {
                                adapter.SelectCommand.CommandText = queryText[0];
                                adapter.Fill(tempDataSet, "MinStartTime");
                            }
                        }
                        catch (Exception e)
                        {
                            // Logged and rethrown like the insert errors, so the outer handler
                            // does not log it twice.
                            m_caughtException = e;
                            m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery");
                            m_exceptionMsg += "\n"+e.Message;
                            m_report.LogError(m_exceptionMsg);
                            throw;
                        }
                        cpu = tempDataSet.Tables["Percent CPU"];
                        mem = tempDataSet.Tables["Min Available Memory"];
                        sessions = tempDataSet.Tables["Max Concurrent Sessions"];
                        // With neither CPU nor memory rows the warning sets m_exceptionMsg, so the
                        // heavy-user tables below are still built but the final step clears them
                        // and returns the Error table alone.
                        if (cpu.Rows.Count == 0 && mem.Rows.Count == 0)
                        {
                            m_exceptionMsg = Resources.GetString("ErrorNoDataToReport");
                            m_report.LogWarning(m_exceptionMsg);
                        }
                        else
                        {
                            // We must transpose the _new_ server and folder values
                            DataTable CPUandMemory = new DataTable("CPUMemoryUse");
                            // Column positions 0 to 4 are Type, Selection, AverageCPU,
                            // MinimumMemory and MaxConcurrentSessions; the sort below treats the
                            // numeric value of orderBy as one of these positions.
                            int ColNum1 = CPUandMemory.Columns.IndexOf(CPUandMemory.Columns.Add("Type", typeof(string)));
                            int ColNum2 = CPUandMemory.Columns.IndexOf(CPUandMemory.Columns.Add("Selection", typeof(string)));
                            int ColNum3 = CPUandMemory.Columns.IndexOf(CPUandMemory.Columns.Add("AverageCPU", typeof(Double)));
                            int ColNum4 = CPUandMemory.Columns.IndexOf(CPUandMemory.Columns.Add("MinimumMemory", typeof(Double)));
                            int ColNum5 = CPUandMemory.Columns.IndexOf(CPUandMemory.Columns.Add("MaxConcurrentSessions", typeof(Int32)));

                            // finalTable copies the still-empty schema and joins the result at
                            // once; rows are built in CPUandMemory and imported into finalTable in
                            // sorted order afterwards.
                            DataTable finalTable  = CPUandMemory.Copy();

                            resultDataSet.Tables.Add(finalTable);
                            DataRow newRow;
                            foreach (DataRow row in cpu.Rows)
                            {
                                newRow = CPUandMemory.NewRow();
                                CPUandMemory.Rows.Add(newRow);

                                // -1 marks a figure with no data; memory and sessions stay at -1
                                // unless the later loops find a match.
                                newRow[ColNum4] = -1;
                                newRow[ColNum5] = -1;

                                newRow[ColNum1] = row["TYPE"];
                                if(newRow[ColNum1].Equals("<SERVER>"))
                                {
                                    string serverName = row["SELECTION"].ToString();
                                    // Server rows get their folder prefix from the servers map, so
                                    // "B" with folder "F/" becomes "F/B"; folder rows keep the
                                    // name as returned. A name missing from the map yields null,
                                    // and concatenation then leaves the bare name.
                                    newRow[ColNum2] = servers[serverName] + serverName;
                                }
                                else
                                {
                                    newRow[ColNum2] = row["SELECTION"];
                                }
                                newRow[ColNum3]                           = row["AVERAGE_CPU"];
                            }
                            // At the end of this loop we have a table with server (or folder) name / cpu use
                            foreach (DataRow rowMem in mem.Rows)
                            {
                                string serverNew = rowMem["SELECTION"].ToString();
                                // rowMem[ColNum1] reads column 0 of the memory row by position,
                                // which is TYPE because the memory query lists TYPE first.
                                if(rowMem[ColNum1].Equals("<SERVER>"))
                                        serverNew = servers[serverNew] + serverNew;
                                
                                // Matching on the full prefixed name joins the memory figure to
                                // the CPU row built for the same server or folder; only the first
                                // match is updated.
                                string selectStm  = "SELECTION = '" + serverNew + "'";
                                DataRow[] matchingRow = CPUandMemory.Select(selectStm);
                                if(null != matchingRow && matchingRow.Length > 0)
                                {
                                    matchingRow[0][ColNum4]      = rowMem["MIN_AVAIL_MEM"];
                                }
                                else
                                {
                                    // A server or folder with memory data but no CPU data gets a
                                    // new row with CPU and sessions at -1.
                                    newRow = CPUandMemory.NewRow();
                                    CPUandMemory.Rows.Add(newRow);
                                    newRow[ColNum1] = rowMem["TYPE"];
                                    newRow[ColNum2] = serverNew;
                                    newRow[ColNum3] = -1;
                                    newRow[ColNum5] = -1;
                                    newRow[ColNum4]  = rowMem["MIN_AVAIL_MEM"];
                                }
                            }
                            foreach (DataRow rowSess in sessions.Rows)
                            {
                                string server1New = rowSess["SELECTION"].ToString();
                                if(rowSess[ColNum1].Equals("<SERVER>"))
                                {
                                    // Same prefixing as in the CPU loop, so session rows match on
                                    // identical names.
                                    server1New = servers[server1New] + server1New;
                                }
                                DataRow matchingRow;
                                string selectStm1  = "SELECTION = '" + server1New + "'";
                                DataRow[] matchingRows = CPUandMemory.Select(selectStm1);
                                if(null != matchingRows && matchingRows.Length > 0)
                                {
                                    matchingRow = matchingRows[0];
                                }
                                else
                                {
                                    matchingRow = CPUandMemory.NewRow();
                                    CPUandMemory.Rows.Add(matchingRow);
                                    matchingRow[ColNum1] = rowSess["TYPE"];
                                    matchingRow[ColNum2] = server1New;
                                    matchingRow[ColNum3] = -1;
                                    matchingRow[ColNum4] = -1;
                                }

                                // A null session peak is stored as 0 rather than left at -1.
                                if(rowSess["MAXCONCURRENT"] == DBNull.Value)
                                {
                                    matchingRow[ColNum5] = 0;
                                }
                                else
                                {
                                    matchingRow[ColNum5] = rowSess["MAXCONCURRENT"];
                                }
                            }

                            // Memory and selection name sort ascending, putting the lowest free
                            // memory or the first name on top; CPU and sessions sort descending,
                            // busiest first.
                            string theSortOrder = "DESC";
                            if (orderBy == OrderByEnum.MemEnum ||
                                orderBy == OrderByEnum.SelectionEnum)
                                theSortOrder = "ASC";
                            else
                                theSortOrder = "DESC";

                            // The cast uses orderBy's numeric value as a column position in
                            // CPUandMemory, so the enum members must follow the column order set
                            // above; a value of 3 would sort on MinimumMemory.
                            string sortString = CPUandMemory.Columns[(int)orderBy].ColumnName + " " + theSortOrder;
                            // An empty filter returns every row in sort order, and ImportRow
                            // copies each into finalTable in that order.
                            foreach (DataRow row in CPUandMemory.Select("", sortString))
                            {
                                finalTable.ImportRow(row);
                            }
                            // Marks the imported rows as unchanged before the scratch table is
                            // disposed.
                            finalTable.AcceptChanges();
                            
                            CPUandMemory.Dispose();
                            CPUandMemory = null;
                        }

                        // Regardless of whether there are some CPU/memory rows or not
                        // we should check the heavy user rows
                        heavyCPU        = tempDataSet.Tables["Heavy Percent CPU"];
                        // The heavy-user tables are built even when the CPU and memory check above
                        // failed; their rows are per server, without folders.
                        heavyMem        = tempDataSet.Tables["Heavy Min Available Memory"];
                        heavySessions   = tempDataSet.Tables["Heavy Max Concurrent Sessions"];

                        // We must transpose the _new_ server and folder values
                        tempTable         = new DataTable("CPUMemoryUse");
                        // tempTable gathers all three heavy-user figures per server in columns
                        // Server, AverageCPU, MinimumMemory and MaxConcurrentSessions, with -1
                        // again marking a missing figure.
                        int HColNum1       = tempTable.Columns.IndexOf(tempTable.Columns.Add("Server", typeof(string)));
                        int HColNum2       = tempTable.Columns.IndexOf(tempTable.Columns.Add("AverageCPU", typeof(Double)));
                        int HColNum3       = tempTable.Columns.IndexOf(tempTable.Columns.Add("MinimumMemory", typeof(Double)));
                        int HColNum4       = tempTable.Columns.IndexOf(tempTable.Columns.Add("MaxConcurrentSessions", typeof(Int32)));

                        // Three empty copies of the schema named CPU, Memory and MaxConcurrent
                        // join the result now and later receive the top rows for one figure each.
                        DataTable heavyCPUandMem            = tempTable.Copy();
                        heavyCPUandMem.TableName = "CPU";
                        DataTable heavyCPUandMemTemp0       = tempTable.Copy();
                        heavyCPUandMemTemp0.TableName = "Memory";
                        DataTable heavyCPUandMemTemp1       = tempTable.Copy();
                        heavyCPUandMemTemp1.TableName = "MaxConcurrent";

                        resultDataSet.Tables.Add(heavyCPUandMem);
                        resultDataSet.Tables.Add(heavyCPUandMemTemp0);
                        resultDataSet.Tables.Add(heavyCPUandMemTemp1);

                        DataRow heavyRow;

                        foreach (DataRow row in heavyCPU.Rows)
                        {
                            heavyRow = tempTable.NewRow();
                            tempTable.Rows.Add(heavyRow);

                            heavyRow[HColNum1] = row["SERVER"];
                            heavyRow[HColNum2] = row["AVERAGE_CPU"];
                            heavyRow[HColNum3] = -1;
                            heavyRow[HColNum4] = -1;
                        }
                        // At the end of this loop we have a table with server (or folder) name / cpu use
                        foreach (DataRow rowMem in heavyMem.Rows)
                        {
                            // Rows merge on the bare server name, since these queries return no
                            // folder prefix; an unmatched server gets a new row with CPU and
                            // sessions at -1.
                            string serverNew1 = "SERVER = '" + rowMem["SERVER"] +"'";
                            DataRow matchingRow;
                            DataRow[] matchingRows = tempTable.Select(serverNew1);
                            if(null != matchingRows && matchingRows.Length > 0)
                            {
                                matchingRow = matchingRows[0];
                            }
                            else
                            {
                                matchingRow = tempTable.NewRow();
                                tempTable.Rows.Add(matchingRow);
                                matchingRow[HColNum1] = rowMem["SERVER"];
                                matchingRow[HColNum2] = -1;
                                matchingRow[HColNum4] = -1;
                            }
                            // Written for matched and new rows alike, so every server in the
                            // memory results ends up with its figure.
                            matchingRow[HColNum3] = rowMem["MIN_AVAIL_MEM"];
                        }
                        foreach (DataRow rowSess in heavySessions.Rows)
                        {
                            string serverNew2   = "SERVER = '" + rowSess["SERVER"] + "'";
                            DataRow matchingRow;
                            DataRow[] matchingRows = tempTable.Select(serverNew2);
                            if(null != matchingRows && matchingRows.Length > 0)
                            {
                                matchingRow = matchingRows[0];
                            }
                            else
                            {
                                matchingRow = tempTable.NewRow();
                                tempTable.Rows.Add(matchingRow);
                                matchingRow[HColNum1] = rowSess["SERVER"];
                                matchingRow[HColNum2] = -1;
                                matchingRow[HColNum3] = -1;
                            }
                            // The peak is copied as it is; a null stays null, and the ">= 0"
                            // filter below leaves such a row out.
                            matchingRow[HColNum4] = rowSess["MAXCONCURRENT"];
                        }
                        // Order desc by CPU - then mem and then concurrent sessions
                        string theCPUSortOrder = "AverageCPU DESC";
                        // The ">= 0" filter drops servers whose CPU is still the -1 placeholder,
                        // so only servers with data compete for the top N.
                        string theCPUSelectStm = "AverageCPU >= 0";
                        int count = 0;
                        foreach (DataRow row in tempTable.Select(theCPUSelectStm, theCPUSortOrder))
                        {
                            heavyCPUandMem.ImportRow(row);
                            // The loop stops after topN rows. If topN is zero or negative, ++count
                            // never equals it, so every qualifying row is copied; topN 0 gives
                            // count 1, 2, 3 and no break.
                            if(++count == topN)
                            {
                                count = 0;
                                break;
                            }
                        }
                        heavyCPUandMem.AcceptChanges();
                        // Memory ranks ascending, so the servers with the least free memory come
                        // first, under the same topN rule.
                        theCPUSortOrder = "MinimumMemory ASC";
                        theCPUSelectStm = "MinimumMemory >= 0";
                        count = 0;
                        foreach (DataRow row in tempTable.Select(theCPUSelectStm, theCPUSortOrder))
                        {
                            heavyCPUandMemTemp0.ImportRow(row);
                            if(++count == topN)
                            {
                                count = 0;
                                break;
                            }
                        }
                        heavyCPUandMemTemp0.AcceptChanges();
                        // Sessions rank descending, busiest first, under the same topN rule.
                        theCPUSortOrder = "MaxConcurrentSessions DESC";
                        theCPUSelectStm = "MaxConcurrentSessions >= 0";
                        count = 0;
                        foreach (DataRow row in tempTable.Select(theCPUSelectStm, theCPUSortOrder))
                        {
                            heavyCPUandMemTemp1.ImportRow(row);
                            if(++count == topN)
                            {
                                count = 0;
                                break;
                            }
                        }
                        heavyCPUandMemTemp1.AcceptChanges();

                        if(showNodataServers)
                        {
                            // Which lines in tempTable have no data?
                            DataTable nodataTable = new DataTable("nodata-servers");
                            nodataTable.Columns.Add("Server", typeof(string));
                            // A server lands in the no-data list when any one of its three figures
                            // is still the -1 placeholder; each appears once, in name order.
                            string selectforNodata             = "AverageCPU = -1 OR MinimumMemory = -1 OR MaxConcurrentSessions = -1";
                            string sortorderForNoData          = "Server ASC";
                            foreach (DataRow row in tempTable.Select(selectforNodata, sortorderForNoData))
                            {
                                DataRow temp = nodataTable.NewRow();
                                temp[0] = row[HColNum1];
                                nodataTable.Rows.Add(temp);
                            }
                            // Added only when at least one server qualifies, so the result may
                            // lack this table.
                            if(nodataTable.Rows.Count > 0)
                            {
                                resultDataSet.Tables.Add(nodataTable);
                            }
                        }

                        if(showFolderContents)
                        {
                            // The folder contents gathered while writing the parameters become a
                            // table of folder names and server names, added only if it has rows.
                            DataTable fc = this.m_folderContents.ProduceTable(
                                        "FolderContents", "FolderName", "ServerNames");
                            if(fc.Rows.Count > 0)
                            {
                                resultDataSet.Tables.Add(fc);
                            }
                        }

                        // Applies only when the caller gave no start time. The MIN aggregate
                        // returns exactly one row, and a null there means no sample was found,
                        // which leaves startTime at MinValue.
                        if(startTime == DateTime.MinValue && tempDataSet.Tables.Contains("MinStartTime") && tempDataSet.Tables["MinStartTime"].Rows[0]["STARTTIME"] != DBNull.Value)
                        {
                            // A DateTime read back without a kind is treated as UTC by
                            // ToLocalTime, matching the UTC the queries used; the local result
                            // goes back to the caller through the ref parameter.
                            startTime = ((DateTime)tempDataSet.Tables["MinStartTime"].Rows[0]["STARTTIME"]).ToLocalTime();
                        }
                    }
                    catch (SystemException e)
                    {
                        // A null m_exceptionMsg means no inner handler has logged this exception;
                        // errors rethrown by those handlers already set it and are not logged
                        // again. Nothing is rethrown from here, so the method continues to the
                        // error-table step.
                        if (m_exceptionMsg == null)
                        {
                            m_caughtException = e;
                            m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                            m_report.LogError(m_exceptionMsg);
                        }
                    }
                }
            }
            
            // Need to trash the data table if an error exists (as
            // we do not want to show errors along with a partially
            // complete data table).
            if (null != m_exceptionMsg)
            {
                // Clearing removes finalTable, the three heavy-user tables and any optional tables
                // added above.
                resultDataSet.Tables.Clear();
                // The Error table holds the message in its first row and, when an exception was
                // caught, that exception's own message in a second row; LoadDataRow with true adds
                // each row already accepted.
                DataTable t = new DataTable("Error");
                t.Columns.Add("Text", System.Type.GetType("System.String"));
                DataRow newRow = t.NewRow();
                newRow["Text"] = m_exceptionMsg;
                t.LoadDataRow(newRow.ItemArray, true);
                if(m_caughtException != null)
                {
                    newRow = t.NewRow();
                    newRow["Text"] = m_caughtException.Message
                        ;
                    t.LoadDataRow(newRow.ItemArray, true);
                }
                resultDataSet.Tables.Add(t);
             }
        }
    }
}
