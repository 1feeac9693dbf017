/*
 * Reads one named category of configuration rows from the database into a NameValueCollection.
 * CreateInstance wraps the connection string in a new DBHelper and passes it to the private
 * constructor. GetCategory runs the core_config_get_category procedure through that helper.
 */
using System.Collections.Specialized;
using System.Web;
using System.Data;
using System.Data.SqlClient;

using Obrotro.ObtaNo.Data;

namespace Obrotro.ObtaNo.Configuration
{
    internal class ConfigurationRepository : IConfigurationRepository
    {
        #region Fields

        private DBHelper _dbHelp;

        #endregion

        #region Constructors
        private ConfigurationRepository(DBHelper dbHelp)
        {
            _dbHelp = dbHelp;
        }

        #endregion

        #region Public Methods

        public static ConfigurationRepository CreateInstance(string connectionString)
        {
            DBHelper dBHelper = new DBHelper(connectionString);
            return new ConfigurationRepository(dBHelper);
        }

        public NameValueCollection GetCategory (string category)
        {
            NameValueCollection nvc = new NameValueCollection();
            using (IDataReader reader = _dbHelp.ExecuteReader("core_config_get_category", DataUtility.MP("@category", SqlDbType.NVarChar, 65, category)))
                while (reader.Read())
                {
                    // Add appends rather than replaces, so a name returned twice keeps both
                    // values, which the collection joins with a comma when read by key.
                    nvc.Add((string)reader["name"], (string)reader["value"]);
                }
            return nvc;
        }

        #endregion
    }
}
