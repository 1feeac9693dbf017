/*
 * Builds a server-availability report from a summary database over OLE DB. A caller constructs a
 * Database with an encrypted connection string and the report object used for logging. It then
 * calls CreateJob to open the connection and register a job id, and SendParametersAndRunSQL to
 * store the selected server names under that id, read event rows and update times, and turn them
 * into per-server percentage rows and chart rows. DeleteJob last removes the job and closes the
 * connection. The open connection, the job id and the last error message are instance state shared
 * by these calls, and a zero job id makes the query step skip all database work.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;

using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using ObjectSelector = Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;

namespace ServerAvailability
{
	/// <summary>
	/// Holds one connection and one report job across CreateJob, SendParametersAndRunSQL and
	/// DeleteJob, which must be called in that order on the same instance.
	/// </summary>
	public class Database
	{
		private string m_connectionString;
		private DataSetReportType m_report;
		private OleDbConnection m_connection;
		private int m_jobID;

		/// <summary>
		/// The caught exception and message are set by failures and by the warnings in
		/// SendParametersAndRunSQL. A non-null m_exceptionMsg at the end of that method replaces
		/// the results with an "Error" table.
		/// </summary>
		private Exception m_caughtException;
		private string m_exceptionMsg;

		public Database(string connectionString, DataSetReportType report)
		{
			// The connection string is decrypted once here, and the plain string is kept for
			// CreateJob to open the connection.
			m_connectionString = DBMSInfo.DecryptConnectionString(connectionString);
			m_report = report;
		}

		/// <summary>
		/// Opens the connection and registers a job. When the farm check fails, an error is logged
		/// and m_jobID stays 0, so the query step does nothing and DeleteJob only closes the
		/// connection.
		/// </summary>
		public void CreateJob(string farm)
		{
			try
			{
				m_connection = new OleDbConnection(m_connectionString);
				m_connection.Open();

				string seasonDBName = null;
				// IsFarmInDB also fills seasonDBName through the ref argument, which only the
				// default error case below formats into its message.
				DBMSInfo.FarmInDB rc = DBMSInfo.IsFarmInDB(farm, m_connection, ref seasonDBName);
				if (rc != DBMSInfo.FarmInDB.Present)
				{
					switch (rc)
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
						default:
							string msg = Resources.GetString("ErrorFarmInDBFailed");
							m_report.LogError(string.Format(msg, seasonDBName));
							break;
					}

					return;
				}

				//gather the job parameters

				string user = System.Environment.UserName;
				string machineName = System.Environment.MachineName;
				int processID = System.Diagnostics.Process.GetCurrentProcess().Id;
				string reportName = Resources.GetString("ReportName");

				//call the stored procedure that creates a new report job entry in the database

				OleDbCommand cmd = new OleDbCommand("ReportCreateJob", m_connection);
				cmd.CommandType = CommandType.StoredProcedure;

				// OLE DB binds stored-procedure parameters by position, not by name, so the return
				// value and the inputs are added in the procedure's own order.
				OleDbParameter parm1 = cmd.Parameters.Add("RetVal", OleDbType.Integer);
				parm1.Direction = ParameterDirection.ReturnValue;

				OleDbParameter parm2 = cmd.Parameters.Add("sReportName", OleDbType.VarWChar, 256);
				parm2.Direction = ParameterDirection.Input;
				parm2.Value = reportName;

				OleDbParameter parm3 = cmd.Parameters.Add("sReportUser", OleDbType.VarWChar, 32);
				parm3.Direction = ParameterDirection.Input;
				parm3.Value = user;

				OleDbParameter parm4 = cmd.Parameters.Add("sReportCenter", OleDbType.VarWChar, 32);
				parm4.Direction = ParameterDirection.Input;
				parm4.Value = machineName;

				OleDbParameter parm5 = cmd.Parameters.Add("iProcessID", OleDbType.Integer);
				parm5.Direction = ParameterDirection.Input;
				parm5.Value = processID;

				OleDbParameter parm6 = cmd.Parameters.Add("dStartTime", OleDbType.DBTimeStamp);
				parm6.Direction = ParameterDirection.Input;
				// The job start time is stored in UTC, matching the UTC times used by the report
				// queries.
				parm6.Value = DateTime.UtcNow;

				// ExecuteScalar only runs the procedure. The new job id comes back through the
				// return-value parameter, not the scalar result.
				cmd.ExecuteScalar();

				// A nonzero id here is what lets SendParametersAndRunSQL and DeleteJob act on the
				// job.
				m_jobID = (int)parm1.Value;
			} 
			catch (SystemException exc) 
			{
				m_caughtException = exc;
				// If Open itself threw, the connection object exists but is still Closed, so that
				// case also gets the connecting message. Only a failure after opening gets the
				// job-creation message.
				if (m_connection == null || m_connection.State == ConnectionState.Closed)
				{
					m_exceptionMsg = Resources.GetString("ErrorConnectingToDatabase") + "\n" + exc.Message;
				} 
				else 
				{
					m_exceptionMsg = Resources.GetString("ErrorCreatingReportJob") + "\n" + exc.Message;
				}

				m_report.LogError(m_exceptionMsg);
			}
		}

		/// <summary>
		/// Deletes a job that exists. On success it closes the connection and clears the id. If
		/// the procedure throws, the id and connection are left as they were. With no job it only
		/// closes the connection.
		/// </summary>
		public void DeleteJob()
		{
			// The delete procedure is only called for a job that CreateJob registered, since a
			// zero id means no job row exists.
			if (m_jobID != 0)
			{
				try
				{
					//call the stored procedure to delete the job from the database

					OleDbCommand cmd = new OleDbCommand("ReportDeleteJob", m_connection);
					cmd.CommandType = CommandType.StoredProcedure;

					OleDbParameter parm1 = cmd.Parameters.Add("iJobID", OleDbType.Integer);
					parm1.Direction = ParameterDirection.Input;
					parm1.Value = m_jobID;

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
		/// Fills resultDataSet with a "Section1" table of per-server Up, Planned and Unplanned
		/// percentages and a "Chart" table of status segments, or with an "Error" table. The ref
		/// times are updated for the caller: localEndTime is clamped to now, an open localStartTime
		/// becomes the earliest event found, and localUpdateTime rises to the latest server update
		/// time seen. folderLookup maps a server name to the value put in the Folder column.
		/// </summary>
		public void SendParametersAndRunSQL(
			string farmName, 
			ref DateTime localStartTime, 
			ref DateTime localEndTime, 
			ref DateTime localUpdateTime, 
			ObjectSelector.ObjectSelection serverSelection,
			ServerAvailability.OrderByEnum orderBy,
			DataSet resultDataSet, 
			Hashtable folderLookup)
		{
			// A start in the future runs no query. Setting m_exceptionMsg is enough for the final
			// block to emit the error table.
			if (localStartTime > DateTime.Now)
			{
				m_exceptionMsg = Resources.GetString("ErrorInvalidTimeSpan");
				m_report.LogWarning(m_exceptionMsg);
			}
			else
			{
				// DateTime.MinValue as start means an open start. An end later than now, or any
				// end with an open start, is replaced by the current local time.
				if (localStartTime == DateTime.MinValue || localEndTime > DateTime.Now) 
					localEndTime = DateTime.Now;

				if (m_jobID != 0)
				{
					DateTime endTime = localEndTime.ToUniversalTime();
					DateTime updateTime = DateTime.MinValue;
					DateTime startTime;
					// The MinValue sentinel is kept unconverted so the later equality checks
					// against DateTime.MinValue still recognise an open start.
					if (localStartTime == DateTime.MinValue) 
						startTime = localStartTime ;
					else
						startTime = localStartTime.ToUniversalTime();

					try
					{
						ObjectSelector.SelectedObject[] selectedObjects = serverSelection.FilteredSelection;
						OleDbParameter parm;
						OleDbCommand cmd;

						try
						{
							//send each selected server name to the stored procedure to add it to the report parameters

							cmd = new OleDbCommand("ReportInsertParameter", m_connection);
							cmd.CommandType = CommandType.StoredProcedure;
							
							parm = cmd.Parameters.Add("iJobID", OleDbType.Integer);
							parm.Direction = ParameterDirection.Input;
							parm.Value = m_jobID;
							
							parm = cmd.Parameters.Add("iParamID", OleDbType.Integer);
							parm.Direction = ParameterDirection.Input;
							// Parameter id 4 is the same value both event queries filter
							// RPT_PARAMETERS on, which ties these inserted names to this job's
							// query.
							parm.Value = 4;
							
							parm = cmd.Parameters.Add("iGrouping", OleDbType.Integer);
							parm.Direction = ParameterDirection.Input;
							parm.Value = 1;
							
							parm = cmd.Parameters.Add("sValue", OleDbType.VarWChar, 1024); 
							parm.Direction = ParameterDirection.Input; 
							foreach (ObjectSelector.SelectedObject obj in selectedObjects)
							{
								parm.Value = obj.Name; 
								cmd.ExecuteScalar();
							}
						} 
						catch (Exception exc)
						{
							m_caughtException = exc; 
							m_exceptionMsg = Resources.GetString("ErrorAddingReportParams") + "\n" + exc.Message;
							m_report.LogError(m_exceptionMsg);

							// The rethrow lands in the outer catch, which sees m_exceptionMsg
							// already set and does not log a second time.
							throw;
						}

						//Run the queries that fetch the event log and the update times of the selected servers.

						string sqlQuery;
						string sqlUpdateQuery;

						switch (DBMSInfo.GetDatabaseType(m_connection))
						{
							case DBMSInfo.DatabaseTypeEnum.Oracle7:
							case DBMSInfo.DatabaseTypeEnum.Oracle8:
							case DBMSInfo.DatabaseTypeEnum.Oracle9:
							{
								// Dates are spliced into the SQL as literal text through
								// ReportFormatting.SQLDate. Only the farm name is passed as a
								// bound parameter.
								string startTimeSQL = "TO_DATE('" + ReportFormatting.SQLDate(startTime) + "','YYYY-mM-dD hH24:mI:sS')";
								string endTimeSQL = "TO_DATE('" + ReportFormatting.SQLDate(endTime) + "','YYYY-mM-dD hH24:mI:sS')";

								// The window takes events with start < EVENTTIME <= end, plus, for
								// each server, the latest event at or before start. That extra
								// event gives each server's state when the window opens. Rows are
								// ordered by server then time, and both loops below depend on that
								// order.
								sqlQuery = @"
    SELECT
        SERVERNAME,
        EVENTCODE,
        EVENTTIME
    FROM
        SDB_EVENTLOG main,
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
            EVENTTIME > " + startTimeSQL + @" AND EVENTTIME <= " + endTimeSQL + @"
        OR
            EVENTTIME = (
                        SELECT MAX(EVENTTIME)
                        FROM
                            SDB_EVENTLOG a
                        WHERE
                            main.FK_SERVERID = a.FK_SERVERID
                        AND
                            EVENTTIME <= " + startTimeSQL + @"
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
								// Returns every server of the farm with its update times, newest
								// first within a server. A Select on a server name therefore
								// yields its latest update time as rows[0].
								sqlUpdateQuery = @"
SELECT
    SERVERNAME,
    UPDATETIME
FROM
    LU_SERVER
		JOIN LU_SERVERNAME ON PK_SERVERNAMEID = FK_SERVERNAMEID
		JOIN LU_FARMNAME ON PK_FARMNAMEID = FK_FARMNAMEID AND FARMNAME = ?
ORDER BY SERVERNAME, UPDATETIME DESC
";
								break;
							}
							default:
							{
								string startTimeSQL;
								// For an open start the default branch converts the literal 0
								// instead of a date string, so the lower bound is the earliest
								// date the server can represent.
								if (startTime == DateTime.MinValue) 
									startTimeSQL = "0";
								else
									startTimeSQL = "'" + ReportFormatting.SQLDate(startTime) + "'";

								sqlQuery = @"
BEGIN
DECLARE
    @pk_JobId   INTEGER,
    @pStartTime DATETIME,
    @pEndTime   DATETIME,
    @farmName   NVARCHAR(255)

    SET @pk_JobId = " + m_jobID + @"
    SET @pStartTime = CONVERT(DATETIME," + startTimeSQL + @", 120)
    SET @pEndTime   = CONVERT(DATETIME,'" + ReportFormatting.SQLDate(endTime) + @"', 120)
    SET @farmName = ?

    SELECT
        SERVERNAME,
        EVENTCODE,
        EVENTTIME
    FROM
        SDB_EVENTLOG main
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
                        main.FK_SERVERID = a.FK_SERVERID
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
								
								sqlUpdateQuery = @"
SELECT
    SERVERNAME,
    UPDATETIME
FROM
    LU_SERVER 
		INNER JOIN LU_SERVERNAME ON PK_SERVERNAMEID = FK_SERVERNAMEID
		INNER JOIN LU_FARMNAME ON FK_FARMNAMEID = PK_FARMNAMEID AND FARMNAME = ?
ORDER BY SERVERNAME, UPDATETIME DESC
";
								break;
							}
						}

						DataSet queryResultDataSet = new DataSet();

						try
						{ 
							OleDbDataAdapter cmdSA = new OleDbDataAdapter(sqlQuery, m_connection);
							// A CommandTimeout of 0 lets the event query run with no time limit.
							cmdSA.SelectCommand.CommandTimeout = 0;
							OleDbParameter farmParm = cmdSA.SelectCommand.Parameters.Add("farmName", OleDbType.VarWChar, 255);
							farmParm.Value = farmName ?? string.Empty;
							cmdSA.Fill(queryResultDataSet, "Server Availability");
							// The second fill reuses the same adapter command and its farm-name
							// parameter, which binds to the single ? in the update query.
							cmdSA.SelectCommand.CommandText = sqlUpdateQuery;
							cmdSA.Fill(queryResultDataSet, "Server Update Times");
						} 
						catch (Exception exc) 
						{
							m_caughtException = exc;
							m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + exc.Message;
							m_report.LogError(m_exceptionMsg);
							throw;
						}

						DataTable serverRecords = queryResultDataSet.Tables["Server Availability"];

						//Change the localStartTime to the earliest event time if localStartTime is not specified.

						if (startTime == DateTime.MinValue) 
						{
							string filter = "EVENTTIME ASC";
							DataRow[] rows = serverRecords.Select(null, filter);
							if (rows.Length > 0)
							{
								startTime = (DateTime)rows[0]["EVENTTIME"];
								localStartTime = startTime.ToLocalTime();
							}
						}

						DataTable serverUpdateTimes = queryResultDataSet.Tables["Server Update Times"];
						int updateColumnIndex = serverUpdateTimes.Columns.IndexOf("UPDATETIME");
						int nameFieldIndex = serverUpdateTimes.Columns.IndexOf("SERVERNAME");

						DataRow prevData = null;
						Hashtable eventsToRemove = new Hashtable();

						// Ignore events of a server which occur within 90 seconds of a related event of the same server.
						TimeSpan timeThreshold = new TimeSpan(0, 1, 30);
						foreach (DataRow nextData in serverRecords.Rows)
						{
							DateTime eventTime = (DateTime) nextData["EVENTTIME"];
							nextData["EVENTTIME"] = eventTime;

							// Comparing only with the preceding row works because the rows arrive
							// sorted by server and time.
							if (prevData != null && nextData["SERVERNAME"].Equals(prevData["SERVERNAME"]))
							{
								string nextCode = nextData["EVENTCODE"].ToString();

								if (nextCode.Equals("0")) 
								{
									string prevCode = prevData["EVENTCODE"].ToString();

									// A code 0 row that follows a 3, 4 or 0 row of the same server
									// within the threshold is the one dropped.
									if (prevCode.Equals("3") || prevCode.Equals("4") || prevCode.Equals("0"))
									{
										DateTime prevTime = (DateTime) prevData["EVENTTIME"];
										if (eventTime - prevTime < timeThreshold)
											eventsToRemove[nextData] = nextData;
									}
								}
								else if (nextCode.Equals("3") || nextCode.Equals("4"))
								{
									// When a 3 or 4 follows a 0 within the threshold, the earlier
									// code 0 row is dropped instead.
									if (prevData["EVENTCODE"].ToString().Equals("0"))
									{
										DateTime prevTime = (DateTime) prevData["EVENTTIME"];
										if (eventTime - prevTime < timeThreshold)
											eventsToRemove[prevData] = prevData;
									}
								}
							}

							prevData = nextData;
						}

						// Rows are removed only after the scan, since removing from Rows while
						// enumerating it would throw. Keying the Hashtable by row means a row
						// marked twice is removed once.
						foreach (Object removeThisData in eventsToRemove.Keys)
						{
							DataRow removeThisRow = removeThisData as DataRow;
							serverRecords.Rows.Remove(removeThisRow);
						}

						eventsToRemove = null;

						// An empty table after filtering logs a warning. The set message then
						// makes the final block replace the results with the error table.
						if (serverRecords.Rows.Count == 0)
						{
							m_exceptionMsg = Resources.GetString("ErrorNoDataToReport");
							m_report.LogWarning(m_exceptionMsg);
						}
						else
						{
							DataTable responseTable;
							{
								responseTable = new DataTable("Section1");
								// The SortedList orders the finished per-server rows by the
								// comparer built from orderBy. That order later decides the output
								// order of both tables.
								ServerAvailabilityComparer rowComparer = new ServerAvailabilityComparer(orderBy);
								SortedList sortedList = new SortedList(rowComparer);
								responseTable.Columns.Add("ServerName",   typeof(string));
								responseTable.Columns.Add("Folder",       typeof(string));
								responseTable.Columns.Add("Up",           typeof(double));
								responseTable.Columns.Add("Planned",      typeof(double));
								responseTable.Columns.Add("Unplanned",    typeof(double));

								TimeSpan workingServerHours   = TimeSpan.Zero;
								TimeSpan plannedDownHours     = TimeSpan.Zero;
								TimeSpan unplannedDownHours   = TimeSpan.Zero;
								double   percentUpTime        = 0;
								double   percentPlannedDown   = 0;
								double   percentUnplannedDown = 0;
								// planned chooses between planned and unplanned down time.
								// tracking routes time into excludedDownHours, which the
								// percentages count together with working time.
								bool     planned              = false;
								bool     tracking             = false;

								// totalTimePossible is recomputed for each server as the span from
								// its first counted time to the earlier of its update time and the
								// end.
								TimeSpan totalTimePossible     = endTime - startTime;
								string   lastServer            = null;
								string   lastCode              = null;
								DateTime lastTime              = startTime;
								string   currentCode           = null;
								string   currentServer         = null;
								DateTime currentCalculatedTime = startTime;
								TimeSpan excludedDownHours     = TimeSpan.Zero;
								DateTime endOfFileTime         = endTime;
								DateTime updateTimestamp       = DateTime.MinValue;
								// chartDataTable maps each server name to the list of chart rows
								// built for it.
								Hashtable chartDataTable       = new Hashtable();
								ArrayList arrayList            = new ArrayList();


								// Each tempChart row marks the start of a segment with status 0
								// for working time, 1 for planned down, 2 for unplanned down, or 3
								// for a server's end marker.
								DataTable tempChartTable = new DataTable("tempChart");
								int tempChartTable_serverNameIndex = tempChartTable.Columns.IndexOf(tempChartTable.Columns.Add("ServerName", typeof(string)));
								int tempChartTable_eventTimeIndex = tempChartTable.Columns.IndexOf(tempChartTable.Columns.Add("EventTime", typeof(DateTime)));
								int tempChartTable_statusIndex = tempChartTable.Columns.IndexOf(tempChartTable.Columns.Add("Status", typeof(Int16)));

								// Each event closes the segment running from currentCalculatedTime
								// to the event's time. That span is credited according to
								// currentCode, the code in effect during it, and then the event's
								// code becomes current.
								foreach (DataRow rowData in serverRecords.Rows)
								{
									lastTime = (DateTime)rowData["EVENTTIME"];
									lastCode = rowData["EVENTCODE"].ToString();
									lastServer = rowData["SERVERNAME"].ToString();

									// The first row sets up the first server. An event at or
									// before the start is clamped to the start and sets the
									// initial state from its code; a later event starts tracking
									// at its own time.
									if (currentServer == null)
									{
										// check if we are in range
										if (lastTime <= startTime)
										{
											lastTime = startTime;

											switch (lastCode)
											{
												case "1":
												case "3":
												case "4":
													tracking = false;
													planned = true;
													break;
												default:
													tracking = true;
													planned = false;
													break;
											}
										}
										else
										{
											tracking = true;
											currentCalculatedTime = lastTime;
										}

										currentServer = lastServer; 
										currentCode = lastCode;

										// find report update time
										string expression = "SERVERNAME='" + lastServer.Replace("'", "''") + "'";
										DataRow[] rows = serverUpdateTimes.Select(expression);
										// rows[0] is the server's latest update time, given the
										// DESC ordering of the update query.
										updateTimestamp = (DateTime)rows[0][updateColumnIndex];
										if (updateTimestamp > updateTime)
										{
											updateTime = updateTimestamp;
											localUpdateTime = updateTime.ToLocalTime();
										}

										// Example: end 10:00, update time 12:00, first time 08:00
										// gives 2 hours possible. With update time 09:00 it would
										// give 1 hour.
										if (updateTimestamp > endTime) 
											totalTimePossible = endTime - lastTime;
										else
											totalTimePossible = updateTimestamp - lastTime;
                            
										if (updateTimestamp < startTime)
											currentCalculatedTime = updateTimestamp;
									}
									else
									{
										if (currentServer.Equals(lastServer))
										{
											// Events later than the server's update time are
											// skipped and do not move the segment start.
											if (updateTimestamp >= lastTime)
											{ 
												// An event before the window is clamped to the
												// start, so only time inside the window is credited.
												if (lastTime < startTime)
												{
													lastTime = startTime;
													tracking = false;

													switch (lastCode)
													{
														case "1":
														case "2":
														case "3":
														case "4":
															planned = true;
															break;
														default:
															tracking = true;
															planned = false;
															break;
													}
												}

												switch (currentCode)
												{
													case "1":
													{
													    // Code 1 segments count as working time and add a
													    // status 0 chart segment.
													    workingServerHours += lastTime - currentCalculatedTime;
														
														DataRow newRow = tempChartTable.NewRow();
														newRow[tempChartTable_serverNameIndex] = currentServer;  
														newRow[tempChartTable_eventTimeIndex] = currentCalculatedTime;  
														newRow[tempChartTable_statusIndex] = (System.Int16)0;  
														tempChartTable.Rows.Add(newRow);

														planned = false;
														tracking = false;
													}
													break;
													case "0":
													case "2":
													{
														// A code 0 or 2 segment while tracking goes into
														// excludedDownHours and adds no chart row. Otherwise
														// it counts as planned or unplanned down time by the
														// planned flag.
														if (tracking) 
															excludedDownHours += lastTime - currentCalculatedTime;
														else
														{
															DataRow newRow = tempChartTable.NewRow();
															newRow[tempChartTable_serverNameIndex] = currentServer;  
															newRow[tempChartTable_eventTimeIndex] = currentCalculatedTime;  
															if (planned) 
															{
																plannedDownHours += lastTime - currentCalculatedTime;
																newRow[tempChartTable_statusIndex] = (System.Int16)1;  
															} 
															else 
															{
																unplannedDownHours += lastTime - currentCalculatedTime;
																newRow[tempChartTable_statusIndex] = (System.Int16)2;  
															}
															tempChartTable.Rows.Add(newRow);
														}
													}
													break;
													case "3":
													case "4":
													{
														// Code 3 or 4 marks what follows as planned. A
														// tracked span before it is excluded, and tracking
														// stops.
														planned = true;
														if (tracking)
														{
															excludedDownHours += lastTime - currentCalculatedTime;
															tracking = false;
														}
														else
															plannedDownHours += lastTime - currentCalculatedTime;

														DataRow newRow = tempChartTable.NewRow();
														newRow[tempChartTable_serverNameIndex] = currentServer;  
														newRow[tempChartTable_eventTimeIndex] = currentCalculatedTime;  
														newRow[tempChartTable_statusIndex] = (System.Int16) 1;  
														tempChartTable.Rows.Add(newRow);
													}
													break;
													default:
														break;
												}

												currentServer = lastServer;
												currentCode = lastCode;
												currentCalculatedTime = lastTime;
											}
										}
										else // new server encountered
										{
											// Reaching a new server closes the previous one. Its
											// last segment runs to the earlier of its update time
											// and the end.
											endOfFileTime = updateTimestamp;
											if (endTime < updateTimestamp) 
												endOfFileTime = endTime;

											switch (currentCode)
											{
												case "1":
													{
														tracking = false;
														workingServerHours += endOfFileTime - currentCalculatedTime;

														if (currentCalculatedTime < endOfFileTime) 
														{
															DataRow newRow = tempChartTable.NewRow();
															newRow[tempChartTable_serverNameIndex] = currentServer;  
															newRow[tempChartTable_eventTimeIndex] = currentCalculatedTime;  
															newRow[tempChartTable_statusIndex] = (System.Int16) 0;  
															tempChartTable.Rows.Add(newRow);
														}
													}
													break;
												case "0":
												case "2":
													{
														if (tracking)
															excludedDownHours += endOfFileTime - currentCalculatedTime;
														else
														{
															DataRow newRow = tempChartTable.NewRow();
															newRow[tempChartTable_serverNameIndex] = currentServer;  
															newRow[tempChartTable_eventTimeIndex] = currentCalculatedTime;  
															if (planned)
															{
																plannedDownHours += endOfFileTime - currentCalculatedTime;
																newRow[tempChartTable_statusIndex] = (System.Int16) 1;  
															}
															else
															{
																unplannedDownHours += endOfFileTime - currentCalculatedTime;
																newRow[tempChartTable_statusIndex] = (System.Int16) 2;  
															}
															tempChartTable.Rows.Add(newRow);
														}
													}
													break;
												case "3":
												case "4":
													{
														plannedDownHours += endOfFileTime - currentCalculatedTime;

														DataRow newRow = tempChartTable.NewRow();
														newRow[tempChartTable_serverNameIndex] = currentServer;  
														newRow[tempChartTable_eventTimeIndex] = currentCalculatedTime;  
														newRow[tempChartTable_statusIndex] = (System.Int16) 1;  
														tempChartTable.Rows.Add(newRow);
													}
													break;
												default:
													break;
											}

											// Status 3 marks where the server's chart data stops.
											DataRow endRow = tempChartTable.NewRow();
											endRow[tempChartTable_serverNameIndex] = currentServer;  
											endRow[tempChartTable_eventTimeIndex] = endOfFileTime;  
											endRow[tempChartTable_statusIndex] = (System.Int16) 3;  
											tempChartTable.Rows.Add(endRow);

											// The division is skipped for a zero span. Example: 8
											// h working plus 1 h excluded out of 10 h possible
											// gives Up 90.
											if (totalTimePossible.TotalMilliseconds != 0)
											{
												percentUpTime        = ((workingServerHours.TotalMilliseconds + excludedDownHours.TotalMilliseconds) / totalTimePossible.TotalMilliseconds) * 100;
												percentPlannedDown   = (plannedDownHours.TotalMilliseconds                                    / totalTimePossible.TotalMilliseconds) * 100;
												percentUnplannedDown = (unplannedDownHours.TotalMilliseconds                                  / totalTimePossible.TotalMilliseconds) * 100;
											}

											DataRow newRow3 = responseTable.NewRow();
											newRow3["ServerName"] = currentServer;
											newRow3["Folder"] = folderLookup[currentServer];
											newRow3["Up"] = percentUpTime;
											newRow3["Planned"] = percentPlannedDown;
											newRow3["Unplanned"] = percentUnplannedDown;
											// SortedList.Add throws ArgumentException if the
											// comparer reports a row equal to one already added.
											sortedList.Add(newRow3, newRow3);

											workingServerHours = TimeSpan.Zero;
											plannedDownHours = TimeSpan.Zero;
											unplannedDownHours = TimeSpan.Zero;
											excludedDownHours = TimeSpan.Zero;
											// The new server's first event gets the same
											// start-of-window treatment as the first server's,
											// except that only codes 0 and 2 keep tracking on.
											if (lastTime <= startTime)
											{
												lastTime = startTime;
												if (lastCode == "0" || lastCode == "2") 
													tracking = true;
												else 
													tracking = false;
											}
											else
											{
												tracking = true;
											}

											currentServer = lastServer;
											currentCode = lastCode;

											string expression = "SERVERNAME='" + lastServer.Replace("'", "''") + "'";
											DataRow[] rows = serverUpdateTimes.Select(expression);
											updateTimestamp = (DateTime)rows[0][updateColumnIndex];

											// The segment start is the earlier of the event time
											// and the server's update time, so no time after the
											// update is credited.
											if (lastTime < updateTimestamp)
												currentCalculatedTime = lastTime;
											else
												currentCalculatedTime = updateTimestamp;

											if (updateTimestamp > updateTime) 
											{
												updateTime = updateTimestamp;
												localUpdateTime = updateTime.ToLocalTime();
											}

											if (updateTimestamp > endTime) 
												totalTimePossible = endTime - lastTime;
											else
												totalTimePossible = updateTimestamp - lastTime;

											if (lastCode == "3" || lastCode == "4") 
												planned = true;
											else 
												planned = false;
										}
									}
								}

								// After the loop the last server is still open and is closed here
								// the same way. A segment is only credited when its start is
								// before the update time.
								endOfFileTime = updateTimestamp;
								if (updateTimestamp > endTime) 
									endOfFileTime = endTime;

								if (currentCalculatedTime < updateTimestamp)
								{
									DataRow newRow4 = tempChartTable.NewRow();
									newRow4[tempChartTable_serverNameIndex] = currentServer;  
									newRow4[tempChartTable_eventTimeIndex] = currentCalculatedTime;  

									// The per-code handling here differs from the loop: code 3
									// uses the planned flag, while code 4 is always planned.
									switch (currentCode)
									{
										case "0":
											if (tracking) 
												excludedDownHours += endOfFileTime - currentCalculatedTime;
											else
											{
												if (planned)
												{
													plannedDownHours += endOfFileTime - currentCalculatedTime;
													newRow4[tempChartTable_statusIndex] = (System.Int16) 1;  
												}
												else
												{
													unplannedDownHours += endOfFileTime - currentCalculatedTime;
													newRow4[tempChartTable_statusIndex] = (System.Int16) 2;  
												}
												tempChartTable.Rows.Add(newRow4);
											}
											break;
										case "1":
											workingServerHours += endOfFileTime - currentCalculatedTime;
											newRow4[tempChartTable_statusIndex] = (System.Int16) 0;  
											tempChartTable.Rows.Add(newRow4);
											break;
										case "2":
											if (tracking)
											{
												excludedDownHours += endOfFileTime - currentCalculatedTime;
												tracking = false;
											}
											else
											{
												if (planned)
												{
													plannedDownHours += endOfFileTime - currentCalculatedTime;
													newRow4[tempChartTable_statusIndex] = (System.Int16) 1;  
												}
												else
												{
													unplannedDownHours += endOfFileTime - currentCalculatedTime;
													newRow4[tempChartTable_statusIndex] = (System.Int16) 2;  
												}
												tempChartTable.Rows.Add(newRow4);
											}
											break;
										case "3":
											if (planned)
											{
												plannedDownHours += endOfFileTime - currentCalculatedTime;
												newRow4[tempChartTable_statusIndex] = (System.Int16) 1;  
											}
											else
											{
												unplannedDownHours += endOfFileTime - currentCalculatedTime;
												newRow4[tempChartTable_statusIndex] = (System.Int16) 2;  
											}
											tempChartTable.Rows.Add(newRow4);
											break;
										case "4":
											{
												plannedDownHours += endOfFileTime - currentCalculatedTime;
												newRow4[tempChartTable_statusIndex] = (System.Int16) 1;  
												tempChartTable.Rows.Add(newRow4);
											}
											break;
										default:
											break;
									}
								}


								// The end marker is added for the last server whether or not a
								// segment was credited.
								DataRow newRow5 = tempChartTable.NewRow();
								newRow5[tempChartTable_serverNameIndex] = currentServer;  
								newRow5[tempChartTable_eventTimeIndex] = endOfFileTime;  
								newRow5[tempChartTable_statusIndex] = (System.Int16) 3;  
								tempChartTable.Rows.Add(newRow5);

								if (totalTimePossible.TotalMilliseconds != 0)
								{
									percentUpTime = ((workingServerHours.TotalMilliseconds + excludedDownHours.TotalMilliseconds) / totalTimePossible.TotalMilliseconds) * 100;
									percentPlannedDown = (plannedDownHours.TotalMilliseconds / totalTimePossible.TotalMilliseconds) * 100;
									percentUnplannedDown = (unplannedDownHours.TotalMilliseconds / totalTimePossible.TotalMilliseconds) * 100;
								}

								DataRow newRow6 = responseTable.NewRow();
								newRow6["ServerName"] = currentServer;
								newRow6["Folder"] = folderLookup[currentServer];
								newRow6["Up"] = percentUpTime;
								newRow6["Planned"] = percentPlannedDown;
								newRow6["Unplanned"] = percentUnplannedDown;
								sortedList.Add(newRow6, newRow6);


								// The chart keeps the tempChart status in EventCode and adds the
								// server's availability percentage to every row.
								DataTable chartTable = new DataTable("Chart");
								chartTable.Columns.Add("ServerName", typeof(string));
								chartTable.Columns.Add("EventCode", typeof(System.Int16));
								chartTable.Columns.Add("EventTime", typeof(DateTime));
								chartTable.Columns.Add("EventTimeCSV", typeof(String));
								chartTable.Columns.Add("PercentAvailable", typeof(double));

								currentServer = null;
								lastServer = null;
								double availablePercentage = 0;
								int records = serverRecords.Rows.Count;
								foreach (DataRow row in tempChartTable.Rows) 
								{
									lastServer = row["ServerName"].ToString();
									// Each server's rows are contiguous because tempChart rows
									// were appended in server order. Hashtable.Add would throw if
									// a server name came back in a later run.
									if (currentServer == null || currentServer != lastServer)
									{
										arrayList = new ArrayList();
										chartDataTable.Add(lastServer, arrayList);

										foreach (DataRow row2 in sortedList.GetValueList()) 
										{
											if (row2["ServerName"].ToString() == lastServer) 
											{
												// PercentAvailable is Up plus Planned, taken from
												// the server's row in the sorted list.
												availablePercentage = Convert.ToDouble(row2["Up"]) + Convert.ToDouble(row2["Planned"]);
												break;
											}
										}

										currentServer = lastServer;
									}

									DataRow newRow = chartTable.NewRow();
									newRow["ServerName"] = row["ServerName"];
									newRow["EventCode"] = row["Status"];
									// Segment times are held in UTC and are converted to local
									// time for display.
									newRow["EventTime"] = ((DateTime)row["EventTime"]).ToLocalTime();
									newRow["EventTimeCSV"] = ((DateTime)row["EventTime"]).ToLocalTime();
									newRow["PercentAvailable"] = availablePercentage;
									arrayList.Add(newRow);

									records--;
								}

								// Both output tables follow the sorted order: each server's
								// summary row is followed by its chart rows.
								foreach (DataRow row3 in sortedList.GetValueList())
								{
									// The sorted rows were made with NewRow but never added.
									// LoadDataRow appends a copy of their values, since the table
									// has no primary key.
									responseTable.LoadDataRow(row3.ItemArray, true);

									arrayList = (ArrayList)chartDataTable[row3["ServerName"]];
									foreach (DataRow row4 in arrayList)
									{
										chartTable.LoadDataRow(row4.ItemArray, true);
									}
								}

								resultDataSet.Tables.Add(responseTable);
								resultDataSet.Tables.Add(chartTable);
							}
						}
					} 
					catch (SystemException exc)
					{
						// A message already set means the failure was logged where it happened, so
						// it is not logged again.
						if (m_exceptionMsg == null)
						{
							m_caughtException = exc;
							m_exceptionMsg = Resources.GetString("ErrorExecutingReportQuery") + "\n" + exc.Message;
							m_report.LogError(m_exceptionMsg);
						}
					}
				}
			}
			if (m_exceptionMsg != null)
			{
				// Any error or warning message discards the partial results and leaves only the
				// "Error" table.
				resultDataSet.Tables.Clear();
				DataTable errorTable = new DataTable("Error");
				errorTable.Columns.Add("Text", System.Type.GetType("System.String"));
				DataRow newRow = errorTable.NewRow();
				newRow["Text"] = m_exceptionMsg;
				errorTable.LoadDataRow(newRow.ItemArray, true);
				// When an exception was caught, a second row carries its raw message after the
				// formatted one.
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
