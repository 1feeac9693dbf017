/*
 * Builds the data for a server reboot report from an OLE DB database through three calls that
 * share one connection and one job ID, and must run in this order. CreateJob opens the connection,
 * checks the farm and registers a report job. SendParametersAndRunSQL stores the selected server
 * names under that job, runs a query chosen for the database type, and turns the event rows into a
 * rebooted-servers table and a down-for-the-whole-period table in the caller's DataSet. DeleteJob
 * removes the job and closes the connection. Errors are logged to the report and, when a message
 * was kept, returned as an "Error" table.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;

using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using OrderByEnum = ServerReboot.ServerReboot.OrderByEnum;
using static global::ServerReboot.ServerReboot;

namespace ServerReboot
{
	/// <summary>
	/// The Database class creates a DBMS object and opens a connection to the database
	/// </summary>
	public class Database
	{
        #region Private Members

        /// <summary>
        /// Connection string after DBMSInfo.DecryptConnectionString has been applied in the
        /// constructor; it is only read when CreateJob opens the connection.
        /// </summary>
        private string           m_connectionString;
        /// <summary>
        /// Report object that receives every logged error and warning from this class.
        /// </summary>
        private DataSetReportType       m_report;
        /// <summary>
        /// Opened by CreateJob and then reused by SendParametersAndRunSQL and DeleteJob; only
        /// DeleteJob closes it and sets it back to null.
        /// </summary>
        private OleDbConnection  m_connection;

        /// <summary>
        /// Job ID returned by the ReportCreateJob stored procedure. Zero means no job exists, and
        /// both SendParametersAndRunSQL and DeleteJob test for it.
        /// </summary>
        private int              m_jobID;

        /// <summary>
        /// Last exception caught by any method. When it is set, its message becomes a second row of
        /// the error table built at the end of SendParametersAndRunSQL.
        /// </summary>
        private Exception        m_caughtException;
        /// <summary>
        /// Message for the last error or warning that should reach the output. No method shown sets
        /// it back to null, so a message from CreateJob or an earlier call also makes
        /// SendParametersAndRunSQL return only the error table.
        /// </summary>
        private string           m_exceptionMsg;

        #endregion

		#region Constructor
		/// <summary>
		/// Constructor for Database class
		/// </summary>
        public Database (string connectionString, DataSetReportType report)
        {
            // The connection string is decrypted once here and not on each connect. The report is
            // kept so that every later method can log to it.
            m_connectionString = DBMSInfo.DecryptConnectionString (connectionString);
            m_report           = report;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Create a DBMS Job 
        /// </summary>
        public void CreateJob (string farm)
        {
            // Only SystemException is caught. The error is logged and kept in the fields rather
            // than thrown, so the caller must rely on m_jobID staying 0 to tell that the job was
            // not created.
            try
            {
                // Open connection to database
                //
                m_connection = new OleDbConnection (m_connectionString);
                // This connection stays open after the method returns, because the job's
                // parameters in the database are read later over the same connection.
                m_connection.Open ();
                
                // Check that the farm is held in the database
                //
                string farmName = null;
                // farmName is passed by ref so the lookup can return a farm name, which is used
                // only in the Error message below.
                DBMSInfo.FarmInDB farmInDB = DBMSInfo.IsFarmInDB (farm, m_connection, ref farmName);
                // Any result other than Yes logs the error and returns with m_jobID still 0.
                // SendParametersAndRunSQL then runs no query and DeleteJob only closes the
                // connection.
                if (farmInDB != DBMSInfo.FarmInDB.Present)
                {
                    string error = null;
                    // Each outcome maps to its own resource message. The default label shares the
                    // Error case, so any value not listed also reports "ErrorFarmInDBFailed".
                    switch (farmInDB)
                    {
                        case DBMSInfo.FarmInDB.UnsupportedSchema          : error = Resources.GetString ("ErrorDBBadSchemaVersion");                           break;
                        case DBMSInfo.FarmInDB.NotPresent                : error = Resources.GetString ("ErrorFarmNotInDB");                                  break;
                        case DBMSInfo.FarmInDB.NotSummaryDB           : error = Resources.GetString ("ErrorNotSummaryDB");                                 break;
                        default:
                        // Only this message is formatted with the farm name, so its resource text
                        // is expected to hold a {0} placeholder.
                        case DBMSInfo.FarmInDB.Error                  : error = Resources.GetString ("ErrorFarmInDBFailed");                  error = String.Format(error, farmName); break;                        
                    }
                    // The message is logged but not stored in m_exceptionMsg. A missing farm
                    // therefore leaves the result DataSet untouched instead of adding an error
                    // table.
                    m_report.LogError (error);
                    return;
                }

                // The user, machine, process ID and report name are stored with the job, which
                // lets a job row be matched to the process that created it.
                string userName     = Environment.UserName;
                string machine      = Environment.MachineName;
                int    procID       = System.Diagnostics.Process.GetCurrentProcess ().Id;
                string reportName   = Resources.GetString ("ReportName");

                // Create the report job
                //
                OleDbCommand createJobCmd = new OleDbCommand ("ReportCreateJob", m_connection);

                // ReportCreateJob is run as a stored procedure. Its return value carries the new
                // job ID, so the ReturnValue parameter is added before the inputs.
                createJobCmd.CommandType = CommandType.StoredProcedure;

                OleDbParameter parameter;

                parameter                = createJobCmd.Parameters.Add ("RetVal", OleDbType.Integer);
                parameter.Direction      = ParameterDirection.ReturnValue;

                // The sizes 256 and 32 limit the text sent for the report name, user and machine.
                parameter                = createJobCmd.Parameters.Add ("sReportName", OleDbType.VarWChar, 256);
                parameter.Direction      = ParameterDirection.Input;
                parameter.Value          = reportName;

                parameter                = createJobCmd.Parameters.Add ("sReportUser", OleDbType.VarWChar, 32);
                parameter.Direction      = ParameterDirection.Input;
                parameter.Value          = userName;

                parameter                = createJobCmd.Parameters.Add ("sReportCenter", OleDbType.VarWChar, 32);
                parameter.Direction      = ParameterDirection.Input;
                parameter.Value          = machine;

                parameter                = createJobCmd.Parameters.Add ("iProcessID", OleDbType.Integer);
                parameter.Direction      = ParameterDirection.Input;
                parameter.Value          = procID;

                parameter                = createJobCmd.Parameters.Add ("dStartTime", OleDbType.DBTimeStamp);
                parameter.Direction      = ParameterDirection.Input;
                // The start time is sent in UTC, which matches the UTC conversion applied to the
                // query times in SendParametersAndRunSQL.
                parameter.Value          = DateTime.UtcNow;

                // ExecuteScalar is used only to run the procedure. The job ID is read from the
                // RetVal parameter once the call has finished.
                createJobCmd.ExecuteScalar ();

                m_jobID = (int) createJobCmd.Parameters["RetVal"].Value;
            } 
            catch (SystemException systemException)
            {
                m_caughtException = systemException;

                // A connection that is null or still closed means the failure happened while
                // connecting. Any other state means the stored procedure call failed, and a
                // different message is used.
                if (m_connection == null || m_connection.State == ConnectionState.Closed)
                {
                    m_exceptionMsg = Resources.GetString ("ErrorConnectingToDatabase") + "\n" + systemException.Message;
                }
                else
                {
                    m_exceptionMsg = Resources.GetString ("ErrorCreatingReportJob") + "\n" + systemException.Message;
                }

                m_report.LogError (m_exceptionMsg);
            }
        }

        /// <summary>
        /// Takes away the job row that CreateJob added and releases the shared connection. It
        /// should run after SendParametersAndRunSQL, which still needs both.
        /// </summary>
        public void DeleteJob ()
        {
            // The delete runs only after CreateJob has set a job ID. The connection is closed and
            // m_jobID reset after the delete succeeds, or straight away when there is no job; if
            // the delete throws, both stay as they were.
            if (m_jobID != 0)
            {
                try
                {
                    // Runs on the connection CreateJob opened. The job's own ID is the procedure's
                    // only argument.
                    OleDbCommand deleteJobCmd = new OleDbCommand ("ReportDeleteJob", m_connection);

                    deleteJobCmd.CommandType = CommandType.StoredProcedure;

                    OleDbParameter parameter;

                    parameter                = deleteJobCmd.Parameters.Add ("iJobID", OleDbType.Integer);
                    parameter.Direction      = ParameterDirection.Input;
                    parameter.Value          = m_jobID;

                    deleteJobCmd.ExecuteScalar();

                    m_connection.Close();
                    m_connection = null;
                    m_jobID = 0;

                } 
                catch (SystemException)
                {
                    // No action necessary if job cannot be deleted
                }
            }
            else if (m_connection != null)
            {
                m_connection.Close();
                m_connection = null;
            }
        }

        #region Insert parameters into DBMS for report, and then run the report SQL
        /// <summary>
        /// Needs CreateJob to have set a job ID first, or no query runs. The three times are passed
        /// by ref: endTime may be set to now, startTime may be filled from the earliest event, and
        /// updateTime receives the database's last update time. Result tables are added to
        /// resultDataSet. On any kept error message, that DataSet is cleared and given only an
        /// Error table.
        /// </summary>
        public void SendParametersAndRunSQL(string farmName, ref DateTime startTime, ref DateTime endTime, ref DateTime updateTime,
            Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.ObjectSelection serverSelection, OrderByEnum orderBy,
            bool showFolderContents, DataSet resultDataSet)
        {
            // A start time in the future only adds a warning message. It skips all database work,
            // and the end of the method then turns that message into the error table.
            if (startTime > DateTime.Now)
            {
                m_exceptionMsg = Resources.GetString("ErrorInvalidTimeSpan");
                m_report.LogWarning (m_exceptionMsg);
            }
            else
            {
                // endTime is set to now when it lies in the future or when no start time was
                // given. For example, with startTime = MinValue and endTime = tomorrow, the query
                // covers everything up to the current time.
                if (startTime == DateTime.MinValue || endTime > DateTime.Now)
                {
                    endTime = DateTime.Now;
                }

                // Without a job there are no stored parameters for the query to join on, so
                // nothing is queried. The DataSet only changes if an earlier error message was
                // kept.
                if (m_jobID != 0)
                {
                    try 
                    {
                        // Extract and iterate over the set of selected  servers, inserting each in turn into the RPT_PARAMETERS table
                        //
                        Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.SelectedObject[] selectedServers = serverSelection.FilteredSelection;
                    
                        OleDbParameter parameter;

                        #region Add server parameters to output table
                        try
                        {
                            // One command object is built once and run once per server. Only
                            // sValue changes between runs, and the job ID and the parameter ID
                            // stay fixed.
                            OleDbCommand insertParameterCmd = new OleDbCommand ("ReportInsertParameter", m_connection);
                            insertParameterCmd.CommandType = CommandType.StoredProcedure;

                            parameter                = insertParameterCmd.Parameters.Add ("iJobID", OleDbType.Integer);
                            parameter.Direction      = ParameterDirection.Input;
                            parameter.Value          = m_jobID;

                            parameter                = insertParameterCmd.Parameters.Add ("iParamID", OleDbType.Integer);
                            parameter.Direction      = ParameterDirection.Input;
                            // The parameter ID 4 written here must match the 4 passed to
                            // GetLatestUpdateTimeForServers and the PARAMID = 4 filter in both
                            // queries. Otherwise the server names stored here are not found.
                            parameter.Value          = 4;

                            parameter                = insertParameterCmd.Parameters.Add ("iGrouping", OleDbType.Integer);
                            parameter.Direction      = ParameterDirection.Input;
                            parameter.Value          = 0x1; // Grouping of 1 - all selected parameters are joined by an 'OR' operator

                            // sValue gets no value here because the loop below sets it for each
                            // server before every execute.
                            parameter                = insertParameterCmd.Parameters.Add ("sValue", OleDbType.VarWChar, 1024);
                            parameter.Direction      = ParameterDirection.Input;

                            foreach (Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.SelectedObject selectedServer in selectedServers)
                            {
                                parameter.Value = selectedServer.Name;
                                insertParameterCmd.ExecuteScalar ();
                            }
                        }
                        catch (Exception ex)
                        {
                            m_caughtException = ex;
                            m_exceptionMsg = Resources.GetString("ErrorAddingReportParams") + "\n" + ex.Message;
                            m_report.LogError (m_exceptionMsg);
                            // Rethrowing sends control to the outer catch. Because m_exceptionMsg
                            // is already set, that catch does not log this error a second time.
                            throw;
                        }
                        #endregion

                        #region Get Latest Update Time For Servers
                        // Find out when the server database was last updated
                        // 
                        try
                        {
                            // Written through the ref argument. It reads the same job's stored
                            // server names under parameter ID 4 and the given farm name.
                            updateTime = DBMSInfo.GetLatestUpdateTimeForServers (m_connection, 4, m_jobID, farmName);
                        }
                        catch (Exception ex)
                        {
                            m_caughtException = ex;
                            m_exceptionMsg = Resources.GetString ("ErrorExecutingReportQuery") + "\n" + ex.Message;
                            m_report.LogError (m_exceptionMsg);
                            throw;
                        }
                        #endregion

                        #region Run Report SQL - Get dataset from SQL
                        string sql = null;
                        // The SQL dialect follows the database type. The Oracle versions share one
                        // query, and every other type, including Unknown, gets the SQL Server
                        // batch.
                        DBMSInfo.DatabaseTypeEnum databaseType = DBMSInfo.GetDatabaseType (m_connection);
                        
                        switch (databaseType)
                        {
                            case DBMSInfo.DatabaseTypeEnum.Oracle8:
                            case DBMSInfo.DatabaseTypeEnum.Oracle9:
                            case DBMSInfo.DatabaseTypeEnum.Oracle7:

                                // The start and end times are converted to UTC and written into
                                // the SQL text as TO_DATE literals. Only the farm name is left as
                                // the "?" placeholder.
                                string startTimeString = "TO_DATE('" + ReportFormatting.SQLDate(startTime.ToUniversalTime()) + "','YYYY-mM-dD hH24:mI:sS')";
                                string endTimeString   = "TO_DATE('" + ReportFormatting.SQLDate(endTime.ToUniversalTime())   + "','YYYY-mM-dD hH24:mI:sS')";

                                // The OR branch also returns, for each server, its latest event at
                                // or before the start time. This gives the state each server was
                                // in when the period began. Rows are ordered by server and then
                                // time, and the processing below depends on that order.
                                sql = @"
 SELECT
        SERVERNAME,
        EVENTCODE,
        EVENTTIME
    FROM
        SDB_EVENTLOG,
        LU_SERVER,
        LU_SERVERNAME,
        LU_FARMNAME
    WHERE
        FK_SERVERID = PK_SERVERID
    AND
        FK_SERVERNAMEID = PK_SERVERNAMEID
    AND
        FK_FARMNAMEID = PK_FARMNAMEID
    AND
        FARMNAME = ?
    AND
        (
            EVENTTIME > " + startTimeString + " AND EVENTTIME <= " + endTimeString + @"
        OR
            EVENTTIME = (
                        SELECT MAX(EVENTTIME)
                        FROM
                            SDB_EVENTLOG a
                        WHERE
                            SDB_EVENTLOG.FK_SERVERID = a.FK_SERVERID
                        AND
                            EVENTTIME <= " + startTimeString + @"
                    )
        )
    AND
        SERVERNAME IN
            (
                SELECT
                    VALUE
                FROM
                    RPT_PARAMETERS
                WHERE
                    FK_JOBID = " + m_jobID + @"
                AND
                    PARAMID = 4
            )
    ORDER BY SERVERNAME,EVENTTIME
";
                                break;

                            case DBMSInfo.DatabaseTypeEnum.Unknown:
                            case DBMSInfo.DatabaseTypeEnum.SQLServer:
                            default:

                                // With no start time the SQL Server batch is given the number 0
                                // instead of a date string. CONVERT treats that as its base date,
                                // so the time range has no lower bound.
                                string startTimeVal;
                                if (startTime == DateTime.MinValue)
                                {
                                    startTimeVal = "0";
                                }
                                else
                                {
                                    startTimeVal = "'" + ReportFormatting.SQLDate(startTime.ToUniversalTime()) + "'";
                                }

                                // The times are placed in T-SQL variables so that the range test
                                // and the subquery use the same values. The job ID is written into
                                // the text as a number, and the farm name comes from the single
                                // "?" placeholder.
                                sql = @"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID + @"
    SET @pStartTime = CONVERT(DATETIME," + startTimeVal + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + "', 120)" + @"
    SET @farmName = ?

    SELECT
        SERVERNAME,
        EVENTCODE,
        EVENTTIME
    FROM
        SDB_EVENTLOG
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
    WHERE
    (
        EVENTTIME > @pStartTime AND EVENTTIME <= @pEndTime
    OR
        EVENTTIME = (
                    SELECT MAX(EVENTTIME)
                    FROM
                        SDB_EVENTLOG a
                    WHERE
                        SDB_EVENTLOG.FK_SERVERID = a.FK_SERVERID
                    AND
                        EVENTTIME <= @pStartTime
                )
    )
    AND
        SERVERNAME IN
        (
            SELECT
                VALUE
            FROM
                RPT_PARAMETERS
            WHERE
                FK_JOBID = @pk_JobId
            AND
                PARAMID = 4
        )
    ORDER BY SERVERNAME,EVENTTIME
END";
                                break;
                        }
                        
                        #region Fill Dataset
                        DataSet sqlResultSet;

                        sqlResultSet = new DataSet();
                        try 
                        {
                            // OLE DB binds parameters by position, so this one parameter fills the
                            // one "?" in either query. A null farm name is sent as an empty
                            // string.
                            OleDbDataAdapter adapter = new OleDbDataAdapter (sql, m_connection);
                            adapter.SelectCommand.CommandTimeout = 0; // Unlimited time limit for query execution
                            adapter.SelectCommand.Parameters.Add ("farmName", OleDbType.VarWChar, 255).Value = farmName ?? String.Empty;
                            adapter.Fill(sqlResultSet, "ServerStatus");
                        }
                        catch (Exception ex)
                        {
                            m_caughtException = ex;
                            m_exceptionMsg = Resources.GetString ("ErrorExecutingReportQuery") + "\n" + ex.Message;
                            m_report.LogError (m_exceptionMsg);
                            throw;
                        }
                        #endregion

                        #region If no start time was specified, calculate it from the smallest event time from the returned data set    
                        // Both queries return the columns SERVERNAME, EVENTCODE and EVENTTIME, and
                        // the table is named "ServerStatus" by the Fill call above.
                        DataTable serverStatus = sqlResultSet.Tables["ServerStatus"];

                        // This runs before the loop below rewrites EVENTTIME, so the earliest
                        // value is still as returned and ToLocalTime is applied here. If no rows
                        // came back, startTime stays MinValue.
                        if (startTime == DateTime.MinValue)
                        {
                            string sort = "EVENTTIME ASC";
                            DataRow[] rows = serverStatus.Select (null, sort);
                            if (rows.Length > 0)
                            {
                                startTime = ((DateTime)rows[0]["EVENTTIME"]).ToLocalTime ();
                            }
                        }
                        #endregion

                        #region Remove cases of 'down' events when a 'shutdown' or 'warningShutdown' immediately precedes it
                        // The rows are sorted by server and then time, so each row is compared
                        // only with the row just before it for the same server. A marked row still
                        // becomes the previous row for the next comparison.
                        DataRow previousEventRow = null;
                        // Rows are collected here and removed after the loop, because removing
                        // from Rows while enumerating it would break the foreach. Using the row as
                        // the key means a row marked twice is removed once.
                        Hashtable badRows = new Hashtable ();
                        TimeSpan oneMinThirtySecs = new TimeSpan (0, 1, 30);

                        // Each EVENTTIME is converted to local time and written back, so every
                        // later step compares local times with the local startTime and endTime.
                        foreach (DataRow eventRow in (serverStatus.Rows))
                        {
                            DateTime eventTime = (DateTime) eventRow["EVENTTIME"];
                            eventTime = eventTime.ToLocalTime ();
                            eventRow["EVENTTIME"] = eventTime;

                            if (previousEventRow != null) 
                            {
                                // Only do this check if the server is same as previous row
                                //
                                if (eventRow["SERVERNAME"].Equals (previousEventRow["SERVERNAME"]))
                                {
                                    string currentEventCode = eventRow["EVENTCODE"].ToString();
                                    // A code "0" row within 90 seconds after a "3", "4" or "0" row
                                    // for the same server is dropped. For example, "3" at 10:00:00
                                    // followed by "0" at 10:01:00 gives a 60-second gap, so the
                                    // "0" row is removed.
                                    if (currentEventCode.Equals ("0"))
                                    {
                                        string previousEventCode = previousEventRow["EVENTCODE"].ToString();
                                        if (previousEventCode.Equals ("3") || previousEventCode.Equals ("4") || previousEventCode.Equals ("0"))
                                        {
                                            DateTime previousEventTime = (DateTime) previousEventRow["EVENTTIME"]; 

                                            if ((eventTime - previousEventTime) < oneMinThirtySecs) 
                                            {
                                                // Remove the bad row
                                                //
                                                badRows[eventRow] = eventRow;
                                            }
                                        }                                    
                                    }
                                    else if (currentEventCode.Equals ("3") || currentEventCode.Equals ("4"))
                                    {
                                        if (previousEventRow["EVENTCODE"].ToString().Equals ("0"))
                                        {
                                            DateTime previousEventTime = (DateTime) previousEventRow["EVENTTIME"]; 

                                            if ((eventTime - previousEventTime) < oneMinThirtySecs) 
                                            {
                                                // Remove the bad row
                                                //
                                                badRows[previousEventRow] = previousEventRow;
                                            }
                                        }
                                    }
                                }
                            }
                            previousEventRow = eventRow;
                        }

                        foreach (object key in (badRows.Keys))
                        {
                            DataRow badRow = ((DataRow) key);
                            serverStatus.Rows.Remove (badRow);
                        }

                        badRows = null;
                        #endregion

                        #region Create new data tables for the report from data retrieved from SQL
                        // Both tables are created even when no rows remain, so the row-count check
                        // near the end still works on them.
                        DataTable rebootOutcome = new DataTable ("ServersRebooted");
                        DataTable serverDown    = new DataTable ("ServersDown");

                        if (serverStatus.Rows.Count != 0)
                        {
                            #region Collapse consecutive rows of data for each server to form a single reboot event per consecutive set
                            DataTable allOutcomes       = new DataTable ("ServersRebooted");
                            // Columns.Add returns the new column and IndexOf turns it into its
                            // position. The four positions are then used to index every row in
                            // this table.
                            int       allOutcomesServer = allOutcomes.Columns.IndexOf (allOutcomes.Columns.Add ("Server",      typeof (String)));
                            int       allOutcomesDown   = allOutcomes.Columns.IndexOf (allOutcomes.Columns.Add ("Unavailable", typeof (DateTime)));
                            int       allOutcomesStart  = allOutcomes.Columns.IndexOf (allOutcomes.Columns.Add ("StartTime",   typeof (DateTime)));
                            int       allOutcomesEnd    = allOutcomes.Columns.IndexOf (allOutcomes.Columns.Add ("Available",   typeof (DateTime)));

                            // Now collapse consecutive rows of data for each server to form a single reboot event per consecutive set
                            //
                            Hashtable serversProcessed = new Hashtable ();
                            DataRow allOutcomesRow = null;

                            foreach (DataRow serverStatusRow in serverStatus.Rows)
                            {
                                DateTime rowEventTime    = (DateTime) serverStatusRow["EVENTTIME"];
                                String   rowEventCode    = serverStatusRow["EVENTCODE"].ToString();
                                string   rowServerString = serverStatusRow["SERVERNAME"].ToString();

                                // Keep track of whether server has been processed as we move to each server
                                // 
                                if (!serversProcessed.ContainsKey (rowServerString))
                                {
                                    serversProcessed.Add (rowServerString, rowServerString);
                                    allOutcomesRow = null;
                                }

                                // Code "1" fills Available, code "2" fills StartTime, and codes
                                // "0", "3" and "4" always open a new row with Unavailable set. For
                                // example, "0" at 09:00, "2" at 09:05 and "1" at 09:07 for one
                                // server give a single row 09:00 / 09:05 / 09:07.
                                switch (rowEventCode)
                                {
                                    case "1":

                                        // A pending row that has no Available time yet, whether or
                                        // not StartTime is set, is completed by this event and no
                                        // new row is made.
                                        if (allOutcomesRow != null && allOutcomesRow[allOutcomesEnd].Equals (DBNull.Value))
                                        {
                                            allOutcomesRow[allOutcomesEnd] = rowEventTime;
                                            break;
                                        }

                                        // The server has no row waiting for an available
                                        // time, so put this available time in a new row
                                        //
                                        DateTime previous = DateTime.MinValue;
                                        // When the server's last row is already complete, its
                                        // StartTime is copied into the new row so the extra
                                        // Available time is paired with that start.
                                        if (allOutcomesRow != null && allOutcomesRow[allOutcomesStart] != DBNull.Value)
                                        {
                                            // Carry the start time of the previous row over into the new row
                                            //
                                            previous = (DateTime) allOutcomesRow[allOutcomesStart];
                                        }

                                        allOutcomesRow = allOutcomes.NewRow ();
                                        allOutcomesRow[allOutcomesServer]    = rowServerString;
                                        allOutcomesRow[allOutcomesEnd]       = rowEventTime;

                                        if (previous != DateTime.MinValue) 
                                        {
                                            allOutcomesRow[allOutcomesStart] = previous;
                                        } 
                                        else 
                                        {
                                            allOutcomesRow[allOutcomesStart] = DBNull.Value;
                                        }

                                        allOutcomesRow[allOutcomesDown]      = DBNull.Value;
                                        allOutcomes.Rows.Add (allOutcomesRow);
                                        break;

                                    case "2":
                                        // A new row is opened when there is none for this server,
                                        // when the last row already has an Available time, or when
                                        // it already has a StartTime. Only a row holding just an
                                        // Unavailable time is reused.
                                        if (allOutcomesRow == null
                                            || allOutcomesRow[allOutcomesEnd]                   != DBNull.Value
                                            || (allOutcomesRow[allOutcomesEnd] == DBNull.Value && allOutcomesRow[allOutcomesStart] != DBNull.Value))
                                        {
                                            // Where server has no row for new data,
                                            // or last row is filled, create a new row with
                                            // default values
                                            // 
                                            allOutcomesRow = allOutcomes.NewRow ();
                                            allOutcomesRow[allOutcomesServer]    = rowServerString;
                                            allOutcomesRow[allOutcomesEnd]       = DBNull.Value;
                                            allOutcomesRow[allOutcomesDown]      = DBNull.Value;
                                            allOutcomes.Rows.Add (allOutcomesRow);
                                        }

                                        allOutcomesRow[allOutcomesStart]     = rowEventTime;

                                        break;

                                    case "0":
                                    case "3":
                                    case "4":
                                        // Every code "0", "3" or "4" event begins a new outcome.
                                        // Any row left open before it keeps its missing fields,
                                        // which the later steps treat as unavailable.
                                        allOutcomesRow = allOutcomes.NewRow ();
                                        allOutcomesRow[allOutcomesDown]      = rowEventTime;
                                        allOutcomesRow[allOutcomesStart]     = DBNull.Value;
                                        allOutcomesRow[allOutcomesEnd]       = DBNull.Value;
                                        allOutcomesRow[allOutcomesServer]    = rowServerString;
                                        allOutcomes.Rows.Add (allOutcomesRow);
                                        break;
                                }
                            }

                            // Discard rows where no date time is within the selected time
                            // check down, available or reboot dates
                            // 
                            DataRow[] outcomeRows = allOutcomes.Select();
                            foreach (DataRow outcomeRow in outcomeRows)
                            {
                                // A row is dropped only when none of its three times lies within
                                // startTime to endTime, inclusive. For a window of 09:00 to 10:00,
                                // a row with Unavailable 08:55 and Available 09:10 is kept.
                                if (!(outcomeRow[allOutcomesDown]  != DBNull.Value && (((DateTime) outcomeRow[allOutcomesDown]) >= startTime)
                                    &&                                                (((DateTime) outcomeRow[allOutcomesDown])  <= endTime))

                                    && !(outcomeRow[allOutcomesStart] != DBNull.Value && (((DateTime) outcomeRow[allOutcomesStart]) >= startTime)
                                    &&                                                  (((DateTime) outcomeRow[allOutcomesStart]) <= endTime))

                                    &&   !(outcomeRow[allOutcomesEnd]    != DBNull.Value && (((DateTime) outcomeRow[allOutcomesEnd])    >= startTime) 
                                    &&                                                  (((DateTime) outcomeRow[allOutcomesEnd])   <= endTime)))
                                {
                                    allOutcomes.Rows.Remove (outcomeRow);
                                }
                            }
                            #endregion

                            #region Create downServers DataTable to hold data on rows unavailable for whole of selected period
    
                            // Create Server Down table for servers down for whole selected time 
                            //
                            int discardIndex = serverDown.Columns.IndexOf (serverDown.Columns.Add ("Server",        typeof (String)));
                            // TimeDown is a string column, and it receives the Unavailable time of
                            // each server found down for the whole period.
                            int timeDownIndex = serverDown.Columns.IndexOf (serverDown.Columns.Add ("TimeDown",      typeof (String)));
                            
                            // Add the Server Down table to the report
                            resultDataSet.Tables.Add (serverDown);

                            // Get the rows we are interested in
                            //
                            outcomeRows = allOutcomes.Select();

                            // Go through the rows looking for the last row of each server
                            // where both the boot time and the available time are empty
                            //
                            serversProcessed.Clear ();
                            // previousEventRow is reused here for outcome rows. Whenever a new
                            // server begins, it holds the last row of the server before.
                            previousEventRow = null;

                            foreach (DataRow outcomeRow in outcomeRows)
                            {
                                if (!serversProcessed.ContainsKey (outcomeRow[allOutcomesServer]))
                                {
                                    // Move to next server in the list
                                    serversProcessed.Add (outcomeRow[allOutcomesServer], null);

                                    // If a server's last outcome has only an Unavailable time, the
                                    // server never came back within the data. It is moved to the
                                    // down table and removed from the outcomes.
                                    if (previousEventRow != null
                                        && previousEventRow[allOutcomesEnd] == DBNull.Value && previousEventRow[allOutcomesStart] == DBNull.Value)
                                    {
                                        // Server hasn't any new event data - it is down for whole of time
                                        // 
                                        DataRow discardedServerRow = serverDown.NewRow();
                                        discardedServerRow[discardIndex]  = previousEventRow[allOutcomesServer];
                                        discardedServerRow[timeDownIndex] = previousEventRow[allOutcomesDown];
                                        
                                        serverDown.Rows.Add (discardedServerRow);
                                        // Removing a row that is still in the outcomeRows array is
                                        // allowed because the loop walks that array, not the
                                        // table.
                                        allOutcomes.Rows.Remove (previousEventRow);
                                    }
                                }
                                
                                previousEventRow = outcomeRow;
                            }

                            // Last row may still need checking as a further consecutive server down row indicates a partial outcome
                            //
                            if (previousEventRow != null 
                                && previousEventRow[allOutcomesEnd] == DBNull.Value 
                                && previousEventRow[allOutcomesStart] == DBNull.Value)
                            {
                                // Server hasn't any new event data - it is down for whole of time
                                // 
                                DataRow discardedServerRow = serverDown.NewRow();
                                // The loop above only checks a server when the next server starts,
                                // so the last server in the data is checked here.
                                discardedServerRow[discardIndex]  = previousEventRow[allOutcomesServer];
                                discardedServerRow[timeDownIndex] = previousEventRow[allOutcomesDown];
                                
                                serverDown.Rows.Add (discardedServerRow);
                                allOutcomes.Rows.Remove (previousEventRow);
                            }

                            // Remove rows which contain no information about server
                            //
                            outcomeRows = allOutcomes.Select ("Available IS NULL AND StartTime IS NULL");
                            foreach (DataRow outcomeRow in outcomeRows)
                            {
                                allOutcomes.Rows.Remove (outcomeRow);
                            }
                            #endregion

                            #region Create table of server states sorted by appropriate order
                            // Each order choice maps to one outcome column name, and any other
                            // value sorts by server name.
                            string sort = null;
                            switch (orderBy)
                            {
                                case OrderByEnum.AvailableTimeEnum: sort = "Available"; break;
                                case OrderByEnum.RebootTimeEnum:    sort = "StartTime"; break;
                                case OrderByEnum.UnavailableTimeEnum: sort = "Unavailable"; break;

                                case OrderByEnum.ServerNameEnum:
                                default: sort = "Server"; break;
                            }
                            #endregion

                            #region Create new report according to ordering
                            // The rebooted-servers table is added before it is filled. All of its
                            // columns are strings, so a missing time can be shown as text.
                            resultDataSet.Tables.Add (rebootOutcome);

                            int rebootServer      = rebootOutcome.Columns.IndexOf (rebootOutcome.Columns.Add ("Server", typeof (string)));
                            int rebootServerDown  = rebootOutcome.Columns.IndexOf (rebootOutcome.Columns.Add ("Unavailable", typeof (string)));
                            int rebootServerStart = rebootOutcome.Columns.IndexOf (rebootOutcome.Columns.Add ("StartTime", typeof (string)));
                            int rebootServerEnd   = rebootOutcome.Columns.IndexOf (rebootOutcome.Columns.Add ("Available", typeof (string)));

                            // The sort uses the typed DateTime columns of allOutcomes. Sorting on
                            // the string copies would order the times as text.
                            DataRow[] rows = allOutcomes.Select (null, sort);

                            string notAvailableString = Resources.GetString ("BootTimeNotAvailable");

                            foreach (DataRow row in rows)
                            {
                                DataRow rebootRow = rebootOutcome.NewRow();
                                rebootRow[rebootServer] = row[allOutcomesServer];

                                // A missing StartTime, Available or Unavailable value is shown as
                                // the "BootTimeNotAvailable" resource text instead of an empty
                                // cell.
                                if (row[allOutcomesStart] == DBNull.Value)
                                {
                                    rebootRow[rebootServerStart] = notAvailableString;
                                } 
                                else 
                                {
                                    rebootRow[rebootServerStart] = row[allOutcomesStart];
                                }

                                if (row[allOutcomesEnd] == DBNull.Value)
                                {
                                    rebootRow[rebootServerEnd] = notAvailableString;
                                } 
                                else 
                                {
                                    rebootRow[rebootServerEnd] = row[allOutcomesEnd];
                                }
                                
                                if (row[allOutcomesDown] == DBNull.Value)
                                {
                                    rebootRow[rebootServerDown] = notAvailableString;
                                } 
                                else 
                                {
                                    rebootRow[rebootServerDown] = row[allOutcomesDown];
                                }

                                rebootOutcome.Rows.Add(rebootRow);
                            }
                            // AcceptChanges marks the rows of both tables as unchanged before the
                            // DataSet is handed back.
                            serverDown.AcceptChanges();
                            rebootOutcome.AcceptChanges();
                            #endregion
                        }
                        #endregion

                        // Both tables are empty either when the query returned no rows or when
                        // every outcome was filtered out. The warning text also becomes the error
                        // output at the end.
                        if (rebootOutcome.Rows.Count == 0 && serverDown.Rows.Count == 0)
                        {
                            m_exceptionMsg = Resources.GetString("ErrorNoDataToReport");
                            m_report.LogWarning (m_exceptionMsg);
                        }
                        else 
                        {
                            // Folder contents are only built when there is report data. The table
                            // is added only if it exists and has rows.
                            if (showFolderContents)
                            {
                                #region Get folder contents for current server selection and add to dataset
                                FolderContents functionalUnitSelection = new FolderContents (serverSelection);
                            
                                // Extract the FolderContents Dataset table from the object which is part of overall DataSet
                                //
                                DataTable folderContents = functionalUnitSelection.ProduceTable ("FolderContents", "FolderName", "ServerNames");

                                // Add the folder contents table if it holds any rows
                                //
                                if (folderContents != null && folderContents.Rows.Count > 0)
                                {
                                    resultDataSet.Tables.Add (folderContents);
                                }
                                #endregion
                            }
                        }
                        #endregion Extract data
                    } 
                    catch (SystemException e)
                    {
                        // Failures handled by an inner catch already set m_exceptionMsg and were
                        // logged. Only other SystemExceptions, such as one from GetDatabaseType or
                        // from the processing steps, are recorded here.
                        if (m_exceptionMsg == null)
                        {
                            m_caughtException = e;
                            m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                            m_report.LogError(m_exceptionMsg);
                        }
                    }
                }
            }

            #region Return any error text in dataSet
            // Any kept message, whether a warning or an error and whether from this call or an
            // earlier one, replaces all tables already added. The "Error" table's first row holds
            // the message, and a second row holds the caught exception's own text.
            if (m_exceptionMsg != null) 
            {
                resultDataSet.Tables.Clear();

                DataTable errorTable = new DataTable ("Error");
                errorTable.Columns.Add ("Text", System.Type.GetType ("System.String"));

                DataRow errorRow = errorTable.NewRow();
                errorRow["Text"] = m_exceptionMsg;
                // LoadDataRow with true adds the values as a new, accepted row. errorRow itself is
                // only used to build the item array.
                errorTable.LoadDataRow (errorRow.ItemArray, true) ;

                if (m_caughtException != null)
                {
                    errorRow = errorTable.NewRow();
                    errorRow["Text"] = m_caughtException.Message;
                    errorTable.LoadDataRow (errorRow.ItemArray, true) ;
                }

                resultDataSet.Tables.Add (errorTable);
            }
            #endregion
        }
        #endregion
        #endregion
    }
}
