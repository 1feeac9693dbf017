using System;
using System.Data;
using System.Text;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace ServerSnapshot
{
    // gets the data from the report server
    internal class ReportData
    {
        // names of the various tables that will be created in the data set
        private const string Over5Percent = "Over5Percent";
        private const string UsersAndProcesses = "UsersAndProcesses";
        private const string Metrics = "Metrics";
        private const string Error = "Error";

        // name of referenced columns
        private const string TimeString = "TimeString";
        private const string Text = "Text";

        // reference back to the main report for logging and accessing configuration data
        private ServerSnapshot m_report;
        /// <summary>
        /// Built once in the constructor with a single Text column. It is added to the data set
        /// only when all three queries return no rows.
        /// </summary>
        private DataTable m_errorTable;
        private static System.Resources.ResourceManager Resources { get { return ServerSnapshot.Resources; } }

        public ReportData(ServerSnapshot report)
        {
            m_report = report;

            m_errorTable = new DataTable(Error);
            m_errorTable.Columns.Add(Text, typeof(string));
        }

        public void CollectData(DataSet ds, string server, DateTime utcTime, TimeSpan utcBias)
        {
            // gets data and puts it into the dataset
            // may make more than one WMI call to the RM server
            // if there is an error with the remote server (ie: no database, no access, etc) then it will log and error to report log file
            // if there is no data for the time period it will report it as "No data to report" in the dataset
            // if there are no errors and there is data it will create tables in the dataset:
            //      "Over5Percent" - processes and users reported during the slot when more than 5% of CPU was observer
            //      "UsersAndProcesses" - processes and users running at the time of the slot
            //      "Metrics" - metrics (counters) stored on the RM server database during the slot (as reported by RM licensing server)
            try
            {
                // On any failure the data set is cleared and the problem is only logged, so
                // callers get either query rows or no rows at all.
                using (QueryRMLocalDB queryObj =
                    new QueryRMLocalDB(server))
                {
                    // The emptiness check below reads each table by name, so all three queries
                    // must have run first.
                    Get5Percent(queryObj, ds, Over5Percent, utcTime);
                    GetUsersAndProcesses(queryObj, ds, UsersAndProcesses, utcTime);
                    GetMetrics(queryObj, ds, Metrics, utcTime, utcBias);

                    // Only when every table is empty is the result replaced by a single Error row.
                    // Renderers can then show the message instead of three empty sections.
                    if (ds.Tables[Over5Percent].Rows.Count == 0 &&
                        ds.Tables[UsersAndProcesses].Rows.Count == 0 &&
                        ds.Tables[Metrics].Rows.Count == 0)
                    {
                        // no data, make a special error table
                        ds.Clear();
                        // DataSet.Clear removes rows only, so the three emptied tables stay
                        // alongside the Error table.
                        ds.Tables.Add(m_errorTable);

                        DataRow newRow = m_errorTable.NewRow();                        
                        string noDataMsg = Resources.GetString("ErrorNoDataToReport");
                        newRow[Text] = noDataMsg;
                        m_errorTable.Rows.Add(newRow);

                        m_report.LogWarning(noDataMsg);
                    }
                }
            }
            catch (QueryRMLocalDB.QueryRMLocalDBException ex)
            {
                // make sure nothing is in the dataset
                ds.Clear();

                // The Clear above also removes rows only, so tables filled before the failure
                // remain with no rows.
                QueryRMLocalDB.QueryRMLocalDBException.Reason reason = ex.Cause;
                string message = "";

                switch (reason)
                {
                    case QueryRMLocalDB.QueryRMLocalDBException.Reason.AccessDenied:
                        message = string.Format(Resources.GetString("WmiErrAccessDenied"), server);
                        break;
                    case QueryRMLocalDB.QueryRMLocalDBException.Reason.COMError:
                        message = string.Format(Resources.GetString("WmiErrCOMError"), server);
                        break;
                    case QueryRMLocalDB.QueryRMLocalDBException.Reason.InvalidWMIVersion:
                        message = string.Format(Resources.GetString("WmiErrInvalidWMIVersion"), server);
                        break;
                    case QueryRMLocalDB.QueryRMLocalDBException.Reason.InvalidXMLReturned:
                        message = string.Format(Resources.GetString("WmiErrInvalidXML"), server);
                        break;
                    case QueryRMLocalDB.QueryRMLocalDBException.Reason.RemoteWMIError:
                        string remoteMsg;
                        // The remote code and message fill {1} and {2} of the resource text. The
                        // server name fills {0}.
                        long remoteError = ex.RemoteWMIErrorInfo(out remoteMsg);
                        message = string.Format(Resources.GetString("WmiErrRemoteWMIError"), server, remoteError, remoteMsg);
                        break;
                    case QueryRMLocalDB.QueryRMLocalDBException.Reason.ServerDown:
                        message = string.Format(Resources.GetString("WmiErrServerDown"), server);
                        break;
                    case QueryRMLocalDB.QueryRMLocalDBException.Reason.NotResourceManagerServer:
                        message = string.Format(Resources.GetString("NotRmServer"), server);
                        break;

                    default:
                        message = string.Format(Resources.GetString("WmiErrWmiError"), server);
                        break;
                }

                m_report.LogError(message);
            }
            catch (Exception ex)
            {
                ds.Clear();

                string message = Resources.GetString("ErrorExecutingReportQuery") + "\n" + ex.Message;

                m_report.LogError(string.Format(message, ex.Message));
            }

        }

        // executes the query for processes running over 5% CPU
        // at the specified time uses as a starting reference point is the UTC time specified so that it
        // takes into account any time zone differences between server and client
        // the next slot from this UTC is selected after removing any time zone biases
        private void Get5Percent(QueryRMLocalDB queryObj, DataSet ds, string tableName, DateTime utcTime)
        {
            // The # delimiters make this a date literal in the dialect used by the RM database,
            // the same dialect as DATEADD('s', ...) below.
            string utcSql = "#" + ReportFormatting.SQLDate(utcTime) + "#";

            // For each PID, the subquery finds the earliest sample within 70 seconds after
            // utcTime, and the outer query keeps only that sample, so each process appears once.
            // If utcTime is 10:00:00 and samples exist at 10:00:20 and 10:00:50, only 10:00:20 is
            // used. CPU is divided by 100.0, so a stored 1234 reports 12.34.
            string query = @"
SELECT
    LTRIM(RTRIM(USERDOMAIN))+'\'+LTRIM(RTRIM(USERNAME)) AS USER,
    LTRIM(RTRIM(PROCESSNAME)) AS PROCESS,
    LTRIM(RTRIM(PATH)) AS PATHNAME,
    LTRIM(RTRIM(VERSION)) AS VER,
    ph.CPU/100.0 AS CPU,
    ph.MEMORY
FROM
    PROCESS p,
    PROCESS_HISTORY ph
WHERE
    ph.PID=p.PID AND
    ph.TIMESTAMP BETWEEN [STARTTIME] AND [ENDTIME] AND
    ph.TIMESTAMP = (
        SELECT MIN(TIMESTAMP)
        FROM PROCESS_HISTORY
        WHERE TIMESTAMP BETWEEN " + utcSql +
" AND\r\n        DATEADD('s', 70, " + utcSql + ") AND\r\n" +
"        PID = ph.PID)\r\nORDER BY 1, 2";

            queryObj.ExecuteQuery(query, ds, tableName);
        }

        // executes the query for getting all the user-process tuples during that slot
        // at the specified time uses as a starting reference point is the UTC time specified so that it
        // takes into account any time zone differences between server and client
        // the next slot from this UTC is selected after removing any time zone biases
        private void GetUsersAndProcesses(QueryRMLocalDB queryObj, DataSet ds, string tableName, DateTime utcTime)
        {
            string utcSql = "#" + ReportFormatting.SQLDate(utcTime) + "#";

            // A process is listed when its lifetime spans utcTime, with STARTTIME <= t < ENDTIME.
            // A process ending exactly at t is excluded, and one starting exactly at t is
            // included.
            string query = @"
SELECT
    LTRIM(RTRIM(USERDOMAIN))+'\'+LTRIM(RTRIM(USERNAME)) AS USER,
    LTRIM(RTRIM(PROCESSNAME)) AS PROCESS,
    LTRIM(RTRIM(PATH)) AS PATHNAME,
    LTRIM(RTRIM(VERSION)) AS VER
FROM
    PROCESS
WHERE
    (STARTTIME <= (" + utcSql + ") AND\r\n" +
"    (" + utcSql + ") < ENDTIME)\r\nORDER BY 1,2";

            queryObj.ExecuteQuery(query, ds, tableName);
        }


 


        // executes the query for getting all the metrics
        // time is the time the report was generated (since this is relative to the live licensing server, and not historical data)
        private void GetMetrics(QueryRMLocalDB queryObj, DataSet ds, string tableName, DateTime utcTime, TimeSpan utcBias)
        {
            // need time to be 7.5 s before utcTime (second before) - reports are generated every 15 seconds
            // aggregation has to take the first 15 seconds, and not the second because counters may be out of
            // data but persist on the server. 0.5 milliseconds is to take acount of rounding errors 
            // 7.5 seconds is because timestamp to the millisecond is stored in database
            TimeSpan additionalTimeFilter = new TimeSpan(0, 0, 0, 7, 501);
            string fromTimeSql = "#" + ReportFormatting.SQLDate(utcTime - additionalTimeFilter) + "#";
            string toTimeSql = "#" + ReportFormatting.SQLDate(utcTime + additionalTimeFilter) + "#";

            // time is in UTC time, but need to know if the time column in the database is to be corrected
            // to get the correct time on the server
            // convert timezone bias from minutes to seconds (* 60); then seconds to days so that it can be subtracted from 
            // a query requesting a time
            string dayBiasAmount = String.Format("({0}/60.0/60.0/24.0)", Convert.ToInt64(utcBias.TotalSeconds));

            // Rows are ordered by object, counter and instance, with the newest server time first
            // within each instance.
            string query = @"
SELECT
    LTRIM(RTRIM(OBJECT)) AS OBJECTNAME,
    LTRIM(RTRIM(COUNTER)) AS COUNTERNAME,
    LTRIM(RTRIM(INSTANCE)) AS INSTANCENAME,
    ROUND(VALUE,2) AS METRICVALUE,
    TIME-" + dayBiasAmount + @" AS SERVERTIME
FROM METRICS
WHERE
    (TIME >= " + fromTimeSql + ") AND (TIME < " + toTimeSql + @")
ORDER BY 1, 2, 3, 5 DESC
";

            queryObj.ExecuteQuery(query, ds, tableName);

            // create a field that subtracts the utc time - used to sort by this order
            // created as a local time - but in reportLib it will be converted back as UTC
            // reason for this is sorting in crystal by a formula field creates problems
            DataTable dt = ds.Tables[tableName];
            // Added without a type, this is a string column, so each SERVERTIME value is stored as
            // text.
            dt.Columns.Add(TimeString);
            int tsColIndex = dt.Columns.IndexOf(TimeString);
            // The name must match the SERVERTIME alias in the query above. IndexOf returns -1 when
            // no column has that name.
            int timeColIndex = dt.Columns.IndexOf("SERVERTIME"); ;

            foreach (DataRow r in dt.Rows)
            {
                r[tsColIndex] = r[timeColIndex];
            }
        }
    }
}
