/*
 * Implements the monitor's store hook: when the request names a department but has no norecurse
 * key, the stored norecurse entry in the session values is set to null.
 */
using System.Collections.Specialized;
using Obrotro.ObtaNo.Web.UI.WebControls;

namespace Obrotro.ObtaNo.Web
{
    /// <summary>
    /// Handles the DeptGroup control
    /// </summary>
    public class DeptGroupQSHandler : IQSMonitorHandler
    {
        public void Store(QSMonitor monitor, NameValueCollection queryString, SessionQSValues values)
        {
            if (queryString[FilterBar.k_QS_DEPTID] != null
                && queryString[FilterBar.k_QS_NORECURSE] == null)
            {
                values[FilterBar.k_QS_NORECURSE] = null;
            }
        }
    }
}
