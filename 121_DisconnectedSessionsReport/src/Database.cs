/*
 * Runs the query side of the disconnected-sessions report over an OLE DB connection to a Summary
 * Database. CreateJob opens the connection, checks the farm exists and registers a report job
 * through a stored procedure. SendParametersAndRunSQL stores the selected server names as job
 * parameters, finds the stored data range, and fills a DataSet with one row per sample period
 * holding the peak disconnected-session count. DeleteJob removes the job and closes the
 * connection. Connection, job id, database type and last error are shared fields, so the three
 * calls must run in that order on one instance.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Diagnostics;

using DBMSInfo = Obrotro.CMI.ReportCentre.ReportTypes.ReportLib.DBMSInfo;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using ObjectSelector = Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;

namespace DisconnectedSessionsReport
{
    public class Database
    {
        /// <summary>
        /// Parameter id under which the selected server names are stored for the job; every query
        /// joins RPT_PARAMETERS on this id and the job id to limit rows to those servers.
        /// </summary>
        private const int SERVER_PARAM_ID = 1;

        string m_connectionString;
        DataSetReportType m_report = null;
        /// <summary>
        /// Opened by CreateJob and reused by every later command; DeleteJob closes it and sets it
        /// back to null.
        /// </summary>
        OleDbConnection m_connection = null;
        /// <summary>
        /// Set only inside SendParametersAndRunSQL, before either query helper runs; both helpers
        /// choose Oracle or SQL Server text from it.
        /// </summary>
        DBMSInfo.DatabaseTypeEnum m_DBType;
        /// <summary>
        /// Zero means no job exists: CreateJob leaves it at zero on any failure,
        /// SendParametersAndRunSQL then skips all queries, and DeleteJob only closes the
        /// connection.
        /// </summary>
        int m_jobID;
        /// <summary>
        /// Last exception and message recorded; a non-null message at the end of
        /// SendParametersAndRunSQL turns the whole result into the Error table.
        /// </summary>
        Exception m_caughtException;
        string m_exceptionMsg;

        public Database(string connectionString, DataSetReportType report)
        {
            // Keeps the string returned by DBMSInfo.DecryptConnectionString; this is what
            // CreateJob opens.
            m_connectionString = DBMSInfo.DecryptConnectionString(connectionString);
            m_report = report;
        }

        public void CreateJob(string farm)
        {
            try
            {
                // User, machine, process id and localised report name identify the job and are
                // sent to ReportCreateJob with the start time.
                string reportUser = System.Environment.UserName;
                string reportCenter = System.Environment.MachineName;
                int processID = System.Diagnostics.Process.GetCurrentProcess().Id;
                string reportName = DisconnectedSessionsReport.Resources.GetString("ReportName");

                m_connection = new OleDbConnection(m_connectionString);
                m_connection.Open();

                string FarmInDBError = null;
                DBMSInfo.FarmInDB farmInDB = DBMSInfo.IsFarmInDB(farm, m_connection, ref FarmInDBError);
                // For any farm state other than Present the reason is logged and the method
                // returns with no job, leaving the connection open; DeleteJob's else branch closes
                // it later.
                if (farmInDB != DBMSInfo.FarmInDB.Present)
                {
                    switch (farmInDB)
                    {
                        case DBMSInfo.FarmInDB.UnsupportedSchema:
                            m_report.LogError(DisconnectedSessionsReport.Resources.GetString("ErrorDBBadSchemaVersion"));
                            break;
                        case DBMSInfo.FarmInDB.NotPresent:
                            m_report.LogError(DisconnectedSessionsReport.Resources.GetString("ErrorFarmNotInDB"));
                            break;
                        case DBMSInfo.FarmInDB.NotSummaryDB:
                            m_report.LogError(DisconnectedSessionsReport.Resources.GetString("ErrorNotSummaryDB"));
                            break;
                        case DBMSInfo.FarmInDB.Error:
                        // Error and any unlisted outcome share one message, with the detail from
                        // IsFarmInDB filled into its placeholder.
                        default:
                            string MsgErrorFarmInDBFailed = DisconnectedSessionsReport.Resources.GetString("ErrorFarmInDBFailed");
                            m_report.LogError(string.Format(MsgErrorFarmInDBFailed, FarmInDBError));
                            break;
                    }
                    return;
                }

                // create a new job
                OleDbCommand cmd = new OleDbCommand("ReportCreateJob", m_connection);
                cmd.CommandType = CommandType.StoredProcedure;

                // The stored procedure's return value is bound first and read after execution as
                // the new job id.
                OleDbParameter p1 = cmd.Parameters.Add("RetVal", OleDbType.Integer);
                p1.Direction = ParameterDirection.ReturnValue;

                OleDbParameter p2 = cmd.Parameters.Add("sReportName", OleDbType.VarWChar, 256);
                p2.Direction = ParameterDirection.Input;
                p2.Value = reportName;

                // User and machine names are sent as VarWChar of size 32, the report name as size
                // 256.
                OleDbParameter p3 = cmd.Parameters.Add("sReportUser", OleDbType.VarWChar, 32);
                p3.Direction = ParameterDirection.Input;
                p3.Value = reportUser;

                OleDbParameter p4 = cmd.Parameters.Add("sReportCenter", OleDbType.VarWChar, 32);
                p4.Direction = ParameterDirection.Input;
                p4.Value = reportCenter;

                OleDbParameter p5 = cmd.Parameters.Add("iProcessID", OleDbType.Integer);
                p5.Direction = ParameterDirection.Input;
                p5.Value = processID;

                OleDbParameter p6 = cmd.Parameters.Add("dStartTime", OleDbType.DBTimeStamp);
                p6.Direction = ParameterDirection.Input;
                // The job start time is sent in UTC, unlike the report range, which stays in local
                // time until the queries convert it.
                p6.Value = DateTime.UtcNow;

                // execute
                cmd.ExecuteScalar();
                // The job id comes from the return-value parameter; the result of ExecuteScalar
                // itself is ignored.
                m_jobID = (int)p1.Value;
            }
            catch (SystemException e)
            {
                m_caughtException = e;
                // A null or closed connection means the failure happened while opening it, so the
                // message says connecting failed; otherwise job creation failed. m_jobID stays
                // zero either way.
                if ((m_connection == null) || (m_connection.State == ConnectionState.Closed))
                    m_exceptionMsg = DisconnectedSessionsReport.Resources.GetString("ErrorConnectingToDatabase") + "\n" + e.Message;
                else
                    m_exceptionMsg = DisconnectedSessionsReport.Resources.GetString("ErrorCreatingReportJob") + "\n" + e.Message;
                m_report.LogError(m_exceptionMsg);
            }
        }

        public void DeleteJob()
        {
            // Deletes the job if one was created; otherwise only closes the connection. If the
            // delete throws, the exception is ignored, and the connection stays open with m_jobID
            // unchanged.
            if (m_jobID != 0)
            {
                try
                {
                    OleDbCommand cmd = new OleDbCommand("ReportDeleteJob", m_connection);
                    cmd.CommandType = CommandType.StoredProcedure;

                    OleDbParameter p1 = cmd.Parameters.Add("iJobID", OleDbType.Integer);
                    p1.Direction = ParameterDirection.Input;
                    p1.Value = m_jobID;

                    // execute
                    cmd.ExecuteScalar();
                    m_connection.Close();
                    m_connection = null;
                    m_jobID = 0;
                }
                catch (SystemException)
                {
                }
            }
            else if (m_connection != null)
            {
                m_connection.Close();
                m_connection = null;
            }
        }

        /// <summary>
        /// Fills resultDataSet with the report data. The dates are ref because the method adjusts
        /// them and hands them back: endTime is clamped to now, a missing startTime
        /// (DateTime.MinValue) becomes the earliest stored sample, updateTime receives the latest
        /// sample time, and samplePeriod receives the chosen period length. Problems are not thrown
        /// to the caller; they end up in the Error table.
        /// </summary>
        public void SendParametersAndRunSQL(
            string farmName,
            ref DateTime startTime,
            ref DateTime endTime,
            ref DateTime updateTime,
            ref TimeSpan samplePeriod,
            ObjectSelector.ObjectSelection serverSelection,
            bool showFolderContents,
            DataSet resultDataSet)
        {
            // A start in the future is only a warning, but it still sets m_exceptionMsg, so the
            // result becomes the Error table with no query run.
            if (startTime > DateTime.Now)
            {
                m_exceptionMsg = DisconnectedSessionsReport.Resources.GetString("ErrorInvalidTimeSpan");
                m_report.LogWarning(m_exceptionMsg);
            }
            else
            {
                // With no start given, or an end later than now, the end becomes the current time;
                // an end of tomorrow is clamped to now.
                if (startTime == DateTime.MinValue || endTime > DateTime.Now)
                {
                    endTime = DateTime.Now;
                }

                // With no job (CreateJob failed or the farm was missing) nothing is queried, but
                // any message CreateJob recorded still produces the Error table below.
                if (m_jobID != 0)
                {
                    try
                    {
                        // Now send the parameters
                        // Create a command object that has these parameters.
                        // Note that we do this once and then only alter the servername
                        // parameter to do the run.

                        ObjectSelector.SelectedObject[] selectedServers = serverSelection.FilteredSelection;
                        try
                        {
                            // Each selected server name becomes one parameter row for this job;
                            // with an empty selection nothing is inserted and the later joins
                            // match no data.
                            OleDbCommand cmd = new OleDbCommand("ReportInsertParameter", m_connection);
                            cmd.CommandType = CommandType.StoredProcedure;

                            OleDbParameter p1 = cmd.Parameters.Add("iJobID", OleDbType.Integer);
                            p1.Direction = ParameterDirection.Input;
                            p1.Value = m_jobID;

                            OleDbParameter p2 = cmd.Parameters.Add("iParamID", OleDbType.Integer);
                            p2.Direction = ParameterDirection.Input;
                            p2.Value = SERVER_PARAM_ID;

                            OleDbParameter p3 = cmd.Parameters.Add("iGrouping", OleDbType.Integer);
                            p3.Direction = ParameterDirection.Input;
                            p3.Value = 0; // not used

                            OleDbParameter pv = cmd.Parameters.Add("sValue", OleDbType.VarWChar, 1024);
                            pv.Direction = ParameterDirection.Input;

                            foreach (ObjectSelector.SelectedObject server in selectedServers)
                            {
                                pv.Value = server.Name;
                                cmd.ExecuteScalar();
                            }
                        }
                        catch (Exception e)
                        {
                            // Logged here and rethrown; the outer handler sees the same object in
                            // m_caughtException and does not log it again.
                            m_caughtException = e;
                            m_exceptionMsg = DisconnectedSessionsReport.Resources.GetString("ErrorAddingReportParams") + "\n" + e.Message;
                            m_report.LogError(m_exceptionMsg);
                            throw;
                        }

                        // get the db type
                        m_DBType = DBMSInfo.GetDatabaseType(m_connection);

                        // m_DBType was set just above, and this and the count queries pick their
                        // SQL dialect from it, so that step must come first. The returned start is
                        // in local time and is the current time when the job has no samples.
                        DateTime dbStartTime = GetStartDateForServers(farmName);

                        // If start not specified, use the database start time
                        if (startTime == DateTime.MinValue)
                            startTime = dbStartTime;

                        // Find the most recent update time for our selected servers.
                        try
                        {
                            // Latest sample time for the job's servers, found through the same
                            // server parameter rows inserted above.
                            updateTime = DBMSInfo.GetLatestUpdateTimeForServers(m_connection, SERVER_PARAM_ID, m_jobID, farmName);
                        }
                        catch (Exception e)
                        {
                            m_caughtException = e;
                            m_exceptionMsg = DisconnectedSessionsReport.Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                            m_report.LogError(m_exceptionMsg);
                            throw;
                        }

                        // No overlap between the requested range and the stored samples gives a
                        // warning instead of rows. With no samples at all, dbStartTime is the time
                        // of that query, so endTime, clamped to an earlier now, typically falls
                        // before it.
                        if (endTime < dbStartTime || startTime > updateTime)
                        {
                            // database start time is later than the end of the rows
                            // i.e. we haven't got any data in the database to show.
                            m_exceptionMsg = DisconnectedSessionsReport.Resources.GetString("ErrorNoDataToReport");
                            m_report.LogWarning(m_exceptionMsg);
                        }
                        else
                        {
                            // Chooses the period length for the range and returns it through
                            // samplePeriod; the loop below steps by this length.
                            Granularity.HowManyColumns(endTime - startTime, Granularity.GranularityEnum.Hours, 1, out samplePeriod);

                            // Add columns for all the data we want for the graph
                            var dt = resultDataSet.Tables.Add("DisconnectedSessions");

                            // Columns: the peak count, the sample's middle as a DateTime and again
                            // in a string column, and the sample's bounds as strings.
                            int DISCONNECTEDIndex = dt.Columns.IndexOf(dt.Columns.Add("DISCONNECTED", typeof(Int32)));
                            int timestampIndex = dt.Columns.IndexOf(dt.Columns.Add("TIMESTAMP", typeof(DateTime)));
                            int timestampStringIndex = dt.Columns.IndexOf(dt.Columns.Add("TimeStampString", typeof(string)));
                            int timestampIndexStart = dt.Columns.IndexOf(dt.Columns.Add("sample-start", typeof(string)));
                            int timestampIndexEnd = dt.Columns.IndexOf(dt.Columns.Add("sample-end", typeof(string)));

                            // Sample up to the last update, but never past the requested end.
                            DateTime lastTime = updateTime;
                            if (lastTime > endTime)
                                lastTime = endTime;

                            // Each sample is stamped with its middle, half a period after its
                            // start.
                            TimeSpan halfPeriod = new TimeSpan(samplePeriod.Ticks / 2);
                            DateTime sampleStart = startTime;
                            DateTime sampleEnd = sampleStart + samplePeriod;

                            // Worked example: start 10:00, end 13:30, latest update 14:00 and a
                            // one-hour period give samples 10–11, 11–12, 12–13 and 13–13:30, the
                            // last clipped at the end; the loop then stops because sampleStart
                            // equals lastTime.
                            while (sampleStart < lastTime)
                            {
                                DateTime sampleMiddle = sampleStart + halfPeriod;
                                // A last sample that runs past the end is cut at the end, and its
                                // middle pulled back if it now lies beyond: 13:00–14:00 cut at
                                // 13:20 gets middle 13:20 instead of 13:30.
                                if (sampleEnd > endTime)
                                {
                                    sampleEnd = endTime;
                                    if (sampleMiddle > sampleEnd)
                                        sampleMiddle = sampleEnd;
                                }

                                // Periods lying wholly before the first stored sample are stepped
                                // over without a row.
                                if (sampleEnd > dbStartTime && sampleStart < updateTime)
                                {
                                    var row = dt.NewRow();
                                    row[timestampIndex] = sampleMiddle;
                                    row[timestampStringIndex] = sampleMiddle;
                                    row[timestampIndexStart] = sampleStart;
                                    row[timestampIndexEnd] = sampleEnd;
                                    // One database query per period, so the number of queries
                                    // grows with the number of periods.
                                    row[DISCONNECTEDIndex] = GetDisconnectedCountForPeriod(farmName, sampleStart, sampleEnd);
                                    dt.Rows.Add(row);
                                }

                                sampleStart = sampleEnd;
                                sampleEnd += samplePeriod;
                            }
                        }

                        // The folder listing for the selection is added only when it has rows,
                        // whether or not sample data was found.
                        if (showFolderContents)
                        {
                            FolderContents folderContents = new FolderContents(serverSelection);
                            DataTable resultTable = folderContents.ProduceTable(
                                "FolderContents", // table name
                                "FolderName", // name for the folder name column
                                "ServerNames" // name for the server names column
                                );
                            if (resultTable != null && resultTable.Rows.Count > 0)
                                resultDataSet.Tables.Add(resultTable);
                        }
                    }
                    catch (SystemException e)
                    {
                        // Only exceptions not already logged by an inner handler are logged here;
                        // those were rethrown with m_caughtException set to the same object.
                        if (m_caughtException != e)
                        {
                            m_caughtException = e;
                            m_exceptionMsg = DisconnectedSessionsReport.Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                            m_report.LogError(m_exceptionMsg);
                        }
                    }
                }
            }

            // Any recorded message, warning or error, discards every table built so far, sample
            // rows included, and leaves only an Error table: the message first, then the exception
            // text if one was caught. A warning with no caught exception gives one row.
            if (m_exceptionMsg != null)
            {
                resultDataSet.Tables.Clear();
                DataTable dt =
                    new DataTable("Error");
                dt.Columns.Add("Text", Type.GetType("System.String"));
                DataRow row;

                row = dt.NewRow();
                row["Text"] = m_exceptionMsg;
                // LoadDataRow with true adds the values as an already accepted row.
                dt.LoadDataRow(row.ItemArray, true);

                if (m_caughtException != null)
                {
                    row = dt.NewRow();
                    row["Text"] = m_caughtException.Message;
                    dt.LoadDataRow(row.ItemArray, true);
                }
                resultDataSet.Tables.Add(dt);
            }
        }

        private static string EscapeSqlString(string value)
        {
            // Doubles single quotes so a name such as a'b becomes a''b and stays one SQL string
            // literal; null stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the earliest stored timestamp for the job's selected servers in the farm, in
        /// local time, or the current local time when the query returns no row or a NULL minimum.
        /// </summary>
        private DateTime GetStartDateForServers(string farmName)
        {
            DateTime startTime = DateTime.Now;

            // Build the query for the earliest timestamp logged for the
            // selected servers of the farm.

            string sql = "";
            string farm = EscapeSqlString(farmName);
            // The Oracle versions join tables in the WHERE clause; SQL Server and Unknown use a
            // T-SQL batch with variables and INNER JOINs. Both restrict rows to servers recorded
            // for this job under SERVER_PARAM_ID.
            switch (m_DBType)
            {
                case DBMSInfo.DatabaseTypeEnum.Oracle7:
                case DBMSInfo.DatabaseTypeEnum.Oracle8:
                case DBMSInfo.DatabaseTypeEnum.Oracle9:
                    sql = "\r\nSELECT MIN(TIMESTAMP) TIMESTAMP\r\nFROM\r\n    SDB_CONNECTIONHISTORY,\r\n    LU_SERVER,\r\n    LU_SERVERNAME,\r\n    LU_FARMNAME,\r\n    RPT_PARAMETERS\r\nWHERE\r\n    FK_SERVERID = PK_SERVERID\r\nAND\r\n    FK_FARMNAMEID = PK_FARMNAMEID\r\nAND\r\n    FARMNAME = '"
                        + farm
                        + "'\r\nAND\r\n    FK_SERVERNAMEID = PK_SERVERNAMEID\r\nAND\r\n    SERVERNAME = VALUE\r\nAND\r\n    PARAMID = "
                        + SERVER_PARAM_ID
                        + "\r\nAND\r\n    FK_JOBID = "
                        + m_jobID
                        + "\r\n";
                    break;
                case DBMSInfo.DatabaseTypeEnum.SQLServer:
                case DBMSInfo.DatabaseTypeEnum.Unknown:
                    sql = "\r\nBEGIN\r\nDECLARE\r\n    @pk_JobId   INTEGER,\r\n    @valueId    INTEGER,\r\n    @farmName   NVARCHAR(255)\r\n\r\n    SET @pk_JobId   = "
                        + m_jobID
                        + "\r\n    SET @valueId    = "
                        + SERVER_PARAM_ID
                        + "\r\n    SET @farmName   = '"
                        + farm
                        + "'\r\n\r\nSELECT MIN(TIMESTAMP) TIMESTAMP\r\nFROM SDB_CONNECTIONHISTORY INNER JOIN\r\n    LU_SERVER ON FK_SERVERID = PK_SERVERID INNER JOIN\r\n    LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID INNER JOIN\r\n    LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName INNER JOIN\r\n    RPT_PARAMETERS ON SERVERNAME = VALUE AND PARAMID = @valueId AND \r\n    FK_JOBID = @pk_JobId\r\nEND";
                    break;
            }

            DataSet ds = new DataSet();
            try
            {
                OleDbDataAdapter adapter = new OleDbDataAdapter(sql, m_connection);
                adapter.SelectCommand.CommandTimeout = 0; // wait forever
                adapter.Fill(ds, "StartTime");
            }
            catch (Exception e)
            {
                // Recorded, logged and rethrown; the outer handler in SendParametersAndRunSQL
                // recognises it by m_caughtException and does not log it again.
                m_caughtException = e;
                m_exceptionMsg = DisconnectedSessionsReport.Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                m_report.LogError(m_exceptionMsg);
                throw;
            }

            if (ds.Tables["StartTime"].Rows.Count > 0 && !(ds.Tables["StartTime"].Rows[0][0] is DBNull))
            {
                // We want to use the UTC time for all the report dates
                // from the database, and we'll display them in the local timezone later.
                startTime = Convert.ToDateTime(ds.Tables["StartTime"].Rows[0][0]);
                // ToLocalTime treats a value whose kind is not Local as UTC, so a stored UTC
                // timestamp is shifted to local time here.
                startTime = startTime.ToLocalTime();
            }

            return startTime;
        }

        /// <summary>
        /// Returns the highest number of disconnected sessions summed over the job's servers at any
        /// moment in the period, using each server's last sample at or before startTime as its
        /// opening value. Returns 0 when no rows come back.
        /// </summary>
        private int GetDisconnectedCountForPeriod(string farmName, DateTime startTime, DateTime endTime)
        {
            string sql = null;
            string farm = EscapeSqlString(farmName);

            // Fetch every sample in the period plus the last sample before it,
            // so that each server's state at the start of the period is known.
            switch (m_DBType)
            {
                case DBMSInfo.DatabaseTypeEnum.Oracle7:
                case DBMSInfo.DatabaseTypeEnum.Oracle8:
                case DBMSInfo.DatabaseTypeEnum.Oracle9:
                    // Both bounds are converted from local time to UTC to match the stored
                    // timestamps and are written into the query as text.
                    string sqlStart = "TO_DATE('" + ReportFormatting.SQLDate(startTime.ToUniversalTime()) + "','YYYY-mM-dD hH24:mI:sS')";
                    string sqlEnd = "TO_DATE('" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + "','YYYY-mM-dD hH24:mI:sS')";
                    sql = "\r\n    SELECT\r\n        FK_SERVERID,\r\n        TIMESTAMP,\r\n        DISCONNECTED\r\n    FROM\r\n        SDB_CONNECTIONHISTORY,\r\n        LU_SERVER,\r\n        LU_SERVERNAME,\r\n        LU_FARMNAME,\r\n        RPT_PARAMETERS\r\n    WHERE\r\n        FK_SERVERID = PK_SERVERID\r\n    AND\r\n        FK_SERVERNAMEID = PK_SERVERNAMEID\r\n    AND\r\n        FK_FARMNAMEID = PK_FARMNAMEID\r\n    AND\r\n        FARMNAME = '"
                        + farm
                        + "'\r\n    AND\r\n        SERVERNAME = VALUE AND PARAMID = "
                        + SERVER_PARAM_ID
                        + " AND FK_JOBID = "
                        + m_jobID
                        + "\r\n    AND\r\n    (\r\n        TIMESTAMP > "
                        + sqlStart
                        + " AND TIMESTAMP <= "
                        + sqlEnd
                        + "\r\n    OR\r\n        TIMESTAMP =\r\n        (\r\n            SELECT MAX(TIMESTAMP)\r\n                FROM\r\n                    SDB_CONNECTIONHISTORY tsub\r\n                WHERE\r\n                    tsub.FK_SERVERID = SDB_CONNECTIONHISTORY.FK_SERVERID\r\n                AND\r\n                    TIMESTAMP <= "
                        + sqlStart
                        + "\r\n        )\r\n    )\r\n    ORDER BY TIMESTAMP ASC\r\n";
                    break;
                case DBMSInfo.DatabaseTypeEnum.SQLServer:
                case DBMSInfo.DatabaseTypeEnum.Unknown:
                // Any type other than the Oracle versions gets the SQL Server batch.
                default:
                    sql = "\r\nBEGIN\r\nDECLARE\r\n    @pk_JobId   INTEGER,\r\n    @valueId    INTEGER,\r\n    @pStartTime DATETIME,\r\n    @pEndTime   DATETIME,\r\n    @farmName   NVARCHAR(255)\r\n\r\n    SET @pk_JobId   = "
                        + m_jobID
                        + "\r\n    SET @valueId    = "
                        + SERVER_PARAM_ID
                        + "\r\n    SET @pStartTime = CONVERT(DATETIME,'"
                        + ReportFormatting.SQLDate(startTime.ToUniversalTime())
                        + "', 120)\r\n    SET @pEndTime   = CONVERT(DATETIME,'"
                        + ReportFormatting.SQLDate(endTime.ToUniversalTime())
                        + "', 120)\r\n    SET @farmName   = '"
                        + farm
                        + "'\r\n\r\nSELECT\r\n    FK_SERVERID,\r\n    TIMESTAMP,\r\n    DISCONNECTED\r\nFROM\r\n    SDB_CONNECTIONHISTORY\r\n        INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID\r\n        INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID\r\n        INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName\r\n        INNER JOIN RPT_PARAMETERS ON SERVERNAME = VALUE AND PARAMID = @valueId AND FK_JOBID = @pk_JobId\r\nWHERE\r\n    (\r\n        TIMESTAMP > @pStartTime AND TIMESTAMP <= @pEndTime\r\n    OR\r\n        TIMESTAMP =\r\n        (\r\n            SELECT MAX(TIMESTAMP)\r\n            FROM\r\n                SDB_CONNECTIONHISTORY tsub\r\n            WHERE\r\n                tsub.FK_SERVERID = SDB_CONNECTIONHISTORY.FK_SERVERID\r\n            AND\r\n                TIMESTAMP <= @pStartTime\r\n        )\r\n    )\r\nORDER BY TIMESTAMP ASC\r\nEND";
                    break;
            }

            DataSet ds = new DataSet();
            try
            {
                OleDbDataAdapter adapter = new OleDbDataAdapter(sql, m_connection);
                adapter.SelectCommand.CommandTimeout = 0; // wait forever
                adapter.Fill(ds, "DisconnectedSessions");
            }
            catch (Exception e)
            {
                m_caughtException = e;
                m_exceptionMsg = DisconnectedSessionsReport.Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                m_report.LogError(m_exceptionMsg);
                throw;
            }

            // Keep a running total of disconnected sessions over all servers,
            // replacing each server's previous value as newer samples arrive,
            // and remember the highest total seen.
            DataTable table = ds.Tables["DisconnectedSessions"];
            int serverIdIndex = table.Columns.IndexOf("FK_SERVERID");
            int disconnectedIndex = table.Columns.IndexOf("DISCONNECTED");
            Hashtable lastCounts = new Hashtable();
            int maxTotal = 0;
            int total = 0;

            foreach (DataRow row in table.Rows)
            {
                int serverId = Convert.ToInt32(row[serverIdIndex]);
                int disconnected = Convert.ToInt32(row[disconnectedIndex]);
                // Worked example: rows A=3, B=2, A=1 in time order give totals 3, 5 and 3, so the
                // result is 5; replacing A removes its old 3 before adding 1.
                if (lastCounts.ContainsKey(serverId))
                {
                    total -= (int)lastCounts[serverId];
                    // Keeps the running total from going below zero before the server's new value
                    // is added.
                    if (total < 0)
                        total = 0;
                    total += disconnected;
                    lastCounts[serverId] = disconnected;
                }
                else
                {
                    total += disconnected;
                    lastCounts.Add(serverId, disconnected);
                }

                if (maxTotal < total)
                    maxTotal = total;
            }

            // Only the peak count leaves the method; the fetched rows are disposed with the
            // DataSet.
            ds.Dispose();
            return maxTotal;
        }
    }
}
