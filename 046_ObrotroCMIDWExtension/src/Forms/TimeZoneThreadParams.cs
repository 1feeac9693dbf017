/*
 * Carries a source server name and a reset flag. Both are set once in the constructor and are only
 * readable afterwards, so they travel together as a single object.
 */
namespace Obrotro.CMI.DWExtension.Forms
{
    internal class TimeZoneThreadParams
    {
        private string m_SourceServerName;
        private bool m_ResetTimeZone;

        public TimeZoneThreadParams(string serverName, bool resetTimeZone)
        {
            m_SourceServerName = serverName;
            m_ResetTimeZone = resetTimeZone;
        }

        public string SourceServerName
        {
            get { return m_SourceServerName; }
        }

        public bool ResetTimeZone
        {
            get { return m_ResetTimeZone; }
        }
    }
}
