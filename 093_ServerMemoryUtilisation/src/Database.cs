/*
 * Creates a report job on a reporting database over OLE DB, records the farm and the selected
 * servers as parameters of that job, and runs memory-use queries whose results fill a DataSet
 * supplied by the caller. CreateJob opens the shared connection and stores the job ID.
 * SendParametersAndRunSQL and DeleteJob depend on that connection and ID, so the calls run in the
 * order CreateJob, SendParametersAndRunSQL, DeleteJob. SendParametersAndRunSQL picks SQL text by
 * database type and fills an "AverageMemoryUse" table of servers and a "ServerProcesses" table of
 * each server's processes, plus an optional folder table. Failures and warnings are logged on the
 * report and kept in shared fields; when a message is set at the end, the result tables are
 * replaced by one "Error" table.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.ReportTypes;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using static ServerMemoryUtilisation.ServerMemoryUtilisation;

namespace ServerMemoryUtilisation
{
    /// <summary>
    /// /// This class deals with all the SQL data creation and executes the queries on the database
    /// /// </summary>
    public class Database
    {
        /// <summary>
        /// Connection string after it has passed through DBMSInfo.DecryptConnectionString. Only
        /// CreateJob uses it, to open the connection.
        /// </summary>
        string m_connectionString;
        /// <summary>
        /// Report object on which every error and warning in this class is logged.
        /// </summary>
        DataSetReportType m_report;

        /// <summary>
        /// Connection opened by CreateJob and shared with the other methods. It is null before
        /// CreateJob and again after DeleteJob closes it.
        /// </summary>
        OleDbConnection m_connection = null;
        /// <summary>
        /// Job ID returned by ReportCreateJob. Zero means no job exists: SendParametersAndRunSQL
        /// then runs no query, and DeleteJob only closes the connection.
        /// </summary>
        int m_jobID;

        /// <summary>
        /// Last exception caught. When it is set, its message becomes the second row of the Error
        /// table.
        /// </summary>
        Exception m_caughtException;
        /// <summary>
        /// Message for the last logged failure or warning. Nothing in this class sets it back to
        /// null. Once non-null, it makes SendParametersAndRunSQL end with the Error table, and it
        /// stops the outer catch there from logging a second time.
        /// </summary>
        string m_exceptionMsg;

        /// <summary>
        /// Constructor for class,
        /// </summary>
        public Database(String connectionString, DataSetReportType report)
        {
            // The incoming connection string is passed through DBMSInfo.DecryptConnectionString
            // here, before anything else uses it, so CreateJob only ever sees the result.
            m_connectionString = DBMSInfo.DecryptConnectionString(connectionString);
            m_report = report;
        }

        /// <summary>
        /// Opens the connection, checks the farm with DBMSInfo.IsFarmInDB, and only when the farm
        /// is Present calls ReportCreateJob to obtain m_jobID. On success the connection stays open
        /// for the later calls.
        /// </summary>
        public void CreateJob(String farm)
        {
            // Only SystemException is caught, which includes OleDbException and the
            // InvalidCastException the job ID cast can throw. Failures are logged here and not
            // rethrown.
            try
            {
                // Open a database connection
                m_connection = new OleDbConnection(m_connectionString);
                // The connection object is assigned before Open. If Open throws, the object exists
                // but is Closed, so the catch reports a connection error rather than a job error.
                m_connection.Open();

                // Filled by IsFarmInDB through ref. It is only used in the default error message
                // below.
                String realFarmName = null;

                DBMSInfo.FarmInDB inDB = DBMSInfo.IsFarmInDB(farm, m_connection, ref realFarmName);
                // Any status other than Present logs an error and returns without creating a job.
                if (inDB != DBMSInfo.FarmInDB.Present)
                {
                    String msg;
                    // Each known failure status has its own resource message. Only the default
                    // case formats realFarmName into its text.
                    switch (inDB)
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

                        // Catches every remaining FarmInDB value, so a new status still logs
                        // something.
                        default:
                            msg = Resources.GetString("ErrorFarmInDBFailed");
                            m_report.LogError(String.Format(msg, realFarmName));
                            break;
                    }
                    // Leaves m_jobID at zero and the connection open, and does not set
                    // m_exceptionMsg. SendParametersAndRunSQL then skips all queries, and
                    // DeleteJob only closes the connection.
                    return;
                }

                // Get other vars for insert
                String userName = Environment.UserName;
                // User, machine and process ID are recorded with the job, alongside the report
                // name.
                String machineName = Environment.MachineName;
                Int32 processID = Process.GetCurrentProcess().Id;
                String reportName = Resources.GetString("ReportName");

                // Call the ReportCreateJob stored procedure to create the job and get jobid; store it
                OleDbCommand cmd = new OleDbCommand("ReportCreateJob", m_connection);
                // OLE DB binds stored-procedure parameters by position, not by name. The return
                // value must be added first, and the inputs must follow in the procedure's
                // declared order.
                cmd.CommandType = CommandType.StoredProcedure;

                // These require parameters
                OleDbParameter pRetVal = cmd.Parameters.Add("RetVal", OleDbType.Integer);
                pRetVal.Direction = ParameterDirection.ReturnValue;

                // The 256 and 32 sizes set the declared lengths of the text parameters passed to
                // the procedure.
                OleDbParameter psReportName = cmd.Parameters.Add("sReportName", OleDbType.VarWChar, 256);
                psReportName.Direction = ParameterDirection.Input;
                psReportName.Value = reportName;

                OleDbParameter psReportUser = cmd.Parameters.Add("sReportUser", OleDbType.VarWChar, 32);
                psReportUser.Direction = ParameterDirection.Input;
                psReportUser.Value = userName;

                OleDbParameter psReportCenter = cmd.Parameters.Add("sReportCenter", OleDbType.VarWChar, 32);
                psReportCenter.Direction = ParameterDirection.Input;
                psReportCenter.Value = machineName;

                OleDbParameter piProcessID = cmd.Parameters.Add("iProcessID", OleDbType.Integer);
                piProcessID.Direction = ParameterDirection.Input;
                piProcessID.Value = processID;

                OleDbParameter pdStartTime = cmd.Parameters.Add("dStartTime", OleDbType.DBTimeStamp);
                pdStartTime.Direction = ParameterDirection.Input;
                // The start time is sent in UTC, matching the UTC times used in the report
                // queries.
                pdStartTime.Value = DateTime.UtcNow;

                // Now execute this thing
                cmd.ExecuteScalar();
                // Store this
                m_jobID = (Int32)pRetVal.Value;

            }
            catch (SystemException e)
            {
                m_caughtException = e;

                // A null connection means the OleDbConnection constructor itself threw. A Closed
                // connection means Open failed. Either case gets the connection message; an open
                // connection means the farm check or the stored procedure failed.
                if ((m_connection == null) || (m_connection.State == ConnectionState.Closed))
                {
                    m_exceptionMsg = Resources.GetString("ErrorConnectingToDatabase") + "\n" + e.Message;
                }
                else
                {
                    m_exceptionMsg = Resources.GetString("ErrorCreatingReportJob") + "\n" + e.Message;
                }

                // The message is only logged here. SendParametersAndRunSQL later turns it into the
                // Error table, because the field stays set.
                m_report.LogError(m_exceptionMsg);
            }
        }

        /// <summary>
        /// DeleteJob deletes the job when one was created, and otherwise only closes the
        /// connection. Any failure is absorbed, which leaves the connection open and the job ID
        /// unchanged.
        /// </summary>
        public void DeleteJob()
        {
            // A nonzero ID means CreateJob succeeded, so there are job rows to delete before
            // closing.
            if (m_jobID != 0)
            {
                try
                {
                    // Clean up the records we may have created from the stored procedures
                    OleDbCommand cmd = new OleDbCommand("ReportDeleteJob", m_connection);
                    cmd.CommandType = CommandType.StoredProcedure;

                    // These require parameters
                    OleDbParameter piJobID = cmd.Parameters.Add("iJobID", OleDbType.Integer);
                    piJobID.Direction = ParameterDirection.Input;
                    // ReportDeleteJob is given only the job ID, and removes the records made for
                    // it, including the parameter rows added by SendParametersAndRunSQL.
                    piJobID.Value = m_jobID;

                    // Execute this thing
                    cmd.ExecuteScalar();

                    // Close database
                    m_connection.Close();
                    // Clearing both fields makes a second DeleteJob call do nothing.
                    m_connection = null;
                    m_jobID = 0;
                }
                catch (SystemException)
                {
                }
            }
            else if (m_connection != null)
            {
                // Reached after a CreateJob that opened the connection but made no job, such as a
                // farm not in the database.
                m_connection.Close();
                m_connection = null;
            }
        }

        /// <summary>
        /// This method the function which actually creates all the data tables going to be used in the reports
        /// parameters set
        /// 
        /// </summary>
        public void SendParametersAndRunSQL(String farmName, ref DateTime startTime, ref DateTime endTime, ref DateTime updateTime, ObjectSelection serverSel, Int32 topN, Int32 topMem, Boolean showFolderContents, DataSet resultDataSet)
        {
            // Check the dates are OK
            if (startTime > DateTime.Now)
            {
                // A start time in the future only logs a warning, and no query runs. The message
                // set here still makes the method end by replacing the result with the Error
                // table.
                m_exceptionMsg = Resources.GetString("ErrorInvalidTimeSpan");
                m_report.LogWarning(m_exceptionMsg);
            }
            else
            {
                // A MinValue start asks for all data up to now, so the end is set to now. A later
                // end is also clamped to now. Because endTime is ref, the caller sees the change.
                if ((startTime == DateTime.MinValue) || (endTime > DateTime.Now))
                {
                    endTime = DateTime.Now;
                }

                // Without a job, no parameters or queries run. The result DataSet is then left as
                // given, unless an earlier message triggers the Error table.
                if (m_jobID != 0)
                {
                    // The inner blocks log and rethrow. This outer catch takes only
                    // SystemException, so any other exception type rethrown inside leaves the
                    // method without building the Error table.
                    try
                    {
                        try
                        {
                            // Add the parameters we need
                            OleDbCommand sqlCmd = new OleDbCommand("ReportInsertParameter", m_connection);
                            // One command inserts job parameters: first the farm, with ParamID 1,
                            // then each selected server, with ParamID 4. The queries below join
                            // RPT_PARAMETERS on PARAMID = 4 and this job ID, so these rows must
                            // exist before the queries run.
                            sqlCmd.CommandType = CommandType.StoredProcedure;
                            OleDbParameter prm;

                            prm = sqlCmd.Parameters.Add("iJobID", OleDbType.Integer);
                            prm.Direction = ParameterDirection.Input;
                            prm.Value = m_jobID;
                            prm = sqlCmd.Parameters.Add("iParamID", OleDbType.Integer);
                            prm.Direction = ParameterDirection.Input;
                            prm.Value = 1;
                            prm = sqlCmd.Parameters.Add("iGrouping", OleDbType.Integer);
                            prm.Direction = ParameterDirection.Input;
                            prm.Value = 0;
                            prm = sqlCmd.Parameters.Add("sValue", OleDbType.VarWChar, 1024);
                            prm.Direction = ParameterDirection.Input;
                            prm.Value = farmName;

                            sqlCmd.ExecuteScalar();

                            // Parameters are cleared and re-added in the same positional order.
                            // Only sValue then changes for each server, so the loop just resets
                            // its value and executes again.
                            sqlCmd.Parameters.Clear();
                            prm = sqlCmd.Parameters.Add("iJobID", OleDbType.Integer);
                            prm.Direction = ParameterDirection.Input;
                            prm.Value = m_jobID;
                            prm = sqlCmd.Parameters.Add("iParamID", OleDbType.Integer);
                            prm.Direction = ParameterDirection.Input;
                            prm.Value = 4;
                            prm = sqlCmd.Parameters.Add("iGrouping", OleDbType.Integer);
                            prm.Direction = ParameterDirection.Input;
                            prm.Value = 0;
                            prm = sqlCmd.Parameters.Add("sValue", OleDbType.VarWChar, 1024);
                            prm.Direction = ParameterDirection.Input;

                            // An empty selection inserts no server rows. The server query then
                            // joins nothing and returns no rows, which leads to the no-data
                            // warning.
                            SelectedObject[] selectedObjects = serverSel.FilteredSelection;
                            foreach (SelectedObject selectedObject in selectedObjects)
                            {
                                prm.Value = selectedObject.Name;
                                // Add the parameters we need
                                sqlCmd.ExecuteScalar();
                            }

                        }
                        catch (Exception e)
                        {
                            // The message is set before rethrowing, so the outer catch sees it
                            // non-null and does not log again.
                            m_caughtException = e;
                            m_exceptionMsg = Resources.GetString("ErrorAddingReportParams") + "\n" + e.Message;
                            m_report.LogError(m_exceptionMsg);
                            throw;
                        }


                        try
                        {
                            // Get the latest timestamp in the data
                            updateTime = DBMSInfo.GetLatestUpdateTimeForServers(m_connection, 4, m_jobID, farmName);
                        }
                        catch (Exception e)
                        {
                            m_caughtException = e;
                            m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                            m_report.LogError(m_exceptionMsg);
                            throw;
                        }

                        {
                            // Build SQL we are going to run
                            string SQLSelect = null;
                            // The process query is a composite format string. Its only
                            // placeholder, {0}, is filled by String.Format with each server's
                            // FK_SERVERID, so the SQL text must contain no other braces.
                            string SQLSelectProcesses = null;

                            // The type is read once from the open connection. Types other than the
                            // two Oracle ones get the SQL Server text, through the default branch.
                            DBMSInfo.DatabaseTypeEnum dbType = DBMSInfo.GetDatabaseType(m_connection);

                            {
                                // Variables common to multiple databases
                                String startTimeString = null;
                                String toTimeString = null;
                                // Single quotes are doubled so the name stays inside its SQL
                                // literal; for example, A'B becomes A''B. A null farm name
                                // concatenates as empty text, giving FARMNAME = ''.
                                String sqlFarmName = (farmName == null) ? null : farmName.Replace("'", "''");

                                switch (dbType)
                                {
                                    case DBMSInfo.DatabaseTypeEnum.Oracle8:
                                        // Times are converted to UTC, formatted by
                                        // ReportFormatting.SQLDate and wrapped in TO_DATE with a
                                        // 24-hour format mask. The same two strings are reused in
                                        // both Oracle queries.
                                        startTimeString  = "TO_DATE('" + ReportFormatting.SQLDate(startTime.ToUniversalTime()) + "','YYYY-mM-dD hH24:mI:sS')";
                                        toTimeString     = "TO_DATE('" + ReportFormatting.SQLDate(endTime.ToUniversalTime())   + "','YYYY-mM-dD hH24:mI:sS')";

                                        // This query has no row limit and averages values in
                                        // megabytes; the top N cut is applied when rows are copied
                                        // below.
                                        SQLSelect =
@"
    SELECT
        FK_SERVERID,
        NETDOMAIN || '\' || server.VALUE SERVER,
        ROUND(AVG(MEANMETRICVALUE)/(1024*1024),3) AVERAGE_MEMORY
    FROM
        SDB_METRICS,
        LU_SERVER,
        LU_SERVERNAME,
        LU_NETDOMAIN,
        LU_METRIC,
        LU_METRICCOUNTER,
        LU_OBJECT,
        LU_FARMNAME,
        RPT_PARAMETERS server
    WHERE
        FK_SERVERID = PK_SERVERID
    AND
        FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = '" + sqlFarmName + @"'
    AND
        FK_SERVERNAMEID = PK_SERVERNAMEID
    AND
        FK_NETDOMAINID = PK_NETDOMAINID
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
        METRICUPDATETIME BETWEEN " + startTimeString + @" AND " + toTimeString + @"
    AND
        SERVERNAME = VALUE AND PARAMID = 4
    AND
        FK_JOBID = " + m_jobID + @"
    GROUP BY FK_SERVERID, NETDOMAIN, server.VALUE
    ORDER BY AVERAGE_MEMORY DESC
";


                                        // DECODE returns 0 when TOTALTIME is zero, so the division
                                        // only runs for nonzero totals. A null ENDTIME becomes one
                                        // day before the start and fails the "> start" test. Kept
                                        // rows therefore began before the end time and ended after
                                        // the start time.
                                        SQLSelectProcesses =
@"
    SELECT
        SDOMAIN.NETDOMAIN || '\' || SERVERNAME SERVERNAME,
        PROCESSNAME,
        UDOMAIN.NETDOMAIN || '\' || USERNAME USERNAME,
        DECODE(TOTALTIME, 0, 0, ROUND((MEMORY)/TOTALTIME * 60000, 3)) AVERAGE_MEMORY,
        STARTTIME,
        ENDTIME
    FROM
        SDB_PROCESS,
        LU_SERVER,
        LU_SERVERNAME,
        LU_FARMNAME,
        LU_PROCESS,
        LU_PROCESSNAME,
        LU_USER,
        LU_NETDOMAIN SDOMAIN,
        LU_NETDOMAIN UDOMAIN
    WHERE
        FK_SERVERID = PK_SERVERID AND FK_SERVERID = {0}
    AND
        FK_SERVERNAMEID = PK_SERVERNAMEID
    AND
        LU_SERVER.FK_NETDOMAINID = SDOMAIN.PK_NETDOMAINID
    AND
        FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = '" + sqlFarmName + @"'
    AND
        FK_PROCESSID = PK_PROCESSID
    AND
        FK_PROCESSNAMEID = PK_PROCESSNAMEID
    AND
        FK_USERID = PK_USERID
    AND
        LU_USER.FK_NETDOMAINID = UDOMAIN.PK_NETDOMAINID
    AND
        STARTTIME < " + toTimeString + @"
    AND
        NVL(ENDTIME," + startTimeString + @"-1) > " + startTimeString + @"
    ORDER BY AVERAGE_MEMORY DESC
";
                                        break;

                                    // The averages are computed in an inner query ordered by
                                    // AVERAGE_MEMORY descending, and ROWNUM then keeps the first
                                    // topN rows, so the cut happens in the database. A topN of
                                    // zero returns no rows and gives the no-data warning.
                                    case DBMSInfo.DatabaseTypeEnum.Oracle9:
                                        startTimeString  = "TO_DATE('" + ReportFormatting.SQLDate(startTime.ToUniversalTime()) + "','YYYY-mM-dD hH24:mI:sS')";
                                        toTimeString     = "TO_DATE('" + ReportFormatting.SQLDate(endTime.ToUniversalTime())   + "','YYYY-mM-dD hH24:mI:sS')";

                                        SQLSelect =
@"
SELECT
    t1.FK_SERVERID FK_SERVERID,
    t1.SERVER SERVER,
    ROUND(t1.AVERAGE_MEMORY/(1024*1024), 3) AVERAGE_MEMORY
FROM (
    SELECT
        FK_SERVERID,
        NETDOMAIN || '\' || server.VALUE SERVER,
        AVG(MEANMETRICVALUE) AVERAGE_MEMORY
    FROM
        SDB_METRICS,
        LU_SERVER,
        LU_SERVERNAME,
        LU_NETDOMAIN,
        LU_METRIC,
        LU_METRICCOUNTER,
        LU_OBJECT,
        LU_FARMNAME,
        RPT_PARAMETERS server
    WHERE
        FK_SERVERID = PK_SERVERID
    AND
        FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = '" + sqlFarmName + @"'
    AND
        FK_SERVERNAMEID = PK_SERVERNAMEID
    AND
        FK_NETDOMAINID = PK_NETDOMAINID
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
        METRICUPDATETIME BETWEEN " + startTimeString + @" AND " + toTimeString + @"
    AND
        SERVERNAME = VALUE AND PARAMID = 4
    AND
        FK_JOBID = " + m_jobID + @"
    GROUP BY FK_SERVERID, NETDOMAIN, server.VALUE
    ORDER BY AVERAGE_MEMORY DESC) t1
    WHERE
        ROWNUM <= " + topN + @"
";


                                        // The same ROWNUM pattern limits each server's processes
                                        // to topMem. Unlike the Oracle8 text, this query divides
                                        // by TOTALTIME without a zero check.
                                        SQLSelectProcesses =
@"
SELECT * FROM (
    SELECT
        SDOMAIN.NETDOMAIN || '\' || SERVERNAME SERVERNAME,
        PROCESSNAME,
        UDOMAIN.NETDOMAIN || '\' || USERNAME USERNAME,
        ROUND((MEMORY)/TOTALTIME * 60000, 3) AVERAGE_MEMORY,
        STARTTIME,
        ENDTIME
    FROM
        SDB_PROCESS,
        LU_SERVER,
        LU_SERVERNAME,
        LU_FARMNAME,
        LU_PROCESS,
        LU_PROCESSNAME,
        LU_USER,
        LU_NETDOMAIN SDOMAIN,
        LU_NETDOMAIN UDOMAIN
    WHERE
        FK_SERVERID = PK_SERVERID AND FK_SERVERID = {0}
    AND
        FK_SERVERNAMEID = PK_SERVERNAMEID
    AND
        FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = '" + sqlFarmName + @"'
    AND
        LU_SERVER.FK_NETDOMAINID = SDOMAIN.PK_NETDOMAINID
    AND
        FK_PROCESSID = PK_PROCESSID
    AND
        FK_PROCESSNAMEID = PK_PROCESSNAMEID
    AND
        FK_USERID = PK_USERID
    AND
        LU_USER.FK_NETDOMAINID = UDOMAIN.PK_NETDOMAINID
    AND
        STARTTIME < " + toTimeString + @"
    AND
        NVL(ENDTIME," + startTimeString + @"-1) > " + startTimeString + @"
    ORDER BY AVERAGE_MEMORY DESC) t1
WHERE ROWNUM <= " + topMem + @"
";
                                        break;

                                    // SQL Server, Unknown and every other type share T-SQL that
                                    // declares variables and uses explicit INNER JOINs.
                                    case DBMSInfo.DatabaseTypeEnum.SQLServer:
                                    case DBMSInfo.DatabaseTypeEnum.Unknown:
                                    default:

                                        // With a MinValue start, the number 0 is passed to
                                        // CONVERT. SQL Server turns 0 into its base date of
                                        // 1900-01-01, so all stored data from then onward is
                                        // covered.
                                        if (startTime == DateTime.MinValue)
                                        {
                                            startTimeString = "0";
                                        }
                                        else
                                        {
                                            startTimeString = "'" + ReportFormatting.SQLDate(startTime.ToUniversalTime()) + "'";
                                        }

                                        // TOP topN here is paired with ORDER BY AVERAGE_MEMORY
                                        // ASC, so this branch keeps the servers with the lowest
                                        // average Available Bytes. Both Oracle branches order
                                        // descending. Each value is divided into megabytes before
                                        // averaging.
                                        SQLSelect =
@"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID + @"
    SET @pStartTime = CONVERT(DATETIME," + startTimeString + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName = '" + sqlFarmName + @"'

    -- NOTE: GROUPING 0 MEANS INDIVIDUALLY SELECTED SERVERS
    SELECT
        TOP " + topN + @"
        FK_SERVERID,
        NETDOMAIN + '\' + server.VALUE SERVER,
        ROUND(AVG(MEANMETRICVALUE/(1024*1024)),3) AVERAGE_MEMORY
    FROM
        SDB_METRICS
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_NETDOMAIN ON LU_SERVER.FK_NETDOMAINID = PK_NETDOMAINID
            INNER JOIN LU_METRIC ON FK_METRICID = PK_METRICID
            INNER JOIN LU_METRICCOUNTER ON FK_METRICCOUNTERID = PK_METRICCOUNTERID
                AND METRICCOUNTER = 'Available Bytes'
            INNER JOIN LU_OBJECT ON FK_OBJECTID = PK_OBJECTID
                AND OBJECT = 'Memory'
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS server ON SERVERNAME = VALUE AND PARAMID = 4 AND FK_JOBID = @pk_JobId
    WHERE
        METRICUPDATETIME BETWEEN @pStartTime AND @pEndTime
    GROUP BY FK_SERVERID, NETDOMAIN, server.VALUE
    ORDER BY AVERAGE_MEMORY ASC
END";


                                        // The CASE returns 0 for rows whose MEMORY is zero without
                                        // dividing. Other rows divide by TOTALTIME.
                                        SQLSelectProcesses =
@"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @pkServerId INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID + @"
    SET @pkServerId = {0}
    SET @pStartTime = CONVERT(DATETIME," + startTimeString + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName = '" + sqlFarmName + @"'

    -- This is Nominal Working Set
    SELECT
        TOP " + topMem + @"
        SDOMAIN.NETDOMAIN + '\' + SERVERNAME SERVERNAME,
        PROCESSNAME,
        UDOMAIN.NETDOMAIN + '\' + USERNAME USERNAME,
        CASE WHEN MEMORY != 0.0 THEN
			ROUND((MEMORY)/TOTALTIME * 60000, 3)	
		ELSE
			0
		END AVERAGE_MEMORY,
        STARTTIME,
        ENDTIME
    FROM
        SDB_PROCESS
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID AND FK_SERVERID = @pkServerId
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_NETDOMAIN SDOMAIN ON LU_SERVER.FK_NETDOMAINID = SDOMAIN.PK_NETDOMAINID
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN LU_PROCESS ON FK_PROCESSID = PK_PROCESSID
            INNER JOIN LU_PROCESSNAME ON FK_PROCESSNAMEID = PK_PROCESSNAMEID
            INNER JOIN LU_USER ON FK_USERID = PK_USERID
            INNER JOIN LU_NETDOMAIN UDOMAIN ON LU_USER.FK_NETDOMAINID = UDOMAIN.PK_NETDOMAINID
    WHERE
        STARTTIME < @pEndTime
    AND
        ISNULL(ENDTIME,@pStartTime-1) > @pStartTime
    ORDER BY AVERAGE_MEMORY DESC
END";
                                        break;
                                }
                            }

                            // Run the SQL
                            DataSet processDataSet = new DataSet();
                            try
                            {
                                OleDbDataAdapter myCommand = new OleDbDataAdapter(SQLSelect, m_connection);
                                // A CommandTimeout of zero lets the query run with no time limit.
                                myCommand.SelectCommand.CommandTimeout = 0;
                                myCommand.Fill(processDataSet, "AverageMemoryUse");
                            }
                            catch (Exception e)
                            {
                                m_caughtException = e;
                                m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                                m_report.LogError(m_exceptionMsg);
                                throw;
                            }

                            // Make sure we actually got something and need to create table info
                            DataTable table = processDataSet.Tables["AverageMemoryUse"];
                            // No matching servers logs a warning. The message set here also sends
                            // the method to the Error table, so no tables are added.
                            if (table.Rows.Count == 0)
                            {
                                m_exceptionMsg = Resources.GetString("ErrorNoDataToReport");
                                m_report.LogWarning(m_exceptionMsg);
                            }
                            else
                            {
                                // Copy info from SQL* into a new data table
                                // We can't copy directly because we need a different type signature and SQL*
                                // only has Integer type (not Int32)
                                if (dbType == DBMSInfo.DatabaseTypeEnum.Oracle8)
                                {
                                    DataTable convertTable = new DataTable("AverageMemoryUse");

                                    // Add the right columns
                                    convertTable.Columns.IndexOf(convertTable.Columns.Add("FK_SERVERID",   typeof(Int32)));    // PK
                                    convertTable.Columns.IndexOf(convertTable.Columns.Add("SERVER",        typeof(String)));	// The server
                                    convertTable.Columns.IndexOf(convertTable.Columns.Add("AVERAGE_MEMORY", typeof(double)));	// Avg Memory

                                    // Finally add the table on to the dataset
                                    resultDataSet.Tables.Add(convertTable);

                                    // Copy rows from the oleDB query
                                    foreach (DataRow row in table.Rows)
                                    {
                                        // ImportRow matches columns by name. The Oracle8 query
                                        // must therefore return FK_SERVERID, SERVER and
                                        // AVERAGE_MEMORY, whose values go into the typed columns
                                        // here.
                                        convertTable.ImportRow(row);

                                        if (convertTable.Rows.Count == topN)
                                        {
                                            // Stop when we have got the top N wanted
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // A DataTable can belong to only one DataSet, so the query
                                    // table is copied rather than moved into resultDataSet.
                                    resultDataSet.Tables.Add(table.Copy());                    
                                }
                    
                                // STARTTIME and ENDTIME are String columns, so the converted local
                                // times are stored as text when rows are imported.
                                DataTable Processtable = resultDataSet.Tables.Add("ServerProcesses");

                                // Add the right columns
                                Processtable.Columns.IndexOf(Processtable.Columns.Add("SERVERNAME",    typeof(String)));	// The server netdomainid\servername
                                Processtable.Columns.IndexOf(Processtable.Columns.Add("PROCESSNAME",   typeof(String)));	// The process name
                                Processtable.Columns.IndexOf(Processtable.Columns.Add("USERNAME",      typeof(String)));	// The user id
                                Processtable.Columns.IndexOf(Processtable.Columns.Add("AVERAGE_MEMORY", typeof(double)));	// The average memory
                                // dateFrom and dateTo are positions 4 and 5. They are also used to
                                // index the fetched rows, so each process query must return
                                // STARTTIME fifth and ENDTIME sixth.
                                Int32 dateFrom = Processtable.Columns.IndexOf(Processtable.Columns.Add("STARTTIME", typeof(String)));	    // The start datetime
                                Int32 dateTo = Processtable.Columns.IndexOf(Processtable.Columns.Add("ENDTIME", typeof(String)));         // The end date time

                                // Need this to calc start time, if 0
                                DateTime earliestDate = DateTime.Now.ToUniversalTime();
                    
                                // One process query runs for each server row kept in
                                // AverageMemoryUse. This means at most topN queries when topN is
                                // positive, except for SQL Server, where TOP limits the rows.
                                foreach (DataRow row in resultDataSet.Tables["AverageMemoryUse"].Rows)
                                {
                                    // Get specific report data for each of the servers

                                    // Run the SQL
                                    DataSet processDataSet2 = new DataSet("TopProcessesPerServer");
                                    try
                                    {
                                        // String.Format puts this server's FK_SERVERID into the
                                        // {0} slot of the process query text.
                                        OleDbDataAdapter myCommand2 = new OleDbDataAdapter(String.Format(SQLSelectProcesses, row["FK_SERVERID"]), m_connection);
                                        myCommand2.SelectCommand.CommandTimeout      = 0;
                                        myCommand2.Fill(processDataSet2, "ServerProcesses");
                                    }
                                    catch (Exception e)
                                    {
                                        m_caughtException = e;
                                        m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                                        m_report.LogError(m_exceptionMsg);
                                        throw;
                                    }

                                    // Copy info from the dataset into the ServerProcesses table in the result set
                                    DataTable newTable2 = processDataSet2.Tables["ServerProcesses"];

                                    // Row count before this server's rows, used by the per-server
                                    // topMem stop below.
                                    Int32 serverStartCount = Processtable.Rows.Count;
                                    foreach (DataRow row2 in newTable2.Rows)
                                    {
                                        DataRow newRow = Processtable.NewRow();
                                        // From here on, newRow refers to the fetched row itself.
                                        // The local-time edits below change that row, and
                                        // ImportRow then copies it into Processtable by column
                                        // name.
                                        newRow = row2;

                                        // If start/end times, these are stored as UTC, convert to local time here
                                        DateTime whenTo;
                                        // ENDTIME is converted only when present. STARTTIME is
                                        // cast without a null check, so a null start throws
                                        // InvalidCastException, which the outer catch logs.
                                        if (row2[dateTo] != DBNull.Value)
                                        {
                                            whenTo = (DateTime)row2[dateTo];
                                            newRow[dateTo]  = whenTo.ToLocalTime();
                                        }
                                        // whenTo is read before the conversion, so it still holds
                                        // the UTC start used for earliestDate.
                                        whenTo = (DateTime)row2[dateFrom];
                                        newRow[dateFrom] = whenTo.ToLocalTime();

                                        Processtable.ImportRow(newRow);

                                        // The comparison is made in UTC, matching earliestDate's
                                        // starting value.
                                        if (earliestDate > whenTo)
                                        {
                                            earliestDate = whenTo;
                                        }

                                        // Processtable holds rows from every server, so this stops
                                        // once this server's rows reach topMem. A topMem of
                                        // zero or less never stops early.
                                        if (Processtable.Rows.Count - serverStartCount == topMem)
                                        {
                                            // Stop when we have got the top N wanted
                                            break;
                                        }
                                    }
                                }

                                // Now set the start time 
                                if (startTime == DateTime.MinValue)
                                {
                                    // startTime is ref, so the caller gets the earliest process
                                    // start in local time. If no process rows came back,
                                    // earliestDate stays at the current time, and so does the
                                    // start.
                                    startTime = earliestDate.ToLocalTime();
                                }

                                // Deal with folder contents
                                if (showFolderContents)
                                {
                                    // Built from the same server selection. The table is added
                                    // only when it is non-null and has rows.
                                    FolderContents contents = new FolderContents(serverSel);
                                    DataTable folderTable = contents.ProduceTable("FolderContents", "FolderName", "ServerNames");
                                    if ((folderTable != null) && (folderTable.Rows.Count > 0))
                                    {
                                        resultDataSet.Tables.Add(folderTable);
                                    }
                                }
                            }
                        }
                    }
                    catch (SystemException e)
                    {
                        // A null message means no inner block has logged yet, so the failure came
                        // from an unwrapped step, such as the row-copying code, and is logged
                        // here.
                        if (m_exceptionMsg == null)
                        {
                            m_caughtException = e;
                            m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                            m_report.LogError(m_exceptionMsg);
                        }
                    }
                }
            }

            // if we got an exception, create a DataSet with the exception
            if (m_exceptionMsg != null)
            {
                // Any tables already added, including the server and process tables, are removed
                // so that only the Error table remains.
                resultDataSet.Tables.Clear();

                DataTable exceptionTable;

                exceptionTable = new System.Data.DataTable("Error");
                // The lookup by name yields the same type as typeof(string).
                exceptionTable.Columns.Add("Text", System.Type.GetType("System.String"));

                DataRow row = exceptionTable.NewRow();
                row["Text"] = m_exceptionMsg;
                // Passing true to LoadDataRow accepts the change, so the row is added as
                // Unchanged.
                exceptionTable.LoadDataRow(row.ItemArray, true);

                // Warnings such as no data set only the message, so the exception row appears only
                // when an exception was stored.
                if (m_caughtException != null)
                {
                    row = exceptionTable.NewRow();
                    row["Text"] = m_caughtException.Message;
                    exceptionTable.LoadDataRow(row.ItemArray, true);
                }

                // The caller receives a DataSet holding one "Error" table with a "Text" column.
                resultDataSet.Tables.Add(exceptionTable);
            }
        }
    }
}
