using System;
using System.Collections.Generic;
using XenAppCOM;
using System.Data;
using System.Web;
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Web.Security;
using System.Net;

namespace Obrotro.ObtaNo.Web
{
    /// <summary>
    /// XACOM-based XenApp session lookup.
    /// </summary>
    public class XacomSessionLookup
    {
        // stores any errors while looking up the session table
        private List<String> _errorList = new List<string>();
        public List<String> Errors
        {
            get
            {
                return _errorList;
            }
        }

        /// <summary>
        /// Appends a session table from the XenApp/MetaFrame CPS specified in <paramref name="credentials"/>
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="credentials"></param>
        /// <param name="filter"></param>
        /// <param name="domainName"></param>
        /// <param name="accountName"></param>
        /// <returns></returns>
        public bool AppendSessionTable(DataTable dt, FarmCredentials credentials, int filter, String domainName, String accountName)
        {
            // Servers are tried in reader order and the loop stops after the first one that
            // succeeds. Rows added by a server that failed partway stay in dt, and the next server
            // appends its own.
            using (IDataReader reader = FarmSessionLookup.GetFarmServers(credentials.FarmName, filter))
            {
                // go thru list of servers in farm
                if (reader.Read())
                {
                    // get username password for COM calls
                    System.Net.NetworkCredential credential = credentials.GetNetworkCredential();

                    do
                    {
                        // must create instance of IMetaframeApp and IXenAppUser from same machine
                        // so that COMAR is called on the same machine

                        // get server name from dbtext
                        String serverSessionLookup = string.Empty;
                        try
                        {
                            // get ms_id
                            serverSessionLookup = (String)reader[0];

                            // append session table for this server - breaks out on success
                            AppendSessionTable(dt, serverSessionLookup, credential, domainName, accountName);

                            // exit loop on first success
                            return true;
                        }
                        catch (UnauthorizedAccessException)
                        {
                            // cannot connect to the obrotro farm due to wrong credential
                            String errorMessage = String.Format(Obrotro.ObtaNo.Web.Properties.Web_UI.MfcomSessionLookup_InvalidCred, serverSessionLookup, credentials.FarmName);
                            Errors.Add(errorMessage);
                        }
                        catch (Exception ex)
                        {
                            // could not connect to server sort of errors - internal error or computer unavailable or what not
                            String errorMessage = String.Format(Obrotro.ObtaNo.Web.Properties.Web_UI.MfcomSessionLookup_ServerError, serverSessionLookup, credentials.FarmName, ex.Message);
                            Errors.Add(errorMessage);
                            // try again on the next server, if one is available
                        }
                    }
                    while (reader.Read());
                }
            }

            return false;
        }

        /// <summary>
        /// Appends session rows from specified XACOM-supporting server.
        /// Side effect of authenticating session with COM server.
        /// If CPS has setup legacy LogonIDs, COM is run as a user
        /// with correct LogonIDs instead of the current user.
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="filter"></param>
        /// <param name="serverName"></param>
        /// <param name="domainName"></param>
        /// <param name="accountName"></param>
        public DataTable AppendSessionTable(DataTable dt, String serverName, NetworkCredential credential, String domainName, String accountName)
        {
            // get handle to instance of remote server manager
            IXenAppUser oUser = ComHelp.CreateInstance<IXenAppUser, XenAppUserClass>(serverName, credential);

            // authenticate session list as user
            MFAccountAuthorityType authorityType = MFAccountAuthorityType.MFAT_Default;
            XenAppAccountType accountType = XenAppAccountType.XAA_UserAccount;
            oUser.Initialize(authorityType, domainName, accountType, accountName, null);

            // set proxy settings for assigning to real COM object so that user
            // can call interface methods as the impersonated user as well as
            // the credentialed user.
            Object xas = ComHelp.SetClientSecurity(oUser.Sessions, credential);
            // Every interface obtained from the remote object has the credential applied again
            // before use: the collection here, and each item and logon time below.
            IXenAppSessions oSessions = ComHelp.SetClientSecurity<IXenAppSessions>(xas, credential);

            for (int i = 0; i < oSessions.Count; i++)
            {
                // marshal oSessions.Item(i) as IXenAppSession;
                Object session = ComHelp.SetClientSecurity(oSessions[i], credential);
                IXenAppSession oSession = ComHelp.SetClientSecurity<IXenAppSession>(session, credential);

                DataRow row = dt.NewRow();

                // populate columns from columnlist
                foreach (DataColumn dc in dt.Columns)
                {
                    // Every column in dt must be one that GetColumnValue knows. An unknown name
                    // throws, and the caller logs it as a server error.
                    row[dc.ColumnName] = GetColumnValue(oSession, dc.ColumnName, credential);
                }

                dt.Rows.Add(row);
            }

            return dt;
        }

