/*
 * Reads and writes name-value configuration rows through stored procedures on a DBHelper, and
 * exposes feature flags held in ASP.NET Application state. Load gathers the stored database
 * version, whether that version is supported, the Spectacle Configuration rows and selected
 * Security Hash rows into one case-insensitive dictionary, which LoadAppObject copies into
 * Application state. CurrentFeatures, the properties built on it and IsBadConfig only read that
 * state, so LoadAppObject has to run first. SetMultipartValue splits long values across numbered
 * rows and GetMultipartValue joins them back.
 */
namespace Obrotro.ObtaNo.Configuration
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;
    using System.Web;

    using Obrotro.ObtaNo.Data;

    public class DBConfig
    {
        #region Public Fields

        // defines the 'Spectacle Configuration' category (for Features flags)
        public const string FeaturesConfigCategory = "Spectacle Configuration";

        // defines the 'FEATURES' key (for Features flags)
        public const string FeaturesConfigKey = "FEATURES";

        // these are in the application memory cache
        public const string DBVersionConfigKey = "DBVers";
        /// <summary>
        /// Load stores true under this key when the stored version differs from SupportedDBVersion,
        /// and IsBadConfig reads it back.
        /// </summary>
        public const string BadDBConfigKey = "BadDB";

        // defines the key for caching the 'IsInitialized' state
        public const string IsInitializedKey = "IsDBInitialized";

        // defines the version of the database supported by this web app.
        private const int SupportedDBVersion = 530;

        // defines the max enture size in the name-value pair table
        private const int k_MAX_VALUE_LENGTH = 512;

        #endregion

        #region Private Fields

        private DBHelper _dbHelper;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves the helper unset, so calls go through a default DBHelper that the DBHelper
        /// property builds on first use; LoadAppObject uses this form.
        /// </summary>
        public DBConfig()
        {
        }

        public DBConfig(string connectionString)
        {
            this._dbHelper = new DBHelper();
            this._dbHelper.ConnectionString = connectionString;
        }

        public DBConfig(DBHelper dbHelper)
        {
            this._dbHelper = dbHelper;
        }

        #endregion

        #region Public Properties

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public static Features CurrentFeatures
        {
            get
            {
                HttpContext httpContext = HttpContext.Current;

                if (httpContext == null)
                {
                    // Outside an HTTP request there is no Application state to read, so the getter
                    // throws instead of returning a default; the suppression covers throwing from
                    // a property.
                    throw new ArgumentException("HttpContext.Current");
                }

                // Unboxes the entry LoadAppObject stored under FEATURES; if it was never loaded
                // the entry is null and the unboxing throws NullReferenceException. UpdateFeatures
                // writes only the database row, so a change shows here after the next
                // LoadAppObject.
                return (Features)httpContext.Application[DBConfig.FeaturesConfigKey];
            }
        }

        public DBHelper DBHelper
        {
            get
            {
                if (null == _dbHelper)
                {
                    _dbHelper = new DBHelper();
                }

                return this._dbHelper;
            }
       }

        public static bool EndpointAgentsEnabled
        {
            get
            {
                return((CurrentFeatures & Features.EndpointAgents) == Features.EndpointAgents);
            }
        }

        public static bool PSAgentsAdvancedEnabled
        {
            get
            {
                return ((CurrentFeatures & Features.PSAgentsAdvanced) == Features.PSAgentsAdvanced);
            }
        }

        public static bool PSAgentsBasicEnabled
        {
            get
            {
                return ((CurrentFeatures & Features.PSAgentsBasic) == Features.PSAgentsBasic);
            }
        }

        public static bool PSAgentsAnyEnabled
        {
            get
            {
                // Unlike the neighbouring properties, which need every bit of their flag, this is
                // true when any bit of PSAgentsAny is set.
                return !((CurrentFeatures & Features.PSAgentsAny) == 0);
            }
        }

        public static bool XDAgentsEnabled
        {
            get
            {
                return ((CurrentFeatures & Features.XDAgents) == Features.XDAgents);
            }
        }

        public static bool MultipleEnabled
        {
            get
            {
                int enabledCount = 0;
                int featureBits = (int)DBConfig.CurrentFeatures;

                // When both PS agent levels are on, the basic bit is cleared so the pair does not
                // count as two separate features.
                if (DBConfig.PSAgentsAdvancedEnabled && DBConfig.PSAgentsBasicEnabled)
                {
                    featureBits &= ~Convert.ToInt32(Features.PSAgentsBasic);
                }

                // Counts set bits by testing the lowest bit and shifting right until nothing is
                // left; for 0b1010 the loop runs four times, counts two, and the property returns
                // true.
                while (featureBits != 0)
                {
                    if ((featureBits & 0x1) == 1)
                    {
                        enabledCount++;
                    }

                    featureBits >>= 1;
                }

                return (enabledCount > 1);
            }
        }

        public static bool AnyAgentsEnabled
        {
            get
            {
                if (DBConfig.EndpointAgentsEnabled || DBConfig.PSAgentsAnyEnabled || DBConfig.XDAgentsEnabled)
                {
                    return true;
                }
                return false;
            }
        }

        #endregion

        #region Public Methods

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public void DeleteValue(string category, string name)
        {
            this.DBHelper.ExecuteNonQuery(
                "core_config_delete_value",
                DataUtility.MP("@category", SqlDbType.NVarChar, 65, category),
                DataUtility.MP("@name", SqlDbType.NVarChar, 65, name)
                );
        }
 
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public void DeleteCategory(string category)
        {
            this.DBHelper.ExecuteNonQuery(
                "core_config_delete_category",
                DataUtility.MP("@category", SqlDbType.NVarChar, 65, category)
                );
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public void DeleteCategory(SqlTransaction trans, string category)
        {
            // Runs on the caller's transaction, so SetMultipartValue can roll the deletion back
            // together with the part rows it writes.
            this.DBHelper.ExecuteNonQuery(
                trans,
                "core_config_delete_category",
                DataUtility.MP("@category", SqlDbType.NVarChar, 65, category)
                );
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public string GetValue(string category, string name)
        {
            // The procedure's result comes back as one object; DBNull maps to null and anything
            // else is converted with ToString.
            object val = this.DBHelper.ExecuteReturnParam(
                "core_config_get_value",
                DataUtility.MP("@category", SqlDbType.NVarChar, 65, category),
                DataUtility.MP("@name", SqlDbType.NVarChar, 65, name)
                );

            if (!val.Equals(DBNull.Value)) {
                return val.ToString();
            }

            return null;
        }

        public void SetValue(string category, string name, string value)
        {
            // The value parameter is declared at k_MAX_VALUE_LENGTH characters, so longer strings
            // go through SetMultipartValue, which splits them to that size; modified_by is always
            // sent as null.
            this.DBHelper.ExecuteNonQuery(
                "core_config_set_value",
                DataUtility.MP("@category", SqlDbType.NVarChar, 65, category),
                DataUtility.MP("@name", SqlDbType.NVarChar, 65, name),
                DataUtility.MP("@value", SqlDbType.NVarChar, DBConfig.k_MAX_VALUE_LENGTH, value),
                DataUtility.MP("@modified_by", SqlDbType.NVarChar, 255, null)
                );
        }
 
        public void SetValue(SqlTransaction trans, string category, string name, string value)
        {
            this.DBHelper.ExecuteNonQuery(
                trans,
                "core_config_set_value",
                DataUtility.MP("@category", SqlDbType.NVarChar, 65, category),
                DataUtility.MP("@name", SqlDbType.NVarChar, 65, name),
                DataUtility.MP("@value", SqlDbType.NVarChar, DBConfig.k_MAX_VALUE_LENGTH, value),
                DataUtility.MP("@modified_by", SqlDbType.NVarChar, 255, null)
                );
        }

        public SqlDataReader GetCategory(string category)
        {
            // Returns an open reader that the caller owns and must dispose, as LoadCategory, Load
            // and LoadHashKeys do with using blocks.
            return this.DBHelper.ExecuteReader(
                "core_config_get_category",
                DataUtility.MP("@category",
                SqlDbType.NVarChar,
                65,
                category
                ));
        }

        public static bool IsBadConfig()
        {
            bool isBad = true;
            HttpContext httpContext = HttpContext.Current;

            if (httpContext != null)
            {
                try
                {
                    // Convert.ToBoolean turns a missing (null) entry into false and a stored bool
                    // into itself; a string that is not a boolean throws FormatException, which
                    // leaves the default of true.
                    isBad = Convert.ToBoolean(httpContext.Application[BadDBConfigKey]);
                }
                catch (FormatException)
                {
                }
            }

            return isBad;
        }

        public static bool IsInitialized()
        {
            return IsInitialized(false);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public static bool IsInitialized(bool refresh)
        {
            return DBConfig.IsInitialized(new DBHelper(), refresh);
        }

        public static bool IsInitialized(DBHelper dbHelp)
        {
            return DBConfig.IsInitialized(dbHelp, false);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public static bool IsInitialized(DBHelper dbHelp, bool refresh)
        {
            if (dbHelp == null)
            {
                throw new ArgumentNullException("dbHelp");
            }

            HttpContext httpContext = HttpContext.Current;

            if (httpContext == null)
            {
                throw new ArgumentNullException("HttpContext.Current");
            }

            // The answer is cached in Application state, so only the first call, or one with
            // refresh set, queries the database; later calls reuse the stored bool.
            object objIsInit = httpContext.Application[DBConfig.IsInitializedKey];

            if (refresh || (objIsInit == null))
            {
                objIsInit = IsInitializedInternal(dbHelp);
                httpContext.Application[DBConfig.IsInitializedKey] = objIsInit;
            }

            return ((bool)objIsInit);
        }

        private static bool IsInitializedInternal(DBHelper dbHelp)
        {
            // Initialized means the company table has at least one row; an empty table or no
            // result row gives false.
            using (IDataReader reader = dbHelp.ExecuteReader(CommandType.Text, "select count(*) from company"))
            {
                if (reader.Read() && ((int)reader[0] > 0))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsSupportedDBVersion(int dbVersion)
        {
            return (dbVersion == SupportedDBVersion);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public IDictionary LoadCategory(string category)
        {
            // Keys compare case-insensitively, and Add throws ArgumentException if two rows have
            // the same name, ignoring case.
            IDictionary dict = new HybridDictionary(true);

            using (SqlDataReader dr = GetCategory(@category))
            {
                while (dr.Read())
                {
                    object val = ConvertUtility.StringToTypedObject((string)dr["Value"]);
                    dict.Add(dr["Name"], val);
                }
            }

            return dict;
        }

        public IDictionary Load()
        {
            HybridDictionary dict = new HybridDictionary(true);

            // GetValue returns a string or null; Convert.ToInt32 turns null into 0, so a missing
            // version gives BadDB true, while "530" parses to 530 and gives false. A non-numeric
            // version throws FormatException out of Load.
            dict[DBConfig.DBVersionConfigKey] = this.GetValue("Database Configuration", "Version");
            dict[DBConfig.BadDBConfigKey] = !IsSupportedDBVersion(Convert.ToInt32(dict[DBConfig.DBVersionConfigKey]));

            // Feature rows go in with Add, so a row named DBVers or BadDB, in any case, throws
            // instead of overwriting the entries above; LoadHashKeys follows the same rule.
            using (SqlDataReader dr = GetCategory(FeaturesConfigCategory)) {
                while (dr.Read()) {
                    object val = ConvertUtility.StringToTypedObject((string)dr["Value"]);
                    dict.Add(dr["Name"], val);
                }
            }
            LoadHashKeys(dict);
            return dict;
        }

        public static void LoadAppObject()
        {
            // Without an HTTP request there is nowhere to store the values, so the method does
            // nothing.
            HttpContext httpContext = HttpContext.Current;

            if (httpContext != null)
            {
                DBConfig app = new DBConfig();
                IDictionary conf = app.Load();

                foreach (string key in conf.Keys)
                {
                    // Each entry overwrites any same-named Application value, so calling this
                    // again reloads the features and the version check.
                    httpContext.Application[key] = conf[key];
                }
            }
        }

        /// <summary>
        /// For each category, fetch the name-value pairs and load them up in the dictionary
        ///  Currently only for our security hash values
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        protected void LoadHashKeys(HybridDictionary dict)
        {
            // Maps a row name in the Security Hash Configuration category (first element) to the
            // dictionary key it is stored under (second element); rows with other names are
            // skipped.
            String[][] categoryInfo = {
                new String[]{"SpectPermCookieHash", "SPECT_ENCRYPT_KEY"},
                new String[]{"SpectTempCookieHash", "SPECT_TEMP_ENCRYPT_KEY"},
                new String[]{"SpectPasswordHash", "SPECT_PWD_ENCRYPT_KEY"},
                new String[]{"SpectLicenseHash", "SPECT_LIC_ENCRYPT_KEY"}
             };

            if (dict == null)
            {
                throw new ArgumentNullException("dict");
            }

            using (SqlDataReader dr = this.GetCategory("Security Hash Configuration"))
            {
                while (dr.Read())
                {
                    string category = (string)dr["Name"];
                    for (int i = 0; i < categoryInfo.Length; i++)
                    {
                        if (category == categoryInfo[i][0])
                        {
                            // break stops at the first matching pair; the value is stored as the
                            // raw string, without the typed conversion Load applies to feature
                            // rows.
                            dict.Add(categoryInfo[i][1], (string)dr["Value"]); break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// SETUP SPECIAL CASE
        /// This method basically is the same as GetValue, except that the value is in multiple fields and therefore 
        /// GetValue will not work in this case
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public string GetMultipartValue(string category, string name)
        {
            // Every row whose name begins with name is appended, in the order the procedure
            // returns them, so parts written as name_000, name_001 and so on rebuild correctly
            // only if rows come back in suffix order. An empty category yields an empty string,
            // not null.
            StringBuilder buffer = new StringBuilder();

            using (DataTable table = DBHelper.ExecuteDataTable("core_config_get_category",
                 DataUtility.MP("@category", SqlDbType.NVarChar, 65, category)
                 ))
            {
                foreach (DataRow row in table.Rows)
                {
                    if (row["name"].ToString().StartsWith(name))
                        buffer.Append(row["value"]);
                }
            }

            return buffer.ToString();
        }

        /// <summary>
        /// SETUP SPECIAL CASE
        /// Persits the value in multiple fields.
        /// This is so that the certificate thumbprint or binding is not truncated due to database field size restrictions.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public void SetMultipartValue(string category, string name, string value)
        {
            int i = 0;
            if (value == null)
                throw new ArgumentNullException("value");

            SqlTransaction trans = this.DBHelper.Connection.BeginTransaction(IsolationLevel.ReadCommitted);
            try
            {
                // The whole category is cleared first, so only the latest multipart value survives
                // in it and stale higher-numbered parts from a longer earlier value are gone.
                DeleteCategory(trans, category);

                while (value.Length > 0)
                {
                    // Cuts at most k_MAX_VALUE_LENGTH characters per row: a 1100-character value
                    // becomes parts of 512, 512 and 76 characters. An empty string writes no
                    // parts, leaving the category empty.
                    int n = value.Length >= k_MAX_VALUE_LENGTH ? k_MAX_VALUE_LENGTH : value.Length;
                    string partValue = value.Substring(0, n);
                    // The index is padded to three digits, giving name_000, name_001; past 999 it
                    // grows to four digits.
                    string partKey = name + "_" + i.ToString().PadLeft(3, '0');
                    value = value.Substring(n);
                    SetValue(trans, category, partKey, partValue);
                    i++;
                }
                trans.Commit();
            }
            catch
            {
                // Any failure undoes the deletion and every part written so far, and the method
                // then returns normally without rethrowing.
                trans.Rollback();
            }
        }

        /// <summary>
        /// Updates the device features allotted to this Web Application in the config data store
        /// </summary>
        public void UpdateFeatures(Features features)
        {
            // Stores the flags as their decimal integer value; running code sees the change only
            // after LoadAppObject reloads Application state.
            this.SetValue(FeaturesConfigCategory, FeaturesConfigKey, ((int)features).ToString());
        }

        #endregion
    }
}
