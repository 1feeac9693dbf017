using System;
using System.Data;
using System.Data.SqlClient;
using Obrotro.ObtaNo.Web;
using Obrotro.ObtaNo.Web.Security;
using System.Web;
using Obrotro.ObtaNo.Data;

namespace Obrotro.ObtaNo.Web
{
    /// <summary>
    /// A collection of helpful functions that make it easier to work with alert
    /// rules, their department mappings and the configured alert actions.
    /// </summary>
    public sealed class AlertsUtility
    {

        /// <summary>
        /// Gets the alert rule title based on the alert rule id
        /// </summary>
        /// <param name="alertruleid">alert rule id</param>
        /// <returns>alert rule title</returns>
        public static string AlertRuleTitle(int alertruleid)
        {
            // The company comes from the current user's session. The casts throw if the identity
            // is not a CoreIdentity or if CompID is not stored as an int.
            int compId = (int)(((CoreIdentity)HttpContext.Current.User.Identity).Session[CookieKeys.CompID]);
            DBHelper db = new DBHelper();
            string ruletitle = String.Empty;
            using (SqlDataReader reader = db.ExecuteReader("core_alert_config_get_config", DataUtility.MP("@compid", SqlDbType.Int, 0, compId),
                DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode),
                    DataUtility.MP("@alertconfigid", SqlDbType.Int, 0, alertruleid)))
            {
                // If several rows come back, the last row's title is kept. No rows gives an empty
                // string.
                while (reader.Read())
                {
                    // A DBNull value turns into an empty string through ToString.
                    ruletitle = reader["rule_title"] != null ? reader["rule_title"].ToString() : String.Empty;
                }
            }
            return ruletitle;
        }
        /// <summary>
        /// Maps an dept to an alert
        /// </summary>
        /// <param name="alertConfigId">Alert Config to be mapped</param>
        /// <param name="deptId">Dept that needs to mapped</param>
        public static void MapAlertConfigToDept(int alertConfigId, int deptId)
        {
            DBHelper db = new DBHelper();

            // A zero id for either argument is rejected before the procedure runs.
            if (alertConfigId == 0)
                throw new ArgumentNullException("alertConfigId");

            if (deptId == 0)
                throw new ArgumentNullException("deptId");

            db.ExecuteNonQuery("core_alert_config_map_dept", DataUtility.MP("@alertconfigid", SqlDbType.Int, 0, alertConfigId),
               DataUtility.MP("@deptid", SqlDbType.Int, 0, deptId)
                );
        }

        /// <summary>
        /// Maps a list of dept to an alert
        /// </summary>
        /// <param name="alertConfigId">Alert Config to be mapped</param>
        /// <param name="deptIds">comma seperated list of dept ids</param>
        /// <param name="deleteIds">comma seperated list of dept ids that needs to be de-mapped</param>
        public static void MapAlertConfigToDepts(int alertConfigId, string deptIds, string deleteIds)
        {


            // Removals run before additions, so a department id in both lists ends up mapped.
            // Entries are parsed with int.Parse, so a blank or non-numeric entry throws. Entries
            // handled before the failing one stay applied.
            if (!string.IsNullOrEmpty(deleteIds))
            {
                string[] deletedepts = deleteIds.Split(',');
                DBHelper db2 = new DBHelper();
                for (int i = 0; i < deletedepts.Length; i++)
                {
                    int deletedeptid = int.Parse(deletedepts[i]);
                    db2.ExecuteNonQuery("core_alert_config_drop_config_dept_map_values_bydept", DataUtility.MP("@alertconfigid", SqlDbType.Int, 0, alertConfigId),
                        DataUtility.MP("@deptid", SqlDbType.Int, 0, deletedeptid));

                }
            }

            // For example "3,7" maps departments 3 and 7. A 0 in the list throws from
            // MapAlertConfigToDept.
            if (!string.IsNullOrEmpty(deptIds))
            {
                string[] depts = deptIds.Split(',');



                foreach (string dept in depts)
                {
                    int deptid = int.Parse(dept);
                    MapAlertConfigToDept(alertConfigId, deptid);
                }

            }
        }

        /// <summary>
        /// TO Set a flag which determines whether to show an Alert or not when no actions (Email, Trouble Ticket)
        /// Exists in the system.
        /// </summary>
        public static bool ActionsExist()
        {
            // Returns true when the procedure returns at least one row for this company and
            // language, whatever the row holds.
            int compId = (int)(((CoreIdentity)HttpContext.Current.User.Identity).Session[CookieKeys.CompID]);
            DBHelper db = new DBHelper();

            using (SqlDataReader reader = db.ExecuteReader("core_actions_list_actions", DataUtility.MP("@compid", SqlDbType.Int, 0, compId),
                DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode)))
            {
                {
                    if (reader.HasRows)
                        return true;
                    else
                        return false;

                }

            }
        }

    }
}
