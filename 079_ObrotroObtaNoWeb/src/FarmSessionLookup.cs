/*
 * Builds a session table across one or more farms, choosing an XACOM or MFCOM lookup class for
 * each farm from the farm version stored in the database. GetSessionTable loads credentials (from
 * a cookie by default), creates an empty table whose columns come from a comma-separated list, and
 * then lets each farm's lookup append rows to that one shared table. The version comes from a
 * stored procedure keyed by the signed-in user's company id, defaults to 5.0.0, and farms at 6.0.0
 * or later use XACOM.
 */
using System;
using System.Collections.Generic;
using MetaFrameCOM;
using XenAppCOM;
using System.Data;
using System.Web;
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Web.Security;

namespace Obrotro.ObtaNo.Web
{
    public class FarmSessionLookup
    {
        /// <summary>
        /// Used when the version query returns no row, which routes the farm to MFCOM.
        /// </summary>
        private const String DELAWARE_VERSION = "5.0.0";
        /// <summary>
        /// The lowest version that XacomSupported treats as XACOM-capable.
        /// </summary>
        private const String PARRA_VERSION = "6.0.0";

        /// <summary>
        /// Each of these names is handled by the XACOM column switch; a name it does not handle
        /// makes that lookup throw.
        /// </summary>
        private const string _defaultColumnList = "account_name,domain_name,server_name,full_account_name,useful_client_name,client_addr";

        public FarmSessionLookup()
        {
        }

        // stores any errors while looking up the session table
        private List<String> _errorList = new List<string>();
        public List<String> Errors
        {
            get
            {
                return _errorList;
            }
        }

        // get list of servers in farm
        public static IDataReader GetFarmServers(String farmName, int filter)
        {
            // The caller owns the returned reader and must dispose it.
            return new DBHelper().ExecuteReader("wellezo_get_cps_servers",
                DataUtility.MP("@filter", SqlDbType.Int, 0, filter),
                DataUtility.MP("@farm_name", SqlDbType.NVarChar, 256, farmName));
        }

        public static Version GetFarmVersion(String farmName)
        {
            string farmVersion = DELAWARE_VERSION;
            // Throws if the current identity is not a CoreIdentity or the session has no company
            // id.
            int compid = (int)((CoreIdentity)HttpContext.Current.User.Identity).Session[CookieKeys.CompID];

            using (IDataReader reader = new DBHelper().ExecuteReader("wellezo_farm_get_version",
                DataUtility.MP("@compid", SqlDbType.Int, 0, compid),
                DataUtility.MP("@farm_name", SqlDbType.NVarChar, 256, farmName)))
            {
                // a single row must be returned
                if (reader.Read())
                {
                    // Only the first row is read; its value must parse as a Version, for example
                    // "6.0.0".
                    farmVersion = (String)reader["farm_version"];
                }
            }

            return new Version(farmVersion);
        }

        // returns true if farm supports Xacom interface
        public static bool FarmSupportsXacom(String farmName)
        {
            Version thisFarmVersion = GetFarmVersion(farmName);
            return XacomSupported(thisFarmVersion);
        }

        /*
         * farms from version 6.0.0 on support XACOM, older ones don't
         * */
        public static bool XacomSupported(Version farmVersion)
        {
            // With .NET Version comparison, 5.0.0 gives false, while 6.0.0 and 6.5.0 give true; a
            // two-part "6.0" is lower than 6.0.0 because its unset build number counts as -1.
            Version supportedVersion = new Version(PARRA_VERSION);

            if (farmVersion >= supportedVersion)
                return true;

            return false;
        }

        /// <summary>
        /// Each call queries the farm version again, so every farm in a list costs one extra
        /// database round trip.
        /// </summary>
        private bool AppendSessionTable(
            DataTable dt, FarmCredentials credentials, int filter,
            String domainName, String accountName)
        {
            bool bRetVal = false;

            if (FarmSessionLookup.FarmSupportsXacom(credentials.FarmName))
            {
                XacomSessionLookup sessionLookup = new XacomSessionLookup();
                bRetVal = sessionLookup.AppendSessionTable(dt, credentials, filter, domainName, accountName);
                
                // strong copy errors
                _errorList = new List<string>(sessionLookup.Errors);
            }
            else
            {
                MfcomSessionLookup sessionLookup = new MfcomSessionLookup();
                bRetVal = sessionLookup.AppendSessionTable(dt, credentials, filter, domainName, accountName);
                
                // strong copy errors
                _errorList = new List<string>(sessionLookup.Errors);
            }

            return bRetVal;
        }

        // creates an empty session table with schema from column list
        public static DataTable CreateSessionTable(String columnList)
        {
            DataTable dt = new DataTable();

            if (String.IsNullOrEmpty(columnList))
            {
                columnList = _defaultColumnList;
            }

            // parse specified column list into separate columns
            foreach (String column in columnList.Split(','))
            {
                // Trimming lets "a, b" produce the columns "a" and "b"; a repeated name throws
                // DuplicateNameException.
                dt.Columns.Add(column.Trim());
            }

            return dt;
        }

        /// <summary>
        /// The version comes from the caller instead of the database, so credentials can be checked
        /// without a stored farm row.
        /// </summary>
        public bool ValidateCredentials(FarmCredentials credentials, Version farmVersion, int filter)
        {
            bool bRetVal = false;

            if (XacomSupported(farmVersion))
            {
                XacomSessionLookup sessionLookup = new XacomSessionLookup();
                bRetVal = sessionLookup.ValidateCredentials(credentials, filter);

                // strong copy errors
                _errorList = new List<string>(sessionLookup.Errors);
            }
            else
            {
                MfcomSessionLookup sessionLookup = new MfcomSessionLookup();
                bRetVal = sessionLookup.ValidateCredentials(credentials, filter);

                // strong copy errors
                _errorList = new List<string>(sessionLookup.Errors);
            }

            return bRetVal;
        }

        public DataTable GetSessionTable(int filter, String domainName, String accountName)
        {
            // A null column list makes CreateSessionTable use the default columns.
            return GetSessionTable(filter, null, domainName, accountName);
        }

        public DataTable GetSessionTable(int filter, String columnList, String domainName, String accountName)
        {
            FarmCredentialsList credentialsList = new FarmCredentialsList();
            credentialsList.LoadFromCookie();
            return GetSessionTable(credentialsList, filter, columnList, domainName, accountName);
        }

        public DataTable GetSessionTable(FarmCredentialsList credentialsList, int filter, String columnList, String domainName, String accountName)
        {
            if ((credentialsList == null) || (credentialsList.Count == 0))
                throw new ApplicationException("Empty credentials list.");

            Errors.Clear();

            // The return value of AppendSessionTable is ignored, so a farm that fails adds no rows
            // and the loop moves on to the next farm.
            DataTable dt = CreateSessionTable(columnList);
            foreach (FarmCredentials credentials in credentialsList)
            {
                AppendSessionTable(dt, credentials, filter, domainName, accountName);
            }

            return dt;
        }
    }

}
