/*
 * Immutable record of a server's name and UID and a UID labelled LEUID. It is built from an XML
 * node or from values passed by code inside the assembly.
 */
using System;
using System.Xml.XPath;
using System.Globalization;

namespace Obrotro.MfcomClient.WrapperTypes
{
    public class ServerLEPair
    {
        private long m_leUid;
        public long LEUID
        {
            get { return m_leUid; }
        }

        private long m_serverUid;
        public long ServerUID
        {
            get { return m_serverUid; }
        }

        private string m_serverName = String.Empty;
        public string ServerName
        {
            get { return m_serverName; }
        }

        /// <summary>
        /// Each child element is optional, and a missing one leaves 0 or an empty ServerName.
        /// Non-numeric UID text makes Parse throw.
        /// </summary>
        public ServerLEPair(IXPathNavigable node)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            XPathNavigator nav = node.CreateNavigator();
            XPathNavigator navMember = nav.SelectSingleNode("ServerName");
            if (navMember != null)
                m_serverName = navMember.Value;
            navMember = nav.SelectSingleNode("ServerUID");
            if (navMember != null)
                m_serverUid = (long)UInt64.Parse(navMember.Value, System.Globalization.CultureInfo.InvariantCulture);
            navMember = nav.SelectSingleNode("LEUID");
            if (navMember != null)
                m_leUid = (long)UInt64.Parse(navMember.Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal ServerLEPair(long leUid, long serverUid, string serverName)
        {
            m_leUid = leUid;
            m_serverUid = serverUid;
            // Unlike the XML path, this stores serverName as given, including null.
            m_serverName = serverName;
        }

    }
}
