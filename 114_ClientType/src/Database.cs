/*
 * Runs a client-type usage report against a summary database through OLE DB, using three calls
 * that share one open connection and a job id. CreateJob opens the connection, checks that the
 * farm is present and registers a report job, whose id comes back as the stored procedure's return
 * value. SendParametersAndRunSQL stores the farm, the time window and each distinct selected
 * server as rows for that job. It then runs dialect-specific queries that join on those server
 * rows, counting sessions per client type and per client, version, build and user. DeleteJob
 * removes the job and closes the connection, and it closes the connection even when no job was
 * created. Failures are logged on the report and kept in fields, and any message still held at the
 * end of SendParametersAndRunSQL becomes an "Error" table in place of the results.
 */
namespace ClientType
{
    #region Using directives

    using System;
    using System.Data;
    using System.Diagnostics; 
    using System.Collections;
    using System.Resources;
    using System.Data.OleDb;

    using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
    using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
    using ChartLibrary = Obrotro.CMI.ReportCenter.ChartLibrary;
    using static global::ClientType.ClientType;

    #endregion

    /// <summary>
    /// Holds the decrypted connection string and the report used for logging. The remaining fields
    /// carry the open connection, the job id and the last error from one call to the next.
    /// </summary>
    public class Database
    {
        #region COMMON ReportParser/Template stuff
        /// <summary>
        /// Plain connection string, decrypted once in the constructor and used by CreateJob to open
        /// the connection.
        /// </summary>
        private string m_connectionString;
        /// <summary>
        /// Used only for LogError and LogWarning calls; results go to the DataSet passed to
        /// SendParametersAndRunSQL.
        /// </summary>
        private Obrotro.CMI.ReportCentre.ReportTypes.ReportLib.DataSetReportType m_report;

        public Database(string connectionString, Obrotro.CMI.ReportCentre.ReportTypes.ReportLib.DataSetReportType report)
        {
            m_connectionString = Obrotro.CMI.ReportCentre.ReportTypes.ReportLib.DBMSInfo.DecryptConnectionString(connectionString);
            m_report = report;
        }
        #endregion 


        #region ReportData processing

        /// <summary>
        /// Opened by CreateJob, reused by every command and adapter in SendParametersAndRunSQL,
        /// then closed and set to null by DeleteJob.
        /// </summary>
        private OleDbConnection m_connection;
        /// <summary>
        /// Job id returned by ReportCreateJob. A value of 0 means no job exists, which makes
        /// SendParametersAndRunSQL skip all queries and makes DeleteJob only close the connection.
        /// </summary>
        private int m_jobID;
        /// <summary>
        /// Last exception caught; its message becomes the second row of the Error table.
        /// </summary>
        private Exception m_caughtException;
        /// <summary>
        /// First message to report. Once it is non-null, the outer catch does not log a second
        /// time, and the Error table replaces any results. It is not cleared between calls, so a
        /// message left by CreateJob also appears in the output of the later call.
        /// </summary>
        private string m_exceptionMsg;

