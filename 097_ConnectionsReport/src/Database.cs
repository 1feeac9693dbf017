using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using ObjectSelector = Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using static global::ConnectionsReport.ConnectionsReport;

namespace ConnectionsReport
{
	/// <summary>
	/// As well as opening and closing the connection to the database, this class is responsible
	/// for creating the stored procedure to calculate the result data and extract it.
	/// </summary>
	public class Database
	{
		/// <summary>
		/// The parameter rows inserted for this job use this id, and every report query filters
		/// RPT_PARAMETERS on the same id.
		/// </summary>
		private const Int32 SERVER_PARAM_ID = 1;

		private String m_connectionString;
		private DataSetReportType m_report;

		private OleDbConnection m_connection = null;
		private DBMSInfo.DatabaseTypeEnum m_DBType;
		private int m_jobID = 0;
		private Exception m_caughtException = null;
		private string m_exceptionMsg = null;

		/// <summary>
		/// The constructor initialises values
		/// </summary>
		/// <param name="connectionString">A connection string.</param>
		public Database(String connectionString, DataSetReportType report)
		{
			// The connection string passed in is decrypted before use.
			m_connectionString = DBMSInfo.DecryptConnectionString(connectionString);
			m_report = report;
		}

		/// <summary>
		/// opens the database connection and creates the job id for this report
		/// </summary>
		/// <param name="farm">farm solution name</param>
		public void CreateJob(string farm)
		{
			try
			{
				this.m_connection = new OleDbConnection(m_connectionString);
				this.m_connection.Open();

				// check the farm is stored in the database with a schema version that we understand
				string farmName = null;
				DBMSInfo.FarmInDB farmReportable = DBMSInfo.IsFarmInDB(farm, m_connection, ref farmName);
				// Any result other than FARM_IN_DB logs an error and returns with m_jobID still 0.
				if (farmReportable != DBMSInfo.FarmInDB.Present)
				{
					// if not out the error in the result and return
					switch (farmReportable)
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
							string errorStr = Resources.GetString("ErrorFarmInDBFailed");
							m_report.LogError(String.Format(errorStr, farmName));
							break;
					}
					return;
				}

				string reportUser = Environment.UserName;
				string reportCenter = Environment.MachineName;
				int reportProcessID = System.Diagnostics.Process.GetCurrentProcess().Id;
				string reportName = Resources.GetString("ReportName");

				OleDbCommand createJobCommand = new OleDbCommand("ReportCreateJob",  m_connection);
				createJobCommand.CommandType = CommandType.StoredProcedure;

				// OleDb binds stored procedure parameters by position, not by name. The return
				// value is added first and the inputs follow in the procedure's order, so
				// reordering these Add calls changes what the procedure receives.
				OleDbParameter prmJobID = createJobCommand.Parameters.Add("RetVal", OleDbType.Integer);
				prmJobID.Direction = ParameterDirection.ReturnValue;

				OleDbParameter prmReportName = createJobCommand.Parameters.Add("sReportName", OleDbType.VarWChar, 256);
				prmReportName.Direction = ParameterDirection.Input;
				prmReportName.Value = reportName;

				OleDbParameter prmReportUser = createJobCommand.Parameters.Add("sReportUser", OleDbType.VarWChar, 32);
				prmReportUser.Direction = ParameterDirection.Input;
				prmReportUser.Value = reportUser;

				OleDbParameter prmReportCenter = createJobCommand.Parameters.Add("sReportCenter", OleDbType.VarWChar, 32);
				prmReportCenter.Direction = ParameterDirection.Input;
				prmReportCenter.Value = reportCenter;

				OleDbParameter prmProcessID = createJobCommand.Parameters.Add("iProcessID", OleDbType.Integer);
				prmProcessID.Direction = ParameterDirection.Input;
				prmProcessID.Value = reportProcessID;

				OleDbParameter prmStartTime = createJobCommand.Parameters.Add("dStartTime", OleDbType.DBTimeStamp);
				prmStartTime.Direction = ParameterDirection.Input;
				prmStartTime.Value = DateTime.UtcNow;

				createJobCommand.ExecuteScalar();

				// The job id is readable only after the command has run. While m_jobID stays 0,
				// SendParametersAndRunSQL runs no queries and DeleteJob only closes the connection.
				this.m_jobID = (int) prmJobID.Value;
			}
			catch (SystemException exc)
			{
				this.m_caughtException = exc;

				// A null or closed connection means the failure came from opening it; otherwise it
				// came from creating the job.
				if ((m_connection == null) || ( m_connection.State == ConnectionState.Closed))
				{
					this.m_exceptionMsg = Resources.GetString("ErrorConnectingToDatabase") + "\n" + exc.Message;
				}
				else
				{
					this.m_exceptionMsg = Resources.GetString("ErrorCreatingReportJob") + "\n" + exc.Message;
				}

				this.m_report.LogError(m_exceptionMsg);
			}
		}


