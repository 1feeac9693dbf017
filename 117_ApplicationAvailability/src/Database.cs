/*
 * Builds an application availability report over OLE DB: it registers a report job, turns each
 * selected application's history into up, down and unknown time segments, and writes chart rows
 * with SLA percentages into a caller-supplied DataSet. CreateJob must run first, since it opens
 * m_connection and sets m_jobID; SendParametersAndRunSQL does its queries only when that id is
 * non-zero, and DeleteJob closes the connection last. Within SendParametersAndRunSQL,
 * populateServerAvailability builds each server's up-time segments and ApplicationUpTimes clips
 * every application history row against them into a per-application sorted list. The chart rows
 * are then built from those lists. Errors are shared through m_exceptionMsg and m_caughtException,
 * and a non-null message makes the final result an Error table instead of report data.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Diagnostics;



using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using static global::ApplicationAvailability.ApplicationAvailability;

namespace ApplicationAvailability
{
    /// <summary>
    /// Summary description for Database.
    /// </summary>
    public class Database
    {
        #region Private Fields
        /// <summary>
        /// Holds the decrypted connection string. CreateJob uses it to open m_connection.
        /// </summary>
        private string m_connectionString;
        /// <summary>
        /// Report object that receives every LogError and LogWarning message written by this class.
        /// </summary>
        private DataSetReportType m_report;
        /// <summary>
        /// Opened by CreateJob and used by every query, stored procedure and data adapter below.
        /// DeleteJob closes it and sets it back to null.
        /// </summary>
        private OleDbConnection m_connection;
        /// <summary>
        /// Zero means no job exists. Otherwise it holds the id returned by ReportCreateJob, which
        /// keys the RPT_PARAMETERS rows that both report queries join on.
        /// </summary>
        private int m_jobID;
        /// <summary>
        /// Last exception recorded by a catch block. When present, its message becomes the second
        /// row of the Error table.
        /// </summary>
        private Exception m_caughtException;
        /// <summary>
        /// The assignments in this class only set this to a message, never back to null. Once any
        /// step has failed, the end of SendParametersAndRunSQL replaces the results with an Error
        /// table, and this holds even when the failure came from CreateJob.
        /// </summary>
        private string m_exceptionMsg;
        #endregion

        #region Constructor
        /// <summary>
        /// Only decrypts and stores. No connection is opened until CreateJob runs.
        /// </summary>
        public Database(string connectionString, DataSetReportType report)
        {
            m_connectionString = DBMSInfo.DecryptConnectionString(connectionString);
            m_report = report;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Opens the connection, checks that the farm is in a supported summary database, and
        /// registers a report job whose id later calls depend on. Every failure is logged, and
        /// m_jobID is left at zero.
        /// </summary>
        public void CreateJob(string farm)
        {
            try
            {
                m_connection = new OleDbConnection(m_connectionString);
                // If Open throws, the catch below finds the connection Closed and reports a
                // connection error instead of a job-creation error.
                m_connection.Open();


                #region Set up the report job
                DBMSInfo.FarmInDB fiddbCode;
                string sFarmDBName = null;
                // sFarmDBName is filled through ref. Only the Error and default branch below puts
                // it into its message.
                fiddbCode = DBMSInfo.IsFarmInDB(farm, m_connection, ref sFarmDBName);
                if (fiddbCode != DBMSInfo.FarmInDB.Present)
                {
                    switch(fiddbCode)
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
                        case DBMSInfo.FarmInDB.Error:
                        default:
                            string sError = Resources.GetString("ErrorFarmInDBFailed");
                            m_report.LogError(string.Format(sError, sFarmDBName));
                            break;
                    }
                    // The connection stays open and m_jobID stays zero, so SendParametersAndRunSQL
                    // skips its queries and DeleteJob only closes the connection. This path logs
                    // through m_report but does not set m_exceptionMsg.
                    return;
                }

                // The user, machine and process id are stored with the job to identify who ran it.
                string sConsoleName = Environment.UserName;
                string sMachineName = Environment.MachineName;
                int iProcessID = Process.GetCurrentProcess().Id;
                string sReportName = Resources.GetString("ReportName");

                OleDbCommand odbcCommand = new OleDbCommand("ReportCreateJob", m_connection);
                odbcCommand.CommandType = CommandType.StoredProcedure;

                OleDbParameter odbParam;

                // OLE DB binds stored procedure parameters by position, not by name, so the return
                // value must be added first and the inputs in the procedure's declared order.
                odbParam = odbcCommand.Parameters.Add("RetVal", OleDbType.Integer);
                odbParam.Direction = ParameterDirection.ReturnValue;

                // For these variable-length strings, Size caps how much of each value is sent.
                odbParam = odbcCommand.Parameters.Add("sReportName", OleDbType.VarWChar, 256);
                odbParam.Direction = ParameterDirection.Input;
                odbParam.Value = sReportName;

                odbParam = odbcCommand.Parameters.Add("sReportUser", OleDbType.VarWChar, 32);
                odbParam.Direction = ParameterDirection.Input;
                odbParam.Value = sConsoleName;

                odbParam = odbcCommand.Parameters.Add("sReportCenter", OleDbType.VarWChar, 32);
                odbParam.Direction = ParameterDirection.Input;
                odbParam.Value = sMachineName;

                odbParam = odbcCommand.Parameters.Add("iProcessID", OleDbType.Integer);
                odbParam.Direction = ParameterDirection.Input;
                odbParam.Value = iProcessID;

                //  Store time in UTC as it will be displayed in local time against other servers
                odbParam = odbcCommand.Parameters.Add("dStartTime", OleDbType.DBTimeStamp);
                odbParam.Direction = ParameterDirection.Input;
                odbParam.Value = DateTime.UtcNow;

                // The scalar result is discarded. The job id comes back through the RetVal
                // return-value parameter, which is readable only after execution.
                odbcCommand.ExecuteScalar();
                // If the procedure returns no value, this cast throws InvalidCastException, which
                // the catch below reports as a job-creation failure.
                this.m_jobID = (int)odbcCommand.Parameters["RetVal"].Value;
                #endregion
            }
            catch (SystemException e)
            {
                // OleDbException derives from SystemException, so provider errors land here as
                // well as errors from the framework.
                m_caughtException = e;
                // A null or closed connection means the failure happened before or during Open.
                // Otherwise the farm check or the stored procedure failed.
                if ((m_connection == null) || (m_connection.State == ConnectionState.Closed))
                {
                    m_exceptionMsg = Resources.GetString("ErrorConnectingToDatabase") + "\n" + e.Message;
                }
                else
                {
                    m_exceptionMsg = Resources.GetString("ErrorCreatingReportJob") + "\n" + e.Message;
                }
                m_report.LogError(m_exceptionMsg);
            }
        }

        /// <summary>
        /// Deletes the job when one exists, and otherwise only closes the connection. Resetting
        /// m_jobID makes a second call do nothing. A failure leaves the id set, so a later call
        /// tries again.
        /// </summary>
        public void DeleteJob()
        {
            if (m_jobID != 0)
            {
                try
                {
                    // ReportDeleteJob is keyed only by the job id.
                    OleDbCommand odbcCommand = new OleDbCommand("ReportDeleteJob", m_connection);
                    odbcCommand.CommandType = CommandType.StoredProcedure;
                    OleDbParameter odbParam = odbcCommand.Parameters.Add("iJobID", OleDbType.Integer);
                    odbParam.Direction = ParameterDirection.Input;
                    odbParam.Value = m_jobID;
                    odbcCommand.ExecuteScalar();
                    // The connection is closed only after the delete succeeds. If the procedure
                    // throws, the connection stays open along with the id.
                    m_connection.Close();
                    m_connection = null;
                    m_jobID = 0;
                }
                catch (SystemException)
                {
                    // Failures are neither logged nor recorded in m_exceptionMsg.
                    ;
                }
            }
            else if (m_connection != null)
            {
                // Reached when CreateJob returned early or failed, or after a successful delete:
                // the open connection is released without any stored procedure call.
                m_connection.Close();
                m_connection = null;
            }
        }

        /// <summary>
        /// returns true if application is up for the whole selected time period
        /// </summary>
        /// <param name="serverUpTimes"></param>
        /// <param name="sortedTimesList"></param>
        /// <param name="appRow"></param>
        /// <returns></returns>
        private bool ApplicationUpTimes( DataTable serverUpTimes, SortedList sortedTimesList, DataRow appRow, DateTime pStartTime, DateTime pEndTime )
        {
            //setup
            DataTable newTimes = new DataTable("Application Up Times");
            // Called once per application history row, and each call adds pieces to a list kept
            // across calls for the same application. First the row's STARTTIME to ENDTIME is
            // clipped to each server segment it overlaps, and the pieces go into sortedTimesList.
            // Then the whole list is walked to merge or drop overlaps and to check that the pieces
            // cover pStartTime to pEndTime with no gap. The rows come from newTimes.NewRow but are
            // never added to newTimes. They live only as detached rows inside the SortedList.
            int nStartIndex = newTimes.Columns.Add("StartTime", typeof(DateTime)).Ordinal;
            int nEndIndex = newTimes.Columns.Add("EndTime", typeof(DateTime)).Ordinal;
            int nUnknownIndex = newTimes.Columns.Add("Unknown", typeof(bool)).Ordinal;
            // serverUpTimes is expected to be the table from populateServerAvailability, with
            // StartTime, EndTime and Unknown columns in ascending time order.
            int nServerStartIndex = serverUpTimes.Columns.IndexOf("StartTime");
            int nServerEndIndex = serverUpTimes.Columns.IndexOf("EndTime");
            int nServerUnknownIndex = serverUpTimes.Columns.IndexOf("Unknown");

            //split application up times by server up times
            DateTime appStart = (DateTime)appRow["STARTTIME"];
            DateTime appEnd = (DateTime)appRow["ENDTIME"];

            // With no server segments, one unknown piece spanning the whole report period is
            // added, whatever the application's own times are.
            if (serverUpTimes.Rows.Count == 0)
            {
                DataRow newTimeRow = newTimes.NewRow();
                newTimeRow[nStartIndex] = pStartTime;
                newTimeRow[nEndIndex] = pEndTime;
                newTimeRow[nUnknownIndex] = true;

                //add app time to sorted list
                sortedTimesList.Add(newTimeRow, newTimeRow);
            }
            else
            {
                //split up time into server time segments
                foreach (DataRow row in serverUpTimes.Rows)
                {
                    // Example: server segments 08:00–10:00 known and 10:00–12:00 unknown,
                    // application 09:00–11:00. The first segment yields a known 09:00–10:00 piece.
                    // The second yields an unknown 10:00–11:00 piece, and then the loop breaks.
                    DateTime serverStart = (DateTime)row[nServerStartIndex];
                    DateTime serverEnd = (DateTime)row[nServerEndIndex];
                    bool unknown = (bool)row[nServerUnknownIndex];

                    //some sanity checks:
                    //  - is server time < our app time, don't need to do anything
                    //  - if server start time > then our app time, don't need/want
                    //    to go any further
                    //  - else split.
                    if (serverEnd <= appStart)
                    {
                        // A server segment that ends before the application starts adds nothing
                        // unless it is unknown and ends inside the period. In that case the piece
                        // runs from pStartTime, not from the segment's start, to the segment's
                        // end.
                        if (unknown && serverEnd > pStartTime)
                        {
                            DataRow newTimeRow = newTimes.NewRow();
                            newTimeRow[nUnknownIndex] = unknown;
                            newTimeRow[nStartIndex] = pStartTime;
                            newTimeRow[nEndIndex] = serverEnd;

                            //add app time to sorted list
                            sortedTimesList.Add(newTimeRow, newTimeRow);
                        }
                    }
                    else if (serverStart >= appEnd)
                    {
                        // Breaking here relies on the segments being in time order, so no later
                        // segment can overlap the application.
                        break;
                    }
                    else
                    {
                        DataRow newTimeRow = newTimes.NewRow();
                        // Each piece takes the Unknown flag of the server segment it falls in.
                        newTimeRow[nUnknownIndex] = unknown;

                        // The piece starts at the later of the server start and the application
                        // start.
                        if (serverStart <= appStart)
                        {
                            newTimeRow[nStartIndex] = appStart;
                        }
                        else
                        {
                            newTimeRow[nStartIndex] = serverStart;
                        }

                        // When the server segment outlasts the application, the piece is cut at
                        // the application end and is the last one this row can produce.
                        if (serverEnd < appEnd)
                        {
                            newTimeRow[nEndIndex] = serverEnd;
                        }
                        else
                        {
                            newTimeRow[nEndIndex] = appEnd;
                            //add app time to sorted list
                            sortedTimesList.Add(newTimeRow, newTimeRow);
                            break;
                        }

                        //add app time to sorted list
                        sortedTimesList.Add(newTimeRow, newTimeRow);
                    }
                }
            }

            //remove contentious ranges

            DataRow prevTimeRow = null;
            // Overlapping pieces are queued here and removed after the walk.
            ArrayList itemsToRemove = new ArrayList();
            bool bAllMatched = true;

            //  Iterate through sorted times List
            foreach (DataRow timeRow in sortedTimesList.Values)
            {
                // The first piece must start at or before pStartTime, or the period is not fully
                // covered.
                if (prevTimeRow == null)
                {
                    if ((DateTime)timeRow[nStartIndex] > pStartTime)
                    {
                        bAllMatched = false;
                    }
                    prevTimeRow = timeRow;
                }
                else
                {
                    // A piece starting after the period end is queued for removal, but it still
                    // takes part in the checks below.
                    if ((DateTime)timeRow[nStartIndex] > pEndTime)
                    {
                        itemsToRemove.Add(timeRow);
                    }
                    // A gap between the previous piece's end and this piece's start means the
                    // period is not fully covered.
                    if ((DateTime)timeRow[nStartIndex] > (DateTime)prevTimeRow[nEndIndex])
                    {
                        bAllMatched = false;
                    }
                    else if ((DateTime)prevTimeRow[nEndIndex] >= (DateTime)timeRow[nEndIndex])
                    {
                        if ((bool)prevTimeRow[nUnknownIndex] == (bool)timeRow[nUnknownIndex])
                        {
                            if ((bool)prevTimeRow[nUnknownIndex])
                            {
                                // When both pieces are unknown, the previous piece's end is set to
                                // this piece's end before this piece is dropped.
                                prevTimeRow[nEndIndex] = timeRow[nEndIndex];
                            }
                            itemsToRemove.Add(timeRow);
                            continue;
                        }
                        else
                        {
                            if ((bool)prevTimeRow[nUnknownIndex])
                            {
                                prevTimeRow[nEndIndex] = timeRow[nStartIndex];
                                prevTimeRow = timeRow;
                            }
                            else
                            {
                                itemsToRemove.Add(timeRow);
                            }
                            continue;
                        }
                    }
                    else if ((DateTime)prevTimeRow[nEndIndex] >= (DateTime)timeRow[nStartIndex])
                    {
                        if (prevTimeRow[nUnknownIndex].Equals(timeRow[nUnknownIndex]))
                        {
                            // With the same flag, the previous piece is extended to this piece's
                            // end and this piece is dropped.
                            prevTimeRow[nEndIndex] = timeRow[nEndIndex];
                            itemsToRemove.Add(timeRow);
                        }
                        else
                        {
                            if ((bool)prevTimeRow[nUnknownIndex])
                            {
                                prevTimeRow[nEndIndex] = timeRow[nStartIndex];
                                // An unknown previous piece trimmed to zero or negative length is
                                // dropped entirely.
                                if ((DateTime)prevTimeRow[nEndIndex] <= (DateTime)prevTimeRow[nStartIndex])
                                    itemsToRemove.Add(prevTimeRow);
                            }
                            else
                            {
                                timeRow[nStartIndex] = prevTimeRow[nEndIndex];
                            }
                            prevTimeRow = timeRow;
                        }
                        continue;
                    }
                    prevTimeRow = timeRow;
                }
            }

            // Remove ranges that were determind to be contentious  
            // Done here to prevent 'collection modified' exception within foreach loop  
            foreach (DataRow timeRow in itemsToRemove)
            {
                // IndexOfValue compares with DataRow.Equals, which is reference equality, so each
                // queued row finds the very object stored in the list.
                sortedTimesList.RemoveAt(sortedTimesList.IndexOfValue(timeRow));
            }

            // Check that the last segment matches the pEndTime and set bAllMatched to false 
            if (bAllMatched == true)
            {
                // Coverage also needs the last remaining piece to reach pEndTime. An empty list is
                // never full coverage.
                if (sortedTimesList.Values.Count > 0)
                {
                    DataRow timeRow = sortedTimesList.GetByIndex(sortedTimesList.Values.Count - 1) as DataRow;
                    if ((DateTime)timeRow[nEndIndex] < pEndTime)
                    {
                        bAllMatched = false;
                    }
                }
                else
                {
                    bAllMatched = false;
                }
            }
            
            // The caller uses true to skip the application's later history rows.
            return bAllMatched;
        }


        /// <summary>
        /// Populate up-times from SDB_EVENTLOG altleast for the period startTime to endTime
        /// </summary>
        /// <param name="fk_serverid"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns>DataTable</returns>
        private DataTable populateServerAvailability( int fk_serverid, DateTime startTime, DateTime endTime, DBMSInfo.DatabaseTypeEnum dbTypeEnum )
        {
            // Returns the server's up-time segments for the period as StartTime, EndTime and
            // Unknown rows in time order. Periods where the server was down produce no row at all.
            // Query failures are logged and rethrown.
            string sqlCmd = null;
            string sqlFrom;
            string sqlTo;

            switch( dbTypeEnum )
            {
            case DBMSInfo.DatabaseTypeEnum.SQLServer:
            case DBMSInfo.DatabaseTypeEnum.Unknown:
                // DateTime.MinValue means no lower bound. CONVERT of the number 0 gives SQL
                // Server's base date, 1900-01-01.
                if( startTime == DateTime.MinValue )
                {
                    sqlFrom = "0";
                }
                else
                {
                    sqlFrom = "'" + ReportFormatting.SQLDate( startTime ) + "'";
                }
                // The query selects events inside the period, the last event before it and the
                // first event after it, so the server state at both edges is known. Only events at
                // or before the server's UPDATETIME are kept. A UNION adds one row with code -1
                // carrying that UPDATETIME, and all rows are ordered by EVENTTIME. Style 120 makes
                // CONVERT read the text as yyyy-mm-dd hh:mi:ss.
                sqlCmd =
@"
BEGIN
    DECLARE
        @fk_serverid INTEGER,
        @pStartTime DATETIME,
        @pEndTime   DATETIME;

    SET @fk_serverid = " + fk_serverid + @"
    SET @pStartTime = CONVERT(DATETIME," + sqlFrom + ", 120)\r\n" +
@"    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate( endTime ) + "', 120)\r\n" +
@"
    SELECT
        EVENTCODE,
        EVENTTIME
    FROM
        SDB_EVENTLOG main
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID AND FK_SERVERID = @fk_serverid
    WHERE
        EVENTTIME <= UPDATETIME
    AND
    (
        EVENTTIME BETWEEN @pStartTime AND @pEndTime
        OR
        EVENTTIME =
        (
                SELECT MAX(EVENTTIME)
                FROM
                    SDB_EVENTLOG a
                WHERE
                    main.FK_SERVERID = a.FK_SERVERID
                AND
                    EVENTTIME < @pStartTime
        )
        OR
        EVENTTIME =
        (
                SELECT MIN(EVENTTIME)
                FROM
                    SDB_EVENTLOG b
                WHERE
                    main.FK_SERVERID = b.FK_SERVERID
                AND
                    EVENTTIME > @pEndTime
        )
    )
    UNION
    SELECT
        -1,
        UPDATETIME
    FROM
        LU_SERVER
    WHERE
        PK_SERVERID = @fk_serverid
    ORDER BY EVENTTIME;
END;";
                break;

            case DBMSInfo.DatabaseTypeEnum.Oracle7:
            case DBMSInfo.DatabaseTypeEnum.Oracle8:
            case DBMSInfo.DatabaseTypeEnum.Oracle9:
                // The Oracle branch has no DateTime.MinValue case and always formats startTime as
                // a date.
                sqlFrom = "TO_DATE('" + ReportFormatting.SQLDate( startTime ) + "','YYYY-mM-dD hH24:mI:sS')";
                sqlTo = "TO_DATE('" + ReportFormatting.SQLDate( endTime ) + "','YYYY-mM-dD hH24:mI:sS')";
                // Primary SELECT gets the date the service went off/on and event code describing the transition.
                // The first UNION AND gets the previous or following event that describes the server state during
                // the time (day/week/month/year) we're processing.  The seocnd UNION AND gets the date the server
                // was updated.
                sqlCmd =
@"
    SELECT
        EVENTCODE,
        EVENTTIME
    FROM
        SDB_EVENTLOG main,
        LU_SERVER
    WHERE
      FK_SERVERID = PK_SERVERID
    AND
      FK_SERVERID = " + fk_serverid + @"
    AND
        EVENTTIME <= UPDATETIME
    AND
    (
        EVENTTIME BETWEEN " + sqlFrom + " AND " + sqlTo + @"
        OR
        EVENTTIME =
        (
                SELECT MAX(EVENTTIME)
                FROM
                    SDB_EVENTLOG a
                WHERE
                    main.FK_SERVERID = a.FK_SERVERID
                AND
                    EVENTTIME < " + sqlFrom + @"
        )
        OR
        EVENTTIME =
        (
                SELECT MIN(EVENTTIME)
                FROM
                    SDB_EVENTLOG b
                WHERE
                    main.FK_SERVERID = b.FK_SERVERID
                AND
                    EVENTTIME > " + sqlTo + @"
        )
    )
    UNION
    SELECT
        -1,
        UPDATETIME
    FROM
        LU_SERVER
    WHERE
        PK_SERVERID = " + fk_serverid + @"
    ORDER BY EVENTTIME
";
                break;
            }

            DataSet dataSet = new DataSet("Server Availability");

            try
            {
                OleDbDataAdapter odbAdapter = new OleDbDataAdapter(sqlCmd, m_connection);
                // A CommandTimeout of 0 removes the time limit, since the subqueries can scan the
                // whole event log.
                odbAdapter.SelectCommand.CommandTimeout = 0;
                odbAdapter.Fill(dataSet, "Server Availability");
            }
            catch (Exception e)
            {
                m_caughtException = e;
                m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                m_report.LogError(m_exceptionMsg);
                // The rethrow reaches the outer catch in SendParametersAndRunSQL, which finds
                // m_exceptionMsg already set and does not log it again.
                throw;
            }

            DataTable dtInDB = dataSet.Tables["Server Availability"];
            int nCodeIndex = dtInDB.Columns.IndexOf("EVENTCODE");
            int nTimeIndex = dtInDB.Columns.IndexOf("EVENTTIME");

            // Now process the events and construct a table with up times
            DataRow prevRow = null;
            Hashtable ignoreTheseRows = new Hashtable();
            // The flap threshold is 1 minute 30 seconds (90 seconds), whatever the variable's name
            // says.
            TimeSpan fiveMinutes = new TimeSpan(0, 1, 30);
            // All data records have been filtered by expected start/end time.
            // So most of the time updateTime will be > Start & End time specified
            DateTime updateTime = DateTime.MinValue;


            // First pass: marks transitions that follow each other within the threshold, so brief
            // stop and restart flaps do not split the up time. Rows are only marked here, because
            // removing rows while enumerating Rows would throw.
            foreach (DataRow curRow in dtInDB.Rows)
            {
                string eventCode = curRow[nCodeIndex].ToString();

                //  Store updateTime : can be in the future !!
                //  Always in the last row unless not found inactive date in which case updateTime is added
                if (eventCode.Equals("-1"))
                {
                    updateTime = (DateTime)curRow[nTimeIndex];
                    // Add an entry to ignore the row marked by '-1'
                    ignoreTheseRows[curRow] = curRow;
                    break;
                }

                if (prevRow != null)
                {
                    // To remove contentious transitions that happened a few seconds
                    // apart we use a simple heuristic: if the gap between the two
                    // events is shorter than the threshold we ignore one of them.
                    if (eventCode.Equals("0"))
                    {
                        // This event transitions server from Running to Stopped_*/NotRegistered State
                        // TO: regardless of how this change happened ('offline' or 'service stopped') 
                        // the server was not available to serve requests. BUT it also means
                        // if 'idle time' < threshold -- ignore the more recent entry i.e. curRow

                        string prevEvent = prevRow[nCodeIndex].ToString();

                        // A code 0 within 90 seconds of a preceding 0, 3 or 4 is redundant, so the
                        // later row is dropped. Example: 3 at 10:00:00 and 0 at 10:01:00 are 60
                        // seconds apart, so the 0 row is ignored.
                        if (prevEvent.Equals("3") || prevEvent.Equals("4") || prevEvent.Equals("0"))
                        {
                            DateTime date2 = (DateTime)curRow[nTimeIndex];
                            DateTime date1 = (DateTime)prevRow[nTimeIndex];
                            if (date2 - date1 < fiveMinutes)
                            {
                                ignoreTheseRows[curRow] = curRow;
                            }
                        }
                    }
                    else if (eventCode.Equals("3") || eventCode.Equals("4"))
                    {
                        // Need to ensure the event code for the prev row was an event code '0'
                        // Note in a multi farm environment an entry for a server (in an update file)
                        // may sort earlier than a preceding entry (from previous update)
                        if (prevRow["EVENTCODE"].ToString().Equals("0"))
                        {
                            DateTime restartTime = DateTime.Parse(curRow[nTimeIndex].ToString());
                            DateTime stopTime = DateTime.Parse(prevRow[nTimeIndex].ToString());
                            if (restartTime - stopTime < fiveMinutes)
                            {
                                // Ignore the earlier record
                                ignoreTheseRows[prevRow] = prevRow;
                            }
                        }
                    }
                }
                prevRow = curRow;
            }
            // Final pass through the rows to remove the bad ones that we found above
            foreach (object rowObj in ignoreTheseRows.Keys)
            {
                DataRow rowToIgnore = rowObj as DataRow;
                dtInDB.Rows.Remove(rowToIgnore);
            }
            // release the hashtable which is no longer useful
            ignoreTheseRows = null;

            DataTable tableFinal = new DataTable("Server Up Times");
            int nStartIndex = tableFinal.Columns.Add("StartTime", typeof(DateTime)).Ordinal;
            int nEndIndex = tableFinal.Columns.Add("EndTime", typeof(DateTime)).Ordinal;
            int nUnknownIndex = tableFinal.Columns.Add("Unknown", typeof(bool)).Ordinal;
            DataRow newRow = null;

            DateTime etime;
            int ecode;

            bool bServerIsUp = false;

            // Second pass: code 1 opens a segment, and codes 0, 2, 3 and 4 close the open one as
            // known up time. Example: 1 at 08:00, 0 at 10:00, 1 at 10:30 and an update time of
            // 12:00 give known segments 08:00–10:00 and 10:30–12:00.
            foreach (DataRow curRow in dtInDB.Rows)
            {
                etime = (DateTime)curRow[nTimeIndex];
                ecode = Convert.ToInt32(curRow[nCodeIndex]);

                //  If the service is not active at the beginning of the period
                //  ADD IT AS UNKNOWN
                if (etime > startTime && curRow == dtInDB.Rows[0])
                {
                    newRow = tableFinal.NewRow();
                    newRow[nStartIndex] = startTime;
                    if (etime > endTime)
                    {
                        newRow[nEndIndex] = endTime;
                    }
                    else
                    {
                        newRow[nEndIndex] = etime;
                    }
                    newRow[nUnknownIndex] = true;
                    tableFinal.Rows.Add(newRow);
                }
                switch (ecode)
                {
                    case 1:
                        // This event starts a server up time
                        newRow = tableFinal.NewRow();
                        newRow[nStartIndex] = etime;
                        bServerIsUp = true;
                        break;
                    case 0:
                    case 2:
                    case 3:
                    case 4:
                        // These events end a server uptime
                        if (bServerIsUp)
                        {
                            newRow[nEndIndex] = etime;
                            newRow[nUnknownIndex] = false;
                            tableFinal.Rows.Add(newRow);
                            bServerIsUp = false;
                        }
                        break;
                }
            }

            // On reaching this point the server should have been stopped and an event should have been added to signify this
            // If not add an event so that availability calculations are correct
            if (bServerIsUp)
            {
                // A segment still open at the end is closed at the server's update time.
                newRow[nEndIndex] = updateTime;
                newRow[nUnknownIndex] = false;
                tableFinal.Rows.Add(newRow);
            }

            // Add a segment to indicate we don't know if after last event updatetime cif it's beyond endTime specified
            if (updateTime < endTime)
            {
                newRow = tableFinal.NewRow();
                newRow[nStartIndex] = updateTime;
                newRow[nEndIndex] = endTime;
                newRow[nUnknownIndex] = true;
                tableFinal.Rows.Add(newRow);
            }

            return tableFinal;
        }


        /// <summary>
        /// Get the UPDATEDTIME for the server
        /// </summary>
        /// <param name="serverID"></param>
        /// <returns></returns>
        private DateTime GetLatestUpdateTimeForServer(int serverID)
        {
            // Returns the server's UPDATETIME, or DateTime.MinValue when there is no row or any
            // step fails, including a DBNull value making the cast throw. Failures are neither
            // logged nor recorded. The caller substitutes endTime for DateTime.MinValue.
            DateTime retValue = DateTime.MinValue;
            try
            {
                string sqlCmd =
@"
SELECT UPDATETIME
FROM
    LU_SERVER
WHERE
    PK_SERVERID = " + serverID + @"
";
                using (DataSet dataSet = new DataSet())
                {
                    OleDbDataAdapter odbAdapter = new OleDbDataAdapter(sqlCmd, m_connection);
                    odbAdapter.SelectCommand.CommandTimeout = 0;
                    odbAdapter.Fill(dataSet, "UpdateTime");

                    if (dataSet.Tables["UpdateTime"].Rows.Count > 0)
                    {
                        retValue = (DateTime)dataSet.Tables["UpdateTime"].Rows[0][0];
                    }
                }
            }
            catch (Exception)
            {
            }
            return retValue;
        }

        /// <summary>
        /// Runs the report. It validates the period, stores the farm and the selected applications
        /// as job parameters, queries their history, and builds per-application segments and
        /// percentages. It fills resultDataSet with the ApplicationUpTimes detail table and the
        /// CsvData summary, or with an Error table. The ref arguments return the adjusted local
        /// start, end and farm update times. Everything beyond period validation and the error
        /// table is skipped when m_jobID is zero.
        /// </summary>
        public void SendParametersAndRunSQL(string farmName, ref DateTime localStartTime, ref DateTime localEndTime, ref DateTime localUpdateTime, ObjectSelection appSelection,OrderByEnum orderBy, DataSet resultDataSet)
        {
            bool bValidTimeSpan = true;
            // A start in the future is only logged as a warning, but it also sets m_exceptionMsg.
            // All queries are skipped and the result becomes the Error table.
            if (localStartTime > DateTime.Now)
            {
                m_exceptionMsg = Resources.GetString("ErrorInvalidTimeSpan");
                m_report.LogWarning(m_exceptionMsg);
                bValidTimeSpan = false;
            }

            // DateTime.MinValue as the start means "from the earliest history". The end is clamped
            // to the current local time in that case and whenever it lies in the future.
            if (bValidTimeSpan && (localStartTime == DateTime.MinValue || localEndTime > DateTime.Now))
            {
                localEndTime = DateTime.Now;
            }

            #region Populate the report parameters
            if (bValidTimeSpan && this.m_jobID != 0)
            {
                try
                {
                    localUpdateTime = DBMSInfo.GetLatestUpdateTimeForFarm(m_connection, farmName);
                }
                catch (Exception e)
                {
                    m_caughtException = e;
                    m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                    m_report.LogError(m_exceptionMsg);
                    throw;
                }

                // Queries compare against UTC values. A DateTime.MinValue start is left
                // unconverted so the SQL branches below still see the sentinel.
                DateTime endTime = localEndTime.ToUniversalTime();
                DateTime updateTime = localUpdateTime.ToUniversalTime();
                DateTime startTime = localStartTime;
                if (startTime != DateTime.MinValue)
                    startTime = startTime.ToUniversalTime();

                // Cap the endTime if it's past the update time.
                if (endTime > updateTime)
                    endTime = updateTime;

                #region Set the sql for the database type.
                string sql = null;


                DBMSInfo.DatabaseTypeEnum dbTypeEnum;
                // The same database type picks the dialect here and is passed to
                // populateServerAvailability for the per-server queries.
                dbTypeEnum = DBMSInfo.GetDatabaseType(this.m_connection);
                string sqlFrom;
                string sqlTo;
                switch (dbTypeEnum)
                {
                    case DBMSInfo.DatabaseTypeEnum.Oracle7:
                    case DBMSInfo.DatabaseTypeEnum.Oracle8:
                    case DBMSInfo.DatabaseTypeEnum.Oracle9:
                        sqlFrom = "TO_DATE('" + ReportFormatting.SQLDate(startTime) + "','YYYY-mM-dD hH24:mI:sS')";
                        sqlTo = "TO_DATE('" + ReportFormatting.SQLDate(endTime) + "','YYYY-mM-dD hH24:mI:sS')";

                        // The query picks history rows that overlap the period, plus the first row
                        // after it and the last row before it for each application and server. It
                        // keeps only applications listed under this job as parameter 4. NVL gives
                        // open rows the period end, and adding 1 to a date adds one day. The
                        // single ? is the farm name.
                        sql +=
@"
    SELECT
        FK_SERVERID,
        APPNAME,
        STARTTIME,
        NVL(ENDTIME, " + sqlTo + @") ENDTIME
    FROM
        SDB_APPHISTORY,
        LU_SERVER,
        LU_FARMNAME,
        LU_APPNAME
    WHERE
        FK_SERVERID = PK_SERVERID
    AND
        FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = ?
    AND
        FK_APPNAMEID = PK_APPNAMEID
    AND
    (
            STARTTIME < " + sqlTo + @"
        AND
            " + sqlFrom + @" < NVL(ENDTIME, + " + sqlFrom + @" + 1 )
        OR
            STARTTIME =
            (
                SELECT MIN(STARTTIME)
                FROM
                    SDB_APPHISTORY sHist
                WHERE
                    sHist.FK_APPNAMEID = PK_APPNAMEID
                AND
                    sHist.FK_SERVERID = PK_SERVERID
                AND
                    " + sqlTo + @" < STARTTIME
            )
        OR
            STARTTIME =
            (
                SELECT MAX(STARTTIME)
                FROM
                    SDB_APPHISTORY sHist
                WHERE
                    sHist.FK_APPNAMEID = PK_APPNAMEID
                AND
                    sHist.FK_SERVERID = PK_SERVERID
                AND
                    " + sqlFrom + @" > ENDTIME
            )
    )
    AND
        APPNAME IN
            (
                SELECT
                    VALUE
                FROM
                    RPT_PARAMETERS
                WHERE
                    FK_JOBID = " + this.m_jobID + @"
                AND
                    PARAMID = 4
            )
    ORDER BY APPNAME, STARTTIME
";
                        break;

                    case DBMSInfo.DatabaseTypeEnum.Unknown:
                    case DBMSInfo.DatabaseTypeEnum.SQLServer:
                    default:
                        // The SQL Server form declares its own variables. @farmName takes the
                        // positional ? parameter, and the RPT_PARAMETERS join limits rows to this
                        // job's parameter-4 applications, returning their VALUE as APPNAME.
                        if (startTime == DateTime.MinValue)
                        {
                            sqlFrom = "0";
                        }
                        else
                        {
                            sqlFrom = "'" + ReportFormatting.SQLDate(startTime) + "'";
                        }
                        sql =
@"
DECLARE
        @pk_JobId INTEGER,
        @pStartTime DATETIME,
        @pEndTime   DATETIME,
        @farmName   NVARCHAR(255)
BEGIN
    SET @pk_JobId = " + m_jobID + @"

    SET @pStartTime = CONVERT(DATETIME," + sqlFrom + @",120)

    SET @pEndTime = CONVERT(DATETIME, '" + ReportFormatting.SQLDate(endTime) + @"', 120)

    SET @farmName = ?

    SELECT  
        FK_SERVERID,    
        VALUE APPNAME,  
        STARTTIME,  
        ISNULL(ENDTIME, @pEndTime) ENDTIME  
    FROM
        SDB_APPHISTORY
        INNER JOIN LU_APPNAME ON FK_APPNAMEID = PK_APPNAMEID
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID   
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName 
        INNER JOIN RPT_PARAMETERS ON  APPNAME = VALUE AND FK_JOBID = @pk_JobId AND PARAMID=4
    WHERE   
        STARTTIME < @pEndTime
    AND 
        @pStartTime < ISNULL(ENDTIME, @pStartTime + 1)  
    OR
        STARTTIME =
        (
            SELECT MIN(STARTTIME)
            FROM
                SDB_APPHISTORY sHist
            WHERE
                sHist.FK_APPNAMEID = PK_APPNAMEID
            AND
                sHist.FK_SERVERID = PK_SERVERID
            AND
                @pEndTime < STARTTIME
        )
    OR
        STARTTIME =
        (
            SELECT MAX(STARTTIME)
            FROM
                SDB_APPHISTORY sHist
            WHERE
                sHist.FK_APPNAMEID = PK_APPNAMEID
            AND
                sHist.FK_SERVERID = PK_SERVERID
            AND
                @pStartTime > ENDTIME
        )
ORDER BY APPNAME, STARTTIME
END";
                        break;
                }
                #endregion
                #endregion

                try
                {
                    #region Add report paramaters
                    Hashtable addedParams = new Hashtable();
                    try
                    {
                        OleDbCommand odbCommand;
                        OleDbParameter odbParam;

                        // Parameter 1 with grouping 0 stores the farm name for the job.
                        odbCommand = new OleDbCommand("ReportInsertParameter", this.m_connection);
                        odbCommand.CommandType = CommandType.StoredProcedure;
                        odbParam = odbCommand.Parameters.Add("iJobID", OleDbType.Integer);
                        odbParam.Direction = ParameterDirection.Input;
                        odbParam.Value = this.m_jobID;
                        odbParam = odbCommand.Parameters.Add("iParamID", OleDbType.Integer);
                        odbParam.Direction = ParameterDirection.Input;
                        odbParam.Value = 1;
                        odbParam = odbCommand.Parameters.Add("iGrouping", OleDbType.Integer);
                        odbParam.Direction = ParameterDirection.Input;
                        odbParam.Value = 0;
                        odbParam = odbCommand.Parameters.Add("sValue", OleDbType.VarWChar, 1024);
                        odbParam.Direction = ParameterDirection.Input;
                        odbParam.Value = farmName;
                        odbCommand.ExecuteScalar();

                        // One command is reused for every application as parameter 4 with grouping
                        // 1. Only sValue changes between executions.
                        odbCommand = new OleDbCommand("ReportInsertParameter", this.m_connection);
                        odbCommand.CommandType = CommandType.StoredProcedure;
                        odbParam = odbCommand.Parameters.Add("iJobID", OleDbType.Integer);
                        odbParam.Direction = ParameterDirection.Input;
                        odbParam.Value = this.m_jobID;
                        odbParam = odbCommand.Parameters.Add("iParamID", OleDbType.Integer);
                        odbParam.Direction = ParameterDirection.Input;
                        odbParam.Value = 4;
                        odbParam = odbCommand.Parameters.Add("iGrouping", OleDbType.Integer);
                        odbParam.Direction = ParameterDirection.Input;
                        odbParam.Value = 1;
                        odbParam = odbCommand.Parameters.Add("sValue", OleDbType.VarWChar, 1024);
                        odbParam.Direction = ParameterDirection.Input;

                        SelectedObject[] appList = appSelection.FilteredSelection;
                        // The foreach casts each selected object to ApplicationProxy, so any other
                        // type throws InvalidCastException.
                        foreach (ApplicationProxy app in appList)
                        {
                            // A browser name is inserted once, and filtered applications are never
                            // inserted.
                            if (!addedParams.ContainsKey(app.BrowserName) && !app.IsFilteredApp())
                            {
                                // addedParams maps browser name to name. Later it lists the
                                // applications that need a row even without history, and it
                                // supplies the display name.
                                addedParams.Add(app.BrowserName, app.Name);
                                odbParam.Value = app.BrowserName;
                                odbCommand.ExecuteScalar();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        m_caughtException = e;
                        m_exceptionMsg = Resources.GetString("ErrorAddingReportParams") + "\n" + e.Message;
                        m_report.LogError(m_exceptionMsg);
                        // The outer catch sees that m_exceptionMsg is set and does not log the
                        // error again.
                        throw;
                    }

                    #endregion

                    #region Execute the report SQL

                    DataSet dataSet = new DataSet();
                    try
                    {
                        OleDbDataAdapter odbAdapter = new OleDbDataAdapter(sql, this.m_connection);
                        odbAdapter.SelectCommand.CommandTimeout = 0;
                        // OLE DB placeholders are positional, so this one parameter fills the
                        // single ? in either dialect.
                        odbAdapter.SelectCommand.Parameters.Add("farmName", OleDbType.VarWChar, 255).Value = farmName;
                        odbAdapter.Fill(dataSet, "Application Availability");
                    }
                    catch (Exception e)
                    {
                        m_caughtException = e;
                        m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                        m_report.LogError(m_exceptionMsg);
                        throw;
                    }

                    DataTable tbInDB = dataSet.Tables["Application Availability"];

                    // With an open start, the earliest STARTTIME found becomes the period start
                    // and is returned to the caller as local time. An empty result makes rows[0]
                    // throw IndexOutOfRangeException, which the outer catch reports as a query
                    // error.
                    if (localStartTime == DateTime.MinValue)
                    {
                        string sort = "STARTTIME ASC";
                        DataRow[] rows = tbInDB.Select(null, sort);
                        startTime = (DateTime)rows[0]["STARTTIME"];
                        localStartTime = startTime.ToLocalTime();

                    }

                    // Process the rows in the database table and
                    // Populate the DataSet Constructed from the server up time and application up time
                    // columns

                    Hashtable applicationUpTimes = new Hashtable();
                    // Server id to server segment table, so each server's events are queried only
                    // once.
                    Hashtable upTimes = new Hashtable();

                    // One table holds both int server ids, mapped to the server update time, and
                    // string application names, mapped to the earliest update time among that
                    // application's servers. A boxed int never equals a string, so the keys do not
                    // collide.
                    Hashtable minEndTime = new Hashtable();

                    bool bAllMatched = false;
                    foreach (DataRow row in tbInDB.Rows)
                    {
                        //If we process more than one segment AND we have a match we move on to the next app
                        if (bAllMatched && applicationUpTimes.ContainsKey(row["APPNAME"]))
                        {
                            continue;
                        }

                        int fkServerId = Convert.ToInt32(row["FK_SERVERID"]);
                        //  Populate server up times for the server wherein this application
                        //  was located the period startTime to endTime

                        if (!upTimes.ContainsKey(fkServerId))
                        {
                            DataTable dbTable = populateServerAvailability(Convert.ToInt32(fkServerId), startTime, endTime, dbTypeEnum);
                            upTimes.Add(fkServerId, dbTable);
                            DateTime upDateTime = GetLatestUpdateTimeForServer(fkServerId);
                            // If the update time is unavailable, the report end stands in for it.
                            if (upDateTime == DateTime.MinValue)
                            {
                                upDateTime = endTime;
                            }
                            minEndTime[fkServerId] = upDateTime;
                        }

                        string appName = Convert.ToString(row["APPNAME"]);
                        if (!applicationUpTimes.ContainsKey(appName))
                        {
                            ApplicationTimesComparer timesComparer = new ApplicationTimesComparer();
                            SortedList timesList = new SortedList(timesComparer);
                            applicationUpTimes.Add(appName, timesList);
                            minEndTime[appName] = endTime;
                        }

                        if (row["ENDTIME"].Equals(DBNull.Value))
                        {
                            row["ENDTIME"] = endTime;
                        }

                        if (((DateTime)minEndTime[appName] > (DateTime)minEndTime[fkServerId]))
                        {
                            minEndTime[appName] = (DateTime)minEndTime[fkServerId];
                        }

                        bAllMatched = ApplicationUpTimes(upTimes[fkServerId] as DataTable,
                            applicationUpTimes[appName] as SortedList, row, startTime, endTime);

                    } //..foreach row(s) in the database

                    // Detail table, filled only at the end by importing the sorted chart rows.
                    DataTable csvData = resultDataSet.Tables.Add("ApplicationUpTimes");

                    int appColumnIndex = csvData.Columns.Add("Application", typeof(string)).Ordinal;
                    int startTimeIndex = csvData.Columns.Add("StartTime", typeof(DateTime)).Ordinal;
                    int endTimeIndex = csvData.Columns.Add("EndTime", typeof(DateTime)).Ordinal;
                    int slaIndex = csvData.Columns.Add("SLA", typeof(double)).Ordinal;
                    int unknownIndex = csvData.Columns.Add("Unknown", typeof(double)).Ordinal;
                    int startTimeStrIndex = csvData.Columns.Add("StartTimeStr", typeof(string)).Ordinal;
                    int endTimeStrIndex = csvData.Columns.Add("EndTimeStr", typeof(string)).Ordinal;
                    int upCodeIndex = csvData.Columns.Add("UpCode", typeof(int)).Ordinal;

                    //get total times
                    TimeSpan upTime = new TimeSpan(0);
                    TimeSpan unknownTime = new TimeSpan(0);
                    // Every percentage is a share of the whole period, not of the time covered by
                    // data.
                    TimeSpan runTime = endTime - startTime;
                    String key = null;

                    // Copy of the detail table's schema. It is empty at this point and collects
                    // the unsorted chart rows.
                    DataTable chartData = csvData.Copy();
                    // Hashtable order is unspecified. The final order comes from the Select sort
                    // below.
                    foreach (DictionaryEntry app in applicationUpTimes)
                    {
                        // Tracks the end of the last piece emitted, so gaps between pieces can be
                        // found.
                        DateTime prevEndTime = startTime;
                        key = (string)app.Key;
                        DateTime minEnd = (DateTime)minEndTime[key];

                        SortedList sortList = app.Value as SortedList;

                        foreach (DataRow row in sortList.Values)
                        {
                            DateTime st = (DateTime)row["StartTime"];
                            DateTime et = (DateTime)row["EndTime"];
                            bool bUp = (bool)row["Unknown"];

                            DataRow chartRow = chartData.NewRow();
                            chartRow[appColumnIndex] = key;

                            // Pieces wholly outside the period are skipped. The others are clipped
                            // to startTime and endTime.
                            if (st > endTime || et < startTime)
                            {
                                continue;
                            }

                            if (st < startTime)
                            {
                                chartRow[startTimeIndex] = startTime;
                            }
                            else
                            {
                                chartRow[startTimeIndex] = st;
                            }

                            if (et > endTime)
                            {
                                chartRow[endTimeIndex] = endTime;
                            }
                            else
                            {
                                chartRow[endTimeIndex] = et;
                            }

                            // bUp holds the piece's Unknown flag. True adds to unknown time and is
                            // coded UP_UNKNOWN, while false adds to up time and is coded UP_TRUE.
                            if (bUp)
                            {
                                unknownTime += (DateTime)chartRow[endTimeIndex] - (DateTime)chartRow[startTimeIndex];
                            }
                            else
                            {
                                upTime += (DateTime)chartRow[endTimeIndex] - (DateTime)chartRow[startTimeIndex];
                            }

                            // st and et are reread as the clipped values, so gap checks and
                            // prevEndTime use clipped times.
                            st = (DateTime)chartRow[startTimeIndex];
                            et = (DateTime)chartRow[endTimeIndex];
                            chartRow[startTimeIndex] = (DateTime)(chartRow[startTimeIndex]);
                            chartRow[endTimeIndex] = (DateTime)chartRow[endTimeIndex];
                            chartRow[upCodeIndex] = bUp ? (int)UpCode.UP_UNKNOWN : (int)UpCode.UP_TRUE;
                            chartData.Rows.Add(chartRow);

                            // Add an entry if there's a gap between this period and the previous one
                            // OR there's a gap between now and the last record matching that
                            if (st > prevEndTime)
                            {
                                // The part of a gap before minEnd is coded UP_FALSE and added to
                                // neither total, so it lowers SLA. Example: previous end 10:00,
                                // next start 14:00, minEnd 12:00 gives 10:00–12:00 down and
                                // 12:00–14:00 unknown, and 2 hours are added to unknown time.
                                if (prevEndTime < minEnd)
                                {
                                    DateTime tmp = st;
                                    if (tmp > minEnd)
                                        tmp = minEnd;

                                    chartRow = chartData.NewRow();
                                    chartRow[appColumnIndex] = key;
                                    chartRow[startTimeIndex] = prevEndTime;
                                    chartRow[endTimeIndex] = tmp;
                                    chartRow[upCodeIndex] = (int)UpCode.UP_FALSE;
                                    chartData.Rows.Add(chartRow);
                                    prevEndTime = tmp;
                                }
                                if (prevEndTime < st)
                                {
                                    chartRow = chartData.NewRow();
                                    chartRow[appColumnIndex] = key;
                                    chartRow[startTimeIndex] = prevEndTime;
                                    chartRow[endTimeIndex] = st;
                                    chartRow[upCodeIndex] = (int)UpCode.UP_UNKNOWN;
                                    chartData.Rows.Add(chartRow);

                                    unknownTime += (DateTime)chartRow[endTimeIndex]
                                        - (DateTime)chartRow[startTimeIndex];
                                }
                            }
                            prevEndTime = et;
                        }

                        //  account for a period of existance outside the range covered in chartData
                        if (prevEndTime < endTime)
                        {
                            DataRow chartRow = chartData.NewRow();
                            chartRow[appColumnIndex] = key;
                            chartRow[startTimeIndex] = prevEndTime;
                            chartRow[endTimeIndex] = endTime;
                            chartRow[upCodeIndex] = (int)UpCode.UP_UNKNOWN;
                            chartData.Rows.Add(chartRow);

                            unknownTime += (DateTime)chartRow[endTimeIndex]
                                - (DateTime)chartRow[startTimeIndex];
                        }

                        // failure holds the up percentage that goes into the SLA column. Example:
                        // a 10-hour period with 7.5 hours up and 1 hour unknown gives SLA 75 and
                        // Unknown 10.
                        double failure = upTime.TotalSeconds / runTime.TotalSeconds * 100;
                        double unknown = unknownTime.TotalSeconds / runTime.TotalSeconds * 100;
                        // Single quotes are doubled so the name is a valid DataTable.Select string
                        // literal, for example it's becomes it''s.
                        string expressionString = "Application = '" + key.Replace("'", "''") + "'";
                        DataRow[] rows = chartData.Select(expressionString);
                        foreach (DataRow row in rows)
                        {
                            row[slaIndex] = failure;
                            row[unknownIndex] = unknown;
                            // Times turn local only now, after all arithmetic was done in UTC. The
                            // Str columns receive the same values as strings.
                            row[startTimeIndex] = ((DateTime)row[startTimeIndex]).ToLocalTime();
                            row[endTimeIndex] = ((DateTime)row[endTimeIndex]).ToLocalTime();
                            row[startTimeStrIndex] = row[startTimeIndex];
                            row[endTimeStrIndex] = row[endTimeIndex];
                        }
                        // The totals are reset so each application's percentages cover only its
                        // own pieces.
                        upTime = TimeSpan.Zero;
                        unknownTime = TimeSpan.Zero;
                    }


                    // Check for apps that no longer exist
                    // Create an entry with StartTime,EndTime set equal and uptime = 0
                    foreach (string appname in addedParams.Keys)
                    {
                        // Both key sets hold browser names, because the query's APPNAME is the
                        // RPT_PARAMETERS value. A requested application with no usable pieces gets
                        // one zero-length row at the local start, with SLA 0 and Unknown 100.
                        if (!applicationUpTimes.ContainsKey(appname) ||
                            (applicationUpTimes[appname] as SortedList).Count == 0)
                        {
                            DataRow chartRow = chartData.NewRow();
                            chartRow[appColumnIndex] = appname;
                            chartRow[startTimeIndex] = localStartTime;
                            chartRow[endTimeIndex] = localStartTime;
                            chartRow[upCodeIndex] = (int)UpCode.UP_UNKNOWN;
                            chartRow[slaIndex] = (double)(0.0f);
                            chartRow[unknownIndex] = (double)(100.0f);
                            chartData.Rows.Add(chartRow);
                        }
                    }
                    foreach (DataRow row in chartData.Rows)
                    {
                        string name = (string)row[appColumnIndex];
                        // Replaces the browser-name key with the display form built from the
                        // stored name and the browser name. This runs after the Select above,
                        // which matched on the raw key.
                        row[appColumnIndex] = ReportFormatting.ApplicationAndBrowserName((string)addedParams[name], name);
                    }

                    string sortStr = "Application, StartTime";
                    if (orderBy == OrderByEnum.AvailabilityEnum)
                    {
                        // Ordering by availability puts the highest SLA first, then the lowest
                        // unknown share, and keeps name and start order within ties.
                        sortStr = "SLA DESC, Unknown ASC, " + sortStr;
                    }

                    DataTable sortedData = resultDataSet.Tables.Add("CsvData");
                    int sAppIndex = sortedData.Columns.Add("Application", typeof(string)).Ordinal;
                    int slaIndex2 = sortedData.Columns.Add("SLA", typeof(double)).Ordinal;
                    int unknownIndex2 = sortedData.Columns.Add("Unknown", typeof(double)).Ordinal;

                    Hashtable sortOrder = new Hashtable();

                    DataRow[] tmpSortedData = chartData.Select("", sortStr);
                    // Detail rows are imported in sorted order. The summary table gets one row per
                    // application, taken from its first row in that order, which carries the
                    // per-application SLA and Unknown values.
                    foreach (DataRow row in tmpSortedData)
                    {
                        csvData.ImportRow(row);
                        if (!sortOrder.ContainsKey(row["Application"]))
                        {
                            sortOrder.Add(row["Application"], null);
                            DataRow newSortRow = sortedData.NewRow();
                            newSortRow[sAppIndex] = row["Application"];
                            newSortRow[slaIndex2] = row["SLA"];
                            newSortRow[unknownIndex2] = row["Unknown"];
                            sortedData.Rows.Add(newSortRow);
                        }
                    }
                #endregion
                }
                catch (SystemException e)
                {
                    // Inner catches have already logged their own failure. Only errors not yet
                    // recorded are logged here.
                    if (m_exceptionMsg == null)
                    {
                        m_caughtException = e;
                        m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                        m_report.LogError(m_exceptionMsg);
                    }
                }
            }

            if (m_exceptionMsg != null)
            {
                // Any recorded message discards all tables added above, including partial report
                // data. This covers the future-start warning and failures from CreateJob as well.
                resultDataSet.Tables.Clear();

                DataTable errorTable = new DataTable("Error");
                errorTable.Columns.Add("Text", System.Type.GetType("System.String"));

                DataRow errorRow = errorTable.NewRow();
                errorRow["Text"] = m_exceptionMsg;
                // Without a primary key, LoadDataRow adds the values as a new row and accepts it.
                // errorRow itself is never added to the table and serves only to build the item
                // array.
                errorTable.LoadDataRow(errorRow.ItemArray, true);

                if (m_caughtException != null)
                {
                    errorRow = errorTable.NewRow();
                    errorRow["Text"] = m_caughtException.Message;
                    errorTable.LoadDataRow(errorRow.ItemArray, true);
                }

                resultDataSet.Tables.Add(errorTable);
            }
        }
        #endregion
    }
}
