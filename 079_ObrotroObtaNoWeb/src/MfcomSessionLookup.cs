/*
 * Collects remote user sessions from MetaFrame farms into a caller-supplied DataTable, and checks
 * farm credentials. Both farm-level methods read the farm's server list from FarmSessionLookup and
 * try the servers in order until one succeeds. Each failure adds a formatted message to Errors,
 * and the list is never cleared, so messages from earlier calls remain. Per server, a user COM
 * object is created for one account and its sessions are read, with the credential applied to each
 * COM object. Every table column is then filled through a name-based switch that picks a session
 * property, a DNS lookup or a database FQDN lookup.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Net;
using MetaFrameCOM;
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Web.Properties;

namespace Obrotro.ObtaNo.Web
{
    public class MfcomSessionLookup
    {
        /// <summary>
        /// Accumulates messages across all calls on this instance.
        /// </summary>
        private List<string> _errorList = new List<string>();

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public MfcomSessionLookup()
        {
        }

        /// <summary>
        /// Gets the errors.
        /// </summary>
        /// <value>The errors.</value>
        public List<string> Errors
        {
            get { return _errorList; }
        }

        /// <summary>
        /// Appends the session table.
        /// </summary>
        /// <param name="dt">The dt.</param>
        /// <param name="credentials">The credentials.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="domainName">Name of the domain.</param>
        /// <param name="accountName">Name of the account.</param>
        /// <returns></returns>
        public bool AppendSessionTable(DataTable dt, FarmCredentials credentials, int filter, string domainName, string accountName)
        {
            using (IDataReader reader = FarmSessionLookup.GetFarmServers(credentials.FarmName, filter))
            {
                // The credential, and with it the password decryption, is built only when the farm
                // lists at least one server.
                if (reader.Read())
                {
                    NetworkCredential credential = credentials.GetNetworkCredential();

                    do
                    {
                        string server = string.Empty;

                        try
                        {
                            server = (string)reader[0];
                            // Returns at the first server that answers, so only that one server's
                            // sessions are appended; a farm with no servers, or one where every
                            // server fails, gives false.
                            AppendSessionTable(dt, server, credential, domainName, accountName);
                            return true;
                        }
                        catch (UnauthorizedAccessException)
                        {
                            // An access failure on one server is recorded with the server and farm
                            // names, and the loop continues with the next server.
                            string message = string.Format(
                                Web_UI.MfcomSessionLookup_InvalidCred,
                                server,
                                credentials.FarmName);
                            Errors.Add(message);

                            // bad user name and password for a server,  move on to the next server if one is available
                        }
                        catch (System.Exception e)
                        {
                            // Any other failure, including an unsupported column name from
                            // GetColumnValue, is recorded with the exception message and the next
                            // server is tried; rows already added to dt before the failure stay in
                            // the table.
                            string errorMessage = string.Format(
                                Web_UI.MfcomSessionLookup_ServerError,
                                server,
                                credentials.FarmName,
                                e.Message);
                            Errors.Add(errorMessage);
                        }
                    }
                    while (reader.Read());
                }
            }
            return false;
        }

        /// <summary>
        /// Appends the session table.
        /// </summary>
        /// <param name="dt">The dt.</param>
        /// <param name="serverName">Name of the server.</param>
        /// <param name="credential">The credential.</param>
        /// <returns></returns>
        public DataTable AppendSessionTable(
            DataTable dt,
            string serverName,
            NetworkCredential credential,
            string domainName,
            string accountName)
        {
            // Creates the user object on the named server under the credential; the next lines
            // initialize it for one account resolved by ID, with a user-name-only account type.
            IMetaFrameUser3 user =
                ComHelp.CreateInstance<IMetaFrameUser3, MetaFrameUserClass>(serverName, credential);

            MFAccountAuthorityType authType = MFAccountAuthorityType.mfaatAuthorityFromID;
            
            MetaFrameAccountType accountType = MetaFrameAccountType.mfatUserNameOnly;
            user.Initialize(authType, domainName, accountType, accountName);

            // The credential is applied to the session collection both as a plain object and again
            // through its typed interface; each session below gets the same two-step treatment.
            object userSessionObject = user.Sessions;
            userSessionObject = ComHelp.SetClientSecurity(userSessionObject, credential);

            var userSessions = ComHelp.SetClientSecurity<IMetaFrameSessions>(userSessionObject, credential);

            for (int sess = 0; sess < userSessions.Count; sess++)
            {
                object oMF = userSessions[sess];
                oMF = ComHelp.SetClientSecurity(oMF, credential);
                var session = ComHelp.SetClientSecurity<IMetaFrameSession4>(oMF, credential);
                DataRow dr = dt.NewRow();

                // Every column of dt must be a name that GetColumnValue knows. An unknown name
                // throws before the row is added, so neither that session nor any later one on
                // this server is appended.
                foreach (DataColumn column in dt.Columns)
                {
                    dr[column.ColumnName] = GetColumnValue(session, column.ColumnName, credential);
                }

                dt.Rows.Add(dr);
            }

            // The same table that was passed in is returned, now with one added row per session of
            // the account on this server.
            return dt;
        }

        /// <summary>
        /// Validates the credentials.
        /// </summary>
        /// <param name="credentials">The credentials.</param>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        public bool ValidateCredentials(FarmCredentials credentials, int filter)
        {
            using (IDataReader reader = FarmSessionLookup.GetFarmServers(credentials.FarmName, filter))
            {
                if (reader.Read())
                {
                    NetworkCredential credential = credentials.GetNetworkCredential();

                    do
                    {
                        string server = string.Empty;

                        // The server name is read outside the try, so a first column that is not a
                        // string throws out of the method instead of being recorded.
                        server = (string)reader[0];
                        string message;
                        try
                        {
                            // Creating the user object on any one server counts as valid
                            // credentials; the created object is not kept.
                            ComHelp.CreateInstance<IMetaFrameUser3, MetaFrameUserClass>(server, credential);
                            return true;
                        }
                        catch (UnauthorizedAccessException)
                        {
                            // An access failure ends the whole search: the message names only the
                            // farm, and the break leads to false without trying the remaining
                            // servers.
                            message = string.Format(
                                Web_UI.MfcomSessionLookup_FarmError,
                                credentials.FarmName);
                            Errors.Add(message);

                            // no point in going any further, since the credentials are invalid -
                            // break out of do/while to go to the next farm
                            break;
                        }
                        catch (Exception e)
                        {
                            // Other failures are recorded with the server name, and the loop moves
                            // on to the next server.
                            string errorMessage = string.Format(
                                Web_UI.MfcomSessionLookup_ServerError,
                                server,
                                credentials.FarmName,
                                e.Message);
                            Errors.Add(errorMessage);
                        }
                    }
                    while (reader.Read());
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the column value.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="credential">The credential.</param>
        /// <returns></returns>
        private object GetColumnValue(IMetaFrameSession4 session, string columnName, NetworkCredential credential)
        {
            object value = null;
            switch (columnName)
            {
                case "account_name": value = session.UserName; break;
                case "domain_name": value = session.AAName; break;
                case "server_name": value = GetFQDN(session, true); break;
                case "client_addr": value = session.ClientAddress; break;
                case "client_name": value = session.ClientName; break;
                case "app_name": value = session.AppName; break;
                case "protocol_type": value = session.ProtocolType.ToString(); break;
                case "full_account_name": value = session.AAName + "\\" + session.UserName; break;
                case "useful_client_name": value = GetFQDN(session, false); break;
                case "logon_time": value = GetLogonTime(session, credential); break;
                case "session_id": value = session.SessionID; break;
                default:
                    throw new ApplicationException(string.Format("Unsupported column name: {0}", columnName));
            }
            return value;
        }

        /// <summary>
        /// Reads the first logon time entry and converts it to a DateTime; any failure while
        /// reading or converting yields null, so the session still gets its row.
        /// </summary>
        private object GetLogonTime(IMetaFrameSession4 session, NetworkCredential credential)
        {
            object result = null;
            try
            {
                // The time object gets the credential applied before its fields are read.
                IMetaFrameTime t = ComHelp.SetClientSecurity<IMetaFrameTime>(session.LogonTime[0], credential);
                result = new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second, t.MilliSecond);
                return result;
            }
            catch (Exception e)
            {
                e.ToString();
                return result;
            }
        }

        /// <summary>
        /// Gets the FQDN.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="bServerLookup">if set to <c>true</c> [b server lookup].</param>
        /// <returns></returns>
        private string GetFQDN(IMetaFrameSession4 session, bool bServerLookup)
        {
            string sFQDN = string.Empty;

            // Is this client session is ICA ?
            if (bServerLookup ||
                (!bServerLookup && MetaFrameSessionProtocolType.mfsptICA == session.ProtocolType))
            {
                // Server lookups use the session's server name, and client lookups of ICA sessions
                // use the client name; client lookups for other protocols go to reverse DNS below.
                sFQDN = bServerLookup ? session.ServerName : session.ClientName;

                DBHelper dbHelper = new DBHelper();
                // The name is cut to 30 characters to fit the parameter. If the procedure returns
                // several rows, the last non-null fqdn wins; with none, the plain name is
                // returned.
                using (IDataReader reader = dbHelper.ExecuteReader("core_machine_get_fqdn",
                    DataUtility.MP("@machine_name", SqlDbType.NVarChar, 30, (sFQDN.Length > 30) ? sFQDN.Substring(0, 30) : sFQDN)))
                {
                    while (reader.Read())
                    {
                        if (reader["fqdn"] != DBNull.Value)
                        {
                            sFQDN = (string)reader["fqdn"];
                        }
                    }
                }
            }
            else
            {
                try
                {
                    // Reverse DNS on the client address; any failure falls back to the address
                    // text itself.
                    System.Net.IPHostEntry host = System.Net.Dns.GetHostEntry(session.ClientAddress);
                    sFQDN = host.HostName;
                }
                catch
                {
                    sFQDN = session.ClientAddress;
                }
            }
            return sFQDN;
        }
    }
}
