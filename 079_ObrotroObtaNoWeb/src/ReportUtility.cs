/*
 * Stores a report file, pid and parameter string by executing core_report_add_recentreport through
 * a new DBHelper, with the two strings sent as NVarChar parameters sized 255 and 4000.
 */
using Obrotro.ObtaNo.Data;

namespace Obrotro.ObtaNo.Web
{
    public class ReportUtility
    {
        public static void SetRecentReport( string reportFile, int pid, string paramString)
        {
            DBHelper db = new DBHelper();

            db.ExecuteNonQuery("core_report_add_recentreport",
                DataUtility.MP("@report_file", System.Data.SqlDbType.NVarChar, 255, reportFile),
                DataUtility.MP("@pid", System.Data.SqlDbType.Int, 0, pid),
                DataUtility.MP("@report_parameters", System.Data.SqlDbType.NVarChar, 4000, paramString));
        }
    }        
}