        /// <summary>
        /// Opens the connection, then checks the farm before creating anything. An absent farm or
        /// an unsupported schema logs an error and returns with m_jobID still 0 and the connection
        /// left open. Only SystemException is caught, and the message chosen depends on whether the
        /// connection got as far as opening.
        /// </summary>
        public void CreateJob(string farm)
        {
            try
            {
                m_connection = new OleDbConnection(m_connectionString);
                m_connection.Open();
                
                // Checks if the selected farm is present in the database
                string actualFarmName = null;
                // Reports how the farm was found. actualFarmName is filled by reference and is
                // used only in the generic failure message.
                DBMSInfo.FarmInDB farmInDB = Obrotro.CMI.ReportCentre.ReportTypes.ReportLib.DBMSInfo.IsFarmInDB(farm, m_connection, ref actualFarmName);
                // Every result other than Present logs one resource message and returns without
                // throwing. m_exceptionMsg therefore stays null, and a later
                // SendParametersAndRunSQL call adds no tables at all, not even an Error table.
                if ( farmInDB != DBMSInfo.FarmInDB.Present)
                {
                    switch(farmInDB){
                        case DBMSInfo.FarmInDB.UnsupportedSchema:
                            m_report.LogError(Resources.GetString("ErrorDBBadSchemaVersion"));
                            break;
                        case DBMSInfo.FarmInDB.NotPresent:
                            m_report.LogError(Resources.GetString("ErrorFarmNotInDB"));
                            break;
                        case DBMSInfo.FarmInDB.NotSummaryDB:
                            m_report.LogError(Resources.GetString("ErrorNotSummaryDB"));
                            break;
                        // Error and any unlisted value share one message, with actualFarmName
                        // filling its placeholder.
                        case DBMSInfo.FarmInDB.Error:
                        default:
                            string msg = Resources.GetString("ErrorFarmInDBFailed");
                            m_report.LogError(string.Format(msg, actualFarmName));
                            break;
                    }
                    return;
                }

                // The user, machine, process and report name are stored with the new job by
                // ReportCreateJob.
                string currentUser     = Environment.UserName;
                string currentServer   = Environment.MachineName;
                int    currentProcessID= Process.GetCurrentProcess().Id;
                string reportName      = Resources.GetString("ReportName");

                OleDbCommand cmd;                     

                // OLE DB binds stored procedure parameters by position, not by name, so the Add
                // calls below must follow the procedure's parameter order, with the return value
                // first.
                cmd = new OleDbCommand("ReportCreateJob", m_connection);
                cmd.CommandType = CommandType.StoredProcedure;                

    			OleDbParameter param;

	    		param = cmd.Parameters.Add("RetVal", OleDbType.Integer);
		    	param.Direction = ParameterDirection.ReturnValue;

			    param = cmd.Parameters.Add("sReportName", OleDbType.VarWChar, 256);
    			param.Direction = ParameterDirection.Input;
    			param.Value = reportName;

    			param = cmd.Parameters.Add("sReportUser", OleDbType.VarWChar, 32);
    			param.Direction = ParameterDirection.Input;
    			param.Value = currentUser;

    			param = cmd.Parameters.Add("sReportCenter", OleDbType.VarWChar, 32);
    			param.Direction = ParameterDirection.Input;
    			param.Value = currentServer;

    			param = cmd.Parameters.Add("iProcessID", OleDbType.Integer);
    			param.Direction = ParameterDirection.Input;
    			param.Value = currentProcessID;

    			param = cmd.Parameters.Add("dStartTime", OleDbType.DBTimeStamp);
    			param.Direction = ParameterDirection.Input;
    			// The start time is sent in UTC, matching the UTC conversion applied to every time
    			// value in SendParametersAndRunSQL.
    			param.Value = DateTime.UtcNow; // time now at Client
    			// ignore return value as only part of the else clause of the usermodel
				cmd.ExecuteScalar();
    			// The return value is the new job id. It is read after execution, once the
    			// ReturnValue parameter has been filled, and every later call depends on it being
    			// non-zero.
    			m_jobID = (int)cmd.Parameters["RetVal"].Value;
            }
            catch (SystemException e)
            {
                m_caughtException = e;

                // If Open threw, the connection is still closed, or null if the constructor threw,
                // so the message says connecting failed. An open connection means the stored
                // procedure call failed instead.
                if (m_connection == null || m_connection.State == System.Data.ConnectionState.Closed)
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
        /// When a job exists, removes the job's rows and closes the connection. Without a job it
        /// only closes a connection that CreateJob may have left open. A failure in the delete is
        /// swallowed, leaving m_connection and m_jobID as they were.
        /// </summary>
        public void DeleteJob()
        {
            if (m_jobID != 0) 
            {
                try
                {
                    OleDbCommand cmd = new OleDbCommand("ReportDeleteJob", m_connection);

                    cmd.CommandType = CommandType.StoredProcedure;

                    OleDbParameter param;

                    param = cmd.Parameters.Add("iJobID", OleDbType.Integer);
                    param.Direction = ParameterDirection.Input;
                    param.Value = m_jobID;
                    // ignore return value as only part of the else clause of the usermodel
                    cmd.ExecuteScalar();

                    m_connection.Close();
                    m_connection = null;
                    // Resetting both fields makes a second DeleteJob call do nothing.
                    m_jobID = 0;
                }
                catch (SystemException)
                {
                    //    clean-up of the database has failed, which isn't brilliant, but lets just continue
                }
            }
            else if (m_connection != null)
            {
                m_connection.Close();
                m_connection = null;
            }
        }

        /// <summary>
        /// Writes the report parameters for the current job, then fills resultDataSet with
        /// ClientTypeProportion and ClientTypeDetails, plus FolderContents when requested. The
        /// three times are passed by reference: endTime may be clamped to now, and updateTime
        /// receives the latest update time for the chosen servers. An unset startTime
        /// (DateTime.MinValue) is replaced by the earliest matching session start when one is
        /// found. Any message held at the end, including one left by CreateJob, empties
        /// resultDataSet and adds an Error table instead.
        /// </summary>
        public void SendParametersAndRunSQL(string          farmName, 
                                            ref DateTime    startTime,
                                            ref DateTime    endTime, 
                                            ref DateTime    updateTime,
                                            ObjectSelection serverSelection, 
                                            bool            showFolderContents,
                                            DataSet         resultDataSet)
        {
            // A window that starts in the future only logs a warning, which then becomes the Error
            // table at the end. Nothing is sent to the database in that case.
            if (startTime > DateTime.Now)
            {
                m_exceptionMsg = Resources.GetString("ErrorInvalidTimeSpan");                
				m_report.LogWarning(m_exceptionMsg);
            }
            else
            {
                // Because endTime is a ref parameter, the caller sees the clamped value; for
                // example, an end of tomorrow noon becomes the current time.
                if (endTime > DateTime.Now)
                {
                    endTime = DateTime.Now;
                }

                // With no job id nothing is queried, and the output depends only on any message
                // already held.
                if (m_jobID != 0)
                {
                    try
                    {
                        // Only the filtered selection is stored as server rows. The unfiltered
                        // serverSelection is used again later for folder contents.
                        SelectedObject[] selectedServers = serverSelection.FilteredSelection;

                        OleDbParameter param;

                        OleDbCommand cmd;

                        Hashtable foldersAdded;

                        try
                        {
                            // Parameter 1 holds the farm name. Each ReportInsertParameter call
                            // adds one row for this job, keyed by iParamID; iGrouping is 0 for the
                            // single-valued rows 1 to 3 and 1 for the repeated server rows under
                            // 4.
                            cmd = new OleDbCommand("ReportInsertParameter", m_connection);
                            cmd.CommandType = CommandType.StoredProcedure;                            

                            param = cmd.Parameters.Add("iJobID", OleDbType.Integer);
                            param.Direction = ParameterDirection.Input;
                            param.Value = m_jobID;

                            param = cmd.Parameters.Add("iParamID", OleDbType.Integer);
                            param.Direction = ParameterDirection.Input;
                            param.Value = 1;

                            param = cmd.Parameters.Add("iGrouping", OleDbType.Integer);
                            param.Direction = ParameterDirection.Input;
                            param.Value = 0;

                            param = cmd.Parameters.Add("sValue", OleDbType.VarWChar, 1024);
                            param.Direction = ParameterDirection.Input;
                            param.Value = farmName;
                            // ignore return value as only part of the else clause of the usermodel
                            cmd.ExecuteScalar();
                            
                            cmd = new OleDbCommand ("ReportInsertParameter", m_connection);
                            cmd.CommandType = CommandType.StoredProcedure;                            

                            param = cmd.Parameters.Add("iJobID", OleDbType.Integer);
                            param.Direction = ParameterDirection.Input;
                            param.Value = m_jobID;

                            param = cmd.Parameters.Add("iParamID", OleDbType.Integer);
                            param.Direction = ParameterDirection.Input;
                            param.Value = 2;

                            param = cmd.Parameters.Add("iGrouping", OleDbType.Integer);
                            param.Direction = ParameterDirection.Input;
                            param.Value = 0;

                            param = cmd.Parameters.Add("sValue", OleDbType.VarWChar, 1024);
                            param.Direction = ParameterDirection.Input;
                            // Parameter 2 holds the start. An unset start is stored as 1 January
                            // 1900, treated as local time and converted to UTC like any other
                            // value. All times are written as text in yyyy-MM-dd HH:mm:ss form.
                            if(startTime == DateTime.MinValue){
                                param.Value = new DateTime(1900, 1, 1).ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
                            } else {
                                param.Value = startTime.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            // ignore return value as only part of the else clause of the usermodel
                            cmd.ExecuteScalar();
                            
                            cmd = new OleDbCommand ("ReportInsertParameter", m_connection);
                            cmd.CommandType = CommandType.StoredProcedure;                            

                            param = cmd.Parameters.Add("iJobID", OleDbType.Integer);
                            param.Direction = ParameterDirection.Input;
                            param.Value = m_jobID;

                            param = cmd.Parameters.Add("iParamID", OleDbType.Integer);
                            param.Direction = ParameterDirection.Input;
                            param.Value = 3;

                            param = cmd.Parameters.Add("iGrouping", OleDbType.Integer);
                            param.Direction = ParameterDirection.Input;
                            param.Value = 0;

                            param = cmd.Parameters.Add("sValue", OleDbType.VarWChar, 1024);
                            param.Direction = ParameterDirection.Input;
                            // Parameter 3 holds the end, already clamped to now above.
                            param.Value = endTime.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
                            // ignore return value as only part of the else clause of the usermodel
                            cmd.ExecuteScalar();

                            // Parameter 4 rows are the server names. Every query below joins
                            // RPT_PARAMETERS on PARAMID = 4, FK_JOBID and SERVERNAME = VALUE, so
                            // these rows are what limit the results to the selected servers.
                            cmd = new OleDbCommand ("ReportInsertParameter", m_connection);
                            cmd.CommandType = CommandType.StoredProcedure;                            

                            param = cmd.Parameters.Add("iJobID", OleDbType.Integer);
                            param.Direction = ParameterDirection.Input;
                            param.Value = m_jobID;

                            param = cmd.Parameters.Add("iParamID", OleDbType.Integer);
                            param.Direction = ParameterDirection.Input;
                            param.Value = 4;

                            param = cmd.Parameters.Add("iGrouping", OleDbType.Integer);
                            param.Direction = ParameterDirection.Input;
                            param.Value = 1;

                            param = cmd.Parameters.Add("sValue", OleDbType.VarWChar, 1024);
                            param.Direction = ParameterDirection.Input;                            

                            // single server/folder can appear twice in selection, this makes results unreadable.
                            // check here and don't insert a server name row for the same server twice
                            foldersAdded = new Hashtable(selectedServers.Length);

                            // One command is executed once per distinct name, with only its sValue
                            // changed. For example, a selection of A, B, A inserts rows for A and
                            // B only. A duplicated row would match each session twice in the joins
                            // and double its count.
                            foreach (SelectedObject selectedServer in selectedServers)
                            {
                                if (!foldersAdded.ContainsKey(selectedServer.Name))
                                {
                                    foldersAdded.Add(selectedServer.Name, selectedServer.Name);

                                    param.Value = selectedServer.Name;

                                    // ignore return value as only part of the else clause of the usermodel
                                    cmd.ExecuteScalar();
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // The error is logged and rethrown. The outer catch then finds
                            // m_exceptionMsg already set and does not log it again.
                            m_caughtException = e;
                            m_exceptionMsg = Resources.GetString("ErrorAddingReportParams") + "\n" + e.Message;
                            m_report.LogError(m_exceptionMsg);

                            throw;
                        }

                        try
                        {
                            // The 4 passed here is the same parameter id as the server rows just
                            // inserted, so the update time is looked up for this job's selected
                            // servers.
                            updateTime = DBMSInfo.GetLatestUpdateTimeForServers(m_connection, 4, m_jobID, farmName);
                        }
                        catch (Exception e)
                        {
                            m_caughtException = e;
                            m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                            m_report.LogError(m_exceptionMsg);
                            throw;
                        }

                        string query = null;
                        string detailsQuery = null;
                        string minStartTimeQuery = null;
                        // The database type picks the SQL dialect. The Oracle versions use comma
                        // joins, TO_DATE, NVL and ||, while SQL Server and unknown types use a
                        // T-SQL batch with local variables, JOIN syntax, ISNULL and +.
                        DBMSInfo.DatabaseTypeEnum dbtype = Obrotro.CMI.ReportCentre.ReportTypes.ReportLib.DBMSInfo.GetDatabaseType(m_connection);
                        string formattedStartTime = null;
                        string formattedEndTime = null;
                        // Single quotes are doubled so a name containing one, such as North'East,
                        // stays inside the quoted literal as North''East. A null name stays null
                        // and concatenates into the SQL as an empty string.
                        string safeFarmName = (farmName == null) ? null : farmName.Replace("'", "''");

                        switch (dbtype)
                        {
                            case DBMSInfo.DatabaseTypeEnum.Oracle7:
                            case DBMSInfo.DatabaseTypeEnum.Oracle8:
                            case DBMSInfo.DatabaseTypeEnum.Oracle9:
                                // Oracle receives both limits as UTC text wrapped in TO_DATE with
                                // a 24-hour mask.
                                formattedStartTime = "TO_DATE('" + ReportFormatting.SQLDate(startTime.ToUniversalTime()) + "'" + ",'YYYY-mM-dD hH24:mI:sS')";
                                formattedEndTime = "TO_DATE('" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + "'" + ",'YYYY-mM-dD hH24:mI:sS')";
                                // Finds the earliest session start among the sessions the report
                                // counts; it is run only when startTime was left unset. The last
                                // two conditions keep sessions that overlap the window, meaning
                                // they start before its end and end after its start. A session
                                // with no ENDTIME is given the window start minus one day, which
                                // is never after the start, so sessions without an end are left
                                // out. Example, window 10:00 to 12:00: a 09:00 to 10:30 session
                                // counts, while 12:30 to 13:00 and an 11:00 session with no end do
                                // not.
                                minStartTimeQuery = 
@"
    SELECT
        MIN(STARTTIME) STARTTIME
    FROM
        SDB_CLIENTHISTORY,
        LU_CLIENTPROPERTIES,
        LU_CLIENTTYPEMAPPINGS,
        SDB_SESSION,
        LU_SERVER,
        LU_SERVERNAME,
        LU_FARMNAME,
        RPT_PARAMETERS
    WHERE
        FK_CLIENTPROPERTIESID              = PK_CLIENTPROPERTIESID
    AND
        FK_CLIENTTYPEID                    = PK_CLIENTTYPEID
    AND
        FK_SDB_SESSIONID                   = PK_SDB_SESSIONID
    AND
        FK_SERVERID                        = PK_SERVERID
    AND
        FK_FARMNAMEID                      = PK_FARMNAMEID
    AND
        FARMNAME                           = '" + safeFarmName + @"'
    AND
        FK_SERVERNAMEID                    = PK_SERVERNAMEID
    AND
        SERVERNAME                         = VALUE
    AND
        PARAMID                            = 4
    AND
        FK_JOBID                           = " + m_jobID + @"
    AND
        STARTTIME                          < " + formattedEndTime + @"
    AND
        NVL(ENDTIME, " + formattedStartTime + @"-1)        > " + formattedStartTime + @"
";

                                // On Oracle the total is fetched in its own round trip first,
                                // because its value is spliced into the percentage query as a
                                // literal.
                                string totalCountQuery = 
@"
    SELECT
        COUNT(*) TOTALCOUNT
    FROM
        SDB_CLIENTHISTORY,
        LU_CLIENTPROPERTIES,
        LU_CLIENTTYPEMAPPINGS,
        SDB_SESSION,
        LU_SERVER,
        LU_SERVERNAME,
        LU_FARMNAME,
        RPT_PARAMETERS
    WHERE
        FK_CLIENTPROPERTIESID              = PK_CLIENTPROPERTIESID
    AND
        FK_CLIENTTYPEID                    = PK_CLIENTTYPEID
    AND
        FK_SDB_SESSIONID                   = PK_SDB_SESSIONID
    AND
        FK_SERVERID                        = PK_SERVERID
    AND
        FK_FARMNAMEID                      = PK_FARMNAMEID AND FARMNAME = '" + safeFarmName + @"'
    AND
        FK_SERVERNAMEID                    = PK_SERVERNAMEID
    AND
        SERVERNAME                         = VALUE
    AND
        PARAMID                            = 4
    AND
        FK_JOBID                           = " + m_jobID + @"
    AND
        STARTTIME                          < " + formattedEndTime + @"
    AND
        NVL(ENDTIME, " + formattedStartTime + @"-1)        > " + formattedStartTime + @"
";
                                OleDbDataAdapter totalCount;
                                string            numClients;
                                DataSet           totalCountSet;

                                totalCountSet = new DataSet("Count");
                                //  Iteration 1, working out the total number of Clients  
                                try
                                {
                                    totalCount = new OleDbDataAdapter(totalCountQuery, m_connection);
                                    // A CommandTimeout of 0 lets the query run without a time
                                    // limit.
                                    totalCount.SelectCommand.CommandTimeout = 0;
                                    totalCount.Fill(totalCountSet, "totalCount");

                                }
                                catch (Exception e)
                                {
                                    m_caughtException = e;
                                    m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;

                                    throw;
                                }
    
                                // COUNT(*) yields one row, and its value is read as text to be
                                // concatenated into the percentage query.
                                if (totalCountSet.Tables["totalCount"].Rows.Count > 0)
                                {
                                    numClients = totalCountSet.Tables["totalCount"].Rows[0]["TOTALCOUNT"].ToString();
    
                                }
                                else
                                {
                                    m_exceptionMsg = Resources.GetString("ErrorNoDataToReport");
                                    m_report.LogWarning(m_exceptionMsg);

                                    throw new Exception(m_exceptionMsg);
                                }
    
                                // The percentage per client type is 100.0 times its count over the
                                // total, rounded to 3 decimals; for example, 3 of 8 sessions gives
                                // 37.5. Rows are ordered with the most used type first.
                                query = 
@"
    SELECT
        CLIENTTYPENAME CLIENT,
        COUNT(CLIENTTYPENAME) USECOUNT,
        ROUND(100.0 * COUNT(CLIENTTYPENAME)/" + numClients + @"
            , 3)  USEPERCENT
    FROM
        SDB_CLIENTHISTORY,
        LU_CLIENTPROPERTIES,
        LU_CLIENTTYPEMAPPINGS,
        SDB_SESSION,
        LU_SERVER,
        LU_SERVERNAME,
        LU_FARMNAME,
        RPT_PARAMETERS
    WHERE
        FK_CLIENTPROPERTIESID              = PK_CLIENTPROPERTIESID
    AND
        FK_CLIENTTYPEID                    = PK_CLIENTTYPEID
    AND
        FK_SDB_SESSIONID                   = PK_SDB_SESSIONID
    AND
        FK_SERVERID                        = PK_SERVERID
    AND
        FK_FARMNAMEID                      = PK_FARMNAMEID AND FARMNAME = '" + safeFarmName + @"'
    AND
        FK_SERVERNAMEID                    = PK_SERVERNAMEID
    AND
        SERVERNAME                         = VALUE
    AND
        PARAMID                            = 4
    AND
        FK_JOBID                           = " + m_jobID + @"
    AND
        STARTTIME                          < " + formattedEndTime + @"
    AND
        NVL(ENDTIME, " + formattedStartTime + @" -1 ) > " + formattedStartTime + @"
    GROUP BY CLIENTTYPENAME
    ORDER BY USEPERCENT DESC
";
                                    detailsQuery = @"
    SELECT
        CLIENTTYPENAME CLIENT,
        VERSION,
        BUILD,
        NETDOMAIN || '\' || USERNAME USERNAME,
        COUNT(CLIENTTYPENAME) USECOUNT
    FROM
        SDB_CLIENTHISTORY,
        LU_CLIENTPROPERTIES,
        LU_CLIENTTYPEMAPPINGS,
        SDB_SESSION,
        LU_USER,
        LU_NETDOMAIN,
        LU_SERVER,
        LU_SERVERNAME,
        LU_FARMNAME,
        RPT_PARAMETERS
    WHERE
        FK_CLIENTPROPERTIESID              = PK_CLIENTPROPERTIESID
    AND
        FK_CLIENTTYPEID                    = PK_CLIENTTYPEID
    AND
        FK_SDB_SESSIONID                   = PK_SDB_SESSIONID
    AND
        FK_USERID                          = PK_USERID
    AND
        LU_USER.FK_NETDOMAINID             = PK_NETDOMAINID
    AND
        FK_SERVERID                        = PK_SERVERID
    AND
        FK_FARMNAMEID                      = PK_FARMNAMEID AND FARMNAME = '" + safeFarmName + @"'
    AND
        FK_SERVERNAMEID                    = PK_SERVERNAMEID
    AND
        SERVERNAME                         = VALUE
    AND
        PARAMID                            = 4
    AND
        FK_JOBID                           = " + m_jobID + @"
    AND
        STARTTIME                          < " + formattedEndTime + @"
    AND
        NVL(ENDTIME, " + formattedStartTime + @" - 1) > " + formattedStartTime + @"
    GROUP BY CLIENTTYPENAME, VERSION, BUILD, NETDOMAIN, USERNAME
";

                                break;

                            case DBMSInfo.DatabaseTypeEnum.Unknown:
                            case DBMSInfo.DatabaseTypeEnum.SQLServer:
                            default:

                                // For an unset start, SQL Server receives 0, which CONVERT turns
                                // into 1900-01-01, the base date of DATETIME. Otherwise the UTC
                                // start is quoted for CONVERT style 120 (yyyy-mm-dd hh:mi:ss).
                                if(startTime == DateTime.MinValue)
                                {
                                     formattedStartTime = "0";
                                }
                                else
                                {
                                     formattedStartTime = "'" + ReportFormatting.SQLDate(startTime.ToUniversalTime()) + "'";
                                }
                                // The batch first sets @totalCount using the same joins and
                                // filters as the grouped SELECT, then divides each client type's
                                // count by it. @pStartTime-1 is one day before the start, giving
                                // the same rule for sessions without an end as on Oracle.
                                query = 
@"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @totalCount INTEGER,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID + @"
    SET @pStartTime = CONVERT(DATETIME," + formattedStartTime + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName = '" + safeFarmName + @"'

    SET @totalCount = (SELECT COUNT(*)
    FROM
        SDB_CLIENTHISTORY
            INNER JOIN LU_CLIENTPROPERTIES ON FK_CLIENTPROPERTIESID = PK_CLIENTPROPERTIESID
            INNER JOIN LU_CLIENTTYPEMAPPINGS ON FK_CLIENTTYPEID = PK_CLIENTTYPEID
            INNER JOIN SDB_SESSION ON FK_SDB_SESSIONID = PK_SDB_SESSIONID
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS server ON SERVERNAME = VALUE AND PARAMID = 4 AND FK_JOBID = @pk_JobId
    WHERE
        STARTTIME < @pEndTime
    AND
        ISNULL(ENDTIME, @pStartTime-1) > @pStartTime);

    SELECT
        CLIENTTYPENAME CLIENT,
        COUNT(CLIENTTYPENAME) USECOUNT,
        ROUND(100.0 * COUNT(CLIENTTYPENAME)/@totalCount, 3) USEPERCENT
    FROM
        SDB_CLIENTHISTORY
            INNER JOIN LU_CLIENTPROPERTIES ON FK_CLIENTPROPERTIESID = PK_CLIENTPROPERTIESID
            INNER JOIN LU_CLIENTTYPEMAPPINGS ON FK_CLIENTTYPEID = PK_CLIENTTYPEID
            INNER JOIN SDB_SESSION ON FK_SDB_SESSIONID = PK_SDB_SESSIONID
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS server ON SERVERNAME = VALUE AND PARAMID = 4 AND FK_JOBID = @pk_JobId
    WHERE
        STARTTIME < @pEndTime
    AND
        ISNULL(ENDTIME, @pStartTime-1) > @pStartTime
    GROUP BY CLIENTTYPENAME
    ORDER BY USEPERCENT DESC;
END";
                                // Declares the same variables and applies the same filters as the
                                // main batch, returning only MIN(STARTTIME).
                                minStartTimeQuery = @"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @totalCount INTEGER,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID + @"
    SET @pStartTime = CONVERT(DATETIME," + formattedStartTime + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName = '" + safeFarmName + @"'

    SELECT MIN(STARTTIME) STARTTIME
    FROM
        SDB_CLIENTHISTORY
            INNER JOIN LU_CLIENTPROPERTIES ON FK_CLIENTPROPERTIESID = PK_CLIENTPROPERTIESID
            INNER JOIN LU_CLIENTTYPEMAPPINGS ON FK_CLIENTTYPEID = PK_CLIENTTYPEID
            INNER JOIN SDB_SESSION ON FK_SDB_SESSIONID = PK_SDB_SESSIONID
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS server ON SERVERNAME = VALUE AND PARAMID = 4 AND FK_JOBID = @pk_JobId
    WHERE
        STARTTIME < @pEndTime
    AND
        ISNULL(ENDTIME, @pStartTime-1) > @pStartTime
END";
                        // SQL Server form of the details query: it joins domain and user with +
                        // and groups the same way as the Oracle version.
                        detailsQuery = @"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID + @"
    SET @pStartTime = CONVERT(DATETIME," + formattedStartTime + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName = '" + safeFarmName + @"'

    SELECT
        CLIENTTYPENAME CLIENT,
        VERSION,
        BUILD,
        NETDOMAIN + '\' + USERNAME USERNAME,
        COUNT(CLIENTTYPENAME) USECOUNT
    FROM
        SDB_CLIENTHISTORY
            INNER JOIN LU_CLIENTPROPERTIES ON FK_CLIENTPROPERTIESID = PK_CLIENTPROPERTIESID
            INNER JOIN LU_CLIENTTYPEMAPPINGS ON FK_CLIENTTYPEID = PK_CLIENTTYPEID
            INNER JOIN SDB_SESSION ON FK_SDB_SESSIONID = PK_SDB_SESSIONID
            INNER JOIN LU_USER ON FK_USERID = PK_USERID
            INNER JOIN LU_NETDOMAIN ON LU_USER.FK_NETDOMAINID = PK_NETDOMAINID
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS server ON SERVERNAME = VALUE AND PARAMID = 4 AND FK_JOBID = @pk_JobId
    WHERE
        STARTTIME < @pEndTime
    AND
        ISNULL(ENDTIME, @pStartTime-1) > @pStartTime
    GROUP BY CLIENTTYPENAME, VERSION, BUILD, NETDOMAIN, USERNAME;
END";
                                break;
                        }

                        DataSet pDataset;
                        pDataset = new DataSet();

                        try
                        {
                            // All queries run on one adapter into a scratch DataSet. Changing
                            // CommandText between Fill calls puts each result into its own named
                            // table.
                            OleDbDataAdapter pDataAdapter = new OleDbDataAdapter(query, m_connection);
                            pDataAdapter.SelectCommand.CommandTimeout = 0;
                            pDataAdapter.Fill(pDataset, "ClientTypeProportion");

                            pDataAdapter.SelectCommand.CommandText = detailsQuery;
                            pDataAdapter.Fill(pDataset, "ClientTypeDetails");

                            // MinStartTime is fetched only for an unset start; otherwise the table
                            // does not exist.
                            if(startTime == DateTime.MinValue)
                            {
                                pDataAdapter.SelectCommand.CommandText = minStartTimeQuery;
                                pDataAdapter.Fill(pDataset, "MinStartTime");
                            }
                        }
                        catch (Exception e)
                        {
                            m_caughtException = e;
                            m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                            m_report.LogError(m_exceptionMsg);
                        
                            throw;
                        }

                        // An empty proportion table only logs a warning, but its message then
                        // replaces all output with the Error table. ClientTypeDetails is not
                        // examined.
                        if (pDataset.Tables["ClientTypeProportion"].Rows.Count == 0)
                        {
                            m_exceptionMsg = Resources.GetString("ErrorNoDataToReport");
					        m_report.LogWarning(m_exceptionMsg);
                        }
                        else
                        {
                            // Copy is needed because a DataTable already belonging to pDataset
                            // cannot be added to a second DataSet.
                            resultDataSet.Tables.Add(pDataset.Tables["ClientTypeProportion"].Copy());
                            resultDataSet.Tables.Add(pDataset.Tables["ClientTypeDetails"].Copy());

                            string versionUnavailable = Resources.GetString("VersionUnavailable");
                            string consoleName = Resources.GetString("Console");
                            // Column positions are looked up once and then used for every row.
                            int versionIndex = resultDataSet.Tables["ClientTypeDetails"].Columns.IndexOf("VERSION");
                            int clientIndex = resultDataSet.Tables["ClientTypeDetails"].Columns.IndexOf("CLIENT");
                            foreach(DataRow dataRow in resultDataSet.Tables["ClientTypeDetails"].Rows)
                            {
                                // A blank or single-space version is shown as the
                                // VersionUnavailable resource string, and an empty or null client
                                // type as the Console string. For example, a row with a null
                                // CLIENT and a VERSION of " " becomes the console name with the
                                // unavailable text.
                                if (dataRow[versionIndex].Equals(" ") || dataRow[versionIndex].Equals(""))
                                {
                                    dataRow[versionIndex] = versionUnavailable;
                                }
                                if (dataRow[clientIndex].Equals("") || dataRow[clientIndex].Equals(System.DBNull.Value))
                                {
                                    dataRow[clientIndex] = consoleName;
                                }
                            }

                            // The proportion table gets the console name for an empty or
                            // single-space client; null values are not replaced here.
                            clientIndex = resultDataSet.Tables["ClientTypeProportion"].Columns.IndexOf("CLIENT");
                            foreach(DataRow dataRow in resultDataSet.Tables["ClientTypeProportion"].Rows)
                            {
                                if (dataRow[clientIndex].Equals("") || dataRow[clientIndex].Equals(" "))
                                {
                                    dataRow[clientIndex] = consoleName;
                                }
                            }

                            // The Tables.Contains check avoids reading a table that was never
                            // filled. MIN over no rows returns one null row, which is skipped so
                            // startTime stays MinValue. Because the window was sent in UTC, the
                            // value is converted back to local time for the caller.
                            if (startTime == DateTime.MinValue && pDataset.Tables.Contains("MinStartTime") && pDataset.Tables["MinStartTime"].Rows[0]["STARTTIME"] != DBNull.Value)
                            {
                                startTime = ((DateTime) pDataset.Tables["MinStartTime"].Rows[0]["STARTTIME"]).ToLocalTime();
                            }

                            if (showFolderContents)
                            {
                                // performs get folder contents and produce datatable using a generic method
                                FolderContents foldersInfo = new FolderContents(serverSelection);
                                // The table is built from the unfiltered selection and added only
                                // when it exists and has rows.
                                DataTable folderContentsTable = foldersInfo.ProduceTable("FolderContents", "FolderName", "ServerNames");

                                if (folderContentsTable != null && folderContentsTable.Rows.Count > 0)
                                {
                                    resultDataSet.Tables.Add(folderContentsTable);
                                }
                            }
                        }  
                    }
                    catch (SystemException e)
                    {
                        // Errors logged by an inner catch have already set a message, so only
                        // failures from elsewhere in the block are logged here.
                        if (m_exceptionMsg == null)
                        {
                            m_caughtException = e;
                            m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                            m_report.LogError(m_exceptionMsg);
                        }
                    }
                }
            }

            // display any exception messages that have occurred
            if (m_exceptionMsg != null)
            {
                // Clearing drops any result tables already added, so the caller sees only the
                // Error table. Its first row is the resource message, and its second row is the
                // raw exception message when one was caught.
                resultDataSet.Tables.Clear();
				
                DataTable errorMsgTable = new DataTable("Error");

                errorMsgTable.Columns.Add("Text", System.Type.GetType("System.String"));
                DataRow errorMsgRow;

                errorMsgRow = errorMsgTable.NewRow();
                errorMsgRow["Text"] = m_exceptionMsg;
                // LoadDataRow with true adds the row and accepts it, so it carries no pending
                // change state.
                errorMsgTable.LoadDataRow(errorMsgRow.ItemArray, true);

                // add the caught exception's own message as well
                if (m_caughtException != null)
                {
                    errorMsgRow = errorMsgTable.NewRow();
                    errorMsgRow["Text"] = m_caughtException.Message;
                    errorMsgTable.LoadDataRow(errorMsgRow.ItemArray, true);
                }
				
                resultDataSet.Tables.Add(errorMsgTable);
            }
        }

        #endregion //  ReportData processing
    }
}
