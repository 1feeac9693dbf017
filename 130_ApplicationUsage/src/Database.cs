/*
 * Registers a report job in a farm's summary database over OLE DB, stores the user's selected
 * applications as job parameters, queries each application's sessions in a time window, and shapes
 * the rows into DataTables for a report. Callers run CreateJob, then SendParametersAndRunSQL, then
 * DeleteJob: CreateJob opens m_connection and sets m_jobID, the query step does its database work
 * only while m_jobID is nonzero, and DeleteJob removes the job and closes the connection. Session
 * rows, ordered by application and start time, feed a sweep that counts each application's
 * sessions and overlapping sessions, with optional per-session and time-sliced chart data. Any
 * message recorded in m_exceptionMsg makes SendParametersAndRunSQL replace its output with a
 * single Error table.
 */
using System;
using System.Data.OleDb;
using System.Data;
using System.Collections;
using System.Text;
using System.Diagnostics;

using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using static global::ApplicationUsage.ApplicationUsage;

namespace ApplicationUsage
{
    /// <summary>
    /// Holds one connection and one job id across the three calls. Nothing in the class clears
    /// m_exceptionMsg, so once a step records a message, every later SendParametersAndRunSQL call
    /// on the same instance ends with an Error table.
    /// </summary>
    public class Database
    {
        /// <summary>
        /// A start/end pair. The sweep methods use it as the shrinking window that all currently
        /// tracked sessions share, and SendParametersAndRunSQL uses it for the charted reporting
        /// period.
        /// </summary>
        private struct Period
        {
            public DateTime StartTime;
            public DateTime EndTime;
            public Period(DateTime startTime, DateTime endTime)
            {
                StartTime = startTime;
                EndTime = endTime;
            }
        }        

        /// <summary>
        /// Set once in the constructor from the value DBMSInfo.DecryptConnectionString returns;
        /// read only when CreateJob opens the connection.
        /// </summary>
        private string                  m_connectionString;
		/// <summary>
		/// Receives every LogError and LogWarning message written by this class.
		/// </summary>
		private DataSetReportType       m_report;
        /// <summary>
        /// Null until CreateJob runs; every query uses it, and DeleteJob closes it and sets it back
        /// to null.
        /// </summary>
        private OleDbConnection         m_connection = null;
        /// <summary>
        /// Zero means no job exists. SendParametersAndRunSQL and DeleteJob check only this value
        /// before touching the job in the database.
        /// </summary>
        private int                     m_jobID = 0;
        /// <summary>
        /// The exception behind m_exceptionMsg, if any; its message becomes the second row of the
        /// Error table.
        /// </summary>
        private Exception               m_caughtException;
        /// <summary>
        /// Non-null means a step failed or warned. The end of SendParametersAndRunSQL checks it,
        /// and so does the outer catch there, which uses it to avoid logging twice.
        /// </summary>
        private string                  m_exceptionMsg;

        /// <summary>
        /// Only stores the connection string and the report object; no connection is opened until
        /// CreateJob.
        /// </summary>
        public Database( string connectionString, DataSetReportType report)
		{
            m_connectionString = DBMSInfo.DecryptConnectionString(connectionString);
            m_report = report;
        }

