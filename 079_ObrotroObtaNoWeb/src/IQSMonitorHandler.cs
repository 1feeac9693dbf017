/*
 * Contract whose Store method receives a QSMonitor, query string and SessionQSValues.
 */
using System.Collections.Specialized;

namespace Obrotro.ObtaNo.Web
{
    internal interface IQSMonitorHandler
    {
        void Store(QSMonitor monitor, NameValueCollection queryString, SessionQSValues values);
    }
}
