/*
 * Runs one alerts report against a reporting database over OLE DB and returns the results in a
 * DataSet. The constructor keeps a decrypted connection string. CreateJob opens a connection,
 * checks that the farm is present and registers a job, whose ID is kept in m_jobID.
 * SendParametersAndRunSQL stores the farm, time range, servers and alerts as parameter rows under
 * that ID, then runs SQL for the detected database type that joins against those rows and builds
 * proportion, frequency, list and optional selection tables. DeleteJob removes the job and closes
 * the connection, so the calls are meant to run in that order, sharing m_connection and m_jobID.
 * Failures are logged and recorded in m_exceptionMsg, which SendParametersAndRunSQL turns into an
 * Error table instead of throwing.
 */
using System;
using System.Data;
using System.Resources;
using System.Data.OleDb;

using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace Alerts
{
    /// <summary>
    /// Holds per-job state across its three public calls, so one instance serves one job at a time.
    /// After a successful DeleteJob, m_connection is null and m_jobID is 0 again.
    /// </summary>
    public class Database
    {

        #region private variables

        /// <summary>
        /// Holds the decrypted form produced in the constructor. CreateJob uses it to open the
        /// shared connection.
        /// </summary>
        private string  m_connectionString   = null;
        /// <summary>
        /// Used only as a sink for errors and warnings through LogError and LogWarning.
        /// </summary>
        private DataSetReportType m_report   = null;
        /// <summary>
        /// Opened by CreateJob and left open for every later command and data adapter. Only
        /// DeleteJob closes it and sets it back to null.
        /// </summary>
        private OleDbConnection m_connection = null;
        /// <summary>
        /// Set from the return value of the ReportCreateJob procedure. 0 means no job, and
        /// DeleteJob and SendParametersAndRunSQL both test for 0 before doing any database work.
        /// Every parameter row and every query is keyed on this value.
        /// </summary>
        private int m_jobID                  = 0;
        /// <summary>
        /// Last exception caught by CreateJob or SendParametersAndRunSQL. When it is set, the Error
        /// table built in the finally block gets its Message as a second row.
        /// </summary>
        private Exception m_caughtException  = null; 
        /// <summary>
        /// Set on both error and no-data paths. If it is non-null when SendParametersAndRunSQL
        /// finishes, the finally block clears the result DataSet and adds an Error table carrying
        /// this text, so a warning such as no data also ends up as an Error table.
        /// </summary>
        private string m_exceptionMsg        = null;

        #endregion

        #region constructor

        /// <summary>
        /// Initializes the Database object.
        /// </summary>
        public Database
        (
            string             connectionString,
            DataSetReportType  report
        )
        {
            // Only the decrypted string is kept. The encrypted argument is not stored anywhere on
            // the object.
            m_connectionString =
              DBMSInfo.DecryptConnectionString(connectionString);
            // Kept only for logging, so it must be non-null before CreateJob or
            // SendParametersAndRunSQL logs anything.
            m_report = report;
        } // New ...

        #endregion

        #region DBMS

        /// <summary>
        /// Creates a job in the reporting schema database.
        /// </summary>
        public void CreateJob
        (
            string farm
        )
        {
            // Catches SystemException from opening the connection, the farm check or the stored
            // procedure call. On that path m_jobID stays 0, so the later calls skip their queries.
            try
            {
                // Open the database connection.
                m_connection = new OleDbConnection(m_connectionString);
                // The connection stays open when this method returns, including on the
                // farm-not-present return below. DeleteJob is the call that closes it.
                m_connection.Open();

                // Does the farm exist?
                string actualFarmName = null;

                // Check whether or not the farm we're reporting on is in the database.
                DBMSInfo.FarmInDB farmInDB = 
                  DBMSInfo.IsFarmInDB(farm, m_connection, ref actualFarmName);

                // Any state other than Present logs an error and returns with m_jobID still 0,
                // so the later calls skip their database work. m_exceptionMsg is not set on this
                // path, so SendParametersAndRunSQL produces no Error table for it. DeleteJob then
                // closes the connection opened above.
                if (farmInDB != DBMSInfo.FarmInDB.Present)
                {
                    // Picks a resource message for each known failure state. Any other state falls
                    // to the default branch, which formats its message with the farm name that
                    // IsFarmInDB wrote back through its ref argument.
                    switch (farmInDB)
                    {
                        case DBMSInfo.FarmInDB.UnsupportedSchema:
                            m_report.LogError(Alerts.Resources.GetString("ErrorDBBadSchemaVersion"));
                            break;

                        case DBMSInfo.FarmInDB.NotPresent:
                            m_report.LogError(Alerts.Resources.GetString("ErrorFarmNotInDB"));
                            break;
                        
                        case DBMSInfo.FarmInDB.NotSummaryDB:
                            m_report.LogError(Alerts.Resources.GetString("ErrorNotSummaryDB"));
                            break;

                        // actualFarmName is filled by IsFarmInDB. It is substituted into the
                        // resource string's placeholder, so a null there gives an empty insertion.
                        default:
                            string str                     = Alerts.Resources.GetString("ErrorFarmInDBFailed");
                            m_report.LogError(string.Format(str, actualFarmName));
                            break;

                    }

                    // Returns with the connection still open and no exception recorded.
                    return;
                } // IsFarmInDB

                // Get all of the required parameters.
                string reportUser = System.Environment.UserName;
                // The user name, machine name, process ID and report name identify the job. The
                // user and machine names are sent through 32-character parameters below.
                string reportCenter = System.Environment.MachineName;
                // The current process ID is stored with the job alongside the user and machine.
                int processID = System.Diagnostics.Process.GetCurrentProcess().Id;
                // The report name comes from resources and is sent through the 256-character
                // sReportName parameter.
                string reportName = Alerts.Resources.GetString("ReportName");
        
                // Call the stored procedure to create the job.
                OleDbCommand createJobCommand = 
                    new OleDbCommand("ReportCreateJob", m_connection);
                // The command executes as a stored procedure call, so the parameters added below
                // map to that procedure.
                createJobCommand.CommandType = CommandType.StoredProcedure;

                // Set return value parameter for the job id
                OleDbParameter jobIDParam = 
                    createJobCommand.Parameters.Add("RetVal", OleDbType.Integer);
                // OLE DB binds stored-procedure parameters by their order, not by their names.
                // That is why the return-value parameter is added first and the inputs follow in
                // the order the procedure expects; reordering the Add calls would shift every
                // value.
                jobIDParam.Direction = ParameterDirection.ReturnValue;

                // Set input parameters.
                OleDbParameter reportNameParam = 
                    createJobCommand.Parameters.Add("sReportName", OleDbType.VarWChar, 256);
                // Each input parameter is marked Input explicitly and then given its value.
                reportNameParam.Direction = ParameterDirection.Input;
                // The name is stored as a variable-length wide-character string of up to 256
                // characters.
                reportNameParam.Value = reportName;

                // The sReportUser parameter carries the Windows user name read above.
                OleDbParameter reportUserParam = 
                    createJobCommand.Parameters.Add("sReportUser", OleDbType.VarWChar, 32);
                reportUserParam.Direction = ParameterDirection.Input;
                reportUserParam.Value = reportUser;

                OleDbParameter reportCenterParam = 
                    createJobCommand.Parameters.Add("sReportCenter", OleDbType.VarWChar, 32);
                reportCenterParam.Direction = ParameterDirection.Input;
                reportCenterParam.Value = reportCenter;

                OleDbParameter processIDParam = 
                    createJobCommand.Parameters.Add("iProcessID", OleDbType.Integer);
                processIDParam.Direction = ParameterDirection.Input;
                processIDParam.Value = processID;

                // The start time goes as a DBTimeStamp. The value is the current UTC time, not
                // local time.
                OleDbParameter startTimeParam = 
                    createJobCommand.Parameters.Add("dStartTime", OleDbType.DBTimeStamp);
                startTimeParam.Direction = ParameterDirection.Input;
                // Uses UTC, while the report's time range is converted to UTC separately in
                // SendParametersAndRunSQL.
                startTimeParam.Value = DateTime.UtcNow;

                // The scalar result is ignored. After execution the job ID is read from the
                // ReturnValue parameter and cast to int, so a null return value would throw and
                // land in the catch below.
                createJobCommand.ExecuteScalar();

                // Get the job ID from the return value parameter.
                m_jobID = (int)jobIDParam.Value;
            }
            catch (SystemException e)
            {
                // Records the exception so SendParametersAndRunSQL can later add its message to
                // the Error table.
                m_caughtException = e;
                // Chooses the message from how far the method got. If the connection was never
                // created or Open failed, it is null or Closed, giving the connection error. Once
                // it is open, any failure counts as a job-creation error.
                if (m_connection == null || m_connection.State == ConnectionState.Closed)
                    m_exceptionMsg = Alerts.Resources.GetString("ErrorConnectingToDatabase") + "\n" + e.Message;
                else
                    m_exceptionMsg = Alerts.Resources.GetString("ErrorCreatingReportJob") + "\n" + e.Message;

                // Because m_exceptionMsg is now set, a later SendParametersAndRunSQL call skips
                // its queries but still replaces the result tables with an Error table.
                m_report.LogError(m_exceptionMsg);
            }
        }

        /// <summary>
        /// Deletes the job from the reporting schema database.  The reporting data
        /// previously stored for this job will also be deleted.
        /// </summary>
        public void DeleteJob()
        {
            // Do we have a valid job ID?
            if (m_jobID != 0)
            {
                // Any SystemException from the delete call is swallowed. In that case the
                // connection stays open and m_jobID keeps its value.
                try
                {
                    // Call the stored procedure to delete the job.
                    OleDbCommand deleteJobCommand = 
                        new OleDbCommand("ReportDeleteJob", m_connection);
                    // ReportDeleteJob takes the job ID as its only parameter.
                    deleteJobCommand.CommandType = CommandType.StoredProcedure;

                    // The job ID goes as an integer input. It is the same value the parameter rows
                    // and queries were keyed on.
                    OleDbParameter jobIDParam = 
                        deleteJobCommand.Parameters.Add("iJobID", OleDbType.Integer);
                    jobIDParam.Direction = ParameterDirection.Input;
                    jobIDParam.Value = m_jobID;

                    // The connection and job ID are reset only after this call succeeds.
                    deleteJobCommand.ExecuteScalar();

                    // Close the database connection.
                    m_connection.Close();
                    // Nulling the field lets a later CreateJob open a fresh connection, and keeps
                    // the else branch below from closing twice.
                    m_connection = null;

                    // Reset the job ID.
                    m_jobID = 0;
                }
                catch (SystemException)
                {
                }
            }
            else if (m_connection != null)
            {
                // This branch runs when CreateJob opened the connection but never got a job ID,
                // for example a farm that is not present or a failure after Open. Without it that
                // connection would stay open.
                m_connection.Close();
                m_connection = null;
            }
        }

        /// <summary>
        /// Sends the report parameters to the database, and generates all of the data for 
        /// the report.
        /// </summary>
        public void SendParametersAndRunSQL
        (
            string farmName,
            ref DateTime startTime,
            ref DateTime endTime,
            ref DateTime reportStartTime,
            ref DateTime reportEndTime,
            ref DateTime updateTime,
            int nBars,
            TimeSpan timeSlice,
            Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.ObjectSelection serverSelection,
            System.Collections.Hashtable alertsSelection, 
            bool showFolderContents,
            bool showSelectedAlerts,
            DataSet resultDataSet
        )
        {
            // These three strings are filled by the database-type switch below. One of them stays
            // null only if an exception is thrown before that switch.
            string          alertsProportionSQLStatement      = null;
            string          alertsListSQLStatement            = null;
            string          minFirstAlertSQLStatement         = null;
            // One command object is rebuilt for each parameter kind. Within the server and alert
            // loops, only the parameter values change between executions.
            OleDbCommand    parameterCommand;
            // The names do not match their use: farmParam always holds iJobID, timeSlotParam holds
            // iParamID, and timeStampStartParam holds sValue.
            OleDbParameter  farmParam,
                            timeSlotParam,
                            timeStampStartParam,
                            serverParam,
                            alertParam;

            // The finally block attached here runs on every exit, including the early returns, and
            // turns a set m_exceptionMsg into the Error table.
            try
            {
            // Compared against local Now, so startTime is treated as local time. A future start
            // sets the message and returns, and the finally block then replaces the results with
            // an Error table holding this warning.
            if (startTime > System.DateTime.Now)
            {
                m_exceptionMsg = Alerts.Resources.GetString("ErrorInvalidTimeSpan");
                m_report.LogWarning(m_exceptionMsg);
                return;
            }

            // Adjust the endTime first. No point doing other calcs with an invalid 
            // end time --
            
            if ( endTime > DateTime.Now )
            {
                // endTime is a ref argument, so the caller sees the clamped value as well. For
                // example, an end of tomorrow becomes the moment of this call.
                endTime = DateTime.Now;
            }

            // Do we have a valid job ID?
            if (m_jobID != 0)
            {
                // Every exception thrown below, including the rethrows from the inner catch
                // blocks, ends in the catch at the bottom of this block, so none of them
                // reaches the caller. Failures are reported only through m_exceptionMsg, which the
                // finally block turns into an Error table.
                try
                {
                // Writes the parameter rows that every later query joins against through
                // RPT_PARAMETERS on the job ID and PARAMID: 1 is the farm, 2 the start, 3 the end,
                // 4 the servers, 5 the alert GUIDs and 6 the metric alerts.
                try
                {
                    // Set up all of the report parameters.
                    parameterCommand = new OleDbCommand("ReportInsertParameter", m_connection);
                    // Each ReportInsertParameter call takes job ID, parameter ID, grouping and
                    // value, added in that order because OLE DB binds by position.
                    parameterCommand.CommandType = CommandType.StoredProcedure;

                    // Add common input parameters.
                    farmParam = parameterCommand.Parameters.Add("iJobID", OleDbType.Integer);
                    farmParam.Direction = ParameterDirection.Input;
                    farmParam.Value = m_jobID;

                    // iParamID identifies what the row holds. The SQL below reads back IDs 4, 5
                    // and 6.
                    timeSlotParam = parameterCommand.Parameters.Add("iParamID", OleDbType.Integer);
                    timeSlotParam.Direction = ParameterDirection.Input;
                    // Parameter ID 1 carries the farm name.
                    timeSlotParam.Value = 1;

                    // Grouping is 0 for the single-valued parameters 1 to 3 and 1 for the list
                    // parameters 4, 5 and 6.
                    parameterCommand.Parameters.Add("iGrouping", OleDbType.Integer).Value = 0;

                    // Values go as text of up to 1024 characters. Times are therefore formatted as
                    // strings first.
                    timeStampStartParam = parameterCommand.Parameters.Add("sValue", OleDbType.VarWChar, 1024);
                    timeStampStartParam.Direction = ParameterDirection.Input;
                    // The value is the caller's farmName as passed, not actualFarmName.
                    timeStampStartParam.Value = farmName;

                    // Insert the farm param
                    parameterCommand.ExecuteScalar();

                    // A fresh command is built for each single-valued parameter instead of
                    // changing the values on the previous one.
                    parameterCommand = new OleDbCommand("ReportInsertParameter", m_connection);
                    parameterCommand.CommandType = CommandType.StoredProcedure;

                    farmParam = parameterCommand.Parameters.Add("iJobID", OleDbType.Integer);
                    farmParam.Direction = ParameterDirection.Input;
                    farmParam.Value = m_jobID;

                    // Parameter ID 2 carries the report start time.
                    timeSlotParam = parameterCommand.Parameters.Add("iParamID", OleDbType.Integer);
                    timeSlotParam.Direction = ParameterDirection.Input;
                    timeSlotParam.Value = 2;

                    parameterCommand.Parameters.Add("iGrouping", OleDbType.Integer).Value = 0;

                    timeStampStartParam = parameterCommand.Parameters.Add("sValue", OleDbType.VarWChar, 1024);
                    timeStampStartParam.Direction = ParameterDirection.Input;
                    // A MinValue start is sent as 1900-01-01 instead. Because that DateTime is
                    // treated as local time, ToUniversalTime shifts it by the local offset, so the
                    // stored text can fall on 1899-12-31 east of UTC. All times are written as
                    // "yyyy-MM-dd HH:mm:ss" in UTC.
                    if (startTime == DateTime.MinValue)
                        timeStampStartParam.Value = new DateTime(1900,1,1).ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
                    else
                        timeStampStartParam.Value = startTime.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");

                    // Insert the start time param
                    parameterCommand.ExecuteScalar();

                    parameterCommand = new OleDbCommand("ReportInsertParameter", m_connection);
                    parameterCommand.CommandType = CommandType.StoredProcedure;

                    farmParam = parameterCommand.Parameters.Add("iJobID", OleDbType.Integer);
                    farmParam.Direction = ParameterDirection.Input;
                    farmParam.Value = m_jobID;

                    timeSlotParam = parameterCommand.Parameters.Add("iParamID", OleDbType.Integer);
                    timeSlotParam.Direction = ParameterDirection.Input;
                    timeSlotParam.Value = 3;

                    parameterCommand.Parameters.Add("iGrouping", OleDbType.Integer).Value = 0;

                    timeStampStartParam = parameterCommand.Parameters.Add("sValue", OleDbType.VarWChar, 1024);
                    timeStampStartParam.Direction = ParameterDirection.Input;
                    // The end time has already been clamped to now above, so it is never a future
                    // time.
                    timeStampStartParam.Value = endTime.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");

                    // Insert the end time param
                    parameterCommand.ExecuteScalar();

                    // Parameter ID 3 carries the end time and uses the same UTC text format as the
                    // start.
                    parameterCommand = new OleDbCommand("ReportInsertParameter", m_connection);
                    parameterCommand.CommandType = CommandType.StoredProcedure;

                    farmParam = parameterCommand.Parameters.Add("iJobID", OleDbType.Integer);
                    farmParam.Direction = ParameterDirection.Input;
                    farmParam.Value = m_jobID;

                    timeSlotParam = parameterCommand.Parameters.Add("iParamID", OleDbType.Integer);
                    timeSlotParam.Direction = ParameterDirection.Input;
                    timeSlotParam.Value = 4;

                    // Grouping 1 marks parameter ID 4 as a list, with one row for each distinct
                    // server.
                    parameterCommand.Parameters.Add("iGrouping", OleDbType.Integer).Value = 1;

                    // The sValue parameter is created once and reused; the loop below changes only
                    // its value before each execution.
                    serverParam = parameterCommand.Parameters.Add("sValue", OleDbType.VarWChar, 1024);
                    serverParam.Direction = ParameterDirection.Input;

                    // Insert the servers param ...

                    Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.SelectedObject[] serverList;
                    // Use the filtered selection value only -- otherwise 
                    // the filters will not be calculated (these are lazily
                    // built by the interface lib objects).
                    serverList = serverSelection.FilteredSelection;

                    // Acts as a set so that each server name is inserted once. A filtered
                    // selection of A, B and A yields two rows, A and B. The hashtable starts sized
                    // to the list length.
                    System.Collections.Hashtable servers = 
                        new System.Collections.Hashtable(serverList.Length);
                    // One insert is made for each name not seen before. An empty selection inserts
                    // no server rows, so every query branch that joins on PARAMID 4 then returns
                    // nothing.
                    foreach( Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.SelectedObject obj in serverList)
                    {
                        // Names are compared with the Hashtable's default key equality.
                        if (!servers.ContainsKey(obj.Name))
                        {
                            servers.Add(obj.Name, obj.Name);
                            // Only the value changes here; the job ID, parameter ID 4 and grouping
                            // stay as set above.
                            serverParam.Value = obj.Name;
                            parameterCommand.ExecuteScalar();
                        }
                    }

                    // Insert the alert name params.
                    parameterCommand = new OleDbCommand("ReportInsertParameter", m_connection);
                    // One command is shared by both the plain alert rows (ID 5) and the metric
                    // alert rows (ID 6). The loop switches iParamID on each key.
                    parameterCommand.CommandType = CommandType.StoredProcedure;

                    farmParam = parameterCommand.Parameters.Add("iJobID", OleDbType.Integer);
                    farmParam.Direction = ParameterDirection.Input;
                    farmParam.Value = m_jobID;

                    timeSlotParam = parameterCommand.Parameters.Add("iParamID", OleDbType.Integer);
                    timeSlotParam.Direction = ParameterDirection.Input;
                    // This initial 5 is overwritten for every key in the loop below.
                    timeSlotParam.Value = 5;

                    parameterCommand.Parameters.Add("iGrouping", OleDbType.Integer).Value = 1;

                    // As for servers, the sValue parameter is created once and its value set per
                    // key.
                    alertParam = parameterCommand.Parameters.Add("sValue", OleDbType.VarWChar, 1024);
                    alertParam.Direction = ParameterDirection.Input;

                    // Iterates the selection's keys in Hashtable order, which is unspecified.
                    // Duplicate keys cannot occur, so no set check is needed here.
                    foreach (string alertGuid in alertsSelection.Keys)
                    {
                        // These two keys are skipped and never become parameter rows.
                        if (alertGuid == "_ROOT" || alertGuid == "_PERF_ROOT")
                        {
                            continue;
                        }
                        // Keys with this prefix insert their hashtable value under ID 6. The
                        // metric query branches compare that value with OBJECT, METRICCOUNTER and
                        // INSTANCE joined by single spaces, so only values in that form match any
                        // alert.
                        if( alertGuid.StartsWith( AlertGUIDConstants.SERVER_METRIC_ALERTS_GUID ))
                        {                               
                            alertParam.Value = alertsSelection[alertGuid];
                            // Looks up the same iParamID parameter object that timeSlotParam
                            // refers to, and changes it just for this execution.
                            parameterCommand.Parameters["iParamID"].Value = 6;
                            
                        }
                        else
                        {
                            // Other keys insert the key itself under ID 5. The queries compare it
                            // with the alert GUID case-insensitively through UPPER on both sides.
                            alertParam.Value = alertGuid;
                            parameterCommand.Parameters["iParamID"].Value = 5;
                        }
                        // The insert is made inside the loop, after the parameter ID and value
                        // have been set for this key.
                        parameterCommand.ExecuteScalar();
                    }
                }
                catch (Exception e)
                {
                    // Logs here and rethrows. The outer catch then sees m_exceptionMsg already set
                    // and does not log a second time.
                    m_caughtException = e;
                    m_exceptionMsg = Alerts.Resources.GetString("ErrorAddingReportParams") + "\n" + e.Message;
                    m_report.LogError(m_exceptionMsg);
                    // Rethrowing skips all query work, and the finally block replaces the results
                    // with the Error table.
                    throw;
                }

                // Reads the update time only after the server parameter rows exist, because the
                // call is given the job ID and the server parameter ID 4.
                try
                {
                    // With no filtered servers, the update time is not looked up and the caller's
                    // updateTime is left unchanged.
                    if (serverSelection.FilteredSelection.Length > 0)
                    {
                        // updateTime is a ref argument, so the caller receives this value
                        // directly.
                        updateTime = DBMSInfo.GetLatestUpdateTimeForServers(m_connection, 4, m_jobID, farmName);
                    }
                }
                catch (Exception e)
                {
                    // A failure here gets its own query-error message and ends the report through
                    // the outer catch.
                    m_caughtException = e;
                    m_exceptionMsg = Alerts.Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                    m_report.LogError(m_exceptionMsg);
                    // The rethrow reaches the outer catch, which skips logging because the message
                    // is already set.
                    throw;
                }
                // Pie chart data
                DBMSInfo.DatabaseTypeEnum dbType = DBMSInfo.GetDatabaseType(m_connection);
                // Each database-type branch below fills these two strings with its own SQL form of
                // the time range.
                string startTimeString = null;
                string endTimeString   = null;
                // Doubles single quotes so the name can sit inside the '...' literals spliced into
                // every query; Farm's becomes Farm''s. A null farm name stays null and splices in
                // as an empty string.
                string quotedFarmName  = farmName == null ? null : farmName.Replace("'", "''");

                // Builds a total-count, a proportion, a list and a first-alert query in the
                // dialect of the detected database. Both branches select the same column names, so
                // the shared code after the switch works with either.
                switch (dbType)
                {

                    // All three Oracle types share one branch using TO_DATE and || concatenation.
                    case DBMSInfo.DatabaseTypeEnum.Oracle7:
                    case DBMSInfo.DatabaseTypeEnum.Oracle8:
                    case DBMSInfo.DatabaseTypeEnum.Oracle9:
                        // Wraps the UTC text from SQLDate in TO_DATE with a 24-hour mask. Unlike
                        // the other branch, a MinValue start is not given a special value here.
                        startTimeString = "TO_DATE('" + ReportFormatting.SQLDate(startTime.ToUniversalTime()) + "','YYYY-mM-dD hH24:mI:sS')";
                        endTimeString =   "TO_DATE('" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + "','YYYY-mM-dD hH24:mI:sS')";

                        // Counts the matching alerts in three UNION ALL branches: farm-level
                        // alerts with no server whose GUID is in parameter 5, server alerts whose
                        // server is in 4 and whose GUID is in 5, and metric alerts whose object,
                        // counter and instance text is in 6 and whose server is in 4. Each branch
                        // also requires status code > 0 and a timestamp in range.
                        string totalCountSQLStatement =
                            @"
  SELECT COUNT(*) TOTALCOUNT
  FROM
  (
        SELECT
            GUID
        FROM
            SDB_ALERTS
                INNER JOIN LU_ALERT_GUID ON FK_ALERT_GUIDID = PK_ALERT_GUIDID
                INNER JOIN LU_FARMNAME ON SDB_ALERTS.FK_FARMNAMEID = PK_FARMNAMEID 
                                             AND FARMNAME = '" + quotedFarmName + @"'
                INNER JOIN RPT_PARAMETERS alerts ON alerts.PARAMID = 5 
                                                       AND UPPER(GUID) = UPPER(alerts.VALUE) 
                                                       AND alerts.FK_JOBID = " + m_jobID + @"  
                                                       AND FK_METRICID IS NULL
        WHERE        
            FK_SERVERID IS NULL
        AND
            FK_ALERT_STATUS_CODE > 0
        AND
            TIMESTAMP BETWEEN " + startTimeString + " AND " + endTimeString + @"
        UNION ALL
        SELECT
            GUID
        FROM 
            SDB_ALERTS
            JOIN LU_ALERT_GUID ON FK_ALERT_GUIDID = PK_ALERT_GUIDID
            LEFT JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            LEFT JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            JOIN LU_FARMNAME ON SDB_ALERTS.FK_FARMNAMEID = PK_FARMNAMEID 
                             AND FARMNAME = '" + quotedFarmName + @"'
            JOIN RPT_PARAMETERS server ON server.PARAMID = 4 
                                       AND server.FK_JOBID = " + m_jobID + @" 
                                       AND server.VALUE = SERVERNAME
            JOIN RPT_PARAMETERS alerts ON alerts.PARAMID = 5 
                                       AND UPPER(GUID) = UPPER(alerts.VALUE) 
                                       AND alerts.FK_JOBID= " + m_jobID + @" 
                                       AND FK_METRICID IS NULL
        WHERE        
            FK_ALERT_STATUS_CODE > 0
        AND
            TIMESTAMP BETWEEN " + startTimeString + " AND " + endTimeString + @"
        UNION ALL        
        SELECT
            OBJECT || ' ' || METRICCOUNTER || ' ' || INSTANCE GUID
        FROM
            SDB_ALERTS
                JOIN LU_FARMNAME ON SDB_ALERTS.FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = '" + quotedFarmName + @"'
                JOIN LU_METRIC ON FK_METRICID = PK_METRICID
                JOIN LU_OBJECT ON FK_OBJECTID = PK_OBJECTID
                JOIN LU_METRICCOUNTER ON FK_METRICCOUNTERID = PK_METRICCOUNTERID
                JOIN LU_INSTANCE ON FK_INSTANCEID = PK_INSTANCEID
                JOIN RPT_PARAMETERS metric ON metric.PARAMID = 6 AND metric.FK_JOBID = " + m_jobID + @"
                   AND metric.VALUE = OBJECT || ' ' || METRICCOUNTER || ' ' || INSTANCE
                JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
                JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
                JOIN RPT_PARAMETERS server ON server.PARAMID = 4 AND server.FK_JOBID = " + m_jobID + @"
                   AND server.VALUE = SERVERNAME
        WHERE
            FK_ALERT_STATUS_CODE > 0
        AND
            TIMESTAMP BETWEEN " + startTimeString + " AND " + endTimeString + @"     
)";

                        // Get the total number of alerts.
                        DataSet totalCountSet = new DataSet("Count");
                        // Failures are recorded but not logged here. The outer catch sees
                        // m_exceptionMsg already set, so this error reaches the caller only
                        // through the Error table.
                        try
                        {
                            OleDbDataAdapter countAdapter =
                                new OleDbDataAdapter(totalCountSQLStatement, m_connection);
                            // A CommandTimeout of 0 means the adapter waits without limit for the
                            // count.
                            countAdapter.SelectCommand.CommandTimeout = 0;  // do not timeout
                            // The single count row lands in a table named totalCount, read just
                            // below.
                            countAdapter.Fill(totalCountSet, "totalCount");
                        }
                        catch (Exception e)
                        {
                            // The exception is kept for the second row of the Error table.
                            m_caughtException = e;
                            m_exceptionMsg = Alerts.Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                            // Rethrowing skips the proportion, list and first-alert queries.
                            throw;
                        }

                        // Holds the count as text, because it is spliced into the proportion SQL
                        // as the divisor.
                        string totalCount;
                        // Requires a positive count, which keeps the proportion query below from
                        // dividing by zero. A count of 0 ends the report with the no-data warning.
                        if (totalCountSet.Tables["totalCount"].Rows.Count > 0 &&
                            Convert.ToInt32(totalCountSet.Tables["totalCount"].Rows[0]["TOTALCOUNT"]) > 0)
                        {
                            // Taken as text for splicing. With 250 matches, a GUID seen 25 times
                            // gets ROUND(100.0 * 25 / 250, 3), which is 10.000.
                            totalCount = totalCountSet.Tables["totalCount"].Rows[0]["TOTALCOUNT"].ToString();
                        }
                        else
                        {
                            // Setting the message before throwing keeps the outer catch from
                            // logging it again as an error. The finally block still turns it into
                            // the Error table.
                            m_exceptionMsg = Alerts.Resources.GetString("ErrorNoDataToReport");
                            m_report.LogWarning(m_exceptionMsg);
                            // Throwing leaves the Oracle branch at once, so the remaining
                            // statements are never built.
                            throw new Exception(m_exceptionMsg);
                        }

                        // Uses the same three branches as the count, with GUIDs upper-cased so
                        // that GUIDs differing only in case are grouped together. It returns one
                        // row per GUID with its count and percentage, ordered by count, highest
                        // first.
                        alertsProportionSQLStatement =
                            @"
SELECT
        GUID,
        COUNT(GUID) USECOUNT,
        ROUND(100.0 * COUNT(GUID)/" + totalCount + @"
            , 3) USEPERCENT 
    FROM
    (
        SELECT
            UPPER(GUID) GUID
        FROM
            SDB_ALERTS
                INNER JOIN LU_ALERT_GUID ON FK_ALERT_GUIDID = PK_ALERT_GUIDID
                INNER JOIN LU_FARMNAME ON SDB_ALERTS.FK_FARMNAMEID = PK_FARMNAMEID 
                                             AND FARMNAME = '" + quotedFarmName + @"'
                INNER JOIN RPT_PARAMETERS alerts ON alerts.PARAMID = 5 
                                                       AND UPPER(GUID) = UPPER(alerts.VALUE) 
                                                       AND alerts.FK_JOBID = " + m_jobID + @"  
                                                       AND FK_METRICID IS NULL
        WHERE        
            FK_SERVERID IS NULL
        AND
            FK_ALERT_STATUS_CODE > 0
        AND
            TIMESTAMP BETWEEN " + startTimeString + " AND " + endTimeString + @"
        UNION ALL
        SELECT
            UPPER(GUID) GUID
        FROM
        SDB_ALERTS
            JOIN LU_ALERT_GUID ON FK_ALERT_GUIDID = PK_ALERT_GUIDID
            LEFT JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            LEFT JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            JOIN LU_FARMNAME ON SDB_ALERTS.FK_FARMNAMEID = PK_FARMNAMEID 
                                         AND FARMNAME = '" + quotedFarmName + @"'
            JOIN RPT_PARAMETERS server ON server.PARAMID = 4 
                                                   AND server.FK_JOBID = " + m_jobID + @" 
                                                   AND server.VALUE = SERVERNAME
            JOIN RPT_PARAMETERS alerts ON alerts.PARAMID = 5 
                                                   AND UPPER(GUID) = UPPER(alerts.VALUE) 
                                                   AND alerts.FK_JOBID= " + m_jobID + @" 
                                                   AND FK_METRICID IS NULL
        WHERE        
            FK_ALERT_STATUS_CODE > 0
        AND
            TIMESTAMP BETWEEN " + startTimeString + " AND " + endTimeString + @"
        UNION ALL        
        SELECT
            OBJECT || ' ' || METRICCOUNTER || ' ' || INSTANCE GUID
        FROM
            SDB_ALERTS
                JOIN LU_FARMNAME ON    SDB_ALERTS.FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = '" + quotedFarmName + @"'
                JOIN LU_METRIC ON FK_METRICID = PK_METRICID
                JOIN LU_OBJECT ON FK_OBJECTID = PK_OBJECTID
                JOIN LU_METRICCOUNTER ON FK_METRICCOUNTERID = PK_METRICCOUNTERID
                JOIN LU_INSTANCE ON FK_INSTANCEID = PK_INSTANCEID
                JOIN RPT_PARAMETERS metric ON metric.PARAMID = 6 AND metric.FK_JOBID = " + m_jobID + @"
                    AND metric.VALUE = OBJECT || ' ' || METRICCOUNTER || ' ' || INSTANCE
                JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
                   JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
                JOIN RPT_PARAMETERS server ON server.PARAMID = 4 AND server.FK_JOBID = " + m_jobID + @"
                    AND server.VALUE = SERVERNAME
        WHERE
            FK_ALERT_STATUS_CODE > 0
        AND
            TIMESTAMP BETWEEN " + startTimeString + " AND " + endTimeString + @"
    ) t
    GROUP BY t.GUID
    ORDER BY 2 DESC
";
                        // Returns one row per matching alert with GUID, TIMESTAMP, SERVERNAME and
                        // ARGUMENT, ordered by TIMESTAMP. Farm-level rows have a NULL server name
                        // and metric rows a NULL argument, which the display-table code below
                        // depends on.
                        alertsListSQLStatement =
                            @"
    SELECT
        UPPER(GUID) GUID,
        TIMESTAMP,
        NULL SERVERNAME,
        ARGTEXT ARGUMENT
    FROM
        SDB_ALERTS
            INNER JOIN LU_ALERT_GUID ON FK_ALERT_GUIDID = PK_ALERT_GUIDID
            LEFT JOIN LU_ALERT_ARGS ON LU_ALERT_ARGS.FK_SDB_ALERTID = SDB_ALERTS.PK_SDB_ALERTID
            INNER JOIN LU_FARMNAME ON SDB_ALERTS.FK_FARMNAMEID = PK_FARMNAMEID 
                                         AND FARMNAME = '" + quotedFarmName + @"'
            INNER JOIN RPT_PARAMETERS alerts ON alerts.PARAMID = 5 
                                                   AND UPPER(GUID) = UPPER(alerts.VALUE) 
                                                   AND alerts.FK_JOBID = " + m_jobID + @"  
                                                   AND FK_METRICID IS NULL
    WHERE        
        FK_SERVERID IS NULL
    AND
        FK_ALERT_STATUS_CODE > 0
    AND
        TIMESTAMP BETWEEN " + startTimeString + " AND " + endTimeString + @"
    UNION ALL
    SELECT
        UPPER(GUID) GUID,
        TIMESTAMP,
        SERVERNAME,
        ARGTEXT ARGUMENT
    FROM
        SDB_ALERTS
            JOIN LU_ALERT_GUID ON FK_ALERT_GUIDID = PK_ALERT_GUIDID
            LEFT JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            LEFT JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            JOIN LU_FARMNAME ON SDB_ALERTS.FK_FARMNAMEID = PK_FARMNAMEID 
                                         AND FARMNAME = '" + quotedFarmName + @"'
            LEFT JOIN LU_ALERT_ARGS ON LU_ALERT_ARGS.FK_SDB_ALERTID = SDB_ALERTS.PK_SDB_ALERTID
            JOIN RPT_PARAMETERS server ON server.PARAMID = 4 
                                                   AND server.FK_JOBID = " + m_jobID + @" 
                                                   AND server.VALUE = SERVERNAME
            JOIN RPT_PARAMETERS alerts ON alerts.PARAMID = 5 
                                                   AND UPPER(GUID) = UPPER(alerts.VALUE) 
                                                   AND alerts.FK_JOBID= " + m_jobID + @" 
                                                   AND FK_METRICID IS NULL
    WHERE        
        FK_ALERT_STATUS_CODE > 0
    AND
        TIMESTAMP BETWEEN " + startTimeString + " AND " + endTimeString + @"
    UNION ALL        
    SELECT
        OBJECT || ' ' || METRICCOUNTER || ' ' || INSTANCE GUID,
        TIMESTAMP,
        SERVERNAME,
        NULL ARGUMENT
    FROM
        SDB_ALERTS
            JOIN LU_FARMNAME ON SDB_ALERTS.FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = '" + quotedFarmName + @"'
            JOIN LU_METRIC ON FK_METRICID = PK_METRICID
            JOIN LU_OBJECT ON FK_OBJECTID = PK_OBJECTID
            JOIN LU_METRICCOUNTER ON FK_METRICCOUNTERID = PK_METRICCOUNTERID
            JOIN LU_INSTANCE ON FK_INSTANCEID = PK_INSTANCEID
            JOIN RPT_PARAMETERS metric ON metric.PARAMID = 6 AND metric.FK_JOBID = " + m_jobID + @"
                AND metric.VALUE = OBJECT || ' ' || METRICCOUNTER || ' ' || INSTANCE
            JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
               JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            JOIN RPT_PARAMETERS server ON server.PARAMID = 4 AND server.FK_JOBID = " + m_jobID + @"
                AND server.VALUE = SERVERNAME
    WHERE
        TIMESTAMP BETWEEN " + startTimeString + " AND " + endTimeString + @"
    AND
        FK_ALERT_STATUS_CODE > 0
    ORDER BY TIMESTAMP
";
                        // Finds the earliest alert time in the range over all of SDB_ALERTS. It
                        // does not filter by farm, job or selection.
                        minFirstAlertSQLStatement =
@"
SELECT MIN(TIMESTAMP) TIMESTAMP
FROM
    SDB_ALERTS
WHERE 
    TIMESTAMP BETWEEN " + startTimeString + " AND " + endTimeString + @"
";
                        // Leaves the switch with all three statements built.
                        break;
                    // SQL Server and any other detected type share this branch, which uses T-SQL
                    // variables and + concatenation.
                    case DBMSInfo.DatabaseTypeEnum.SQLServer:
                    default:
                        // A MinValue start is replaced by the bare integer 0, which CONVERT turns
                        // into 1900-01-01, SQL Server's base date.
                        if (startTime != DateTime.MinValue)
                        {
                            // Quoted UTC text in the format that CONVERT style 120 reads.
                            startTimeString = "'" + ReportFormatting.SQLDate(startTime.ToUniversalTime()) + "'";
                        }
                        else
                        {
                            // Left unquoted so that CONVERT receives an integer rather than a
                            // string.
                            startTimeString = "0";
                        }

                        // A single batch that computes @totalCount from the same three branches
                        // and then divides by it, so the count and the percentages come from one
                        // round trip. The rows are ordered by USEPERCENT, which gives the same
                        // order as the count.
                        alertsProportionSQLStatement =
                            @"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @totalCount INTEGER,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID + @"
    SET @pStartTime = CONVERT(DATETIME," + startTimeString + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName = '" + quotedFarmName + @"'

    SET @totalCount =
    (
        SELECT COUNT(*) FROM
        (
            SELECT
                GUID
            FROM
                SDB_ALERTS
                    INNER JOIN LU_ALERT_GUID ON FK_ALERT_GUIDID = PK_ALERT_GUIDID
                    INNER JOIN LU_FARMNAME ON SDB_ALERTS.FK_FARMNAMEID = PK_FARMNAMEID 
                                                 AND FARMNAME = @farmName
                    INNER JOIN RPT_PARAMETERS alerts ON alerts.PARAMID = 5 
                                                           AND UPPER(GUID) = UPPER(alerts.VALUE) 
                                                           AND alerts.FK_JOBID= @pk_JobId 
                                                           AND FK_METRICID IS NULL
            WHERE        
                FK_SERVERID IS NULL
            AND
                FK_ALERT_STATUS_CODE > 0
            AND
                TIMESTAMP BETWEEN @pStartTime AND @pEndTime
            UNION ALL
            SELECT
                GUID
            FROM
                SDB_ALERTS
                    INNER JOIN LU_ALERT_GUID ON FK_ALERT_GUIDID = PK_ALERT_GUIDID
                    LEFT JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
                    LEFT JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
                    INNER JOIN LU_FARMNAME ON SDB_ALERTS.FK_FARMNAMEID = PK_FARMNAMEID 
                                                 AND FARMNAME = @farmName
                    INNER JOIN RPT_PARAMETERS server ON server.PARAMID = 4 
                                                           AND server.FK_JOBID = @pk_JobId 
                                                           AND server.VALUE = SERVERNAME
                    INNER JOIN RPT_PARAMETERS alerts ON alerts.PARAMID = 5 
                                                           AND UPPER(GUID) = UPPER(alerts.VALUE) 
                                                           AND alerts.FK_JOBID= @pk_JobId 
                                                           AND FK_METRICID IS NULL
            WHERE        
                FK_ALERT_STATUS_CODE > 0
            AND
                TIMESTAMP BETWEEN @pStartTime AND @pEndTime
            UNION ALL        
            SELECT
                OBJECT + ' ' + METRICCOUNTER + ' ' + INSTANCE GUID
            FROM
                SDB_ALERTS
                    INNER JOIN LU_FARMNAME ON SDB_ALERTS.FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
                    INNER JOIN LU_METRIC ON FK_METRICID = PK_METRICID
                    INNER JOIN LU_OBJECT ON FK_OBJECTID = PK_OBJECTID
                    INNER JOIN LU_METRICCOUNTER ON FK_METRICCOUNTERID = PK_METRICCOUNTERID
                    INNER JOIN LU_INSTANCE ON FK_INSTANCEID = PK_INSTANCEID
                    INNER JOIN RPT_PARAMETERS metric ON metric.PARAMID = 6 AND metric.FK_JOBID = @pk_JobId
                        AND metric.VALUE = OBJECT + ' ' + METRICCOUNTER + ' ' + INSTANCE
                    INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
                            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
                    INNER JOIN RPT_PARAMETERS server ON server.PARAMID = 4 AND server.FK_JOBID = @pk_JobId
                        AND server.VALUE = SERVERNAME
            WHERE
                TIMESTAMP BETWEEN @pStartTime AND @pEndTime
            AND
                FK_ALERT_STATUS_CODE > 0
        ) c
    )

    SELECT
        GUID,
        COUNT(GUID) USECOUNT,
        ROUND(100.0 * COUNT(GUID)/@totalCount, 3) USEPERCENT
    FROM
    (
        SELECT
            UPPER(GUID) GUID
        FROM
            SDB_ALERTS
                INNER JOIN LU_ALERT_GUID ON FK_ALERT_GUIDID = PK_ALERT_GUIDID
                INNER JOIN LU_FARMNAME ON SDB_ALERTS.FK_FARMNAMEID = PK_FARMNAMEID 
                                             AND FARMNAME = @farmName
                INNER JOIN RPT_PARAMETERS alerts ON alerts.PARAMID = 5 
                                                       AND UPPER(GUID) = UPPER(alerts.VALUE) 
                                                       AND alerts.FK_JOBID= @pk_JobId 
                                                       AND FK_METRICID IS NULL
        WHERE        
            FK_SERVERID IS NULL
        AND
            FK_ALERT_STATUS_CODE > 0
        AND
            TIMESTAMP BETWEEN @pStartTime AND @pEndTime
        UNION ALL
        SELECT
            UPPER(GUID) GUID
        FROM
            SDB_ALERTS
                    INNER JOIN LU_ALERT_GUID ON FK_ALERT_GUIDID = PK_ALERT_GUIDID
                    LEFT JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
                    LEFT JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
                    INNER JOIN LU_FARMNAME ON SDB_ALERTS.FK_FARMNAMEID = PK_FARMNAMEID 
                                                 AND FARMNAME = @farmName
                    INNER JOIN RPT_PARAMETERS server ON server.PARAMID = 4 
                                                           AND server.FK_JOBID = @pk_JobId 
                                                           AND server.VALUE = SERVERNAME
                    INNER JOIN RPT_PARAMETERS alerts ON alerts.PARAMID = 5 
                                                           AND UPPER(GUID) = UPPER(alerts.VALUE) 
                                                           AND alerts.FK_JOBID= @pk_JobId 
                                                           AND FK_METRICID IS NULL
        WHERE
            FK_ALERT_STATUS_CODE > 0
        AND
            TIMESTAMP BETWEEN @pStartTime AND @pEndTime
        UNION ALL        
        SELECT
            OBJECT + ' ' + METRICCOUNTER + ' ' + INSTANCE GUID
        FROM
            SDB_ALERTS
                INNER JOIN LU_FARMNAME ON SDB_ALERTS.FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
                INNER JOIN LU_METRIC ON FK_METRICID = PK_METRICID
                INNER JOIN LU_OBJECT ON FK_OBJECTID = PK_OBJECTID
                INNER JOIN LU_METRICCOUNTER ON FK_METRICCOUNTERID = PK_METRICCOUNTERID
                INNER JOIN LU_INSTANCE ON FK_INSTANCEID = PK_INSTANCEID
                INNER JOIN RPT_PARAMETERS metric ON metric.PARAMID = 6 AND metric.FK_JOBID = @pk_JobId
                    AND metric.VALUE = OBJECT + ' ' + METRICCOUNTER + ' ' + INSTANCE
                INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
                        INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
                INNER JOIN RPT_PARAMETERS server ON server.PARAMID = 4 AND server.FK_JOBID = @pk_JobId
                    AND server.VALUE = SERVERNAME
        WHERE
            TIMESTAMP BETWEEN @pStartTime AND @pEndTime
        AND
            FK_ALERT_STATUS_CODE > 0
    ) t
    GROUP BY t.GUID
    ORDER BY USEPERCENT DESC;
END";
                        // Same columns, branches and TIMESTAMP order as the Oracle list query, so
                        // the shaping code after the switch handles both.
                        alertsListSQLStatement =
@"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @totalCount INTEGER,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID + @"
    SET @pStartTime = CONVERT(DATETIME," + startTimeString + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName = '" + quotedFarmName + @"'

    SELECT
        UPPER(GUID) GUID,
        TIMESTAMP,
        NULL SERVERNAME,
        ARGTEXT ARGUMENT
    FROM
        SDB_ALERTS
            INNER JOIN LU_ALERT_GUID ON FK_ALERT_GUIDID = PK_ALERT_GUIDID
            LEFT JOIN LU_ALERT_ARGS ON LU_ALERT_ARGS.FK_SDB_ALERTID = SDB_ALERTS.PK_SDB_ALERTID
            INNER JOIN LU_FARMNAME ON SDB_ALERTS.FK_FARMNAMEID = PK_FARMNAMEID 
                                         AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS alerts ON alerts.PARAMID = 5 
                                                   AND UPPER(GUID) = UPPER(alerts.VALUE) 
                                                   AND alerts.FK_JOBID= @pk_JobId 
                                                   AND FK_METRICID IS NULL
    WHERE        
        FK_SERVERID IS NULL
    AND
        FK_ALERT_STATUS_CODE > 0
    AND
        TIMESTAMP BETWEEN @pStartTime AND @pEndTime
    UNION ALL
    SELECT
        UPPER(GUID) GUID,
        TIMESTAMP,
        SERVERNAME,
        ARGTEXT ARGUMENT
    FROM
        SDB_ALERTS
            INNER JOIN LU_ALERT_GUID ON FK_ALERT_GUIDID = PK_ALERT_GUIDID
            LEFT JOIN LU_ALERT_ARGS ON LU_ALERT_ARGS.FK_SDB_ALERTID = SDB_ALERTS.PK_SDB_ALERTID
            LEFT JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            LEFT JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_FARMNAME ON SDB_ALERTS.FK_FARMNAMEID = PK_FARMNAMEID 
                                         AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS server ON server.PARAMID = 4 
                                                   AND server.FK_JOBID = @pk_JobId 
                                                   AND server.VALUE = SERVERNAME
            INNER JOIN RPT_PARAMETERS alerts ON alerts.PARAMID = 5 
                                                   AND UPPER(GUID) = UPPER(alerts.VALUE) 
                                                   AND alerts.FK_JOBID= @pk_JobId 
                                                   AND FK_METRICID IS NULL
    WHERE        
        FK_ALERT_STATUS_CODE > 0
    AND
        TIMESTAMP BETWEEN @pStartTime AND @pEndTime
    UNION ALL        
    SELECT
        OBJECT + ' ' + METRICCOUNTER + ' ' + INSTANCE GUID,
        TIMESTAMP,
        SERVERNAME,
        NULL ARGUMENT
    FROM
        SDB_ALERTS
            INNER JOIN LU_FARMNAME ON SDB_ALERTS.FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN LU_METRIC ON FK_METRICID = PK_METRICID
            INNER JOIN LU_OBJECT ON FK_OBJECTID = PK_OBJECTID
            INNER JOIN LU_METRICCOUNTER ON FK_METRICCOUNTERID = PK_METRICCOUNTERID
            INNER JOIN LU_INSTANCE ON FK_INSTANCEID = PK_INSTANCEID
            INNER JOIN RPT_PARAMETERS metric ON metric.PARAMID = 6 AND metric.FK_JOBID = @pk_JobId
                AND metric.VALUE = OBJECT + ' ' + METRICCOUNTER + ' ' + INSTANCE
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
                    INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN RPT_PARAMETERS server ON server.PARAMID = 4 AND server.FK_JOBID = @pk_JobId
                AND server.VALUE = SERVERNAME
            LEFT JOIN LU_ALERT_ARGS ON FK_SDB_ALERTID = PK_SDB_ALERTID
    WHERE
        TIMESTAMP BETWEEN @pStartTime AND @pEndTime
    AND
        FK_ALERT_STATUS_CODE > 0

    ORDER BY TIMESTAMP
END";

                        // Also unfiltered by farm or job. MIN over no rows yields a single NULL
                        // row, which the check below treats as no data.
                        minFirstAlertSQLStatement =
@"
BEGIN
DECLARE
    @pStartTime DATETIME,
    @pEndTime   DATETIME
    SET @pStartTime = CONVERT(DATETIME," + startTimeString + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SELECT MIN(TIMESTAMP) TIMESTAMP
	FROM
		SDB_ALERTS
	WHERE 
        TIMESTAMP BETWEEN @pStartTime AND @pEndTime
END";
                        // Leaves the switch; the statements are then run in a fixed order:
                        // first-alert time, proportions, list.
                        break;
                }

                    // Get the time which the first alert was logged.
                    DataSet firstAlertTimeTable = new DataSet("Timestamp");
                    // This query runs before the proportion and list queries, so an empty range
                    // stops the report before they run.
                    try
                    {
                        // The adapter runs the first-alert statement chosen by the branch above.
                        OleDbDataAdapter firstAlertAdapter =
                            new OleDbDataAdapter(minFirstAlertSQLStatement, m_connection);
                        // No timeout, as with the other report queries.
                        firstAlertAdapter.SelectCommand.CommandTimeout = 0;  // do not timeout
                        firstAlertAdapter.Fill(firstAlertTimeTable, "FirstAlertTime");
                    }
                    catch (Exception e)
                    {
                        // As with the count query, the failure is recorded but not logged here;
                        // the outer catch leaves it unlogged because the message is set.
                        m_caughtException = e;
                        m_exceptionMsg = Alerts.Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                        // Rethrowing stops the report before the proportion and list queries run.
                        throw;
                    }

                    // A NULL TIMESTAMP means no alerts at all in the range, not only none for this
                    // farm or selection.
                    if (firstAlertTimeTable.Tables["FirstAlertTime"].Rows.Count > 0 &&
                        !(firstAlertTimeTable.Tables["FirstAlertTime"].Rows[0]["TIMESTAMP"] is DBNull))
                    {
                        // The value is turned into text and parsed back in the current culture.
                        string sqlTimeString =
                            firstAlertTimeTable.Tables["FirstAlertTime"].Rows[0]["TIMESTAMP"].ToString();
                        // reportStartTime is a ref argument and gets the earliest alert time
                        // without a ToLocalTime conversion, unlike the times in the tables below.
                        reportStartTime = DateTime.Parse(sqlTimeString);
                    }
                    else
                    {
                        // This is the same no-data path as the count check, and it is also reached
                        // on SQL Server, which has no separate count check.
                        m_exceptionMsg = Alerts.Resources.GetString("ErrorNoDataToReport");
                        m_report.LogWarning(m_exceptionMsg);
                        throw new Exception(m_exceptionMsg);
                    }


                    // Load from the DB.
                    DataSet alertsTable = new DataSet();

                    // Everything from the two fills to the frequency buckets shares one catch,
                    // which logs and rethrows.
                    try
                    {
                        // The adapter is created with the proportion statement; the same adapter
                        // is then reused for the list.
                        OleDbDataAdapter adapter =
                            new OleDbDataAdapter(alertsProportionSQLStatement, m_connection);

                        adapter.SelectCommand.CommandTimeout = 0;  // do not timeout
                        // Fills AlertsProportionRaw, with one row per GUID in descending count
                        // order.
                        adapter.Fill(alertsTable, "AlertsProportionRaw");

                        // Swapping CommandText keeps the timeout of 0 that was set on the same
                        // SelectCommand.
                        adapter.SelectCommand.CommandText = alertsListSQLStatement;
                        // AlertsTable rows come back sorted by TIMESTAMP, which the bucketing loop
                        // below needs.
                        adapter.Fill(alertsTable, "AlertsTable");

                        // For a MinValue start, the TIMESTAMP of the earliest listed alert becomes
                        // the start, converted to local time, before the axis calculation. This
                        // relies on the list query's ORDER BY TIMESTAMP.
                        if (startTime == DateTime.MinValue && alertsTable.Tables["AlertsTable"].Rows.Count > 0)
                        {
                            startTime = ((DateTime)alertsTable.Tables["AlertsTable"].Rows[0]["TIMESTAMP"]).ToLocalTime();
                        }
                        // Alerts percentages table
                        DataTable alertsProportionTable =
                            new DataTable("AlertsProportion");

                        // Add columns to the table.
                        alertsProportionTable.Columns.Add("ALERT", Type.GetType("System.String"));
                        // The table has two columns: a display name and its percentage.
                        alertsProportionTable.Columns.Add("ALERTPERCENT", Type.GetType("System.Double"));

                        // The first 10 rows, which are the largest because the query is ordered,
                        // each get their own slice. Every later row adds its percentage to
                        // otherPercent. With 13 rows there are 10 slices plus an Other slice
                        // holding the sum of rows 11 to 13.
                        int numMainAlerts = 10;
                        double otherPercent = 0;

                        // Walks the raw rows in descending count order.
                        foreach (DataRow row in alertsTable.Tables["AlertsProportionRaw"].Rows)
                        {
                            // Until the 10 named slices are used up, each row becomes its own
                            // slice.
                            if (numMainAlerts > 0)
                            {
                                DataRow newRow = alertsProportionTable.NewRow();
                                string guid = ((string)row["GUID"]);
                                // Shows the selection's value when the GUID is a key in
                                // alertsSelection, and otherwise the raw GUID text. Metric rows
                                // carry the object, counter and instance text and are shown the
                                // same way.
                                newRow["ALERT"] = alertsSelection.ContainsKey(guid) ? alertsSelection[guid] : guid;
                                // USEPERCENT is copied as returned and stored in the Double
                                // column.
                                newRow["ALERTPERCENT"] = row["USEPERCENT"];
                                alertsProportionTable.Rows.Add(newRow);
                                numMainAlerts--;
                            }
                            else
                            {
                                // The remaining rows only add to the Other total and get no slice
                                // of their own.
                                otherPercent += Convert.ToDouble(row["USEPERCENT"]);
                            }
                        }

                        // Do we have more than the maximum alerts?
                        if (alertsTable.Tables["AlertsProportionRaw"].Rows.Count > 10)
                        {
                            // Add the 'Other' category as well.
                            DataRow otherRow = alertsProportionTable.NewRow();
                            // The Other slice is added only when there are more than 10 raw rows,
                            // so a report with exactly 10 GUIDs has no Other slice.
                            otherRow["ALERT"] = Alerts.Resources.GetString("AlertsPieOthers");
                            otherRow["ALERTPERCENT"] = otherPercent;
                            alertsProportionTable.Rows.Add(otherRow);
                        }

                        // Holds alert counts per time slot for the chart, with one row per slot
                        // from the start to the last alert.
                        DataTable alertsFrequencyTable = new DataTable("AlertsFrequency");

                        // IndexOf on the column just added gives its ordinal, which the rows below
                        // use instead of the name; here 0, 1 and 2.
                        int ALERTCOUNT_POS = alertsFrequencyTable.Columns.IndexOf(alertsFrequencyTable.Columns.Add("ALERTCOUNT", Type.GetType("System.Int32")));
                        int ALERTCOUNTDATETIME_POS = alertsFrequencyTable.Columns.IndexOf(alertsFrequencyTable.Columns.Add("ALERTCOUNTDATETIME", Type.GetType("System.DateTime")));
                        // TIMESLICE is a string column that is given the DateTime slot start, so
                        // the DataTable stores its text form.
                        int TIMESLICE_POS = alertsFrequencyTable.Columns.IndexOf(alertsFrequencyTable.Columns.Add("TIMESLICE", Type.GetType("System.String")));

                        // The number of bars requested from the axis calculation.
                        int alertsFrequencyNBars = 8;
                        int unit = 0;
                        int count = 0;
                        string label = null;
                        long tickStep = 0;
                        // Taken before the axis call, which can move endTime. The caller's
                        // reportEndTime is therefore the clamped end and not an axis-adjusted one.
                        reportEndTime = endTime;


                        // Computes unit, count, label and tick step from the range and may adjust
                        // startTime and endTime. Those are the caller's ref arguments, so any
                        // adjustment reaches the caller too.
                        Obrotro.CMI.ReportCenter.ChartLibrary.ChartBase.CalculateDateAxisRangeAndTickCounts(
                                    ref startTime, ref endTime, ref unit, ref count, 
                                    ref label, ref tickStep, alertsFrequencyNBars,
                                    null, null, null);

                        // Divides the span into unit*(count+1) slots. For an 8-hour span,
                        // 288,000,000,000 ticks, with unit 1 and count 7, each slot is
                        // 36,000,000,000 ticks, which is one hour.
                        long spaceBetweenBars = (endTime.Ticks-startTime.Ticks)/( unit*(count+1));
                        // The slot width as a TimeSpan, added to x to step from slot to slot.
                        TimeSpan interval     = new TimeSpan(spaceBetweenBars);
                        // x is the start of the current slot, beginning at the axis-adjusted
                        // start.
                        DateTime x            = new DateTime(startTime.Ticks);
                        int n                 = 0;
                        // Rows arrive in timestamp order. With one-hour slots from 10:00 and
                        // alerts at 10:20, 10:40 and 13:30, the loop emits (10:00, 2), (11:00, 0)
                        // and (12:00, 0), and leaves n at 1 for the 13:00 slot.
                        foreach (DataRow row in alertsTable.Tables["AlertsTable"].Rows)
                        {
                            // The comparison is inclusive, so an alert exactly at x + interval
                            // counts in the current slot.
                            if (((DateTime)row["TIMESTAMP"]).ToLocalTime() <= x + interval)
                            {
                                n++;
                            }
                            else
                            {
                                // The first later alert closes the current slot with its count n.
                                DataRow newRow = alertsFrequencyTable.NewRow();
                                newRow[ALERTCOUNT_POS]         = n;
                                newRow[ALERTCOUNTDATETIME_POS] = x;
                                // Both the date column and the string column hold the slot start.
                                newRow[TIMESLICE_POS]          = x;
                                alertsFrequencyTable.Rows.Add(newRow);
                                // Steps into the next slot before any empty slots are filled in.
                                x += interval;

                                // fill in with empty slots
                                while (x + interval < ((DateTime)row["TIMESTAMP"]).ToLocalTime())
                                {
                                    // Each slot that ends before the current alert is added with a
                                    // count of 0, so the chart has no gaps.
                                    newRow = alertsFrequencyTable.NewRow();
                                    newRow[ALERTCOUNT_POS]         = 0;
                                    newRow[ALERTCOUNTDATETIME_POS] = x;
                                    newRow[TIMESLICE_POS]          = x;
                                    alertsFrequencyTable.Rows.Add(newRow);
                                    x += interval;
                                }
                                // The alert that closed the previous slot is the first one counted
                                // in the new slot.
                                n = 1;
                            }
                        }
                        // The last open slot is always added. With no list rows, this gives a
                        // single row with count 0 at the start time.
                        DataRow tmpRow      = alertsFrequencyTable.NewRow();
                        tmpRow[ALERTCOUNT_POS]         = n;
                        tmpRow[ALERTCOUNTDATETIME_POS] = x;
                        tmpRow[TIMESLICE_POS]          = x;
                        alertsFrequencyTable.Rows.Add(tmpRow);

                        // Added to alertsTable so the checks and copies below can find them by
                        // name.
                        alertsTable.Tables.Add(alertsProportionTable);
                        alertsTable.Tables.Add(alertsFrequencyTable);
                    }
                    catch (Exception e)
                    {
                        // Logs here and rethrows. The outer catch then skips logging because the
                        // message is already set.
                        m_caughtException = e;
                        m_exceptionMsg = Alerts.Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                        m_report.LogError(m_exceptionMsg);
                        // The rethrow ends the report before the display and selection tables are
                        // built.
                        throw;
                    }

                    // Data is empty - Return a message saying report the DB is empty.
                    if (alertsTable.Tables["AlertsProportion"].Rows.Count == 0)
                    {
                        // No proportion rows means no data. The return leaves the finally block to
                        // replace the results with an Error table holding this warning.
                        m_exceptionMsg = Alerts.Resources.GetString("ErrorNoDataToReport");
                        m_report.LogWarning(m_exceptionMsg);
                        // Returning here skips the display table, the result copies and the
                        // selection tables.
                        return;
                    }

                    //
                    // let alerts table only contains displayable fields 
                    //
                    DataTable alertsTableView = new DataTable("AlertsTable");
                    // set up the schema 
                    int ALERT_POS = alertsTableView.Columns.IndexOf(alertsTableView.Columns.Add("GUID", Type.GetType("System.String")));
                    // TIMESTAMP is a string column in the display table, so the local DateTime
                    // assigned below is stored as text.
                    int TIMESTAMP_POS = alertsTableView.Columns.IndexOf(alertsTableView.Columns.Add("TIMESTAMP", Type.GetType("System.String")));
                    // SERVERNAME here also holds argument text or a placeholder, as the assignment
                    // below shows.
                    int SERVERNAME_POS = alertsTableView.Columns.IndexOf(alertsTableView.Columns.Add("SERVERNAME", Type.GetType("System.String")));

                    // Builds one display row per list row, keeping the list's time order.
                    foreach (DataRow row in alertsTable.Tables["AlertsTable"].Rows)
                    {
                        DataRow viewRow = alertsTableView.NewRow();
                        // Maps the GUID to the selection's value where it is a key, exactly as the
                        // pie chart rows do.
                        string guid = (string)row["GUID"];
                        if (alertsSelection.ContainsKey(guid))
                            viewRow[ALERT_POS] = alertsSelection[guid];
                        else
                            viewRow[ALERT_POS] = guid;

                        // List timestamps are converted to local time here, like the frequency
                        // slots.
                        viewRow[TIMESTAMP_POS] = ((DateTime)row["TIMESTAMP"]).ToLocalTime();
                        // The third column shows the server name. For farm-level rows with no
                        // server it shows the alert's argument text instead, and a single space
                        // when both are NULL.
                        if (row["SERVERNAME"].Equals(DBNull.Value))
                        {
                            // Reached only for rows without a server name, which in the list query
                            // are the farm-level alerts.
                            if (row["ARGUMENT"].Equals(DBNull.Value))
                                viewRow[SERVERNAME_POS] = " ";
                            else
                                viewRow[SERVERNAME_POS] = row["ARGUMENT"];
                        }
                        else
                            viewRow[SERVERNAME_POS] = row["SERVERNAME"];

                        // Adds the finished row to the display table.
                        alertsTableView.Rows.Add(viewRow);
                    }

                    // Add tables to the result data set.
                    resultDataSet.Tables.Add(alertsTable.Tables["AlertsProportion"].Copy());
                    // Both this table and the one above still belong to alertsTable, and a
                    // DataTable can be in only one DataSet at a time, so they are copied.
                    // alertsTableView belongs to no DataSet and is added as it is.
                    resultDataSet.Tables.Add(alertsTable.Tables["AlertsFrequency"].Copy());
                    resultDataSet.Tables.Add(alertsTableView);

                    if (startTime == DateTime.MinValue && alertsTable.Tables.Contains("MinStartTime") && alertsTable.Tables["MinStartTime"].Rows[0]["STARTTIME"] != DBNull.Value)
                    {
                        startTime = ((DateTime)alertsTable.Tables["MinStartTime"].Rows[0]["STARTTIME"]).ToLocalTime();
                    }



                    // The folder table is added only when requested, when there are filtered
                    // servers, and when it comes back non-null with at least one row.
                    if (showFolderContents && 
                        serverSelection.FilteredSelection.Length > 0)
                    {
                        // FolderContents is built directly from the caller's server selection.
                        Obrotro.CMI.ReportCentre.ReportTypes.ReportLib.FolderContents folders = 
                            new Obrotro.CMI.ReportCentre.ReportTypes.ReportLib.FolderContents(serverSelection);
                        // The arguments are the names for the table and for its two columns.
                        DataTable folderTable = folders.ProduceTable("FolderContents", 
                                                                     "FolderName",
                                                                     "ServerNames");

                        // A null or empty result adds no table.
                        if (folderTable != null && folderTable.Rows.Count > 0)
                        {
                            resultDataSet.Tables.Add(folderTable);
                        }
                    }

                    // Splits the selected alerts into server and metric lists, using the same
                    // skipped keys and prefix test as the parameter loop. Unlike that loop, both
                    // lists hold the selection's values.
                    if (showSelectedAlerts)
                    {
                        // get the alerts out of the hash table ...
                        DataTable serverAlertTable = new DataTable("ServerAlertSelection");
                        // Each selection table has a single string column named Alert.
                        serverAlertTable.Columns.Add("Alert", System.Type.GetType("System.String"));

                        DataTable perfAlertTable = new DataTable("PerfAlertSelection");
                        perfAlertTable.Columns.Add("Alert", System.Type.GetType("System.String"));

                        // Iterates the same keys that were written as parameters 5 and 6 above.
                        foreach (string selectedAlert in alertsSelection.Keys)
                        {
                            // These keys are skipped here as they were when writing the
                            // parameters.
                            if (selectedAlert == "_ROOT" || selectedAlert == "_PERF_ROOT")
                            {
                                continue;
                            }
                            // Prefixed keys go to the performance list and all others to the
                            // server list.
                            if (selectedAlert.StartsWith(AlertGUIDConstants.SERVER_METRIC_ALERTS_GUID))
                            {
                                DataRow row = perfAlertTable.NewRow();
                                row[0] = alertsSelection[selectedAlert];
                                perfAlertTable.Rows.Add(row);
                            }
                            else
                            {
                                // Non-prefixed keys go to the server alert list.
                                DataRow row = serverAlertTable.NewRow();
                                row[0] = alertsSelection[selectedAlert];
                                serverAlertTable.Rows.Add(row);
                            }
                        }
                        // Sort the alerts in ascending order, based on their descriptions.
                        DataRow[] selectedServerAlerts = serverAlertTable.Select
                           (null, "Alert ASC");

                        // Select with a sort expression returns the rows in that order, but the
                        // table they came from keeps its own order.
                        DataRow[] selectedPerfAlerts = perfAlertTable.Select
                         (null, "Alert ASC");

                        // New tables are needed to hold the rows in sorted order. The unsorted
                        // tables with the same names are never added to the result, so the names
                        // do not clash.
                        DataTable orderedServerAlertTable = new DataTable("ServerAlertSelection");
                        orderedServerAlertTable.Columns.Add("Alert", System.Type.GetType("System.String"));

                        // The ordered performance table has the same name and single column as the
                        // unsorted one.
                        DataTable orderedPerfAlertTable = new DataTable("PerfAlertSelection");
                        orderedPerfAlertTable.Columns.Add("Alert", System.Type.GetType("System.String"));



                        // Add the reordered table to the result. This block of code add the alarms in ascending order, based on the alarm description.
                        foreach (DataRow row in selectedServerAlerts)
                        {
                            // Each value is copied into a new row, since a row belongs to the
                            // table that created it.
                            DataRow newRow = orderedServerAlertTable.NewRow();
                            newRow[0] = row[0];
                            orderedServerAlertTable.Rows.Add(newRow);
                        }

                        // The performance alerts are copied in the same way, already in sorted
                        // order.
                        foreach (DataRow row in selectedPerfAlerts)
                        {
                            DataRow newRow = orderedPerfAlertTable.NewRow();
                            newRow[0] = row[0];
                            orderedPerfAlertTable.Rows.Add(newRow);
                        }

                        // Both selection tables are always added when requested, even when they
                        // are empty.
                        resultDataSet.Tables.Add(orderedServerAlertTable);
                        resultDataSet.Tables.Add(orderedPerfAlertTable);
                    }
                }
                catch( Exception e )
                {
                    // Failures that already set the message, such as the inner catches and the
                    // no-data paths, are not logged again. Any other exception gets the generic
                    // query-error message here. The exception is never passed on to the caller.
                    if (m_exceptionMsg == null)
                    {
                        m_caughtException = e;
                        m_exceptionMsg = Alerts.Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                        m_report.LogError(m_exceptionMsg);
                    }
                }
                
            }
            }
            // Catch report generation exceptions
            finally
            {
                // Error occurred
                if (m_exceptionMsg != null)
                {
                    // Clearing removes every table in the caller's DataSet, including partial
                    // results and any tables the caller had added before, so only the Error table
                    // remains.
                    resultDataSet.Tables.Clear();
                    // The Error table has a single Text column, with one or two rows.
                    DataTable errorTable = new DataTable("Error");
                    errorTable.Columns.Add("Text", System.Type.GetType("System.String"));

                    // The row is used only as a source of values and is never added itself.
                    DataRow row = errorTable.NewRow();
                    row["Text"] = m_exceptionMsg;

                    // LoadDataRow with true adds a new row from the values and accepts it. The
                    // first row holds m_exceptionMsg.
                    errorTable.LoadDataRow(row.ItemArray, true);
                    // When an exception was recorded, its own message becomes a second row, even
                    // though m_exceptionMsg usually already contains it after a newline.
                    if (m_caughtException != null)
                    {
                        row = errorTable.NewRow();
                        row["Text"] = m_caughtException.Message;
                        errorTable.LoadDataRow(row.ItemArray, true);
                    }

                    // Add the table to the data set.
                    resultDataSet.Tables.Add(errorTable);
                }
            }
        }

        #endregion
    }
}
