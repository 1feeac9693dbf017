/*
 * Builds the data for a per-user usage report from a farm summary database over OLE DB. CreateJob
 * opens the connection, checks that the farm is in the database, and registers a report job whose
 * id is kept in m_jobID. SendParametersAndRunSQL expands the selected users and groups into user
 * names through LDAP or WinNT directory lookups, stores each name as a parameter row of that job,
 * runs an Oracle or SQL Server query joining finished sessions and processes to those names, and
 * reshapes the rows into a display table with totals and a flat CSV table. DeleteJob removes the
 * job and closes the connection. The three calls share the connection and job id, so they run in
 * that order on one instance, and any recorded error message makes SendParametersAndRunSQL replace
 * its tables with a single "Error" table.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.DirectoryServices;
using ActiveDs;

using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using Obrotro.CMI;
using Obrotro.CMI.CmiInterface;

using static global::UsageReport.UsageReport;

namespace UsageReport
{
    /// <summary>
    /// Represents the farm database.
    /// </summary>
	public class Database
	{
        /// <summary>
        /// Connection string as returned by DBMSInfo.DecryptConnectionString; CreateJob opens
        /// m_connection with it.
        /// </summary>
        string m_connectionString;
        /// <summary>
        /// Report object that receives every logged error and warning.
        /// </summary>
        DataSetReportType m_report;
        /// <summary>
        /// Connection opened by CreateJob and reused by SendParametersAndRunSQL; DeleteJob closes
        /// it and sets it to null.
        /// </summary>
        OleDbConnection m_connection;
        /// <summary>
        /// Id returned by ReportCreateJob. Zero means no job exists, which makes
        /// SendParametersAndRunSQL skip all database work and DeleteJob skip the delete procedure.
        /// </summary>
        int m_jobID;
        /// <summary>
        /// Last exception kept during job creation or querying; when set, its message becomes the
        /// second row of the "Error" table.
        /// </summary>
        Exception m_caughtException;
        /// <summary>
        /// Last error or warning text. Nothing in this class resets it, so once any step sets it,
        /// SendParametersAndRunSQL ends by replacing the result tables with the error table, and
        /// its outer catch keeps an already recorded message.
        /// </summary>
        string m_exceptionMsg;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="report"></param>
        public Database( string connectionString, DataSetReportType report )
        {
            // The string is passed through DBMSInfo.DecryptConnectionString once here, and the
            // result is what every later connection uses.
            m_connectionString = DBMSInfo.DecryptConnectionString( connectionString );
            m_report = report;
        }

        /// <summary>
        /// Creates a new job in the data warehouse.
        /// </summary>
        /// <param name="farm">Name of the farm</param>
        public void CreateJob(string farm)
        {
            try
            {
                // The connection is stored before Open, so if Open throws, the catch blocks see a
                // closed connection and report a connection error rather than a job creation
                // error.
                m_connection = new OleDbConnection(m_connectionString);
                m_connection.Open();

                // verify that the farm is there, and that the database has the correct schema version
                string shortErrorMsg = null;
                // shortErrorMsg is passed by reference and is used only in the default case's
                // message below.
                DBMSInfo.FarmInDB farmInDB = DBMSInfo.IsFarmInDB(farm, m_connection, ref shortErrorMsg);
                // Only YES continues. Every other outcome logs an error and returns with m_jobID
                // still 0, so SendParametersAndRunSQL later skips all database work and DeleteJob
                // only closes the connection.
                if (farmInDB != DBMSInfo.FarmInDB.Present)
                {
                    // handle errors in a user friendly manner
                    switch (farmInDB)
                    {
                        case (DBMSInfo.FarmInDB.UnsupportedSchema):
                            m_report.LogError(Resources.GetString("ErrorDBBadSchemaVersion"));
                            break;
                        case (DBMSInfo.FarmInDB.NotPresent):
                            m_report.LogError(Resources.GetString("ErrorFarmNotInDB"));
                            break;
                        case (DBMSInfo.FarmInDB.NotSummaryDB):
                            m_report.LogError(Resources.GetString("ErrorNotSummaryDB"));
                            break;
                        default:
                            // Any other result is reported with the generic message, formatted
                            // with the detail text from IsFarmInDB.
                            string errMsg = Resources.GetString("ErrorFarmInDBFailed");
                            m_report.LogError(String.Format(errMsg, shortErrorMsg));
                            break;
                    }
                    return;
                }

                // current login name
                string loginName = Environment.UserName;
                string machineName = Environment.MachineName;
                int processID = Process.GetCurrentProcess().Id;
                string ReportName = Resources.GetString("ReportName");

                // OLE DB binds stored procedure parameters by position rather than by name, so the
                // order in which they are added below, return value first, has to match the
                // signature of ReportCreateJob.
                OleDbCommand DBCommand = new OleDbCommand("ReportCreateJob", m_connection);
                DBCommand.CommandType = CommandType.StoredProcedure;

                // configure the return value
                OleDbParameter DBParam1 = DBCommand.Parameters.Add("RetVal", OleDbType.Integer);
                // The procedure's return value carries the new job id.
                DBParam1.Direction = ParameterDirection.ReturnValue;

                // configure the parameters
                OleDbParameter DBParam2 = DBCommand.Parameters.Add("sReportName", OleDbType.VarWChar, 256);
                DBParam2.Direction = ParameterDirection.Input;
                DBParam2.Value = ReportName;

                OleDbParameter DBParam3 = DBCommand.Parameters.Add("sReportUser", OleDbType.VarWChar, 32);
                DBParam3.Direction = ParameterDirection.Input;
                DBParam3.Value = loginName;

                OleDbParameter DBParam4 = DBCommand.Parameters.Add("sReportCenter", OleDbType.VarWChar, 32);
                DBParam4.Direction = ParameterDirection.Input;
                DBParam4.Value = machineName;

                OleDbParameter DBParam5 = DBCommand.Parameters.Add("iProcessID", OleDbType.Integer);
                DBParam5.Direction = ParameterDirection.Input;
                DBParam5.Value = processID;

                OleDbParameter DBParam6 = DBCommand.Parameters.Add("dStartTime", OleDbType.DBTimeStamp);
                DBParam6.Direction = ParameterDirection.Input;
                // The job start time is recorded in UTC.
                DBParam6.Value = DateTime.UtcNow;

                // execute the command - will use default timeout (30s)
                DBCommand.ExecuteScalar();
                // The job id is read from the return value parameter, not from ExecuteScalar's
                // result; a non-zero id enables the later steps.
                m_jobID = (int) DBParam1.Value;
            }
            catch(System.Data.OleDb.OleDbException odExceotion)
            {
                // A missing or closed connection means Open itself failed, so each provider error
                // is logged as a connection error; otherwise the failure came from the farm check
                // or the procedure. Each OleDbError is logged separately and m_exceptionMsg ends
                // up holding the last one; this branch does not set m_caughtException.
                if (m_connection == null || m_connection.State == ConnectionState.Closed)
                {
                    foreach (OleDbError oledbError in odExceotion.Errors)
                    {
                        m_exceptionMsg = Resources.GetString("ErrorConnectingToDatabase") + "\n" + oledbError.Message;
                        m_report.LogError(m_exceptionMsg);
                    }
                }
                else
                {
                    foreach (OleDbError oledbError in odExceotion.Errors)
                    {
                        m_exceptionMsg = Resources.GetString("ErrorCreatingReportJob") + "\n" + oledbError.Message;
                        m_report.LogError(m_exceptionMsg);
                    }
                }
            }
            catch( Exception  exception ) 
            {
                // Non-OLE DB failures use the same connection-state test to choose between the two
                // messages, and keep the exception for the error table.
                m_caughtException = exception;
                if( m_connection == null || m_connection.State == ConnectionState.Closed )
                {
                    m_exceptionMsg = Resources.GetString( "ErrorConnectingToDatabase" ) + "\n" + exception.Message;
                }
                else
                {
                    m_exceptionMsg = Resources.GetString( "ErrorCreatingReportJob" ) + "\n" + exception.Message;
                }
                m_report.LogError( m_exceptionMsg );
            }
        }
        
        /// <summary>
        /// Deletes the job in the database.
        /// This procedure is responsible for cleaning up everything.
        /// Inserted parameter records are also deleted (cascade).
        /// An internal job ID is stored in this class.
        /// </summary>
        public void DeleteJob()
        {
            // Only a created job is deleted. ReportDeleteJob needs the connection, so the
            // connection is closed only after the procedure has run.
            if( m_jobID != 0 )
            {
                try
                {
                    OleDbCommand DBCommand = new OleDbCommand( "ReportDeleteJob", m_connection );
                    DBCommand.CommandType = CommandType.StoredProcedure;
            
                    // configure the parameters
                    OleDbParameter DBParam1 = DBCommand.Parameters.Add("iJobID", OleDbType.Integer);
                    DBParam1.Direction = ParameterDirection.Input;
                    DBParam1.Value = m_jobID;
                    // If the procedure throws, the catch below leaves both the connection and
                    // m_jobID as they were.
                    DBCommand.ExecuteScalar();
                    m_connection.Close();
                    m_connection = null;
                    m_jobID = 0;
                }
                catch( System.SystemException )
                {
                    // we just eat the exception, since it is not possible to do any
                    // user friendly error handling. Successful and unsuccessful return
                    // statuses are approximately the same
                }
            }
            else if( m_connection != null )
            {
                // No job was created, so only the connection needs closing.
                m_connection.Close();
                m_connection = null;
            }
        }

        /// <summary>
        /// Fills resultDataSet with the report tables for the job made by CreateJob. startTime,
        /// endTime and updateTime are passed by reference: endTime may be clamped to now, startTime
        /// may be replaced by the earliest session start, and updateTime receives the database's
        /// latest update time. A startTime of DateTime.MinValue requests no lower bound.
        /// </summary>
        public void SendParametersAndRunSQL(string farmName, ref DateTime startTime, ref DateTime endTime, ref DateTime updateTime, UserGroupSelection userGroupSelection, bool isWinNT, DataSet resultDataSet)
        {
            // A start in the future only logs a warning, but since m_exceptionMsg is now set, no
            // query runs and the final block turns the output into the error table.
            if (startTime > DateTime.Now)
            {
                m_exceptionMsg = Resources.GetString("ErrorInvalidTimeSpan");
                m_report.LogWarning(m_exceptionMsg);
            }
            else
            {
                // An end in the future is pulled back to now, and with an open start the end
                // becomes now whatever the caller passed.
                if (startTime == DateTime.MinValue || endTime > DateTime.Now)
                {
                    endTime = DateTime.Now;
                }

                // Without a job id there are no parameter rows to join against, so nothing is
                // queried.
                if (m_jobID != 0)
                {
                    try
                    {
                        CollectionOfIIdentity selection = userGroupSelection.Selection;

                        // Groups are expanded into their member users here. A directory failure
                        // stops the expansion and sets m_exceptionMsg, yet the users found so far
                        // are still inserted and queried; the final block then replaces the output
                        // with the error table.
                        CollectionOfIIdentity allUsers = ProcessSelection(selection, isWinNT);
                       
                        // configure the parameters
                        OleDbParameter DBParam1;

                        // -------------------------------------------------------------------
                        // create the selection parameters
                        // -------------------------------------------------------------------
                            
                        try
                        {
                            OleDbCommand DBCommand1;

                            // One command is prepared once and executed per user, with only sValue
                            // changing between executions.
                            DBCommand1 = new OleDbCommand("ReportInsertParameter", m_connection);
                            DBCommand1.CommandType = CommandType.StoredProcedure;

                            // Every parameter row carries the job id, so the report query selects
                            // exactly this job's users through FK_JOBID.
                            DBParam1 = DBCommand1.Parameters.Add("iJobID", OleDbType.Integer);
                            DBParam1.Direction = ParameterDirection.Input;
                            DBParam1.Value = m_jobID;
                            DBParam1 = DBCommand1.Parameters.Add("iParamID", OleDbType.Integer);
                            DBParam1.Direction = ParameterDirection.Input;
                            // The user parameter id is the same constant the Oracle query compares
                            // with users.PARAMID.
                            DBParam1.Value = (int)ReportParameter.ENUMReportParameterID.USER;
                            DBParam1 = DBCommand1.Parameters.Add("iGrouping", OleDbType.Integer);
                            DBParam1.Direction = ParameterDirection.Input;
                            DBParam1.Value = (int)ReportParameter.ENUMReportParameterGrouping.GROUP;
                            DBParam1 = DBCommand1.Parameters.Add("sValue", OleDbType.VarWChar, 1024);
                            DBParam1.Direction = ParameterDirection.Input;

                            // add each user to the database, if the user has not already been added.
                            // remove duplicate users
                            Hashtable insertedUsers = new Hashtable(allUsers.Count, StringComparer.OrdinalIgnoreCase);
                            // Several selected groups can yield the same user, so names are
                            // inserted only once. Names are compared without regard to case, so
                            // names differing only in case are inserted once.
                            foreach (IIdentity identity in allUsers)
                            {
                                if (!insertedUsers.ContainsKey(identity.Name))
                                {
                                    // hashtable used to track inserted users
                                    insertedUsers.Add(identity.Name, identity.Name);
                                    // Only the value changes per execution; the other three
                                    // parameters keep the values set above.
                                    DBParam1.Value = identity.Name;
                                    DBCommand1.ExecuteScalar();
                                }
                            }
                        }
                        catch (System.Exception exception)
                        {
                            m_caughtException = exception;
                            m_exceptionMsg = Resources.GetString( "ErrorAddingReportParams" ) + "\n" + exception.Message;
                            m_report.LogError( m_exceptionMsg );
                            // Rethrown after logging so the outer catch skips the query; that
                            // catch keeps this message because m_exceptionMsg is already set.
                            throw;
                        }

                        // -------------------------------------------------------------------
                        // Select the sessions and processes of the selected users
                        // -------------------------------------------------------------------
                        
                        // Get the last database update time
                        try
                        {
                            // The latest update time reaches the caller through updateTime as soon
                            // as it is read, even if the query below fails.
                            updateTime = DBMSInfo.GetLatestUpdateTimeForServers(m_connection, farmName);
                        }
                        catch ( System.Exception exception )
                        {
                            m_caughtException = exception;
                            m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + exception.Message;
                            m_report.LogError(m_exceptionMsg);
                            throw;
                        }
                        
                        {
                            string selectCmd = null;
                            string minStartTimeCmd = null;
                            string startTimeStr = null, endTimeStr = null;

                            // The SQL text depends on the database type: the Oracle versions share
                            // one dialect, while SQL Server, Unknown and any other value share the
                            // T-SQL form.
                            DBMSInfo.DatabaseTypeEnum dbmsType = DBMSInfo.GetDatabaseType(m_connection);

                            // quotes in the farm name are doubled, so it stays inside its SQL string literal
                            string farmNameSql = farmName == null ? null : farmName.Replace("'", "''");

                            switch (dbmsType)
                            {
                                case DBMSInfo.DatabaseTypeEnum.Oracle7:
                                case DBMSInfo.DatabaseTypeEnum.Oracle8:
                                case DBMSInfo.DatabaseTypeEnum.Oracle9:
                                    // Times are sent in UTC, and values read back are converted
                                    // with ToLocalTime, so both sides treat the database as
                                    // holding UTC.
                                    startTimeStr = "TO_DATE('" + ReportFormatting.SQLDate(startTime.ToUniversalTime()) + "','YYYY-mM-dD hH24:mI:sS')";
                                    endTimeStr = "TO_DATE('" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + "','YYYY-mM-dD hH24:mI:sS')";
                                    // Used only when startTime is MinValue, to find the earliest
                                    // session start on the farm's servers.
                                    minStartTimeCmd = @"
SELECT
        min(SESSIONSTART) MINSTARTTIME
    FROM
        SDB_SESSION,
        LU_USER,
        LU_APPNAME,
        LU_NETDOMAIN,
        LU_SERVER,
        LU_FARMNAME,
        RPT_PARAMETERS users
    WHERE
        PK_USERID = SDB_SESSION.FK_USERID
    AND
        LU_USER.FK_NETDOMAINID = LU_NETDOMAIN.PK_NETDOMAINID
    AND
        SDB_SESSION.FK_SERVERID = PK_SERVERID
    AND
        FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = '" + farmNameSql + @"'
    ";
                                    // Selects one row per process of each matching session. A
                                    // session overlaps the window when it starts before the
                                    // window's end and ends after its start: for a window of 10:00
                                    // to 12:00, a session from 09:00 to 10:30 is included, while
                                    // one from 12:00 to 13:00 is not. Sessions and processes still
                                    // running are excluded. Names are compared in upper case as
                                    // DOMAIN\USER against the inserted parameters, and ordering by
                                    // user name then session id groups the rows for the loop
                                    // below.
                                    selectCmd = @"
    SELECT
        NETDOMAIN || '\' || USERNAME USERNAME,
        PK_SDB_SESSIONID,
        SESSIONSTART,
        SESSIONEND,
        STARTTIME,
        ENDTIME,
        '\\' || SERVERNAME || '\' || PATH || PROCESSNAME PROCESS,
        APPNAME
    FROM
        SDB_SESSION,
        SDB_PROCESS,
        LU_PROCESS,
        LU_PROCESSNAME,
        LU_PATH,
        LU_USER,
        LU_APPNAME,
        LU_NETDOMAIN,
        LU_SERVER,
        LU_SERVERNAME,
        LU_FARMNAME,
        RPT_PARAMETERS users
    WHERE
        SDB_PROCESS.FK_SDB_SESSIONID = PK_SDB_SESSIONID
    AND
        PK_USERID = SDB_SESSION.FK_USERID
    AND
        FK_PROCESSID= PK_PROCESSID
    AND
        FK_PATHID = PK_PATHID
    AND
        FK_PROCESSNAMEID = PK_PROCESSNAMEID
    AND
        SDB_SESSION.FK_APPNAMEID = PK_APPNAMEID
    AND
        LU_USER.FK_NETDOMAINID = LU_NETDOMAIN.PK_NETDOMAINID
    AND
        SDB_SESSION.FK_SERVERID = PK_SERVERID
    AND
        FK_SERVERNAMEID = PK_SERVERNAMEID
    AND
        FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = '" + farmNameSql + @"'
    AND
        users.PARAMID = " + (int)ReportParameter.ENUMReportParameterID.USER + @"
    AND
        UPPER(NETDOMAIN) || '\' || UPPER(USERNAME) = UPPER(users.VALUE)
    AND
        users.FK_JOBID = " + m_jobID + @"
    AND
        SESSIONSTART < " + endTimeStr + @"
    AND
        SESSIONEND > " + startTimeStr + @"
    AND
        SESSIONEND IS NOT NULL
    AND
        ENDTIME IS NOT NULL
    ORDER BY 1,2
";
                                    break;
                                case DBMSInfo.DatabaseTypeEnum.Unknown:
                                case DBMSInfo.DatabaseTypeEnum.SQLServer:
                                default:
                                    // With an open start, the number 0 is converted by SQL
                                    // Server's CONVERT to its base date, 1900-01-01, so every
                                    // session end lies after the lower bound.
                                    if (startTime == DateTime.MinValue)
                                    {
                                        startTimeStr = "0";
                                    }
                                    else
                                    {
                                        // Other start times are passed as quoted text and
                                        // converted with style 120, the canonical yyyy-mm-dd
                                        // hh:mi:ss form.
                                        startTimeStr = "'" + ReportFormatting.SQLDate(startTime.ToUniversalTime()) + "'";
                                    }
                                    // T-SQL form of the earliest-start query; it considers only
                                    // ended sessions on the farm's servers.
                                    minStartTimeCmd = @"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID + @"
    SET @pStartTime = CONVERT(DATETIME," + startTimeStr + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName = '" + farmNameSql + @"'

SELECT min(SESSIONSTART) MINSTARTTIME
FROM SDB_SESSION
    INNER JOIN LU_SERVER ON SDB_SESSION.FK_SERVERID = PK_SERVERID
    INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
WHERE
    SESSIONEND IS NOT NULL
END
";
                                    // Same selection as the Oracle query, written with joins and
                                    // with local variables holding the job id, the window bounds
                                    // and the farm name.
                                    selectCmd = @"
DECLARE
    @pk_JobId   INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID + @"
    SET @pStartTime = CONVERT(DATETIME," + startTimeStr + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName = '" + farmNameSql + @"'
    
BEGIN
    SELECT
        NETDOMAIN + '\' + USERNAME USERNAME,
        PK_SDB_SESSIONID,
        SESSIONSTART,
        SESSIONEND,
        STARTTIME,
        ENDTIME,
        '\\' + SERVERNAME + '\' + PATH + PROCESSNAME PROCESS,
        APPNAME
    FROM
        SDB_SESSION
            INNER JOIN SDB_PROCESS ON SDB_PROCESS.FK_SDB_SESSIONID = PK_SDB_SESSIONID
            INNER JOIN LU_PROCESS ON PK_PROCESSID= FK_PROCESSID
            INNER JOIN LU_PROCESSNAME ON FK_PROCESSNAMEID = PK_PROCESSNAMEID
            INNER JOIN LU_PATH ON FK_PATHID = PK_PATHID
            INNER JOIN LU_USER ON PK_USERID = SDB_SESSION.FK_USERID
            INNER JOIN LU_APPNAME ON SDB_PROCESS.FK_APPNAMEID = PK_APPNAMEID
            INNER JOIN LU_NETDOMAIN ON LU_USER.FK_NETDOMAINID = LU_NETDOMAIN.PK_NETDOMAINID
            INNER JOIN LU_SERVER ON SDB_SESSION.FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS users ON UPPER(NETDOMAIN) + '\' + UPPER(USERNAME) = UPPER(users.VALUE) AND users.PARAMID = 5 AND users.FK_JOBID = @pk_JobId
    WHERE
        SESSIONSTART < @pEndTime
    AND
        SESSIONEND > @pStartTime
    AND
        SESSIONEND IS NOT NULL
    AND
        ENDTIME IS NOT NULL
    ORDER BY 1,2 END";
                                    break;
                            }

                            // Finally, we run a select to produce the final result                      
                            try
                            {
                                OleDbDataAdapter adapter = new OleDbDataAdapter(selectCmd, m_connection);
                                // Zero disables the command timeout, so a long report query is not
                                // cut off after the default 30 seconds.
                                adapter.SelectCommand.CommandTimeout = 0;  // infinitive
                                // Rows land in "UsageReportDetailsRaw", a working table removed
                                // again once the formatted tables are built.
                                adapter.Fill(resultDataSet, "UsageReportDetailsRaw");

                                if (startTime == DateTime.MinValue)
                                {
                                    // The StartTime was flagged with the constraint
                                    // that atleast one Process started once. 
                                    //
                                    // We adjust StartTime to be the mimimum start
                                    // time of the processes for the sessions
                                    //
                                    adapter.SelectCommand.CommandText = minStartTimeCmd;
                                    // The adapter is reused with new command text; the single
                                    // aggregate row goes into its own "MinStartTime" table.
                                    adapter.Fill(resultDataSet, "MinStartTime");
                                    // An aggregate over no rows yields one row holding null, so
                                    // this check keeps startTime at MinValue when no session
                                    // matched.
                                    if (resultDataSet.Tables["MinStartTime"].Rows.Count > 0 &&
                                         resultDataSet.Tables["MinStartTime"].Rows[0]["MINSTARTTIME"] != DBNull.Value)
                                    {
                                        // The database value is UTC and is converted to local time
                                        // before going back to the caller through the ref
                                        // parameter.
                                        startTime = ((DateTime)resultDataSet.Tables["MinStartTime"].Rows[0]["MINSTARTTIME"]).ToLocalTime();
                                    }
                                }
                            }
                            catch (System.Exception exception)
                            {
                                // Logged and rethrown like the earlier steps; the outer catch
                                // keeps this message.
                                m_caughtException = exception;
                                m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + exception.Message;
                                m_report.LogError(m_exceptionMsg);
                                throw;
                            }

                            // Catch empty result sets and report this to the user
                            if (resultDataSet.Tables["UsageReportDetailsRaw"].Rows.Count == 0)
                            {
                                // An empty result is only a warning, but setting m_exceptionMsg
                                // still makes the final block replace the tables with an error
                                // table holding this text.
                                m_exceptionMsg = Resources.GetString("ErrorNoDataToReport");
                                m_report.LogWarning(m_exceptionMsg);
                            }
                            else
                            {
                                DataTable rawDetails = resultDataSet.Tables["UsageReportDetailsRaw"];
                                // Every column of the formatted tables is text, so dates and
                                // durations are formatted here in the current culture.
                                DataTable details = resultDataSet.Tables.Add("UsageReportDetails");


                                // The column indexes are captured once and serve both tables,
                                // because detailsCSV is cloned from details with the same column
                                // order.
                                int i_USERNAME = details.Columns.IndexOf(details.Columns.Add("USERNAME", typeof(string)));
                                int i_SESSIONSTART = details.Columns.IndexOf(details.Columns.Add("SESSIONSTART", typeof(string)));
                                int i_SESSIONEND = details.Columns.IndexOf(details.Columns.Add("SESSIONEND", typeof(string)));
                                int i_SESSIONDURATION = details.Columns.IndexOf(details.Columns.Add("SESSIONDURATION", typeof(string)));
                                int i_APPNAME = details.Columns.IndexOf(details.Columns.Add("APPNAME", typeof(string)));
                                int i_PROCESS = details.Columns.IndexOf(details.Columns.Add("PROCESS", typeof(string)));
                                int i_STARTTIME = details.Columns.IndexOf(details.Columns.Add("STARTTIME", typeof(string)));
                                int i_ENDTIME = details.Columns.IndexOf(details.Columns.Add("ENDTIME", typeof(string)));
                                int i_PROCESSDURATION = details.Columns.IndexOf(details.Columns.Add("PROCESSDURATION", typeof(string)));
                                int i_SESSIONTOTAL = details.Columns.IndexOf(details.Columns.Add("SESSIONTOTAL", typeof(string)));
                                int i_PROCESSTOTAL = details.Columns.IndexOf(details.Columns.Add("PROCESSTOTAL", typeof(string)));

                                // Create a flat table suitable for CSV uploads
                                DataTable detailsCSV = details.Clone();
                                // The CSV table repeats user and session values on every row,
                                // while details shows them only where they change.
                                detailsCSV.TableName = "UsageReportDetailsCSV";
                                resultDataSet.Tables.Add(detailsCSV);

                                // Running totals: session time is added once per session, process
                                // time once per row.
                                TimeSpan totalSessionDuration = new TimeSpan(0);
                                TimeSpan totalFunctionDuration = new TimeSpan(0);
                                // Last user and session seen; because rows arrive ordered by user
                                // then session id, a change marks the first row of a new group.
                                string lastUser = null;
                                int lastSessionID = 0;

                                string sep = DateTimeFormatInfo.CurrentInfo.TimeSeparator;
                                // Durations are written as hours, minutes and seconds with the
                                // culture's time separator, and hours come from TotalHours so
                                // whole days fold into them: with ":", 1 hour 5 minutes 9 seconds
                                // gives "01:05:09" and 26 hours 3 minutes 7 seconds gives
                                // "26:03:07".
                                string format = "{0:0#}" + sep + "{1:0#}" + sep + "{2:0#}";

                                // Loop through each row of result set
                                foreach (DataRow rawRow in rawDetails.Rows)
                                {
                                    DataRow drDetailsCSV = detailsCSV.NewRow();
                                    DataRow drDetails = details.NewRow();
                                    string user = rawRow["USERNAME"].ToString();

                                    // The query excludes sessions without an end, so both casts
                                    // receive non-null values.
                                    DateTime sessionStart = (DateTime)rawRow["SESSIONSTART"];
                                    DateTime sessionEnd = (DateTime)rawRow["SESSIONEND"];

                                    // Check for new user
                                    if (lastUser == null || lastUser != user)
                                    {
                                        lastUser = user;
                                        // The user name is written only on the first row of each
                                        // user, leaving that user's later rows blank in details.
                                        drDetails[i_USERNAME] = rawRow["USERNAME"].ToString();
                                    }
                                    drDetailsCSV[i_USERNAME] = rawRow["USERNAME"].ToString();

                                    drDetailsCSV[i_SESSIONSTART] = ((DateTime)rawRow["SESSIONSTART"]).ToLocalTime().ToString();
                                    drDetailsCSV[i_SESSIONEND] = ((DateTime)rawRow["SESSIONEND"]).ToLocalTime().ToString();
                                    
                                    // Session length from the tick difference: 09:00:00 to
                                    // 10:30:15 gives "01:30:15".
                                    TimeSpan timeSpan = new TimeSpan(sessionEnd.Ticks - sessionStart.Ticks);
                                    drDetailsCSV[i_SESSIONDURATION] = string.Format(format, (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
                                    drDetailsCSV[i_APPNAME] = rawRow["APPNAME"].ToString();
                                    drDetailsCSV[i_PROCESS] = rawRow["PROCESS"];
                                    drDetailsCSV[i_STARTTIME] = ((DateTime)rawRow["STARTTIME"]).ToLocalTime().ToString();
                                    drDetailsCSV[i_ENDTIME] = ((DateTime)rawRow["ENDTIME"]).ToLocalTime().ToString();
                                       
                                    // Check for new sessionid
                                    if (lastSessionID == 0 || lastSessionID != Convert.ToInt32(rawRow["PK_SDB_SESSIONID"]))
                                    {
                                        // This is a new session so we save the characteristics of
                                        // this session
                                        lastSessionID = Convert.ToInt32(rawRow["PK_SDB_SESSIONID"]);
                                        // Session start, end and duration appear only on a
                                        // session's first process row, and only that row adds to
                                        // the session total, so a session with three processes
                                        // counts once.
                                        drDetails[i_SESSIONSTART] = ((DateTime)rawRow["SESSIONSTART"]).ToLocalTime().ToString();
                                        drDetails[i_SESSIONEND] = ((DateTime)rawRow["SESSIONEND"]).ToLocalTime().ToString();
                                        totalSessionDuration += timeSpan;
                                        drDetails[i_SESSIONDURATION] = string.Format(format, (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
                                    }

                                    // In details a single-space application name is shown as
                                    // "[NONE]"; the CSV keeps the raw value.
                                    drDetails[i_APPNAME] = rawRow["APPNAME"].ToString() == " " ? "[NONE]" : rawRow["APPNAME"];
                                    drDetails[i_PROCESS] = rawRow["PROCESS"];

                                    drDetails[i_STARTTIME] = ((DateTime)rawRow["STARTTIME"]).ToLocalTime().ToString();
                                    drDetails[i_ENDTIME] = ((DateTime)rawRow["ENDTIME"]).ToLocalTime().ToString();
                                    // The same variables are reused for the process's own start
                                    // and end.
                                    sessionStart = (DateTime)rawRow["STARTTIME"];
                                    sessionEnd = (DateTime)rawRow["ENDTIME"];
                                    timeSpan = new TimeSpan(sessionEnd.Ticks - sessionStart.Ticks);
                                    totalFunctionDuration += timeSpan;
                                    // The process duration goes into both tables, and every row
                                    // adds to the process total: processes of 10 and 20 minutes
                                    // give a PROCESSTOTAL of 30 minutes.
                                    drDetailsCSV[i_PROCESSDURATION] = drDetails[i_PROCESSDURATION] = string.Format(format, (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
                                    
                                    details.Rows.Add(drDetails);
                                    detailsCSV.Rows.Add(drDetailsCSV);
                                }

                                // Set up total times
                                DataRow totals = details.NewRow();
                                // The totals row fills only the two total columns and is added to
                                // details alone, not to the CSV table.
                                totals[i_SESSIONTOTAL] = string.Format(format, (int)totalSessionDuration.TotalHours, totalSessionDuration.Minutes, totalSessionDuration.Seconds);
                                totals[i_PROCESSTOTAL] = string.Format(format, (int)totalFunctionDuration.TotalHours, totalFunctionDuration.Minutes, totalFunctionDuration.Seconds);
                                details.Rows.Add(totals);

                                // The raw rows are no longer needed once copied into the formatted
                                // tables.
                                resultDataSet.Tables.Remove("UsageReportDetailsRaw");
                                resultDataSet.Tables.Remove("MinStartTime");
                            }
                        }
                    }
                    catch( System.SystemException exception )
                    {
                        // Inner handlers have already logged and recorded their own message, so
                        // only an exception arriving with no recorded message is logged here.
                        if (m_exceptionMsg == null)
                        {
                            m_caughtException = exception;
                            m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + exception.Message;
                            m_report.LogError(m_exceptionMsg);
                        }
                    }
                }
            }

            // Reached on every path, including a zero job id, so a message recorded earlier, in
            // CreateJob as well, also produces the error table.
            if (m_exceptionMsg != null)
            {
                // On error, clear all tables in dataset and load our 1 error table / record
                resultDataSet.Tables.Clear();
                // The first row holds the recorded message; a second row holds the kept
                // exception's message when there is one.
                DataTable errTable = new DataTable("Error");
                errTable.Columns.Add("Text", System.Type.GetType("System.String"));
                DataRow errRow = errTable.NewRow();
                errRow["Text"] = m_exceptionMsg;
                // Passing true accepts the changes, so the row is added in the unchanged state.
                errTable.LoadDataRow(errRow.ItemArray, true);
                if (m_caughtException != null)
                {
                    errRow = errTable.NewRow();
                    errRow["Text"] = m_caughtException.Message;
                    errTable.LoadDataRow(errRow.ItemArray, true);
                }
                resultDataSet.Tables.Add(errTable);
            }
        }

        /// <summary>
        /// Expands groups into users.
        /// </summary>
        /// <param name="selection"></param>
        /// <param name="isWinNT"></param>
        /// <returns></returns>
        public CollectionOfIIdentity ProcessSelection(CollectionOfIIdentity selection, bool isWinNT)
        {
            // The backslash splits a selected group name of the form DOMAIN\Group; at most two
            // parts are produced, so further backslashes stay in the group name.
            char[] delimiterChar = { '\\' };
            CollectionOfIIdentity allUsers = new CollectionOfIIdentity();
            // A null selection yields an empty collection.
            if (selection != null)
            {
                foreach (IIdentity identity in selection)
                {
                    try
                    {
                        // Users are passed through as they are; groups are expanded by directory
                        // lookup.
                        if (!identity.IsUser)
                        {
                            //at identity.Name  !=null, we use identity.Name.Split to retrieve domain and group name
                            string[] names = new string[2];
                            // A name without a backslash gives a single part, and reading names[1]
                            // then throws into the catch below.
                            names = identity.Name.Split(delimiterChar, 2);

                            // The shared visited table is reset for each selected group, so a
                            // group reached from two selected groups is expanded for each; the
                            // resulting duplicate users are dropped when names are inserted.
                            visitedGroup.Clear();
                            // isWinNT selects binding through the WinNT provider instead of LDAP.
                            if (isWinNT)
                            {
                                GetAllUsersNT(names[0], names[1], allUsers);
                            }
                            else
                            {
                                GetAllUsersAD(names[0], names[1], allUsers);
                            }
                        }
                        else
                        {
                            allUsers.Add(identity);
                        }
                    }
                    catch
                    {
                        // Any failure ends the loop: selections not yet processed are skipped and
                        // the users collected so far are returned.
                        break;
                    }
                }
            }
            return allUsers;
        }

        /// <summary>
        /// Names of groups already expanded during one AD expansion, shared by GetAllUsersAD and
        /// GetMembersAD to stop cycles of nested groups. The WinNT path uses its own local table
        /// instead.
        /// </summary>
        Hashtable visitedGroup = new Hashtable();

        /// <summary>
        /// Extracts users from an ad-group (or a local-group of NT).
        /// </summary>
        /// <param name="domain"></param>
        /// <param name="groupName"></param>
        /// <param name="allUsers"></param>
        void GetAllUsersAD(string domain, string groupName, CollectionOfIIdentity allUsers)
        {
            // The group is marked before its members are read: with A containing B and B
            // containing A, expanding A reaches B, finds A already visited and stops.
            visitedGroup.Add(groupName, groupName);

            try
            {
                //extract domain and group and construct the ldapDomain
                DirectoryEntry domainEntry = new DirectoryEntry("LDAP://" + domain);
                

                //searcher for users of the 'primary' group
                DirectorySearcher searcher = new DirectorySearcher(domainEntry);
                // The group is found by its common name within the domain; if nothing matches,
                // FindOne returns null and the next access throws into the generic catch.
                searcher.Filter ="CN=" + groupName;

                searcher.PropertiesToLoad.Add("primarygrouptoken");
                SearchResult result = searcher.FindOne();
                // primaryGroupToken is the value that users whose primary group this is carry in
                // primaryGroupID; such users are not in the group's member list, which is why the
                // second search below is needed.
                string token = result.Properties["primaryGroupToken"][0].ToString();

                //searcher for users of the 'additional' group
                IADsGroup existingEntry = result.GetDirectoryEntry().NativeObject as IADsGroup;
                // The ADSI group object lists the explicit members, both users and nested groups.
                IADsMembers existingmembers = existingEntry.Members();
                

                //don't know why, but we must call existingEntry.Members().count somewhare to get right count
                if (existingEntry.Members().Count > 0)
                {
                    GetMembersAD(domain, existingmembers, allUsers);
                }
                
                //search users in the 'primary' group (that doesn't contain users as members)
                DirectorySearcher searcher2 = new DirectorySearcher(domainEntry);
                // Finds every user whose primary group is this group.
                searcher2.Filter = "(&(objectclass=user)(primarygroupid=" + token + "))";

                searcher2.PropertiesToLoad.Add("samaccountname");
                // Setting a page size turns on paged searching, so results beyond the server's
                // per-query limit are still returned.
                searcher2.PageSize = 1000;
                SearchResultCollection result2 = searcher2.FindAll();

                foreach (SearchResult resultItem in result2)
                {
                    // Each account name is prefixed with the domain passed in, forming
                    // DOMAIN\account.
                    foreach (object item in resultItem.Properties["samaccountname"])
                    {
                        //add the user to the collection
                        allUsers.Add(new GroupUser(domain + '\\' + item));
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                m_exceptionMsg = Resources.GetString("ErrorAD") + "\n" + ex.Message;
                m_report.LogError(m_exceptionMsg);
                // The error is logged and kept in m_exceptionMsg, then rethrown so that
                // ProcessSelection's catch ends the expansion.
                throw ex;
            }
            catch (Exception ex)
            {
                // Other failures, such as a group that was not found, take the same path with a
                // different message.
                m_exceptionMsg = Resources.GetString("ErrorUnkonwnAD") + "\n" + ex.Message;
                m_report.LogError(m_exceptionMsg);
                throw ex;
            }
        }

        /// <summary>
        /// Walks the explicit members of an AD group: users are added and nested groups not yet
        /// visited are expanded through GetAllUsersAD, so the two methods recurse into each other.
        /// </summary>
        void GetMembersAD(string domain, IADsMembers members, CollectionOfIIdentity allUsers)
        {
            try
            {
                foreach (object member in members)
                {
                    IADsUser user = member as IADsUser;
                    if (user != null)
                    {
                        // The member's ADSI name begins with a three-character prefix such as
                        // "CN=", which is removed to leave the common name.
                        allUsers.Add(new GroupUser(domain + '\\' + user.Name.Remove(0, 3)));
                    }
                    else
                    {
                        // A member that is not a user is handled as a group.
                        IADsGroup group = member as IADsGroup;

                        //check to see whether the group exists
                        string nestedName = group.Name.Remove(0, 3);
                        // The same prefix removal gives the nested group's name in the form
                        // GetAllUsersAD searches for with CN=.
                        if (!visitedGroup.ContainsKey(nestedName))
                        {
                            GetAllUsersAD(domain, nestedName, allUsers);
                        }

                    }
                }
            }
            catch
            {
                // Rethrown unchanged, so the enclosing GetAllUsersAD logs it.
                throw;
            }
        }

        /// <summary>
        /// Extracts users from an NT-group.
        /// </summary>
        /// <param name="domain"></param>
        /// <param name="groupName"></param>
        /// <param name="allUsers"></param>
        void GetAllUsersNT(string domain, string groupName, CollectionOfIIdentity allUsers)
        {
            string ntPath = "WinNT://" + domain + "/" + groupName;
            DirectoryEntry group = new DirectoryEntry(ntPath);
            // This local table hides the visitedGroup field, so NT expansion tracks visited groups
            // per call and leaves the field untouched.
            Hashtable visitedGroup = new Hashtable();

            try
            {
                IADsGroup groupEntry = group.NativeObject as IADsGroup;
                // The top-level group is recorded first, so a nested member pointing back to it is
                // skipped.
                visitedGroup.Add(groupEntry.Name, groupEntry.Name);

                IADsMembers members = groupEntry.Members();
                GetMembersWinNT(domain, members, allUsers, visitedGroup);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // The error is logged and kept in m_exceptionMsg, then rethrown so that
                // ProcessSelection's catch ends the expansion.
                m_exceptionMsg = Resources.GetString("ErrorWinNT") + "\n" + ex.Message;
                m_report.LogError(m_exceptionMsg);
                throw ex;
            }
            catch (Exception ex)
            {
                m_exceptionMsg = Resources.GetString("ErrorUnkonwnWinNT") + "\n" + ex.Message;
                m_report.LogError(m_exceptionMsg);
                throw ex;
            }
        }

        /// <summary>
        /// Recursively adds the users of a WinNT group and its nested groups, passing the same
        /// visited table down every level.
        /// </summary>
        void GetMembersWinNT(string domain, IADsMembers allMembers, CollectionOfIIdentity allUsers, Hashtable visitedGroup)
        {
            try
            {
                foreach (object member in allMembers)
                {
                    IADsUser user = member as IADsUser;
                    if (user != null)
                    {
                        // Each user is recorded as domain\name, using the domain of the top-level
                        // group.
                        allUsers.Add(new GroupUser(domain + '\\' + user.Name));
                    }
                    else
                    {
                        IADsGroup group = member as IADsGroup;
                        // A nested member is rebound through its ADsPath to get a group object
                        // whose members can be listed.
                        DirectoryEntry dirGroupEntry = new DirectoryEntry(group.ADsPath);
                        IADsGroup groupEntry = dirGroupEntry.NativeObject as IADsGroup;

                        //add group to the check list
                        if (!visitedGroup.ContainsKey(groupEntry.Name))
                        {
                            // The group is recorded before recursing, so a cycle of nested groups
                            // cannot loop.
                            visitedGroup.Add(groupEntry.Name, groupEntry.Name);
                            IADsMembers members = groupEntry.Members();
                            GetMembersWinNT(domain, members, allUsers, visitedGroup);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Rethrown unchanged, so GetAllUsersNT's handlers log it.
                throw;
            }
        }
    }
}
