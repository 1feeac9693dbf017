using System;
using System.Data;
using System.Data.OleDb;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using static global::ServerUtilisation.ServerUtilisation;

namespace ServerUtilisation
{
	/// <summary>
	/// Holds one connection and job id across calls. CreateJob opens the connection and records the
	/// job, SendParametersAndRunSQL queries under that job, and DeleteJob removes it and closes the
	/// connection.
	/// </summary>
	public class Database
	{
		/*
		 * Private Data
		 */
		
		// The connection string used when connecting to the database.
		private string m_connectionString;
		
		// The BaseReportType.
		private DataSetReportType m_report;
		
		// The Database Connection
		OleDbConnection m_connection;
		
		// The Job Id
		int m_jobID;
		
		// Error Handling
		System.Exception m_caughtException = null;
		string m_exceptionMsg = null;
		
		public Database(string connectionString, DataSetReportType report)
		{
			// The string is decrypted once here; nothing is opened until CreateJob.
			m_connectionString = DBMSInfo.DecryptConnectionString(connectionString);
			m_report = report;

		}
		public void CreateJob(string farm)
		{		
			try
			{
				// Create Connection and open it.
				m_connection = new OleDbConnection (m_connectionString);
				m_connection.Open();
				
				// Check database for farm entry!  Naming has to be exact.  We can't create
				// farm entries since it is eminently possible something de-activated this 
				// farm from the DB.
				string dbFarmName = null;
				DBMSInfo.FarmInDB found = DBMSInfo.IsFarmInDB(farm, m_connection, ref dbFarmName);
				if( found != DBMSInfo.FarmInDB.Present )
				{
					switch (found)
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
						// Any value not listed above falls through to the generic database error
						// message.
						default:
						case DBMSInfo.FarmInDB.Error:
							//Unknown database error.
							String tempError = Resources.GetString("ErrorFarmInDBFailed");
							m_report.LogError(String.Format(tempError, 
								dbFarmName));
							break;
					}
					// The job id stays 0, so a later SendParametersAndRunSQL runs no queries and
					// DeleteJob only closes the connection.
					return;
				}
				
				// Get System Information
				String reportUser = Environment.UserName;
				String machineUsed = Environment.MachineName;
				int processID = System.Diagnostics.Process.GetCurrentProcess().Id;
				String reportName = Resources.GetString("ReportName");

				// Create the command object
				OleDbCommand Command = new OleDbCommand("ReportCreateJob", m_connection);
				Command.CommandType = CommandType.StoredProcedure;
				
				// Setup Return Parameter
				OleDbParameter retParam = Command.Parameters.Add("RetVal", OleDbType.Integer);
				retParam.Direction = ParameterDirection.ReturnValue;
				
				// Setup reportName parameter
				OleDbParameter prm = Command.Parameters.Add("sReportName", OleDbType.VarWChar, 256);
				prm.Direction = ParameterDirection.Input;
				prm.Value = reportName;
				
				// Setup username parameter
				prm = Command.Parameters.Add("sReportUser", OleDbType.VarWChar, 32);
				prm.Direction = ParameterDirection.Input;
				prm.Value = reportUser;
				
				// Setup reportCenter parameter
				prm = Command.Parameters.Add("sReportCenter", OleDbType.VarWChar, 32);
				prm.Direction = ParameterDirection.Input;
				prm.Value = machineUsed;

				// Setup processId parameter
				prm = Command.Parameters.Add("iProcessID", OleDbType.Integer);
				prm.Direction = ParameterDirection.Input;
				prm.Value = processID;

				// Setup starttime parameter
				prm = Command.Parameters.Add("dStartTime", OleDbType.DBTimeStamp);
				prm.Direction = ParameterDirection.Input;				
				// Stored in UTC, the same clock the report queries use for their bounds.
				prm.Value = DateTime.UtcNow;

				// Execute the command and generate database error if necessary
				Command.ExecuteScalar();
				// A nonzero job id marks a created job, and the other methods skip their database
				// work while it is 0. If no integer comes back, the cast throws and the failure is
				// reported below.
				m_jobID = (int)retParam.Value;
			}
			catch(System.SystemException e)
			{				
				m_caughtException = e;
				
				// A closed or absent connection means Open failed. Otherwise the failure came from
				// the farm lookup or the procedure call.
				if(null == m_connection || m_connection.State == ConnectionState.Closed)
				{				
					m_exceptionMsg = Resources.GetString("ErrorConnectingToDatabase")+"\n"+e.Message;
				}
				else
				{
					m_exceptionMsg = Resources.GetString("ErrorCreatingReportJob")+"\n"+e.Message;
				}
				
			
				m_report.LogError(m_exceptionMsg);
			}
		}
		/// <summary>
		/// Errors are ignored. On failure the connection stays open and the job id is kept.
		/// </summary>
		public void DeleteJob()
		{

			// Delete a jobId if we had one
			if(m_jobID != 0)
			{
				try
				{
					// Create the command object
					OleDbCommand Command = new OleDbCommand("ReportDeleteJob", m_connection);
					Command.CommandType = CommandType.StoredProcedure;

					// Setup jobId parameter
					OleDbParameter prm = Command.Parameters.Add("iJobID", OleDbType.Integer);
					prm.Direction = ParameterDirection.Input;
					prm.Value = m_jobID;
				
					// Execute the command and generate database error if necessary					
					Command.ExecuteScalar();
					
					// Close the connection
					m_connection.Close();
					m_connection = null;
					// Resetting the id makes a second call do nothing.
					m_jobID	= 0;
				}
				catch(System.SystemException)
				{
				}		
			}		
			else if(m_connection != null)
			{
				m_connection.Close();
				m_connection = null;
			}
		}
		/// <summary>
		/// Function to sent parameters to server and run the sql.
		/// </summary>
		/// <param name="farmName">Farm name</param>
		/// <param name="startTime">Report start date</param>
		/// <param name="endTime">Report end date</param>
		/// <param name="updateTime"> A datetime object to hold the last time the report data
		/// for this.farmName and selected servers was updated. This value can be used in charts
		/// for timestamping exported reports.</param>
		/// <param name="serverSel">Servers object</param>
		/// <param name="topN"> Top Servers to report </param>
		/// <param name="thresholdPercent"> Minimum CPU use for a process to be listed </param>
		/// <param name="showFolderContents">Should the report show the servers contained in the folder</param>
		/// <param name="resultDataSet"> DataSet object to add results </param>
		public void SendParametersAndRunSQL(string farmName, ref DateTime startTime, ref DateTime endTime, 
			ref DateTime updateTime, ObjectSelection serverSel, int topN, int thresholdPercent, 
			bool showFolderContents, DataSet resultDataSet)
		{
			String sqlStatement, dbTime1, dbTime2, sqlStatement2;
			sqlStatement = dbTime1 = dbTime2 = null;

			#region Validate Times
			// validate the times
			if((startTime > DateTime.Now))
			{
				// A start time in the future sets the message, so no query runs and the caller
				// gets only the error table.
				m_exceptionMsg = Resources.GetString("ErrorInvalidTimeSpan");
				m_report.LogWarning(m_exceptionMsg);
			}
			else
			{
				// Default the end time to now if no start time was provided or
				// the end time lies in the future.
				if(startTime == DateTime.MinValue || endTime > DateTime.Now)
				{
					// endTime is passed by reference, so the caller sees the adjusted value.
					endTime = DateTime.Now;
				}
				#endregion
			
				if( m_jobID != 0 )
				{
					try
					{	
						#region Send Parameters
						// Create parameter objects and start inserting
						OleDbParameter prm;
						OleDbCommand Command;
					
						try
						{
							// Create the command object
							Command = new OleDbCommand("ReportInsertParameter", m_connection);
							Command.CommandType = CommandType.StoredProcedure;
					
							// Setup jobId parameter
							prm = Command.Parameters.Add("iJobID", OleDbType.Integer);
							prm.Direction = ParameterDirection.Input;
							prm.Value = m_jobID;
					
							// Setup Parameter Id parameter
							prm = Command.Parameters.Add("iParamID", OleDbType.Integer);
							prm.Direction = ParameterDirection.Input;
							prm.Value = 1;    // Farm List Param
						
							// Setup grouping parameter
							prm = Command.Parameters.Add("iGrouping", OleDbType.Integer);
							prm.Direction = ParameterDirection.Input;
							prm.Value = 0;
						
							// Setup value parameter
							prm = Command.Parameters.Add("sValue", OleDbType.VarWChar, 1024);
							prm.Direction = ParameterDirection.Input;
							prm.Value = farmName;


							// Execute the command and generate database error if necessary
							Command.ExecuteScalar();
						
							// Clear and all parameters for next calls 
							Command.Parameters.Clear();
						
							// Setup jobId parameter
							prm = Command.Parameters.Add("iJobID", OleDbType.Integer);
							prm.Direction = ParameterDirection.Input;
							prm.Value = m_jobID;
					
							// Setup Parameter Id parameter
							prm = Command.Parameters.Add("iParamID", OleDbType.Integer);
							prm.Direction = ParameterDirection.Input;
							// The server list rows are keyed by job id and parameter id 4. The
							// report queries and GetLatestUpdateTimeForServers select servers
							// through exactly these rows, so they must be inserted first.
							prm.Value = 4;    // Server List Param
					
							// Setup grouping parameter
							prm = Command.Parameters.Add("iGrouping", OleDbType.Integer);
							prm.Direction = ParameterDirection.Input;
							prm.Value = 0;

							// Setup value parameter
							prm = Command.Parameters.Add("sValue", OleDbType.VarWChar, 1024);
							prm.Direction = ParameterDirection.Input;
						
							// Send list and do an insert
							SelectedObject[] Names = serverSel.FilteredSelection;
							// One command and parameter serve every name. An empty selection
							// inserts nothing, the queries then return no rows, and the no-data
							// warning follows.
							foreach( SelectedObject so in Names)
							{
								prm.Value = so.Name;
								Command.ExecuteScalar();
							}
						}
						catch(Exception e)
						{
							m_caughtException = e;
							m_exceptionMsg = Resources.GetString("ErrorAddingReportParams") +
								"\n"+e.Message;
					
							m_report.LogError(m_exceptionMsg);
							// The rethrow ends the method's work at the outer catch. The message
							// set here becomes the error table below.
							throw;
						}
						#endregion
					
						#region Get last server metrics update for servers
						try
						{
							updateTime = DBMSInfo.GetLatestUpdateTimeForServers(m_connection,
								4, 
								m_jobID, farmName);
						}
						catch(Exception e)
						{
							m_caughtException = e;
							m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") +
								"\n"+e.Message;
					
							m_report.LogError(m_exceptionMsg);
							throw;
						}
						#endregion
					
						#region Create SQL Statement and Datasets
						// The database type picks the SQL dialect and whether rows are trimmed
						// after the fill.
						DBMSInfo.DatabaseTypeEnum dbType = DBMSInfo.GetDatabaseType(m_connection);

						// Quote-escaped farm name for use inside the SQL text
						string sqlFarmName = (null == farmName) ? null : farmName.Replace("'", "''");

						// Formulate sql string
						switch(dbType)
						{
							// This form has no row limit. Only the first topN rows are kept after
							// the fill.
							case DBMSInfo.DatabaseTypeEnum.Oracle7:
							
								// Bounds are sent in UTC through TO_DATE with an explicit mask.
								dbTime1="TO_DATE('"+ReportFormatting.SQLDate(startTime.ToUniversalTime()) + "','YYYY-mM-dD hH24:mI:sS')";
								dbTime2="TO_DATE('"+ReportFormatting.SQLDate(endTime.ToUniversalTime()) + "','YYYY-mM-dD hH24:mI:sS')";

								sqlStatement = 
									@"
    SELECT
        FK_SERVERID,
        NETDOMAIN || '\' || server.VALUE SERVER,
        ROUND(AVG(MEANMETRICVALUE),3) AVERAGE_CPU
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
        METRICCOUNTER = '% Processor Time'
    AND
        FK_OBJECTID = PK_OBJECTID
    AND
        OBJECT = 'Processor'
    AND
        METRICUPDATETIME BETWEEN " + dbTime1 + @" AND " + dbTime2 + @"
    AND
        SERVERNAME = VALUE AND PARAMID = 4
    AND
        FK_JOBID = " + m_jobID + @"
    GROUP BY FK_SERVERID, NETDOMAIN, server.VALUE
    ORDER BY AVERAGE_CPU DESC
";
								// Lists processes whose run overlaps the report span: started
								// before the end and ended after the start. A null ENDTIME becomes
								// one day before the start, so such processes are never listed.
								// For a span of 10:00 to 12:00, a process from 09:00 to 10:30 is
								// listed and one from 08:00 to 09:30 is not. The threshold applies
								// to kernel plus user use.
								sqlStatement2 = 
									@"
    SELECT
        SDOMAIN.NETDOMAIN || '\' || SERVERNAME SERVERNAME,
        PROCESSNAME,
        UDOMAIN.NETDOMAIN || '\' || USERNAME USERNAME,
        ROUND((KERNELUSE+USERUSE), 3) AVERAGE_CPU,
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
        STARTTIME < " + dbTime2 + @"
    AND
        NVL(ENDTIME," + dbTime1 + @"-1) > " + dbTime1 + @"
    AND
        (KERNELUSE+USERUSE) >= " + thresholdPercent + @"
    ORDER BY AVERAGE_CPU DESC
";										
								break;
							// These types limit rows with ROWNUM on the ordered inline view, so
							// the first topN rows are the highest averages. ROUND is applied
							// outside, so ordering uses the unrounded averages.
							case DBMSInfo.DatabaseTypeEnum.Oracle8:
							case DBMSInfo.DatabaseTypeEnum.Oracle9:
								dbTime1="TO_DATE('"+ReportFormatting.SQLDate(startTime.ToUniversalTime()) + "','YYYY-mM-dD hH24:mI:sS')";
								dbTime2="TO_DATE('"+ReportFormatting.SQLDate(endTime.ToUniversalTime()) + "','YYYY-mM-dD hH24:mI:sS')";

								sqlStatement = @"
SELECT
    t1.FK_SERVERID FK_SERVERID,
    t1.SERVER SERVER,
    ROUND(t1.AVERAGE_CPU, 3) AVERAGE_CPU
FROM (
    SELECT
        FK_SERVERID,
        NETDOMAIN || '\' || server.VALUE SERVER,
        AVG(MEANMETRICVALUE) AVERAGE_CPU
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
        METRICCOUNTER = '% Processor Time'
    AND
        FK_OBJECTID = PK_OBJECTID
    AND
        OBJECT = 'Processor'
    AND
        METRICUPDATETIME BETWEEN " + dbTime1 + @" AND " + dbTime2 + @"
    AND
        SERVERNAME = VALUE AND PARAMID = 4
    AND
        FK_JOBID = " + m_jobID + @"
    GROUP BY FK_SERVERID, NETDOMAIN, server.VALUE
    ORDER BY AVERAGE_CPU DESC) t1
    WHERE
        ROWNUM <= " + topN + @"
";	
								sqlStatement2 = 
									@"
    SELECT
        SDOMAIN.NETDOMAIN || '\' || SERVERNAME SERVERNAME,
        PROCESSNAME,
        UDOMAIN.NETDOMAIN || '\' || USERNAME USERNAME,
        ROUND((KERNELUSE+USERUSE), 3) AVERAGE_CPU,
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
        STARTTIME < " + dbTime2 + @"
    AND
        NVL(ENDTIME," + dbTime1 + @"-1) > " + dbTime1 + @"
    AND
        (KERNELUSE+USERUSE) >= " + thresholdPercent + @"
    ORDER BY AVERAGE_CPU DESC
";	
								break;
						
							case DBMSInfo.DatabaseTypeEnum.SQLServer:
							default:
								// CONVERT(DATETIME, 0, 120) yields the SQL Server base date
								// 1900-01-01, so an unset start covers all data up to the end
								// time.
								if( startTime == DateTime.MinValue )
								{
									dbTime1 = "0";
								}
								else
								{
									dbTime1 	= "'"+ReportFormatting.SQLDate(startTime.ToUniversalTime()) + "'";
								}
								// TOP limits the rows inside the query, so no trimming follows for
								// SQL Server.
								sqlStatement=@"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID + @"
    SET @pStartTime = CONVERT(DATETIME," + dbTime1 + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'"+ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName = '" + sqlFarmName + @"'

    -- NOTE: GROUPING 0 MEANS INDIVIDUALLY SELECTED SERVERS
    SELECT
        TOP " + topN + @"
        FK_SERVERID,
        NETDOMAIN + '\' + server.VALUE SERVER,
        ROUND(AVG(MEANMETRICVALUE),3) AVERAGE_CPU
    FROM
        SDB_METRICS
            INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID
            INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
            INNER JOIN LU_NETDOMAIN ON LU_SERVER.FK_NETDOMAINID = PK_NETDOMAINID
            INNER JOIN LU_METRIC ON FK_METRICID = PK_METRICID
            INNER JOIN LU_METRICCOUNTER ON FK_METRICCOUNTERID = PK_METRICCOUNTERID
                AND METRICCOUNTER = '% Processor Time'
            INNER JOIN LU_OBJECT ON FK_OBJECTID = PK_OBJECTID
                AND OBJECT = 'Processor'
            INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
            INNER JOIN RPT_PARAMETERS server ON SERVERNAME = VALUE AND PARAMID = 4 AND FK_JOBID = @pk_JobId
    WHERE
        METRICUPDATETIME BETWEEN @pStartTime AND @pEndTime
    GROUP BY FK_SERVERID, NETDOMAIN, server.VALUE
    ORDER BY AVERAGE_CPU DESC
END";


								// sqlStatement2 is later used as a String.Format pattern with {0}
								// as the server id. It must contain no other braces, including in
								// the embedded farm name, or Format throws.
								sqlStatement2 = @"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @pkServerId INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID + @"
    SET @pkServerId = {0}
    SET @pStartTime = CONVERT(DATETIME," + dbTime1 + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'"+ReportFormatting.SQLDate(endTime.ToUniversalTime()) + @"', 120)
    SET @farmName = '" + sqlFarmName + @"'

    SELECT
        SDOMAIN.NETDOMAIN + '\' + SERVERNAME SERVERNAME,
        PROCESSNAME,
        UDOMAIN.NETDOMAIN + '\' + USERNAME USERNAME,
        ROUND((KERNELUSE+USERUSE), 3) AVERAGE_CPU,
        STARTTIME,
        ENDTIME
    FROM
        SDB_PROCESS
        INNER JOIN LU_SERVER ON FK_SERVERID = PK_SERVERID AND FK_SERVERID = @pkServerId
        INNER JOIN LU_SERVERNAME ON FK_SERVERNAMEID = PK_SERVERNAMEID
        INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = @farmName
        INNER JOIN LU_NETDOMAIN SDOMAIN ON LU_SERVER.FK_NETDOMAINID = SDOMAIN.PK_NETDOMAINID
        INNER JOIN LU_PROCESS ON FK_PROCESSID = PK_PROCESSID
        INNER JOIN LU_PROCESSNAME ON FK_PROCESSNAMEID = PK_PROCESSNAMEID
        INNER JOIN LU_USER ON FK_USERID = PK_USERID
        INNER JOIN LU_NETDOMAIN UDOMAIN ON LU_USER.FK_NETDOMAINID = UDOMAIN.PK_NETDOMAINID
    WHERE
        STARTTIME < @pEndTime
    AND
        ISNULL(ENDTIME,@pStartTime-1) > @pStartTime
    AND
        (KERNELUSE+USERUSE) >= " + thresholdPercent + @"
    ORDER BY AVERAGE_CPU DESC
END";
								break;

						}

						// Create Dataset and Adapter objects
						DataSet dataSet = new DataSet();
						OleDbDataAdapter adapter;
						#endregion
					
						#region Build initial DataSet
						// Fill the Dataset
						try
						{
							adapter = new OleDbDataAdapter(sqlStatement, m_connection);
							// A timeout of 0 lets the query wait without limit.
							adapter.SelectCommand.CommandTimeout = 0;
							adapter.Fill(dataSet, "AverageCpuUse");
						}
						catch(Exception e)
						{
							m_caughtException = e;
							m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery")+"\n"+e.Message;
					
							m_report.LogError(m_exceptionMsg);
							throw;
						}
						#endregion
					
						#region Populate display DataSet
						// Get instance of table
						DataTable resDataTableRaw = dataSet.Tables["AverageCpuUse"];

						if(resDataTableRaw.Rows.Count == 0)
						{
							// Setting the message also makes the end of the method replace all
							// results with the error table.
							m_exceptionMsg = Resources.GetString("ErrorNoDataToReport");
							m_report.LogWarning(m_exceptionMsg);
						}
						else
						{
							#region extraction of the TOP rows (since the Oracle query doesn't limit them)
							// Only the Oracle branch returns every server, so the table is trimmed
							// here.
							if(dbType == DBMSInfo.DatabaseTypeEnum.Oracle7)
							{
								// create the final datatable with only the number of rows required
								DataTable resDataTable = new DataTable("AverageCpuUse");
								// Column names and types match the query aliases, since ImportRow
								// copies values by column name.
								resDataTable.Columns.IndexOf(resDataTable.Columns.Add("FK_SERVERID", typeof(System.Int32)));
								resDataTable.Columns.IndexOf(resDataTable.Columns.Add("SERVER", typeof(System.String)));
								resDataTable.Columns.IndexOf(resDataTable.Columns.Add("AVERAGE_CPU", typeof(System.Double)));
								resultDataSet.Tables.Add(resDataTable);

								int notAddedCount = 0;
								foreach(DataRow r in resDataTableRaw.Rows)
								{
									resDataTable.ImportRow(r);
									// The counter is checked after the import. With topN 5, rows 0
									// to 4 are imported; with topN 0 or less, one row is still
									// imported.
									if(++notAddedCount >= topN)
									{
										break;
									}
								}
							}
							else
							{
								// A DataTable can belong to only one DataSet, so a copy is added
								// instead of the table owned by dataSet.
								resultDataSet.Tables.Add(resDataTableRaw.Copy());
							}
							#endregion

							// Add new column for process count
							int processCountIndex = resultDataSet.Tables["AverageCpuUse"].Columns.IndexOf( 
								resultDataSet.Tables["AverageCpuUse"].Columns.Add(
								"PROCESSCOUNT") );


							// Create the data table for the list of processes contributing
							// to CPU Usage
							DataTable dataTable = resultDataSet.Tables.Add("ServerProcesses");
							dataTable.Columns.IndexOf(dataTable.Columns.Add("SERVERNAME", 
								typeof(System.String)));
							dataTable.Columns.IndexOf(dataTable.Columns.Add("PROCESSNAME", 
								typeof(System.String)));
							dataTable.Columns.IndexOf(dataTable.Columns.Add("USERNAME", 
								typeof(System.String)));
							dataTable.Columns.IndexOf(dataTable.Columns.Add("AVERAGE_CPU", 
								typeof(System.Double)));
							int dataColumnIdStartTime = dataTable.Columns.IndexOf(dataTable.Columns.Add(
								"STARTTIME", typeof(System.String)));
							int dataColumnIdEndTime = dataTable.Columns.IndexOf(dataTable.Columns.Add(
								"ENDTIME", typeof(System.String)));

							//if the report start time was not specified, the start time should be set to
							//the earliest time for which data is available for the servers in the 
							//report
							DateTime earliestStatTime = DateTime.Now.ToUniversalTime();
					
							// Iterate through the result table
							foreach(DataRow row in resultDataSet.Tables["AverageCpuUse"].Rows)
							{	
								DataSet serverProcessesDataSet = new DataSet("TopProcessesPerServer");
							
								try
								{
									adapter = new OleDbDataAdapter(
										String.Format(sqlStatement2, row["FK_SERVERID"]), m_connection);
									adapter.SelectCommand.CommandTimeout = 0;
									adapter.Fill(serverProcessesDataSet, "ServerProcesses");
								}
								catch(Exception e)
								{
									m_caughtException = e;
									m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") +
											"\n"+e.Message;
									
									m_report.LogError(m_exceptionMsg);
									throw;
								}
						
								DataTable serverProcessesDataTable = serverProcessesDataSet.Tables["ServerProcesses"];
						
								// The count is the number of this server's processes at or above
								// the threshold.
								row[processCountIndex] = serverProcessesDataTable.Rows.Count;

								// Assign rows to all results table
								foreach(DataRow drow in serverProcessesDataTable.Rows)
								{
									// newdrow now refers to the same object as drow, so the time
									// conversions below write into the fetched row itself before
									// ImportRow copies it. The row created by NewRow is discarded.
									DataRow newdrow = dataTable.NewRow();
									newdrow = drow;

									// The column indexes come from dataTable but are applied to
									// the fetched row, so both must keep the query's column order,
									// with STARTTIME fifth and ENDTIME sixth. ENDTIME is never
									// null here because the query's NVL or ISNULL condition drops
									// rows without an end time.
									DateTime time = (DateTime)drow[dataColumnIdEndTime];
									newdrow[dataColumnIdEndTime] = time.ToLocalTime();

									// time holds the fetched start value, read before it is
									// overwritten, so it is compared with earliestStatTime in UTC.
									// ToLocalTime treats a database value of unspecified kind as
									// UTC.
									time = (DateTime)drow[dataColumnIdStartTime];
									newdrow[dataColumnIdStartTime] = time.ToLocalTime();
							
									dataTable.ImportRow(newdrow);

									//compare the process start time against the earliest
									//stat time that has been found so far
									if( earliestStatTime > time )
									{
										earliestStatTime = time;
									}
								}
							}

							// Marks the PROCESSCOUNT edits as unchanged.
							resultDataSet.Tables["AverageCpuUse"].AcceptChanges();

							//if user didn't enter a start date explicitly
							if(startTime == DateTime.MinValue)
							{
								// startTime is passed by reference. It becomes the earliest
								// fetched process start, or the current time if no processes were
								// fetched.
								startTime = earliestStatTime.ToLocalTime();
							}
						}
					
						if( showFolderContents )
						{
							FolderContents fc = new FolderContents(serverSel);
							DataTable tabFolderContents = fc.ProduceTable("FolderContents",
								"FolderName", "ServerNames");
					
							// Folder contents are added only when the table has rows.
							if( null != tabFolderContents && tabFolderContents.Rows.Count > 0 )
							{
								resultDataSet.Tables.Add(tabFolderContents);
							}
						}
						#endregion
					}
					catch(System.SystemException e)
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


			// check for error message
			if(null != m_exceptionMsg)
			{
				// null out tables so no information is really updated/generated.
				resultDataSet.Tables.Clear();

				// add error table
				DataTable errorTable = new DataTable("Error");
				// m_exceptionMsg is a field, so a message left by CreateJob or an earlier call
				// also leads here. All result tables are then replaced by this one.
				errorTable.Columns.Add("Text", Type.GetType("System.String"));
					
				DataRow errorData = errorTable.NewRow();

				// Add Exception message
				errorData["Text"] = m_exceptionMsg;
				errorTable.LoadDataRow(errorData.ItemArray, true);
				
				// Add Underlying Exception if there was one.
				if(null != m_caughtException)
				{
					// A second row carries the underlying exception text when there was one.
					errorData = errorTable.NewRow();
					errorData["Text"] = m_caughtException.Message;
					errorTable.LoadDataRow(errorData.ItemArray, true);
				}
					
				resultDataSet.Tables.Add(errorTable);
			}
		}
	}
}