        /// <summary>
        /// Opens the connection, asks DBMSInfo.IsFarmInDB whether the farm is present in a
        /// supported summary database, then calls the ReportCreateJob stored procedure with the
        /// report name, user, machine, process id and UTC start time, and keeps the returned job
        /// id. Farm problems are logged and leave m_jobID at 0. SystemException failures are logged
        /// and recorded in m_exceptionMsg rather than thrown to the caller.
        /// </summary>
        public void CreateJob( string farm )
        {
            // Create a new job

            try
            {
                // The connection is assigned before Open so that the catch can tell the cases
                // apart. If Open throws, m_connection exists but its State is Closed, which
                // selects the connect error instead of the job error.
                m_connection = new OleDbConnection(m_connectionString);

                m_connection.Open();                

                // Filled through ref by IsFarmInDB; used only to format the lookup-failure
                // message.
                string aFarmName = null;

                // On any of these results m_jobID stays 0, so later calls skip their queries and
                // DeleteJob only closes the connection.
                switch( DBMSInfo.IsFarmInDB( farm, m_connection, ref aFarmName ) )
                {
                    // Any result not listed here falls through to job creation. The Error case
                    // formats its resource string with aFarmName.
                    case DBMSInfo.FarmInDB.Error:
                        string errFarm = Resources.GetString("ErrorFarmInDBFailed");
                        m_report.LogError( String.Format( errFarm, aFarmName ));
                        return;
                    case DBMSInfo.FarmInDB.NotPresent:
                        m_report.LogError( Resources.GetString("ErrorFarmNotInDB") );
                        return;
                    case DBMSInfo.FarmInDB.UnsupportedSchema:
                        m_report.LogError( Resources.GetString("ErrorDBBadSchemaVersion") );
                        return;
                    case DBMSInfo.FarmInDB.NotSummaryDB:
                        m_report.LogError( Resources.GetString("ErrorNotSummaryDB") );
                        return;
                }

                // The user, machine name and process id identify this run in the job record.
                string reportUser = Environment.UserName;
                string reportCenter = Environment.MachineName;
                int processID = Process.GetCurrentProcess().Id;
                string reportName = Resources.GetString("ReportName");

                OleDbCommand cmdLogin = new OleDbCommand( "ReportCreateJob", m_connection);
                cmdLogin.CommandType = CommandType.StoredProcedure;
                // OLE DB binds parameters by position, not by name. The order of these Add calls
                // must therefore match the procedure's signature, with the return value first.
                OleDbParameter prmRetVal = cmdLogin.Parameters.Add("RetVal", OleDbType.Integer);
                prmRetVal.Direction = ParameterDirection.ReturnValue;
                OleDbParameter prmReportName = cmdLogin.Parameters.Add("sReportName", OleDbType.VarWChar, 256 );
                prmReportName.Direction = ParameterDirection.Input;
                prmReportName.Value = reportName;
                OleDbParameter prmReportUser = cmdLogin.Parameters.Add("sReportUser", OleDbType.VarWChar, 32 );
                prmReportUser.Direction = ParameterDirection.Input;
                prmReportUser.Value = reportUser;
                OleDbParameter prmReportCenter = cmdLogin.Parameters.Add("sReportCenter", OleDbType.VarWChar, 32 );
                prmReportCenter.Direction = ParameterDirection.Input;
                prmReportCenter.Value = reportCenter;
                OleDbParameter prmProcessID = cmdLogin.Parameters.Add("iProcessID", OleDbType.Integer );
                prmProcessID.Direction = ParameterDirection.Input;
                prmProcessID.Value = processID;
                OleDbParameter prmStartTime = cmdLogin.Parameters.Add("dStartTime", OleDbType.DBTimeStamp );
                prmStartTime.Direction = ParameterDirection.Input;
                // The job's start time is sent in UTC, like the time bounds the session query
                // uses.
                prmStartTime.Value = DateTime.UtcNow;

                cmdLogin.ExecuteScalar();

                // The job id arrives through the return-value parameter, not the ExecuteScalar
                // result. SendParametersAndRunSQL acts only when m_jobID is nonzero.
                m_jobID = (int)prmRetVal.Value;
            }
            catch( SystemException e )
            {
                // Only SystemException-derived errors are handled. A connection error and a
                // job-creation error get different resource prefixes, each followed by the
                // exception's own message.
                m_caughtException = e;
                if (m_connection == null || m_connection.State == ConnectionState.Closed)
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
        /// If a job exists, runs ReportDeleteJob to remove its report data, then closes the
        /// connection and clears the id. Any SystemException during this is swallowed; in that case
        /// the connection stays open and m_jobID keeps its value. Without a job, only an open
        /// connection is closed, which covers a CreateJob that opened the connection but got no job
        /// id.
        /// </summary>
        public void DeleteJob()
        {
            if( 0 != m_jobID)
            {
                // Delete all report data associated with this job:
                try
                {
                    OleDbCommand cmdLogout = new OleDbCommand( "ReportDeleteJob", m_connection);
                    cmdLogout.CommandType = CommandType.StoredProcedure;
                    OleDbParameter prmJobID = cmdLogout.Parameters.Add("iJobID", OleDbType.Integer);
                    prmJobID.Direction = ParameterDirection.Input;
                    prmJobID.Value = m_jobID;

                    cmdLogout.ExecuteScalar();
                
                    m_connection.Close();
                    m_connection = null;

                    m_jobID = 0;
                }
                catch( SystemException )
                {
                }
            }
            else if( m_connection != null )
            {
                m_connection.Close();
                m_connection = null;
            }
        }

        /// <summary>
        /// Sweeps session rows that must be ordered by APPNAME, then SESSIONSTART, and builds one
        /// ApplicationSummary row per application with its session count and the largest number of
        /// sessions found overlapping. Every application seen is added to foundApps, which the
        /// caller later uses to find unused applications. The caller calls it only with at least
        /// one row; with none, lastRow would still be null at the final output step.
        /// </summary>
        private DataTable ApplicationUseSection1(DataTable queryTable, Hashtable foundApps)
        {
            DataTable resultsTable = new DataTable("ApplicationSummary");
            int col_Application = resultsTable.Columns.IndexOf(resultsTable.Columns.Add("Application",    typeof(string)));
            int col_TimesUsed   = resultsTable.Columns.IndexOf(resultsTable.Columns.Add("UsageCount",  typeof(int)));
            int col_Concurrent  = resultsTable.Columns.IndexOf(resultsTable.Columns.Add("MaxConcurrent",typeof(int)));

            int col_APPNAME = queryTable.Columns.IndexOf("APPNAME");
            int col_SESSIONSTART = queryTable.Columns.IndexOf("SESSIONSTART");
            int col_SESSIONEND = queryTable.Columns.IndexOf("SESSIONEND");

            DataRow lastRow = null;
            DataRow newRow = null;

            // Per-application state, reset at each new application. concurrentRows holds the
            // sessions still counted as overlapping, workingSessionTime is the window they share,
            // and concurrentCount is the high-water mark of concurrentRows.Count.
            int concurrentCount = 0;
            int timesUsedCount = 0;
            Period workingSessionTime = new Period();
            ArrayList concurrentRows = new ArrayList();
            
            // Graph
            foreach( DataRow dr in queryTable.Rows )
            {
                // Rows arrive grouped by application, so a name not yet in foundApps marks the
                // first row of a new application and triggers output of the previous one's totals.
                if (false == foundApps.ContainsKey(dr[col_APPNAME]))
                {
                    foundApps.Add(dr[col_APPNAME], null);
                    if (lastRow != null)
                    {
                        // Output results about last app:
                        newRow = resultsTable.NewRow();
                        newRow[col_Application] = lastRow[col_APPNAME];
                        newRow[col_TimesUsed] = timesUsedCount;
                        newRow[col_Concurrent] = concurrentCount;                            
                        resultsTable.Rows.Add( newRow );                            

                        concurrentRows.Clear();
                    }
                    
                    timesUsedCount = 1;
                    concurrentCount = 1;
                    concurrentRows.Add(dr);
                    // These casts assume SESSIONSTART and SESSIONEND are never null; the query
                    // fills a missing end from UPDATETIME or the report end.
                    workingSessionTime.StartTime = (DateTime)dr[col_SESSIONSTART];
                    workingSessionTime.EndTime = (DateTime)dr[col_SESSIONEND];
                }
                else
                {
                    // Bump total number of sessions for this app.
                    timesUsedCount++;
                    
                    // Overlap is judged against the shared window's end with a strict less-than,
                    // so a session starting exactly at the window end is not concurrent. Example
                    // with one app's sessions 1-5, 2-3 and 4-6: row one sets window 1-5 and count
                    // 1. Row two starts at 2 < 5, joins, narrows the window to 2-3 and raises the
                    // mark to 2. Row three starts at 4, which is not < 3, so it goes to the else
                    // branch.
                    if ((DateTime)dr[col_SESSIONSTART] < workingSessionTime.EndTime)
                    {
                        // This app session works with previous sessions
                        concurrentRows.Add(dr);
                        workingSessionTime.StartTime = (DateTime)dr[col_SESSIONSTART];
                        if (workingSessionTime.EndTime > (DateTime)dr[col_SESSIONEND])
                        {
                            workingSessionTime.EndTime = (DateTime)dr[col_SESSIONEND];
                        }

                        // Test to see if this is a new concurrent-high watermark                           
                        if (concurrentRows.Count > concurrentCount)
                        {
                            concurrentCount = concurrentRows.Count;
                        }
                    }
                    else
                    {
                        // Continuing the example, the window becomes 4-6. Session 1-5 stays and
                        // narrows the window end to 5, session 2-3 ended before 4 and is dropped,
                        // and 4-6 is added, leaving two tracked rows. The high-water mark is
                        // raised only in the overlap branch, so it stays 2 here.
                        workingSessionTime.StartTime = (DateTime)dr[col_SESSIONSTART];
                        workingSessionTime.EndTime = (DateTime)dr[col_SESSIONEND];

                        // The loop walks a copy because removing from an ArrayList while
                        // enumerating it makes the enumerator throw InvalidOperationException.
                        ArrayList copiedConcurrentRows = new ArrayList( concurrentRows );
                        foreach( DataRow tmpDr in copiedConcurrentRows )
                        {
                            // The strict less-than keeps a session that ends exactly when the new
                            // one starts.
                            if ((DateTime)tmpDr[col_SESSIONEND] < workingSessionTime.StartTime)
                            {
                                concurrentRows.RemoveAt(concurrentRows.IndexOf(tmpDr));
                            }
                            else
                            {
                                if (workingSessionTime.EndTime > (DateTime)tmpDr[col_SESSIONEND])
                                {
                                    workingSessionTime.EndTime = (DateTime)tmpDr[col_SESSIONEND];
                                }
                            }
                        }
                        concurrentRows.Add( dr );
                    }                        
                }
                lastRow = dr;
            }
            
            // Output results about last app:
            newRow = resultsTable.NewRow();
            newRow[col_Application] = lastRow[col_APPNAME];
            newRow[col_TimesUsed] = timesUsedCount;
            newRow[col_Concurrent] = concurrentCount;                            
            resultsTable.Rows.Add( newRow );
            return resultsTable;
        }        

        /// <summary>
        /// Runs the same sweep as ApplicationUseSection1 and returns the per-application totals as
        /// table Section1. It also records a Chart row for every session: the application, the
        /// number of tracked overlapping sessions after that row, and its local start time. The
        /// Chart table goes into resultsSet, where SendParametersAndRunSQL reads it back by name to
        /// build time-sliced data. reportingPeriod is used only for the leading zero rows.
        /// </summary>
        private DataTable ApplicationUseChart( DataSet resultsSet, DataTable queryTable, Period reportingPeriod, Hashtable foundApps )
        {            
            DataTable sectionTable = new DataTable("Section1");
            int col_Application = sectionTable.Columns.IndexOf(sectionTable.Columns.Add("Application",     typeof(string)));
            int col_TimesUsed   = sectionTable.Columns.IndexOf(sectionTable.Columns.Add("UsageCount",  typeof(int)).ColumnName);
            int col_Concurrent  = sectionTable.Columns.IndexOf(sectionTable.Columns.Add("MaxConcurrent",  typeof(int)).ColumnName);
            
            DataTable chartTable = new DataTable("Chart");
            int col_ChartApp     = chartTable.Columns.IndexOf(chartTable.Columns.Add("Application",   typeof(string)));
            int col_ChartAppCnt  = chartTable.Columns.IndexOf(chartTable.Columns.Add("Concurrent",   typeof(int)).ColumnName);
            int col_ChartAppTime = chartTable.Columns.IndexOf(chartTable.Columns.Add("TimeStamp",    typeof(DateTime)).ColumnName);

            int col_APPNAME = queryTable.Columns.IndexOf("APPNAME");
            int col_SESSIONSTART = queryTable.Columns.IndexOf("SESSIONSTART");
            int col_SESSIONEND = queryTable.Columns.IndexOf("SESSIONEND");

            DataRow lastRow = null;
            int concurrentCount = 0;
            int timesUsedCount = 0;
            Period workingSessionTime = new Period();
            ArrayList concurrentRows = new ArrayList();
            DataRow newRow = null;
            
            // Graph
            foreach( DataRow dr in queryTable.Rows )
            {                
                // One row object per input row. LoadDataRow copies its ItemArray, so the same
                // object can be loaded twice: once as the zero row and once as the session row.
                DataRow newChartRow = chartTable.NewRow();

                if (false == foundApps.ContainsKey(dr[col_APPNAME]))
                {
                    foundApps.Add(dr[col_APPNAME], null);
                    if (lastRow != null)
                    {
                        // Output results about last app:
                        newRow = sectionTable.NewRow();
                        newRow[col_Application] = lastRow[col_APPNAME];
                        newRow[col_TimesUsed] = timesUsedCount;
                        newRow[col_Concurrent] = concurrentCount;
                        // With no primary key on the table, LoadDataRow adds the values as a new
                        // row, and true marks it accepted.
                        sectionTable.LoadDataRow(newRow.ItemArray, true);
                        
                        concurrentRows.Clear();
                    }

                    timesUsedCount = 1;
                    concurrentCount = 1;
                    concurrentRows.Add(dr);
                    workingSessionTime.StartTime = (DateTime)dr[col_SESSIONSTART];
                    workingSessionTime.EndTime = (DateTime)dr[col_SESSIONEND];

                    // Create bogus entry to emulate 'forever idle' app.
                    if (reportingPeriod.StartTime < (DateTime)dr[col_SESSIONSTART])
                    {
                        newChartRow[col_ChartApp]     = dr[col_APPNAME];
                        newChartRow[col_ChartAppCnt]  = 0;
                        newChartRow[col_ChartAppTime] = reportingPeriod.StartTime;
                        chartTable.LoadDataRow(newChartRow.ItemArray, true);
                    }
                }
                else
                {
                    // Bump total number of sessions for this app.
                    timesUsedCount++;
                    
                    if ((DateTime)dr[col_SESSIONSTART] < workingSessionTime.EndTime)
                    {
                        // This app session works with previous sessions
                        concurrentRows.Add(dr);
                        workingSessionTime.StartTime = (DateTime)dr[col_SESSIONSTART];
                        if (workingSessionTime.EndTime > (DateTime)dr[col_SESSIONEND])
                        {
                            workingSessionTime.EndTime = (DateTime)dr[col_SESSIONEND];
                        }

                        // Test to see if this is a new concurrent-high watermark                           
                        if (concurrentCount < concurrentRows.Count)
                        {
                            concurrentCount = concurrentRows.Count;
                        }
                    }
                    else
                    {
                        workingSessionTime.StartTime = (DateTime)dr[col_SESSIONSTART];
                        workingSessionTime.EndTime = (DateTime)dr[col_SESSIONEND];

                        ArrayList copiedConcurrentRows = new ArrayList( concurrentRows );
                        foreach( DataRow tmpDr in copiedConcurrentRows )
                        {
                            if ((DateTime)tmpDr[col_SESSIONEND] < workingSessionTime.StartTime)
                            {
                                concurrentRows.RemoveAt(concurrentRows.IndexOf(tmpDr));
                            }
                            else
                            {
                                if (workingSessionTime.EndTime > (DateTime)tmpDr[col_SESSIONEND])
                                {
                                    workingSessionTime.EndTime = (DateTime)tmpDr[col_SESSIONEND];
                                }
                            }
                        }
                        concurrentRows.Add( dr );
                    }
                }

                newChartRow[col_ChartApp]     = dr[col_APPNAME];
                // The count is taken after this row was added (and, in the else branch, after
                // pruning), so it includes this session. For the sessions 1-5, 2-3 and 4-6 the
                // rows get counts 1, 2 and 2.
                newChartRow[col_ChartAppCnt]  = concurrentRows.Count;
                // The query bounds are built from UTC times, so session times are treated as UTC
                // and shifted to local time here to line up with the local reporting period.
                newChartRow[col_ChartAppTime] = ((DateTime)dr[col_SESSIONSTART]).ToLocalTime();
                chartTable.LoadDataRow(newChartRow.ItemArray, true);

                lastRow = dr;
            }
            
            // Output results about last app:
            newRow = sectionTable.NewRow();
            newRow[col_Application] = lastRow[col_APPNAME];
            newRow[col_TimesUsed] = timesUsedCount;
            newRow[col_Concurrent] = concurrentCount;
            sectionTable.LoadDataRow(newRow.ItemArray, true);

            // Added to the caller's set; if an error later produces the Error table, Tables.Clear
            // removes it again.
            resultsSet.Tables.Add( chartTable );

            return sectionTable;
        }

        /// <summary>
        /// Validates the time range, reads the farm's latest update time, writes each selected
        /// application's browser name as a job parameter, and runs the session query for the
        /// database type. It then renames rows to combined display names and builds per-application
        /// totals that feed the top-N TimesUsed and MaxConcurrent tables, plus optional Chart,
        /// ChartTable, UnusedApplications and FolderContents tables in resultDataSet. startTime,
        /// endTime and updateTime are written back through ref. nBars and timeSlice are passed by
        /// value, so values computed here affect only this call.
        /// </summary>
        public void SendParametersAndRunSQL( 
            string farmName, 
            ref DateTime startTime,
            ref DateTime endTime, 
            ref DateTime updateTime,
            ObjectSelection appSelection, 
            int topN, 
            bool   produceGraph,
            bool   showUnusedApps,
            int    nBars, 
            TimeSpan timeSlice, 
            bool showFolderContents,
            DataSet resultDataSet ) 
        {
            // A start in the future is logged as a warning, but because it sets m_exceptionMsg the
            // method still ends with only an Error table.
            if (startTime > DateTime.Now)
            {
                m_exceptionMsg = Resources.GetString("ErrorInvalidTimeSpan");
                m_report.LogWarning(m_exceptionMsg);
            }
            else
            {
                // A MinValue start means all recorded data and also sets endTime to now; a future
                // end is pulled back to now as well.
                if ( startTime == DateTime.MinValue || endTime > DateTime.Now )
                {
                    // Need to set endTime to now.
                    endTime = DateTime.Now;
                }
            
                // A zero id means CreateJob got no job, and any message it recorded in
                // m_exceptionMsg produces the Error table below.
                if (0 != m_jobID)
                {
                    // Insert app-names (full & browser) as parameters into the RPT_PARAMETERS table
                    SelectedObject [] selectedObjects = appSelection.FilteredSelection;
                    // Maps each selected application's BrowserName to its Name. It keeps the
                    // parameter inserts free of duplicates and later supplies display names and
                    // the unused-application list.
                    Hashtable paramHash = new Hashtable();

                    try
                    {
                        // This try lies outside the main one, so a failure here is logged and
                        // rethrown out of the method without building the Error table.
                        updateTime = DBMSInfo.GetLatestUpdateTimeForFarm( m_connection, farmName );
                    }
                    catch( Exception e )
                    {
                        m_caughtException = e;
                        m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                        m_report.LogError(m_exceptionMsg);
                        throw;
                    }

                    try
                    {
                        try
                        {
                            // One command is reused for every insert; only sValue changes between
                            // executions. The PARAMID value 4 written here is the one the session
                            // query's RPT_PARAMETERS subselect filters on.
                            OleDbCommand cmdInsertParam = new OleDbCommand("ReportInsertParameter", m_connection);
                            cmdInsertParam.CommandType = CommandType.StoredProcedure;
                            OleDbParameter prmJobID = cmdInsertParam.Parameters.Add("iJobID", OleDbType.Integer);
                            prmJobID.Direction = ParameterDirection.Input;
                            prmJobID.Value = m_jobID;
                            OleDbParameter prmParamID = cmdInsertParam.Parameters.Add("iParamID", OleDbType.Integer);
                            prmParamID.Direction = ParameterDirection.Input;
                            prmParamID.Value = 4;
                            OleDbParameter prmGroup = cmdInsertParam.Parameters.Add("iGrouping", OleDbType.Integer);
                            prmGroup.Direction = ParameterDirection.Input;
                            prmGroup.Value = 1;
                            OleDbParameter prmValue = cmdInsertParam.Parameters.Add("sValue", OleDbType.VarWChar, 1024 );
                            prmValue.Direction = ParameterDirection.Input;

                            foreach( SelectedObject obj in selectedObjects )
                            {
                                ApplicationProxy app = (ApplicationProxy)obj;
                                // Filtered applications and repeated browser names are skipped, so
                                // each browser name is inserted once.
                                if (false == app.IsFilteredApp() && !paramHash.ContainsKey(app.BrowserName))
                                {
                                    paramHash.Add(app.BrowserName, app.Name);
                                    prmValue.Value = app.BrowserName;
                                    cmdInsertParam.ExecuteScalar();
                                }
                            }
                        }
                        catch( Exception e )
                        {
                            m_caughtException = e;
                            m_exceptionMsg = Resources.GetString("ErrorAddingReportParams") + "\n" + e.Message;
                            m_report.LogError(m_exceptionMsg);
                            // A rethrown SystemException reaches the outer catch, which keeps this
                            // message because m_exceptionMsg is already set. Other exception types
                            // leave the method.
                            throw;
                        }

                        // Now, construct the database query            
                        string localQuerySQL = null;
                        DataSet localSet = new DataSet();

                        switch (DBMSInfo.GetDatabaseType( m_connection ))
                        {
                            case DBMSInfo.DatabaseTypeEnum.Oracle7:
                            case DBMSInfo.DatabaseTypeEnum.Oracle8:
                            case DBMSInfo.DatabaseTypeEnum.Oracle9:
                                // The time bounds are embedded in the SQL text as UTC literals;
                                // only the farm name is sent as a parameter.
                                string dbformatStart = "TO_DATE('" + ReportFormatting.SQLDate(startTime.ToUniversalTime()) + "','YYYY-mM-dD hH24:mI:sS')";
                                string dbformatEnd   = "TO_DATE('" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) +   "','YYYY-mM-dD hH24:mI:sS')";
                        
                                // Start times before the report start are clipped to it. An open
                                // session (null SESSIONEND) gets the earlier of UPDATETIME and the
                                // report end, while a closed session keeps its own end.
                                // NVL(SESSIONEND, start + 1) lets every open session pass the
                                // overlap test. The ORDER BY APPNAME, SESSIONSTART is what the
                                // sweep methods depend on.
                                localQuerySQL = @"
    SELECT
        APPNAME,
        DECODE(
            SIGN(SESSIONSTART - " + dbformatStart + @"),
            -1, " + dbformatStart + @",
            SESSIONSTART) SESSIONSTART,
        NVL(SESSIONEND, 
            DECODE(
                SIGN(UPDATETIME - " + dbformatEnd + @"),
                -1, UPDATETIME,
                " + dbformatEnd + @"
                )) SESSIONEND
    FROM
        SDB_SESSION,
        LU_APPNAME,
        LU_SERVER,
        LU_FARMNAME
    WHERE
        FK_APPNAMEID = PK_APPNAMEID
    AND
        FK_SERVERID  = PK_SERVERID
    AND
        FK_FARMNAMEID= PK_FARMNAMEID
    AND
        " + dbformatStart + @" < NVL(SESSIONEND, " + dbformatStart + @" + 1)
    AND
        SESSIONSTART < " + dbformatEnd +  @"
    AND
        FARMNAME = ?
    AND
        APPNAME != ' '
    AND
        APPNAME IN
        (
            SELECT
                    VALUE
                FROM
                    RPT_PARAMETERS
                WHERE
                    FK_JOBID = " + m_jobID.ToString() + @"
                AND
                    PARAMID = 4
        )
ORDER BY APPNAME, SESSIONSTART
";                              
                                break;
                            case DBMSInfo.DatabaseTypeEnum.SQLServer:
                            default:
                                String dateStartVariable;
                                // DateTime.MinValue lies outside SQL Server's DATETIME range, so
                                // the all-data case passes 0, which CONVERT turns into 1900-01-01.
                                if ( startTime == DateTime.MinValue )
                                {
                                    dateStartVariable = "0";
                                }
                                else
                                {
                                    dateStartVariable = "'" + ReportFormatting.SQLDate(startTime.ToUniversalTime()) + "'";
                                }
                                // Produces the same three columns and clipping as the Oracle
                                // query, using CASE and ISNULL. The single ? placeholder is bound
                                // by position to the farmName parameter added below.
                                localQuerySQL = @"
BEGIN
    DECLARE
        @pk_JobId   INTEGER,
        @pStartTime DATETIME,
        @pEndTime   DATETIME,
        @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID.ToString() + @"
    SET @pStartTime = CONVERT(DATETIME," + dateStartVariable + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName = ?

    -- Clip start times in result to @pStartTime
    SELECT
        APPNAME,
        CASE WHEN (SESSIONSTART < @pStartTime) THEN
            @pStartTime
        ELSE
            SESSIONSTART
        END SESSIONSTART,
        ISNULL(SESSIONEND,
            CASE WHEN (UPDATETIME > @pEndTime) THEN
                @pEndTime
            ELSE
                UPDATETIME
            END) SESSIONEND
    FROM
        SDB_SESSION
            INNER JOIN LU_APPNAME   ON FK_APPNAMEID = PK_APPNAMEID
            INNER JOIN LU_SERVER    ON FK_SERVERID  = PK_SERVERID
            INNER JOIN LU_FARMNAME  ON FK_FARMNAMEID= PK_FARMNAMEID
    WHERE
        @pStartTime < ISNULL(SESSIONEND, @pStartTime+1)
    AND
        SESSIONSTART < @pEndTime
    AND
        FARMNAME = @farmName
    AND
        APPNAME != ''
    AND
        APPNAME IN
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
ORDER BY APPNAME, SESSIONSTART
END";
                                break;
                        }                
                        try
                        {
                            OleDbDataAdapter odda = new OleDbDataAdapter( localQuerySQL, m_connection );
                            // A CommandTimeout of 0 lets the query run with no time limit.
                            odda.SelectCommand.CommandTimeout = 0;
                            OleDbParameter prmFarmName = odda.SelectCommand.Parameters.Add("farmName", OleDbType.VarWChar, 255);
                            prmFarmName.Direction = ParameterDirection.Input;
                            // A null farm name is sent as DBNull.
                            prmFarmName.Value = (object)farmName ?? DBNull.Value;
                            odda.Fill(localSet, "Application Sessions");                    
                        }
                        catch (Exception e)
                        {
                            m_caughtException = e;
                            m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                            // This failure is not logged here, and the outer catch does not log it
                            // either because m_exceptionMsg is already set, so the message appears
                            // only in the Error table.
                            throw;
                        }

                        // Prepend application types to app names in queryTable
                        DataTable appTable = localSet.Tables["Application Sessions"];
                        // paramHash supplies the Name for each returned browser name, and
                        // ReportFormatting.ApplicationAndBrowserName builds the combined display
                        // name that replaces APPNAME. All later tables and foundApps use these
                        // combined names.
                        int iApp = appTable.Columns.IndexOf("APPNAME");
                        string oldAppName = null;
                        foreach (DataRow appRow in appTable.Rows )
                        {
                            oldAppName = (string)appRow[iApp];
                            appRow[iApp] = ReportFormatting.ApplicationAndBrowserName( (string)paramHash[oldAppName], oldAppName );
                        }
                
                        // In the all-data case, the actual range comes from the rows: the earliest
                        // SESSIONSTART and the latest SESSIONEND, converted to local time and
                        // written back through the ref parameters.
                        if (startTime == DateTime.MinValue)
                        {
                            string sortExpr = "SESSIONSTART ASC";
                            DataRow [] drFirstTime = localSet.Tables["Application Sessions"].Select(null, sortExpr);
                            if (drFirstTime.Length != 0)
                            {
                                startTime = ((DateTime)drFirstTime[0]["SESSIONSTART"]).ToLocalTime();                        
                                sortExpr = "SESSIONEND DESC";
                                drFirstTime = localSet.Tables["Application Sessions"].Select(null, sortExpr);
                                endTime = ((DateTime)drFirstTime[0]["SESSIONEND"]).ToLocalTime();

                                // Granularity.HowManyColumns proposes a slice count for the span.
                                // A count outside 20 to 50 is replaced by 20 equal slices; for
                                // example, a 10-day span gives a timeSlice of 10 days / 20 = 12
                                // hours.
                                nBars = Granularity.HowManyColumns(endTime - startTime, Granularity.GranularityEnum.Days, 1, out timeSlice );
                                if (nBars < 20 || nBars > 50) // defaults if not set by the user or the 'exact' timeslice is unusual.
                                {
                                    nBars = 20;
                                    timeSlice = new TimeSpan((endTime - startTime).Ticks/nBars);
                                }
                            }
                        }
                        DataTable queryTable = null;

                        Hashtable foundApps = new Hashtable();
                        // With no rows and showUnusedApps off, the warning sets m_exceptionMsg and
                        // the method ends in the Error table. With showUnusedApps on, there is no
                        // warning and only the unused list is built; no summary or top-N tables
                        // are added.
                        if (localSet.Tables["Application Sessions"].Rows.Count == 0)
                        {
                            if (!showUnusedApps)
                            {
                                m_exceptionMsg = Resources.GetString("ErrorNoDataToReport");
                                m_report.LogWarning(m_exceptionMsg);
                            }
                        }
                        else
                        {
                            // queryTable holds each application's UsageCount and MaxConcurrent;
                            // only sorted copies of it reach resultDataSet. Both branches fill
                            // foundApps.
                            if (!produceGraph)
                            {
                                queryTable = ApplicationUseSection1(localSet.Tables["Application Sessions"], foundApps);
                            }
                            else
                            {
                                Period reportingPeriod = new Period( startTime, endTime );

                                // clip reported graph at last DB update time; each session is clipped at start time clipping.
                                if( reportingPeriod.EndTime > updateTime )
                                {
                                    reportingPeriod.EndTime = updateTime;
                                }
                        
                                queryTable = ApplicationUseChart(resultDataSet, 
                                                                localSet.Tables["Application Sessions"],
                                                                reportingPeriod,
                                                                foundApps );
                                // vector graph
                                DataTable chartTable = new DataTable("ChartTable");
                                int col_CT_Application = chartTable.Columns.IndexOf(chartTable.Columns.Add("Application", typeof(string)));
                                int col_CT_Stamp = chartTable.Columns.IndexOf(chartTable.Columns.Add("SampleTime", typeof(DateTime)));
                                int col_CT_StampStr = chartTable.Columns.IndexOf(chartTable.Columns.Add("SampleTimeStr", typeof(string)));
                                int col_CT_Count = chartTable.Columns.IndexOf(chartTable.Columns.Add("Count", typeof(int)));

                                foreach( string app in foundApps.Keys )
                                {
                                    // Quotes are doubled for the DataTable.Select filter syntax.
                                    string select = "Application = '" + app.Replace("'", "''") + "'";
                                    string sort = "TimeStamp ASC";
                                    DataRow [] appUse = resultDataSet.Tables["Chart"].Select(select, sort);
                                    IEnumerator iEnumHourlyData = appUse.GetEnumerator();

                                    bool noMoreData = true;
                                    bool afterLastSession = false;
                                    // Every application in foundApps has at least one Chart row,
                                    // so this first MoveNext finds a row.
                                    noMoreData = !iEnumHourlyData.MoveNext();
                                    DataRow appUseRow = iEnumHourlyData.Current as DataRow;
                            
                                    for (DateTime slice = reportingPeriod.StartTime; slice <= reportingPeriod.EndTime; slice += timeSlice)
                                    {
                                        int maxCount = 0;
                                        DataRow newRow = chartTable.NewRow();
                                
                                        // Example: reporting start 08:00, one-hour slices, Chart
                                        // rows at 08:00 (0), 08:10 (1), 08:40 (2) and 10:30 (1).
                                        // Slice 08:00 reads the first three rows and gets count 2.
                                        // Slice 09:00 reads none and gets 0. Slice 10:00 reads the
                                        // 10:30 row, gets 1, and the enumerator runs out. Slice
                                        // 11:00 still sees the 10:30 row, but afterLastSession
                                        // forces 0.
                                        while (((DateTime)appUseRow["TimeStamp"]) < (slice + timeSlice))
                                        {                                    
                                            // Cast is needed:
                                            if (maxCount < (int)appUseRow["Concurrent"])
                                            {
                                                maxCount = (int)appUseRow["Concurrent"];
                                            }
                                            // After the last row, the loop breaks here instead of
                                            // advancing, so appUseRow stays on that row.
                                            if (noMoreData)
                                            {
                                                break;
                                            }
                                            noMoreData = !iEnumHourlyData.MoveNext();
                                            if (!noMoreData)
                                            {
                                                appUseRow = iEnumHourlyData.Current as DataRow;                                        
                                            }
                                        }
                                        if (afterLastSession)
                                        {
                                            maxCount = 0;
                                        }                                

                                        // The name comes from the current Chart row, which belongs
                                        // to this application because of the Select filter.
                                        newRow[col_CT_Application] = appUseRow["Application"];
                                        newRow[col_CT_Stamp] = slice;                                
                                        newRow[col_CT_StampStr] = slice;
                                        newRow[col_CT_Count] = maxCount;

                                        chartTable.Rows.Add(newRow);

                                        // afterLastSession is set only after the current slice is
                                        // written, so the slice containing the last row keeps its
                                        // count.
                                        if (noMoreData)
                                        {                                    
                                            afterLastSession = true;
                                        }
                                    }
                                }
                                resultDataSet.Tables.Add(chartTable);
                            }

                            // top ten and other requests here
                            DataTable timesUsed = new DataTable("TimesUsed");
                            timesUsed.Columns.Add("Application", typeof(string));
                            timesUsed.Columns.Add("UsageCount",typeof(int));
                            timesUsed.Columns.Add("MaxConcurrent",typeof(int));

                            string sortString = "UsageCount DESC, Application";
                            DataRow [] drResultSorted = queryTable.Select("", sortString);

                            int count=0;
                            foreach( DataRow dr in drResultSorted )
                            {
                                timesUsed.ImportRow(dr);
                                if (++count == topN)
                                    break;
                            }

                            // The same limit applies, with rows ranked by MaxConcurrent.
                            DataTable maxConcurrent = new DataTable("MaxConcurrent");
                            maxConcurrent.Columns.Add("Application", typeof(string));
                            maxConcurrent.Columns.Add("MaxConcurrent",typeof(int));
                            maxConcurrent.Columns.Add("UsageCount",typeof(int));

                            sortString = "MaxConcurrent DESC, Application";
                            drResultSorted = queryTable.Select("", sortString);

                            count=0;
                            foreach( DataRow dr in drResultSorted )
                            {
                                maxConcurrent.ImportRow(dr);
                                if (++count == topN)
                                    break;
                            }
                            resultDataSet.Tables.Add(timesUsed);
                            resultDataSet.Tables.Add(maxConcurrent);
                        }                    

                        if (showUnusedApps)
                        {
                            // Lists selected applications that had no sessions. It uses the same
                            // display-name formatting as the renamed query rows so they can be
                            // matched against foundApps. appsNotUsed screens out duplicate names
                            // before SortedList.Add, which throws on a repeated key, and the
                            // SortedList keeps the names in key order.
                            Hashtable appsNotUsed = new Hashtable();
                            SortedList sortedAppsNotUsed = new SortedList();
                            foreach( string unusedApp in paramHash.Keys )
                            {
                                string application = ReportFormatting.ApplicationAndBrowserName((string)paramHash[unusedApp], unusedApp);
                                if (!foundApps.ContainsKey( application ) && !appsNotUsed.ContainsKey(application))
                                {
                                    appsNotUsed.Add( application, null );
                                    sortedAppsNotUsed.Add( application, application );
                                }
                            }
                            if (sortedAppsNotUsed.Count > 0)
                            {
                                DataTable unusedApps = new DataTable("UnusedApplications");
                                unusedApps.Columns.Add("Application", typeof(string));
                                foreach (string val in sortedAppsNotUsed.Values)
                                {
                                    DataRow dr = unusedApps.NewRow();
                                    dr[0] = val;
                                    unusedApps.Rows.Add(dr);
                                }
                                resultDataSet.Tables.Add( unusedApps );
                            }
                        }

                        if (showFolderContents)
                        {
                            // The FolderContents table is added only when it exists and has rows.
                            FolderContents fc = new FolderContents(appSelection, true, typeof(ApplicationProxy));
                            DataTable dbReportInsert = fc.ProduceTable("FolderContents", "FolderName", "ApplicationNames" );
                            if( null != dbReportInsert && dbReportInsert.Rows.Count > 0)
                            {
                                resultDataSet.Tables.Add( dbReportInsert );
                            }
                        }
                    }
                    catch (SystemException e)
                    {
                        if (m_exceptionMsg == null)
                        {
                            m_caughtException = e;
                            m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + e.Message;
                            m_report.LogError(m_exceptionMsg);
                        }
                    }
                }
            }

            // A recorded message replaces every table added so far, including Chart, with one
            // Error table. Its first row holds m_exceptionMsg and, when an exception was kept, a
            // second row holds that exception's message.
            if (m_exceptionMsg != null)
            {
                // Clear out tables if there was an error:
                resultDataSet.Tables.Clear();

                // Use self-describing DataTable for error message:
                DataTable errorTable = new DataTable("Error");
                errorTable.Columns.Add("Text",System.Type.GetType("System.String"));
                DataRow newRow = errorTable.NewRow();
                newRow["Text"] = m_exceptionMsg;
                errorTable.LoadDataRow(newRow.ItemArray, true);
                if (m_caughtException != null)
                {
                    newRow = errorTable.NewRow();
                    newRow["Text"] = m_caughtException.Message;
                    errorTable.LoadDataRow(newRow.ItemArray, true);
                }
                resultDataSet.Tables.Add(errorTable);
            }
        }
    }
}
