using System;
using System.Data;
using Obrotro.ObtaNo.Configuration;
using Obrotro.ObtaNo.Data;

namespace Obrotro.ObtaNo.Alerts
{
    /// <summary>
    /// Provides the service that looks up the alert action types registered in the database.
    /// </summary>
    public sealed class AlertActionTypeServiceManager
    {
        private DBHelper _dbHelp;

        private AlertActionTypeServiceManager(DBHelper dbHelp)
        {
            _dbHelp = dbHelp;
        }

        /// <summary>
        /// Returns an instance of the service on the configured database.
        /// </summary>
        public static AlertActionTypeServiceManager CreateInstance()
        {
            return new AlertActionTypeServiceManager(new DBHelper(EsConfigurationManager.AppSettings.ConnectionString));
        }

        /// <summary>
        /// Returns the action type with the given id, or null when none is registered under it.
        /// </summary>
        public AlertActionType GetActionType(Int32 id)
        {
            using (IDataReader reader = this._dbHelp.ExecuteReader("core_actions_get_action_type",
              DataUtility.MP("@action_type", SqlDbType.Int, 0, id)))
            {
                return reader.Read() ? CreateActionType(reader) : null;
            }
        }

        private static AlertActionType CreateActionType(IDataReader reader)
        {
            return new AlertActionType(
              (Int32)reader["action_type"],
              (String)reader["name"],
              (String)reader["display_name"],
              (Boolean)reader["supports_queuing"],
              (String)reader["action_class"],
              (String)reader["handler_class"],
              Convert.ToString(reader["config_control"]));
        }
    }
}