        /// <summary>
        /// return true if credentials are valid to save into a cookie
        /// </summary>
        /// <param name="credentials"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public bool ValidateCredentials(FarmCredentials credentials, int filter)
        {
            using (IDataReader reader = FarmSessionLookup.GetFarmServers(credentials.FarmName, filter))
            {
                // go thru list of servers in farm
                if (reader.Read())
                {
                    // get username password for COM calls
                    System.Net.NetworkCredential credential = credentials.GetNetworkCredential();

                    do
                    {
                        // must create instance of IMetaframeApp and IXenAppUser from same machine
                        // so that COMAR is called on the same machine

                        // get server name from dbtext
                        String serverSessionLookup = string.Empty;
                        // Read outside the try, so a server name that isn't a string throws out of
                        // this method.
                        serverSessionLookup = (String)reader[0];

                        try
                        {
                            // create instance of user on remote server machine - throws exception on no credential
                            ComHelp.CreateInstance<IXenAppUser, XenAppUserClass>(serverSessionLookup, credential);

                            // no exception was thrown -- this credential is valid
                            return true;
                        }
                        catch (UnauthorizedAccessException)
                        {
                            // cannot connect to the obrotro farm due to wrong credential
                            String errorMessage = String.Format(Obrotro.ObtaNo.Web.Properties.Web_UI.MfcomSessionLookup_FarmError, credentials.FarmName);
                            Errors.Add(errorMessage);
                            // An access denial ends validation as invalid at once. Other errors go
                            // on to the next server.
                            break;
                        }
                        catch (Exception ex)
                        {
                            // could not connect to server sort of errors - internal error or computer unavailable or what not
                            String errorMessage = String.Format(Obrotro.ObtaNo.Web.Properties.Web_UI.MfcomSessionLookup_ServerError, serverSessionLookup, credentials.FarmName, ex.Message);
                            Errors.Add(errorMessage);
                            // try again on the next server, if one is available
                        }
                    }
                    while (reader.Read());
                }
            }

            return false;
        }

        private object GetColumnValue(IXenAppSession session, String columnName, NetworkCredential credential)
        {
            object retVal = null;

            switch (columnName)
            {
                case "account_name":
                    retVal = session.UserName;
                    break;
                case "domain_name":
                    retVal = session.AAName;
                    break;
                case "server_name":
                    retVal = GetFQDN(session, true);
                    break;
                case "client_addr":
                    retVal = session.ClientAddress;
                    break;
                case "client_name":
                    retVal = session.ClientName;
                    break;
                case "app_name":
                    retVal = session.AppName;
                    break;
                case "protocol_type":
                    retVal = session.ProtocolType.ToString();
                    break;
                case "full_account_name":
                    retVal = session.AAName + "\\" + session.UserName;
                    break;
                case "useful_client_name":
                    // Unlike server_name, the client name is looked up in the database only for
                    // ICA sessions. Other sessions use reverse DNS of the client address.
                    retVal = GetFQDN(session, false);
                    break;
                case "logon_time":
                    retVal = GetLogonTime(session, credential);
                    break;
                case "session_id":
                    retVal = session.SessionID;
                    break;

                default:
                    throw new ApplicationException(string.Format("Unsupported column name: {0}", columnName));
            }

            return retVal;
        }

        private object GetLogonTime(IXenAppSession session, NetworkCredential credential)
        {
            object retDateTime = null;
            try
            {
                // throws if the logon time is not available
                IXenAppTime logonTime = ComHelp.SetClientSecurity<IXenAppTime>(session.get_LogonTime(0), credential);
                // The DateTime constructor throws on out-of-range fields. That is caught, and no
                // logon time is returned.
                retDateTime = new DateTime(logonTime.Year, logonTime.Month, logonTime.Day, logonTime.Hour, logonTime.Minute, logonTime.Second, logonTime.MilliSecond);
                return retDateTime;
            }
            catch (Exception ex)
            {
                string info = ex.Message;
                // ignore exception and return no logon time
            }
            return retDateTime;
        }

        /// <summary>
        /// Get the fully qualified domain name for the ServerName/ClientAddress of the session.
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        private string GetFQDN(IXenAppSession session, bool bServerLookup)
        {
            string computerName = string.Empty;

            // only lookup fqdn for ICA connections (not RDP connections)
            if (bServerLookup || (!bServerLookup && XenAppSessionProtocolType.XASP_ICA == session.ProtocolType))
            {
                // get servername or clientname
                computerName = (bServerLookup ? session.ServerName : session.ClientName);

                // it's an ica session so do lookup, requires MachineName neutral database
                using (IDataReader drFQDN = new DBHelper().ExecuteReader("core_machine_get_fqdn",
                    DataUtility.MP("@machine_name", SqlDbType.NVarChar, 30, computerName.Length > 30 ? computerName.Substring(0, 30) : computerName)))
                {
                    // When several rows come back, the last non-null fqdn wins. With no usable row
                    // the original name is kept.
                    while (drFQDN.Read())
                    {
                        if (drFQDN["fqdn"] != DBNull.Value)
                            computerName = (string)drFQDN["fqdn"];
                    }
                }
            }
            else
            {
                // try and lookup dns name from clientaddress
                try
                {
                    // If the address doesn't resolve, the raw client address is returned.
                    System.Net.IPHostEntry he = System.Net.Dns.GetHostEntry(session.ClientAddress);
                    computerName = he.HostName;
                }
                catch
                {
                    // couldn't resolve so give the client address back
                    computerName = session.ClientAddress;
                }
            }

            return computerName;
        }
    }
}