		/// <summary>
		/// delete the job entry from the database
		/// </summary>
		public void DeleteJob()
		{
			// The connection is closed and released only here: when a job exists and its deletion
			// succeeds, or straight away when no job was created.
			if (m_jobID != 0)
			{
				try
				{
					OleDbCommand deleteJob = new OleDbCommand("ReportDeleteJob",  m_connection);
					deleteJob.CommandType = CommandType.StoredProcedure;

					OleDbParameter prmJobID = deleteJob.Parameters.Add("iJobID", OleDbType.Integer);
					prmJobID.Direction = ParameterDirection.Input;
					prmJobID.Value = m_jobID;

					deleteJob.ExecuteScalar();

					this.m_connection.Close();
					this.m_connection = null;
					m_jobID = 0;
				}
				catch (SystemException)
				{
				}
			}
			else if (m_connection != null)
			{
				this.m_connection.Close();
				this.m_connection = null;
			}
		}

		/// <summary>
		/// Save all the parameters entered by the user and then format the resultDataSet.
		/// </summary>
		/// <param name="farmName">The farm name being reported on</param>
		/// <param name="startTime">The start of the time period for the report</param>
		/// <param name="endTime">The finsh of the time period for the report</param>
		/// <param name="updateTime">The timestamp when the data was last updated</param>
		/// <param name="samplePeriod">The time between samples of connections</param>
		/// <param name="serverSelection">The list of servers to report on</param>
		/// <param name="topN">The max number of servers to list in the servers ranked by concurrent connections</param>
		/// <param name="showFolderContents">Whether to show the contents of the selected folder and all its sub-folders in the result data</param>
		/// <param name="resultDataSet">The data to go into the report</param>
		public void SendParametersAndRunSQL(string farmName, ref DateTime startTime, ref DateTime endTime, ref DateTime updateTime, ref TimeSpan samplePeriod, ObjectSelector.ObjectSelection serverSelection, Int32 topN, Boolean showFolderContents, DataSet resultDataSet)
		{
			// Check to see if the user selected start time is after the current time, which is not valid.
			if (startTime > DateTime.Now)
			{
				this.m_exceptionMsg = Resources.GetString("ErrorInvalidTimeSpan");
				m_report.LogWarning(m_exceptionMsg);
			}
			else if (m_jobID != 0)
			{
				try
				{
					// Only the filtered selection is stored as report parameters.
					ObjectSelector.SelectedObject[] selectedObjects = serverSelection.FilteredSelection;
					try
					{
						OleDbParameter parameter;
						OleDbCommand insertParameterCommand = new OleDbCommand("ReportInsertParameter",  m_connection);
						insertParameterCommand.CommandType = CommandType.StoredProcedure;

						parameter = insertParameterCommand.Parameters.Add("iJobID", OleDbType.Integer);
						parameter.Direction = ParameterDirection.Input;
						parameter.Value = m_jobID;

						parameter = insertParameterCommand.Parameters.Add("iParamID", OleDbType.Integer);
						parameter.Direction = ParameterDirection.Input;
						parameter.Value = SERVER_PARAM_ID;

						parameter = insertParameterCommand.Parameters.Add("iGrouping", OleDbType.Integer);
						parameter.Direction = ParameterDirection.Input;
						parameter.Value = 1;

						parameter = insertParameterCommand.Parameters.Add("sValue", OleDbType.VarWChar, 1024);
						parameter.Direction = ParameterDirection.Input;

						// Selected objects might include an object more than once if the user has selected two nested folders.
						// Attempt to save each item twice in the database would have resulted in a unique constraint breach.
						// To avoid this, build a hash table of all the selected objects and only save the unique ones.
						Hashtable saved = new Hashtable(selectedObjects.Length);

						foreach (ObjectSelector.SelectedObject selectedObject in selectedObjects)
						{
							if (! saved.ContainsKey(selectedObject.Name))
							{
								saved.Add(selectedObject.Name, selectedObject.Name);
								// The same command and parameter objects are reused for each
								// insert; only sValue changes between executions.
								parameter.Value = selectedObject.Name;		// value = server name
								insertParameterCommand.ExecuteScalar();
							}
						}
					}
					catch (Exception exc) // handle exceptions that may be generated executing the sql and rethrow to exit method.
					{
						this.m_caughtException = exc;
						this.m_exceptionMsg = Resources.GetString("ErrorAddingReportParams") + "\n" + exc.Message;
						this.m_report.LogError(m_exceptionMsg);
					throw;
					}

					// The database type must be known before any SQL is built, including inside
					// GetStartDateForServers.
					m_DBType = DBMSInfo.GetDatabaseType(m_connection);

					// Ask the database what time it has last updated its data.
					try
					{
						updateTime = DBMSInfo.GetLatestUpdateTimeForServers(m_connection, SERVER_PARAM_ID, m_jobID, farmName);
					}
					catch (Exception exc)
					{
						this.m_caughtException = exc;
						this.m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + exc.Message;
						this.m_report.LogError(m_exceptionMsg);
						throw;
					}

					// Extract the earliest timestamp from the database and use that to see whether we
					// will be able to access the data required to fulfil the report.
					// This will be used to constrain the results shown - but we only have to go to the database
					// once to provide this function as long as the user only selects one farm for the report.
					DateTime dbDataStartsAt = default(DateTime);
					bool showData = false;
					// GetStartDateForServers throws when there is no sample. The catch below
					// leaves showData false, so that case ends in the "no data" warning rather
					// than an error.
					try
					{
						dbDataStartsAt = this.GetStartDateForServers(farmName);

						// The user may have given us a start time that is before 
						// the selected start time of '0001-01-01 00:00:00.000'.
						if ((startTime == System.DateTime.MinValue) || (endTime > System.DateTime.Now))
						{
							endTime = System.DateTime.Now;
						}

						if (startTime == System.DateTime.MinValue)
						{
							startTime = dbDataStartsAt;
						}

						// Data is shown only if the requested window overlaps the span from the
						// first stored sample to updateTime.
						showData = ((endTime >= dbDataStartsAt) && (startTime <= updateTime));
					}
					catch
					{
					}

					if (!showData)
					{
						m_exceptionMsg = Resources.GetString("ErrorNoDataToReport");
						m_report.LogWarning(m_exceptionMsg);
					}
					else
					{
						// Doubling single quotes keeps the farm name inside the SQL string
						// literal.
						string sqlFarmName = (farmName == null) ? null : farmName.Replace("'", "''");

						// Create the two SQL strings to fetch the required data.
						string sql1 = null;
						string sql2 = null;
						switch (m_DBType) 
						{
                            case DBMSInfo.DatabaseTypeEnum.Oracle7:
                            case DBMSInfo.DatabaseTypeEnum.Oracle8:
                            case DBMSInfo.DatabaseTypeEnum.Oracle9:
								// Times are sent as UTC. GetStartDateForServers converts stored
								// timestamps back with ToLocalTime, so the database values are
								// compared as UTC.
								string dbPeriodStart = "TO_DATE('"+ ReportFormatting.SQLDate(startTime.ToUniversalTime()) +"','YYYY-mM-dD hH24:mI:sS')";
								string dbPeriodEnd = "TO_DATE('" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + "','YYYY-mM-dD hH24:mI:sS')";

								// The OR branch also takes each server's last sample at or before
								// the window start. A connection count recorded before the window
								// and unchanged inside it therefore still counts towards the
								// maximum.
								sql1 = @"
    SELECT 
        SERVERNAME,
        MAX(CONNECTED+DISCONNECTED) MAXCONCURRENT
    FROM 
        SDB_CONNECTIONHISTORY,
        LU_SERVER,
        LU_SERVERNAME,
        LU_FARMNAME,
        RPT_PARAMETERS
    WHERE
        FK_SERVERID = PK_SERVERID
    AND
        FK_SERVERNAMEID = PK_SERVERNAMEID
    AND
        FK_FARMNAMEID = PK_FARMNAMEID
    AND
        FARMNAME = '" + sqlFarmName + @"'
    AND
        SERVERNAME = VALUE AND PARAMID = " + SERVER_PARAM_ID + " AND FK_JOBID = " + m_jobID + @"
    AND
    (
        TIMESTAMP > " + dbPeriodStart + " AND TIMESTAMP <= " + dbPeriodEnd + @"
    OR
        TIMESTAMP = 
        (
            SELECT MAX(TIMESTAMP)
            FROM 
                SDB_CONNECTIONHISTORY tsub
            WHERE
                tsub.FK_SERVERID = PK_SERVERID
            AND
                TIMESTAMP <= " + dbPeriodStart + @"
        )
    )
    GROUP BY SERVERNAME
    ORDER BY MAXCONCURRENT DESC
";
							// SQL for total sessions
								sql2 = @"
    SELECT 
        COUNT(*) TOTALSESSIONS
    FROM 
        SDB_SESSION,
        LU_SERVER,
        LU_SERVERNAME,
        LU_FARMNAME,
        RPT_PARAMETERS
    WHERE
        FK_SERVERID = PK_SERVERID
    AND
        FK_SERVERNAMEID = PK_SERVERNAMEID
    AND
        FK_FARMNAMEID = PK_FARMNAMEID
    AND
        FARMNAME = '" + sqlFarmName + @"'
    AND
        SERVERNAME = VALUE AND PARAMID = " + SERVER_PARAM_ID + " AND FK_JOBID = " + m_jobID + @"
    AND
        SESSIONSTART < " + dbPeriodEnd + @"
    AND
        NVL(SESSIONEND, " + dbPeriodStart + @" + 1) > " + dbPeriodStart + @"
";
								break;
							case DBMSInfo.DatabaseTypeEnum.SQLServer:
							case DBMSInfo.DatabaseTypeEnum.Unknown:
							default:
                                sql1 = @"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @valueId    INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @farmName   NVARCHAR(255)
    
    SET @pk_JobId   = " + m_jobID + @"
    SET @valueId    = " + SERVER_PARAM_ID + @"
    SET @pStartTime = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(startTime.ToUniversalTime()) + @"', 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName   = '" + sqlFarmName + @"'
"
    + @"
SELECT
    SERVERNAME,
    MAX(CONNECTED+DISCONNECTED) MAXCONCURRENT
FROM 
    SDB_CONNECTIONHISTORY main
        INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
        INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
        INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
        INNER JOIN RPT_PARAMETERS ON SERVERNAME = VALUE AND PARAMID = @valueId AND FK_JOBID = @pk_JobId
WHERE
    (
        TIMESTAMP > @pStartTime AND TIMESTAMP <= @pEndTime
    OR
        TIMESTAMP = 
        (
            SELECT MAX(TIMESTAMP)
            FROM 
                SDB_CONNECTIONHISTORY tsub
            WHERE
                tsub.FK_SERVERID = main.FK_SERVERID
            AND
                TIMESTAMP <= @pStartTime
        )
    )
GROUP BY SERVERNAME
ORDER BY MAXCONCURRENT DESC
END";
                                // SQL for total sessions
                                sql2 = @"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @valueId    INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @farmName   NVARCHAR(255)
    
    SET @pk_JobId   = " + m_jobID + @"
    SET @valueId    = " + SERVER_PARAM_ID + @"
    SET @pStartTime = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(startTime.ToUniversalTime()) + @"', 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName   = '" + sqlFarmName + @"'

    SELECT 
        COUNT(*) TOTALSESSIONS
    FROM 
        SDB_SESSION
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS ON SERVERNAME = VALUE AND PARAMID = @valueId AND FK_JOBID = @pk_JobId
    WHERE
        SESSIONSTART < @pEndTime
    AND
        ISNULL(SESSIONEND, @pStartTime + 1) > @pStartTime
END";
                                break;
						}

						// Execute the SQL.
						using (DataSet tempdataSet = new DataSet())
						{
							try
							{
								// fill the result dataset with info from the db using the sql we "created"
								OleDbDataAdapter da = new OleDbDataAdapter(sql1, this.m_connection);
								// A CommandTimeout of 0 lets the query run without a time limit.
								da.SelectCommand.CommandTimeout = 0;
								da.Fill(tempdataSet,"MaxConcurrentTopServers");

								// Execute the Total unique sessions SQL
								da.SelectCommand.CommandText = sql2;
								da.Fill(tempdataSet,"TotalSessions");
							}
							catch (Exception exc)
							{
								this.m_caughtException = exc;
								this.m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + exc.Message;
								this.m_report.LogError(m_exceptionMsg);
								throw;
							}

							// Copy the results from the database into the report data.
							// Limit the amount of servers to topN
							DataTable allServersData = tempdataSet.Tables["MaxConcurrentTopServers"];
							// Clone copies only the schema, so rows are imported one by one below.
							DataTable myData = allServersData.Clone();
							int myServerColIdx = allServersData.Columns.IndexOf("SERVERNAME");
							String currentServerName = null;
							int counter = topN;
							// I originally optimised this not look beyond the top N entries in the database table myData.
							// This failed to run on VistaDB  - which doesn't support the result set getting bigger while you're reading from it.
							foreach (DataRow row in allServersData.Rows)
							{
								// allServersData is grouped by SERVERNAME and ordered by
								// MAXCONCURRENT descending, so each new name is the next-ranked
								// server. counter counts down from topN and the loop stops at
								// zero. If topN is 0 or negative, counter passes zero without
								// equalling it, so every server is imported.
								if (currentServerName == null)
								{
									currentServerName = row[myServerColIdx].ToString();
									myData.ImportRow(row);
									counter--;
								}
								else if (currentServerName != row[myServerColIdx].ToString())
								{
									currentServerName = row[myServerColIdx].ToString();
									myData.ImportRow(row);
									counter--;
								}		
								if (counter == 0)  break;
							}			
     
							myData.AcceptChanges();

							// myData was created by Clone and belongs to no DataSet yet, so it can
							// be added directly.
							resultDataSet.Tables.Add(myData);
							allServersData = null;

							// A DataTable can belong to only one DataSet, so a copy is added
							// rather than the table owned by tempdataSet.
							resultDataSet.Tables.Add(tempdataSet.Tables["TotalSessions"].Copy());
						}

						// create the result set to be returned to the client
						DataTable result = new DataTable("Connections");
						int timeColIdx = result.Columns.IndexOf(result.Columns.Add("Time", typeof(System.DateTime)));
						int timeStringColIdx = result.Columns.IndexOf(result.Columns.Add("TimeString", typeof(System.String)));			
						int connectionsColIdx = result.Columns.IndexOf(result.Columns.Add("Connections", typeof(System.Int32)));
						int sampleStartIdx = result.Columns.IndexOf(result.Columns.Add("sample-start", typeof(System.String)));			
						int sampleEndIdx = result.Columns.IndexOf(result.Columns.Add("sample-end", typeof(System.String)));												

						resultDataSet.Tables.Add(result);

						int noConnections = 0;

						// Figure out the sampling interval between reported periods
						Granularity.HowManyColumns(endTime-startTime,Granularity.GranularityEnum.Hours,1, out samplePeriod);

						// Constrain how far we go to the updateTime.
						DateTime maxDateWeNeed = updateTime;
						if (maxDateWeNeed > endTime)
						{
							maxDateWeNeed = endTime;
						}

						// iterate over all the periods to get the session data out for the servers.
						// do extra stuff to centre the joins around time
						var halfSample = new TimeSpan(samplePeriod.Ticks / 2);

						DateTime periodStart = startTime;
						DateTime periodEnd = periodStart + samplePeriod;

						// Periods step from startTime by samplePeriod, and the loop stops at
						// whichever is earlier of updateTime and endTime. samplePeriod must be
						// positive after HowManyColumns, otherwise periodStart never advances.
						while (periodStart <  maxDateWeNeed) 
						{
							DateTime periodCentre = periodStart + halfSample;

							// The last period is clipped to endTime, and its centre is clipped
							// too. Example: 09:00 to 11:20 with a 1h sample gives periods
							// 09:00-10:00 (centre 09:30), 10:00-11:00 (10:30) and 11:00-11:20,
							// whose centre of 11:30 becomes 11:20.
							if (periodEnd > endTime)
							{
								periodEnd = endTime;
								if (periodCentre > periodEnd)
								{
									periodCentre = periodEnd;
								}
							}
							// A row is added only if the period overlaps the stored data, from
							// dbDataStartsAt to updateTime. Periods outside that range are skipped
							// without a row.
							if ((periodEnd > dbDataStartsAt) && (periodStart < updateTime))
							{
								DataRow newRow = result.NewRow();
								newRow[timeColIdx] = periodCentre;
								newRow[timeStringColIdx] = periodCentre;
								newRow[sampleStartIdx] = periodStart;
								newRow[sampleEndIdx] = periodEnd;

								// This runs one query per period, so the number of round trips
								// grows with the number of periods.
								noConnections = GetSessionsForPeriod(farmName, periodStart, periodEnd);
								newRow[connectionsColIdx] = noConnections;
								result.Rows.Add(newRow);
							}
							
							// Move on to the next period
							periodStart = periodEnd;
							periodEnd = periodEnd + samplePeriod;
						}	
						result.AcceptChanges();
					}

					// Add FolderContents table to result dataset if ShowFolderContents is set
					if (showFolderContents == true)
					{
						FolderContents folderContents = new FolderContents(serverSelection);
						DataTable folderContentsDataTable = folderContents.ProduceTable("FolderContents", "FolderName", "ServerNames");
						if (folderContentsDataTable != null && folderContentsDataTable.Rows.Count > 0)
							resultDataSet.Tables.Add(folderContentsDataTable);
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

			// Any message set during the run replaces every table already added with a single
			// "Error" table. This includes warnings such as an invalid time span or no data to
			// report. A second row with the exception text is added only when an exception was
			// caught.
			if (m_exceptionMsg != null)
			{
				resultDataSet.Tables.Clear();
				DataTable info = new DataTable("Error");
				info.Columns.Add("Text",System.Type.GetType("System.String"));
				DataRow newRow = info.NewRow();
				newRow["Text"] = m_exceptionMsg;
				// Passing true to LoadDataRow accepts the row, so the Error table has no pending
				// changes.
				info.LoadDataRow(newRow.ItemArray, true);
				if (m_caughtException != null)
				{
					newRow = info.NewRow();
					newRow["Text"] = m_caughtException.Message;
					info.LoadDataRow(newRow.ItemArray, true);
				}
				resultDataSet.Tables.Add(info);

			}
		}

		/// <summary>
		/// Find out exactly when the first session sample was made in the database.
		/// </summary>
		/// <param name="farmName">The farm name to report on</param>
		/// <returns>the timestamp in local time</returns>
		private DateTime GetStartDateForServers(string farmName)
		{
			// This value is never returned when no sample exists, because that path throws
			// instead.
			DateTime startTime = DateTime.Now;
			string sqlFarmName = (farmName == null) ? null : farmName.Replace("'", "''");

			String sql = "";
			switch (m_DBType)
			{
                case DBMSInfo.DatabaseTypeEnum.Oracle7:
                case DBMSInfo.DatabaseTypeEnum.Oracle8:
                case DBMSInfo.DatabaseTypeEnum.Oracle9:
					sql = @"
SELECT MIN(TIMESTAMP) TIMESTAMP
FROM
    SDB_CONNECTIONHISTORY,
    LU_SERVER,
    LU_SERVERNAME,
    LU_FARMNAME,
    RPT_PARAMETERS
WHERE
    FK_SERVERID = PK_SERVERID
AND
    FK_FARMNAMEID = PK_FARMNAMEID
AND
    FARMNAME = '"+ sqlFarmName + @"'
AND
    FK_SERVERNAMEID = PK_SERVERNAMEID
AND
    SERVERNAME = VALUE
AND
    PARAMID = " + SERVER_PARAM_ID + @"
AND
    FK_JOBID = " + this.m_jobID + @"
";
					break;
				case DBMSInfo.DatabaseTypeEnum.SQLServer:
				case DBMSInfo.DatabaseTypeEnum.Unknown:
					sql = @"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @valueId    INTEGER,
    @farmName   NVARCHAR(255)

    SET @pk_JobId   = " + m_jobID + @"
    SET @valueId    = " + SERVER_PARAM_ID + @"
    SET @farmName   = '" + sqlFarmName + @"'

SELECT MIN(TIMESTAMP) TIMESTAMP
FROM SDB_CONNECTIONHISTORY INNER JOIN
    LU_SERVER ON FK_SERVERID = PK_SERVERID INNER JOIN
    LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID INNER JOIN
    LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName INNER JOIN
    RPT_PARAMETERS ON SERVERNAME = VALUE AND PARAMID = @valueId AND FK_JOBID = @pk_JobId
END";
					break;
			}
	
			using (DataSet tempSet = new DataSet())
			{
				try
				{
					// fill the result dataset with info from the db using the sql we "created"
					OleDbDataAdapter da = new OleDbDataAdapter(sql, this.m_connection);
					da.SelectCommand.CommandTimeout = 0;
					da.Fill(tempSet,"StartTime");
				}
				catch (Exception exc)
				{
					this.m_caughtException = exc;
					this.m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + exc.Message;
					this.m_report.LogError(m_exceptionMsg);
					throw;
				}

				if ((tempSet.Tables["StartTime"].Rows.Count > 0) && (tempSet.Tables["StartTime"].Rows[0][0] != System.DBNull.Value))
				{
					// Values read through OleDb have DateTimeKind.Unspecified, and ToLocalTime
					// treats Unspecified as UTC.
					startTime = (DateTime)tempSet.Tables["StartTime"].Rows[0][0];
					startTime = startTime.ToLocalTime();
				}
				else
				{
					// An empty result or a NULL MIN means no selected server has samples. Throwing
					// here aborts the caller's data section.
					m_exceptionMsg = Resources.GetString("ErrorNoDataToReport");
					// This is an early abort situation, and we just want to get out.
					throw new SystemException(m_exceptionMsg);
				}
			}
			return startTime;
		}

		/// <summary>
		/// Extract the count of unique sessions in the database for a given time period
		/// </summary>
		/// <param name="farmName">The farm name to report on</param>
		/// <param name="startTime">The start of the period to count unique seesions for</param>
		/// <param name="endTime">The end of the period to count unique seesions for</param>
		/// <returns></returns>
		private int GetSessionsForPeriod(string farmName, DateTime startTime, DateTime endTime)
		{
			string sql = null;
		
			string dbPeriodStart = null;
			string dbPeriodEnd = null;
			string sqlFarmName = (farmName == null) ? null : farmName.Replace("'", "''");

			switch (m_DBType)
			{
                case DBMSInfo.DatabaseTypeEnum.Oracle7:
                case DBMSInfo.DatabaseTypeEnum.Oracle8:
                case DBMSInfo.DatabaseTypeEnum.Oracle9:
					dbPeriodStart = "TO_DATE('"+ ReportFormatting.SQLDate(startTime.ToUniversalTime()) +"','YYYY-mM-dD hH24:mI:sS')";
					dbPeriodEnd = "TO_DATE('" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + "','YYYY-mM-dD hH24:mI:sS')";
					sql = @"
    SELECT 
        COUNT (PK_SDB_SESSIONID) SESSIONS
    FROM 
        SDB_SESSION,
        LU_SERVER,
        LU_SERVERNAME,
        LU_FARMNAME,
        RPT_PARAMETERS
    WHERE
        FK_SERVERID = PK_SERVERID
    AND
        FK_SERVERNAMEID = PK_SERVERNAMEID
    AND
        FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = '" + sqlFarmName + @"'
    AND
        SERVERNAME = VALUE AND PARAMID = " + SERVER_PARAM_ID + " AND FK_JOBID = " + m_jobID + @"
    AND
        (
            SESSIONSTART < " + dbPeriodEnd + @" AND
            NVL(SESSIONEND, " + dbPeriodStart + @" + 1) > " + dbPeriodStart + @"
        )
";
					break;
				case DBMSInfo.DatabaseTypeEnum.SQLServer:
				case DBMSInfo.DatabaseTypeEnum.Unknown:
				default:
					sql = @"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @valueId    INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @farmName   NVARCHAR(255)

    SET @pk_JobId   = " + m_jobID + @"
    SET @valueId    = " + SERVER_PARAM_ID + @"
    SET @pStartTime = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(startTime.ToUniversalTime()) + @"', 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName   = '" + sqlFarmName + @"'

    SELECT 
        COUNT (PK_SDB_SESSIONID) SESSIONS
    FROM 
        SDB_SESSION
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS server ON SERVERNAME = VALUE AND PARAMID = " + SERVER_PARAM_ID + @" AND FK_JOBID = @pk_JobId
    WHERE
        (
            SESSIONSTART < @pEndTime AND
            ISNULL(SESSIONEND, @pStartTime + 1) > @pStartTime            
        )
END";
					break;
			}
			int result = 0;
			using (DataSet tempSet = new DataSet())
			{
				try
				{
					// fill the result dataset with info from the db using the sql we "created"
					OleDbDataAdapter da = new OleDbDataAdapter(sql, this.m_connection);
					da.SelectCommand.CommandTimeout = 0;
					da.Fill(tempSet,"Sessions");
				}
				catch (Exception exc)
				{
					this.m_caughtException = exc;
					this.m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + exc.Message;
					this.m_report.LogError(m_exceptionMsg);
					throw;
				}
				result = 0;
				DataTable sessionsResult = tempSet.Tables["Sessions"];
				// COUNT returns one row; the check guards against an empty table.
				if (sessionsResult.Rows.Count > 0)
				{
					result = Convert.ToInt32(sessionsResult.Rows[0][0]);
				}
			}

			return result;
		}
	}
}
