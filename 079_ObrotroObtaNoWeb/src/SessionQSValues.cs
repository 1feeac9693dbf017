using System;

namespace Obrotro.ObtaNo.Web
{
    /// <summary>
    /// The query-string values remembered for a user session. They are kept in the session's
    /// own dictionary under a "qs:" prefix, so they last as long as the session does.
    /// </summary>
    public class SessionQSValues
    {
        private const string KeyPrefix = "qs:";
        private UserSession _session;

        public SessionQSValues(UserSession session)
        {
            _session = session;
        }

        /// <summary>
        /// The remembered value of a query-string key, or null; setting null forgets it.
        /// </summary>
        public string this[string key]
        {
            get { return _session[KeyPrefix + key.ToLowerInvariant()] as string; }
            set { _session[KeyPrefix + key.ToLowerInvariant()] = value; }
        }
    }
}
