/*
 * Polls every enabled license server listed in the database through LSMHelper.GetLicenseInfo and
 * saves one usage snapshot row per returned license, followed by the server's last poll time and
 * duration. Failed polls and polls that return no licenses are instead stored as an error code and
 * description on the server, written to the message table and, for failures, optionally mailed.
 * PollLicenseServers runs the whole pass and returns a log whose entries are separated by '|'.
 * ConnectionString has to be set first, because its setter hands the value to the shared DBHelper
 * and the mail switch is read through DBConfig with the same string. Any exception inside the pass
 * stops the remaining servers and is caught and logged once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;

using Obrotro.ObtaNo.Configuration;
using Obrotro.ObtaNo.Utility;
using Obrotro.ObtaNo.Data;

using LicenseServerMonitor;
using Obrotro.ObtaNo.LicenseServerMonitor.Properties;

#pragma warning disable 1591
namespace Obrotro.ObtaNo.LicenseServerMonitor
{
    /// <summary>
    /// The public parameterless constructor lets COM clients create the class, and ConnectionString
    /// must then be assigned before PollLicenseServers is called.
    /// </summary>
    [ComVisible(true)]
    public class LSMonitor
    {
        #region variables
        /// <summary>
        /// LogErrorMessage reads this category and name; mail on a failed poll is sent only when
        /// the stored value is exactly "1".
        /// </summary>
        private const String k_CONFIG_CATEGORY = "Spectacle Configuration";
        private const String k_CONFIG_NAME = "LSM_SERVER_NOTIFY_POLL_FAILURE";

        /// <summary>
        /// These are prefixes of the ';'-separated entries in a license's VendorString, parsed in
        /// AddToDatabase. The overdraft prefix has four characters, so it is tested on its own
        /// before the three-character match.
        /// </summary>
        private const String k_LICENSE_TYPE = "LT=";
        private const String k_GRACE_PERIOD = "GP=";
        private const String k_COMPONENT_LIST = "CL=";
        private const String k_SUBSCRIPTION_ADVANTAGE = "SA=";
        private const String k_OVERDRAFT_PROTECTION = "ODP=";

        /// <summary>
        /// Each message string from LSMHelper starts with one of these codes before its first ',',
        /// and ConvertCollectionToString maps the code to a message text id. Code "6" is also
        /// stored as the server's error code when a poll succeeds but returns no licenses.
        /// </summary>
        private const String k_ERR_EMPTY_SERVER_NAME = "1";
        private const String k_ERR_EMPTY_SERVER_PORT = "2";
        
        private const String k_ERR_LSNAME_TOO_LONG = "3";
        private const String k_ERR_LC_NEW_JOB_FAILURE = "4";
        private const String k_ERR_LC_SET_ATTR_FAILURE = "5";
        private const String k_ERR_LC_FEAT_LIST_NO_FEATURES = "6";

        private string _connectionString;

        /// <summary>
        /// The setter copies the value into _dbHelp, so stored procedure calls and the DBConfig
        /// lookup in LogErrorMessage work against the same database.
        /// </summary>
        public string ConnectionString
        {
            set
            {
                _connectionString = value;
                _dbHelp.ConnectionString = _connectionString;
            }
            get
            {
                return _connectionString;
            }
        }

        /// <summary>
        /// Every stored procedure call in this class goes through this one helper instance.
        /// </summary>
        private DBHelper _dbHelp = new DBHelper();
        #endregion

        public LSMonitor()
        {
        }
        
        // This method determines whether the license server information can be accessed through the network.  
        [ComVisible(false)]
        public static bool TestLicenseServerConnection(string server, string port)
        {
            // The license records and messages collected here are thrown away; only a zero return
            // code counts as reachable.
            Dictionary<string, LSM_LicenseInfo> dictLicenseInfo = new Dictionary<string, LSM_LicenseInfo>();
            StringCollection msgs = new StringCollection();

            int retVal = LSMHelper.GetLicenseInfo(server,
                                                  port,
                                                  dictLicenseInfo,
                                                  msgs,
                                                  true);

            return (retVal == 0);
        }

        /// <summary>
        /// The pass never throws to the caller: exceptions end up as text in the returned log and
        /// as a message table entry.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public string PollLicenseServers()
        {
            StringBuilder sbMsgs = new StringBuilder();

            int serverID;
            string strLSDisplayName = string.Empty;
            string strLSName = string.Empty;
            string strLSPort = string.Empty;
            
            DateTime beginPollingTime;
            DateTime endPollingTime;

            TimeSpan totalPollingTime;

            int nTotalPollDurationSecs = 0; // total number of seconds to poll server

            sbMsgs.Append("PollLicenseServers method invoked *********************************|");

            try
            {
                // Each row supplies serverid, server_name, display_name, server_port and
                // server_statusid for one server.
                using (DataTable serversDT = _dbHelp.ExecuteDataTable("lsm_get_all_license_servers"))
                {
                    // One timestamp is taken for the whole pass, so the snapshot rows and last
                    // poll times of every server polled in this call share the same polling time.
                    DateTime utc = DateTime.UtcNow;
                    // Use the current time for the beginPolling Time.  
                    // Truncate time to the second.
                    // Also, nix milliseconds to display without milliseconds whenever
                    // we loop through and render this date on-screen.
                    beginPollingTime = new DateTime( utc.Year, utc.Month, utc.Day, utc.Hour, utc.Minute, utc.Second );

                    // for each license server
                    foreach (DataRow row in serversDT.Rows)
                    {
                        // if the server is enabled
                        if (row["server_statusid"].ToString() != "1")
                        {
                            // Any status id other than "1" is skipped, and the skip is only noted
                            // in the log.
                            sbMsgs.AppendFormat("License Server  {0}  is disabled and will not be polled |", row["server_name"].ToString());
                            continue;
                        }

                        // Reset these variables every iteration 
                        var dictLicenseInfo = new Dictionary<string, LSM_LicenseInfo>();
                        var msgs = new StringCollection();

                        strLSName = row["server_name"].ToString();
                        strLSDisplayName = row["display_name"].ToString();
                        strLSPort = row["server_port"].ToString();
                        // A serverid that cannot be converted throws here and, through the outer
                        // catch, ends the pass for all later servers.
                        serverID = Convert.ToInt32(row["serverid"], CultureInfo.InvariantCulture);

                        // Unlike beginPollingTime, this start time is taken per server, so the
                        // duration covers only this server's GetLicenseInfo call.
                        DateTime start = DateTime.UtcNow;
                        sbMsgs.AppendFormat("Begin polling Server {0} on port {1}", strLSName, strLSPort + " |");

                        // Get the license Information from the License Server
                        int retVal = LSMHelper.GetLicenseInfo(strLSName, strLSPort, dictLicenseInfo, msgs, false);

                        endPollingTime = DateTime.UtcNow;
                        totalPollingTime = (endPollingTime - start);
                        // Math.Round rounds halves to even, so 2.5 s becomes 2 and 3.5 s becomes
                        // 4; a 0.4 s poll rounds to 0 and is raised to 1 below.
                        nTotalPollDurationSecs = Convert.ToInt32(Math.Round(totalPollingTime.TotalSeconds));
                        
                        // Assume that the minimum time to poll is 1 second.
                        if (nTotalPollDurationSecs == 0)
                        {
                            nTotalPollDurationSecs = 1;
                        }

                        sbMsgs.Append("Total Polling Time:  " + ConvertTimeSpan(totalPollingTime) + " |");

                        // Three outcomes follow: zero with licenses stores the snapshot, zero with
                        // no licenses stores a warning with code 6, and a nonzero code goes to the
                        // error path with LSMHelper's messages.
                        if (retVal == 0)
                        {
                            if (dictLicenseInfo.Count > 0)
                            {
                                UpdateLicenseServerStats(serverID, dictLicenseInfo, beginPollingTime, nTotalPollDurationSecs);
                                LogSuccessMessage(ref sbMsgs, dictLicenseInfo.Count);
                            }
                            else
                            {
                                LogNoLicensesMessage(ref sbMsgs, Convert.ToInt32(k_ERR_LC_FEAT_LIST_NO_FEATURES, CultureInfo.InvariantCulture), serverID, strLSName, strLSPort, totalPollingTime, beginPollingTime);
                            }
                        }
                        else
                        {
                            LogErrorMessage(ref sbMsgs, retVal, Convert.ToInt32(row["serverid"], CultureInfo.InvariantCulture), strLSName, strLSPort, strLSDisplayName, totalPollingTime, beginPollingTime, msgs);
                        }

                        dictLicenseInfo = null;
                        msgs = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Because the catch surrounds the whole loop, servers after the failing one are
                // not polled in this call.
                LogException(ref sbMsgs, ex);
            }

            sbMsgs.Append("PollLicenseServers method completed. ******************************* |");

            return sbMsgs.ToString();
        }

        /// <summary>
        /// Inserts one row per license and only then updates the last poll time. If an insert
        /// throws, the exception reaches PollLicenseServers and the last poll time is left
        /// unchanged.
        /// </summary>
        private void UpdateLicenseServerStats(int serverID, Dictionary<string, LSM_LicenseInfo> dictLicenseInfo, DateTime beginPollingTime, int pollDuration)
        {
            // Add license servers' license usage to the database as a snapshot
            foreach (LSM_LicenseInfo lic in dictLicenseInfo.Values)
            {
                AddToDatabase(lic, beginPollingTime);
            }

            // only get here if the update had no issues
            UpdateServerLastPollTime(serverID, beginPollingTime, pollDuration);
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        private void AddToDatabase(LSM_LicenseInfo lic, DateTime beginPollingTime)
        {
            string licenseType = string.Empty;
            int graceperiod = 0;
            string complist = string.Empty;
            int subadvantage = 0;
            int overdraftprotection = 0;

            string[] premiumFlags = lic.VendorString.Split(';');
            foreach (string flag in premiumFlags)
            {
                // Math.Min guards entries shorter than three characters, such as the empty entry
                // after a trailing ';', which then matches no case.
                string prefix = flag.StartsWith(k_OVERDRAFT_PROTECTION, StringComparison.Ordinal)
                    ? k_OVERDRAFT_PROTECTION
                    : flag.Substring(0, Math.Min(3, flag.Length));

                switch (prefix)
                {
                    case k_LICENSE_TYPE:
                        // license type
                        licenseType = flag.Substring(3);
                        break;
                    
                    case k_GRACE_PERIOD:
                        // grace period
                        graceperiod = Convert.ToInt32(flag.Substring(3), CultureInfo.InvariantCulture);
                        break;
                    
                    case k_COMPONENT_LIST:
                        // component list
                        complist = flag.Substring(3);
                        break;
                    
                    case k_SUBSCRIPTION_ADVANTAGE:
                        // subscription advantage
                        subadvantage = Convert.ToInt32(flag.Substring(3), CultureInfo.InvariantCulture);
                        break;
                    
                    case k_OVERDRAFT_PROTECTION:
                        // overdraft protection
                        overdraftprotection = Convert.ToInt32(flag.Substring(4), CultureInfo.InvariantCulture);
                        break;
                    
                    default:
                        break;
                }
            }

            // The using block disposes this connection at the end of each call, so every license
            // gets a new connection and transaction.
            SqlConnection conn = _dbHelp.Connection;

            using (conn)
            {
                SqlTransaction sqlTransaction = conn.BeginTransaction();

                try
                {
                    // Each call inserts one row holding the server name, feature code and the
                    // pass's polling time together with the parsed flags and license counts.
                    _dbHelp.ExecuteNonQuery("lsm_insert_server_data",
                        DataUtility.MP("@server_name", SqlDbType.NVarChar, 255, lic.ServerName),
                        DataUtility.MP("@feature_code", SqlDbType.NVarChar, 75, lic.FeatureName),
                        DataUtility.MP("@polling_time", SqlDbType.DateTime, 0, beginPollingTime),

                        DataUtility.MP("@version", SqlDbType.NVarChar, 50, lic.Version),
                        DataUtility.MP("@license_type", SqlDbType.NVarChar, 50, licenseType),
                        DataUtility.MP("@grace_period", SqlDbType.Int, 0, graceperiod),
                        DataUtility.MP("@component_list", SqlDbType.NVarChar, 50, complist),
                        DataUtility.MP("@sub_advantage", SqlDbType.Int, 0, subadvantage),
                        DataUtility.MP("@overdraft_protection", SqlDbType.Int, 0, overdraftprotection),
                        DataUtility.MP("@days_to_expire", SqlDbType.Int, 0, lic.DaysToExpire),
                        DataUtility.MP("@perm_count", SqlDbType.Int, 0, lic.PermLicenseCount),
                        DataUtility.MP("@total_count", SqlDbType.Int, 0, lic.TotalLicenseCount),
                        DataUtility.MP("@in_use_count", SqlDbType.Int, 0, lic.InUseLicenseCount),
                        DataUtility.MP("@overdraft_count", SqlDbType.Int, 0, lic.OverdraftLicenseCount));

                    sqlTransaction.Commit();
                }
                catch (Exception)
                {
                    // The original exception is rethrown after the rollback. Because that throw
                    // sits inside this inner try, an original SqlException is caught by the catch
                    // below as well as one raised by Rollback. Which exception leaves depends on
                    // whether the transaction still reports a connection.
                    try
                    {
                        if (sqlTransaction != null)
                            sqlTransaction.Rollback();
                        throw;
                    }
                    catch (SqlException e)
                    {
                        if (sqlTransaction.Connection != null)
                            throw new Exception(string.Format(CultureInfo.InvariantCulture, Resources.LSM_ErrorRollingBackTransaction, e.GetType()));
                        else
                            throw;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the pass timestamp and the rounded duration in whole seconds, which is at least
        /// 1. The catch only rethrows, so failures reach the polling loop.
        /// </summary>
        private void UpdateServerLastPollTime(int serverID, DateTime beginPollingTime, int pollDuration)
        {
            try
            {
                _dbHelp.ExecuteNonQuery("lsm_update_server_last_poll_time",
                    DataUtility.MP("@serverid", SqlDbType.Int, 0, serverID),
                    DataUtility.MP("@polling_time", SqlDbType.DateTime, 0, beginPollingTime),
                    DataUtility.MP("@poll_duration", SqlDbType.Int, 0, pollDuration));
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Records a failed or empty poll against the server; the description is sent as an
        /// NVarChar of up to 4000 characters.
        /// </summary>
        private void UpdateServerErrorCode(int serverID, int retVal, string strMsgs, DateTime beginPollingTime)
        {
            try
            {
                _dbHelp.ExecuteNonQuery("lsm_update_server_error_code",
                                      DataUtility.MP("@serverid", SqlDbType.Int, 0, serverID),
                                      DataUtility.MP("@error_code", SqlDbType.Int, 0, retVal),
                                      DataUtility.MP("@error_desc", SqlDbType.NVarChar, 4000, strMsgs),
                                      DataUtility.MP("@polling_time", SqlDbType.DateTime, 0, beginPollingTime));
            }
            catch
            {
                throw;
            }
        }
        #region logMessageBuilder routines
        /// <summary>
        /// Writes the exception type, message, source and inner exception into the log. It then
        /// adds a general-exception entry with the exception message to the message table.
        /// </summary>
        private static void LogException(ref StringBuilder sbMsgs, Exception ex)
        {
            sbMsgs.Append("ERROR:  Exception thrown in PollLicenseServers method |");
            sbMsgs.Append("Exception Type:  " + ex.GetType() + "|");
            sbMsgs.Append("Exception Details:  " + ex.Message + "|");
            sbMsgs.Append("Exception Source:  " + ex.Source + "|");
            sbMsgs.Append("Inner Exception:  " + ex.InnerException + "|");

            MessageUtility m = new MessageUtility();
            object[] objParams = new object[] { ex.Message };
            m.DBAddMessageLocale(null, Guid.Empty, DbMessageType.Error, 
				DbMessageSource.LicenseServerMonitor, 
				(int)DbMessageTextIdLicenseServerMonitor.LSMonGeneralException, 
				objParams);          
        }
        
        private static void LogSuccessMessage(ref StringBuilder sbMsgs, int licenseCount)
        {
            sbMsgs.Append("Polling Successful.  Total Licenses Retrieved:  " + licenseCount.ToString(CultureInfo.InvariantCulture) + " |");
        }

        /// <summary>
        /// Adds a warning to the message table and formats the same text in the
        /// DataUtility.TwoLetterCode language. That text goes into the log with a local-time prefix
        /// and is stored as the server's error description under the code passed in, which
        /// PollLicenseServers sets to 6.
        /// </summary>
        private void LogNoLicensesMessage(ref StringBuilder sbMsgs, int retVal, int serverID, string strLSName, string strLSPort, TimeSpan totalPollingTime, DateTime beginPollingTime)
        {
			MessageUtility m = new MessageUtility();
			object[] objParams = new object[3] {strLSName, strLSPort, ConvertTimeSpan(totalPollingTime)};
			m.DBAddMessageLocale(null, Guid.Empty, DbMessageType.Warning, 
				DbMessageSource.LicenseServerMonitor, 
				(int)DbMessageTextIdLicenseServerMonitor.NoLicensesRetrieved, 
				objParams);

			string message = m.GetFormattedMessageString(DbMessageSource.LicenseServerMonitor, (int)DbMessageTextIdLicenseServerMonitor.NoLicensesRetrieved,
					DataUtility.TwoLetterCode, objParams);


            sbMsgs.Append(beginPollingTime.ToLocalTime() + ": " + message);
            UpdateServerErrorCode(serverID, retVal, message, beginPollingTime);
        }

        /// <summary>
        /// Turns LSMHelper's messages into one description and logs an error entry with name, port,
        /// duration, code and description. It then stores the code on the server and checks whether
        /// failure mail is switched on.
        /// </summary>
        private void LogErrorMessage(ref StringBuilder sbMsgs, int retVal, int serverID, string strLSName, string strLSPort, string strLSDisplayName, TimeSpan totalPollingTime, DateTime beginPollingTime, StringCollection msgs)
        {
            string strMsgs = ConvertCollectionToString(msgs, strLSName, strLSPort, strLSDisplayName);
            MessageUtility m = new MessageUtility();
            object[] logMessage = new object[5] { strLSName, strLSPort, ConvertTimeSpan(totalPollingTime), retVal.ToString(CultureInfo.InvariantCulture), strMsgs };
            m.DBAddMessageLocale(null, Guid.Empty, 
                DbMessageType.Error, 
                DbMessageSource.LicenseServerMonitor,
                (int)DbMessageTextIdLicenseServerMonitor.Poll_Error,
                logMessage);

            sbMsgs.Append("Polling Failed. Error code:  " + retVal.ToString(CultureInfo.InvariantCulture) + " |");
            sbMsgs.Append("Error Message:  " + strMsgs + " |");
            UpdateServerErrorCode(serverID, retVal, strMsgs, beginPollingTime);

            // The mail setting is read anew for each failed server, so a change takes effect
            // within the same pass.
            DBConfig c = new DBConfig(_connectionString);
            string send_mail = c.GetValue(k_CONFIG_CATEGORY, k_CONFIG_NAME);
            if (send_mail == "1")
            {
                MailUtility mail = new MailUtility();

                string mailSubj = Obrotro.ObtaNo.LicenseServerMonitor.Properties.Resources.locSubjectPollingFailed;
                mail.SendMail(mailSubj, strMsgs, false, String.Empty, mail.ErrorMailAddress, mail.AutomatedMailAddress);           
            }               
        }
        #endregion 
        #region Utility Functions
        /// <summary>
        /// Formats only the Minutes and Seconds parts as mm:ss.xx, so hours are dropped. Only
        /// three-digit millisecond values keep their first two digits, as in 1 s 234 ms giving
        /// "00:01.23". Values below 100 ms, such as 45, show as "00", so 75 s 45 ms gives
        /// "01:15.00".
        /// </summary>
        private static string ConvertTimeSpan(TimeSpan totalPollingTime)
        {
            string strMilliSec  = totalPollingTime.Milliseconds.ToString(CultureInfo.InvariantCulture);
            
            if (strMilliSec.Length > 2)
            {
                strMilliSec = strMilliSec.Substring(0,2);
            }
            else // Must be "00"
            {
                strMilliSec = "00";
            }

            return string.Format(CultureInfo.InvariantCulture, 
                "{0}:{1}.{2}", 
                totalPollingTime.Minutes.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0'),
                totalPollingTime.Seconds.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0'),
                strMilliSec);
        }
        
        /// <summary>
        /// Logic to convert strings returned from the poller into meaninful 
        /// descriptions within error emails and event logs.  
        /// The codes are generic and do not change; the messages, however,
        /// will pick any language configured on the ObtaNo server..
        /// </summary>
        private static string ConvertCollectionToString(StringCollection msgs, string strLSName, string strLSPort, string strLSDisplayName)
        {
            MailUtility m = new MailUtility();
            MessageUtility message = new MessageUtility();
            
            string logMessage = string.Empty;

            if (msgs.Count > 0)
            {
                string[] parts;
                int messageId = 0;
                string[] msgParams = new string[0];

                foreach (string s in msgs)
                {
                    parts = s.Split(',');
                    switch (parts[0])
                    {
                        case k_ERR_EMPTY_SERVER_NAME:
                            messageId = (int)DbMessageTextIdLicenseServerMonitor.LicenseServerNameInvalid;
                            msgParams = new string[] { strLSName };
                            break;

                        case k_ERR_EMPTY_SERVER_PORT:
                            messageId = (int)DbMessageTextIdLicenseServerMonitor.LicenseServerPortInvalid;
                            msgParams = new string[] { strLSPort };
                            break;

                        case k_ERR_LSNAME_TOO_LONG:
                            messageId = (int)DbMessageTextIdLicenseServerMonitor.LicenseServerNameTooLong;
                            msgParams = new string[] { strLSName };
                            break;

                        case k_ERR_LC_NEW_JOB_FAILURE:
                            messageId = (int)DbMessageTextIdLicenseServerMonitor.LSMonNewJobFailed;
                            msgParams = new string[] { strLSName, strLSPort };
                            break;

                        case k_ERR_LC_SET_ATTR_FAILURE:
                            messageId = (int)DbMessageTextIdLicenseServerMonitor.LSMonSetAttributeFailed;
                            // For the attribute failure, the text after the first ',' is passed as
                            // the first message parameter.
                            msgParams = new string[] { parts[1], strLSName, strLSPort };
                            break;

                        case k_ERR_LC_FEAT_LIST_NO_FEATURES:
                            messageId = (int)DbMessageTextIdLicenseServerMonitor.LSMonNoDataRetrieved;
                            msgParams = new string[] { m.ObtaNoServerName, strLSName, strLSPort, strLSDisplayName };
                            break;
                    }

                    // The text is formatted in MailUtility's ErrorMailLanguage, unlike
                    // LogNoLicensesMessage, which uses DataUtility.TwoLetterCode.
                    logMessage = message.GetFormattedMessageString(DbMessageSource.LicenseServerMonitor, messageId, m.ErrorMailLanguage, msgParams);
                }
            }
            return logMessage;
        }
        #endregion

#pragma warning disable 1591
        #region Copied from MessageTextid
        //--------------------------------------
        // This enum type must match what is in the TextId table.
        // When adding text, see Develop\Server\Resources\localizationnotice.txt
        //--------------------------------------
        private enum DbMessageTextIdLicenseServerMonitor
        {
            /// <summary>
            /// Members are cast to int and passed as text ids to DBAddMessageLocale and
            /// GetFormattedMessageString, so each value has to stay equal to its row id.
            /// </summary>
            Poll_Success = 1,
            Poll_Error = 2,
            NoLicensesRetrieved = 3,
            NewFeatureCodeRetrieved = 4,
            LicenseServerDeleted = 5,
            LicenseServerAdded = 6,
            LicenseServerDisabled = 7,
            LicenseServerReEnabled = 8,
            LicenseServerNameInvalid = 9,
            LicenseServerPortInvalid = 10,
            LicenseServerNameTooLong = 11,
            LSMonNewJobFailed = 12,
            LSMonSetAttributeFailed = 13,
            LSMonNoDataRetrieved = 14,
            LSMonErrorCallingAPI = 15,
            LSMonGeneralException = 16
        }

        //--------------------------------------
        // This enum type must match what is in the MessageType table.
        //--------------------------------------
        private enum DbMessageTypeId
        {
            Error = 1,
            Warning = 2,
            Informational = 3,
            NewDevice = 4,
            Alert = 5
        }

        // These names must match exactly what is in the MessageType and MessageSource tables.
        internal static class DbMessageType
        {
            /// <summary>
            /// These strings, not numeric ids, are what DBAddMessageLocale receives as the message
            /// type.
            /// </summary>
            public const string Error = "TYPE_ERROR";
            public const string Warning = "TYPE_WARNING";
            public const string Informational = "TYPE_INFO";
            public const string NewDevice = "TYPE_NEW_DEVICE";
        }

        internal static class DbMessageSource
        {
            public const string Agent = "Agent";
            public const string NewDevice = "New Device";
            public const string DataUpload = "Data Upload";
            public const string FaultReportUpload = "Fault Report Upload";
            public const string Licensing = "Licensing";
            public const string Email = "Email";
            public const string Grooming = "Grooming";
            public const string CrashViewer = "Crash Viewer";
            public const string PerformanceMonitor = "Active Monitoring";
            public const string AlertAction = "Alert Action";
            public const string Alert = "Alert";
            public const string ConfigUpdate = "Config Update";
            public const string FileMonitor = "File Monitor";
            /// <summary>
            /// Every message this class writes or formats uses this source.
            /// </summary>
            public const string LicenseServerMonitor = "License Server Monitor";
        }
        #endregion
    }
}
