using System;
using System.Net;

namespace Obrotro.CMI.PSE.Core.Classes
{
    /// <summary>
    /// A range of IP addresses, both ends included.
    /// </summary>
    [Serializable]
    public class IPRange
    {
        private IPAddress m_start;
        private IPAddress m_end;
        private bool m_isDirty;

        public IPRange(IPAddress start, IPAddress end)
        {
            m_start = start;
            m_end = end;
        }

        /// <summary>For the XmlSerializer (an application's export file): the range 0.0.0.0 to 0.0.0.0.</summary>
        public IPRange() : this(IPAddress.Any, IPAddress.Any)
        {
        }

        /// <summary>The ends as the export file holds them, in dotted form.</summary>
        [System.Xml.Serialization.XmlElement("Start")]
        public string StartText
        {
            get { return m_start.ToString(); }
            set { m_start = IPAddress.Parse(value); }
        }

        [System.Xml.Serialization.XmlElement("End")]
        public string EndText
        {
            get { return m_end.ToString(); }
            set { m_end = IPAddress.Parse(value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public IPAddress Start
        {
            get { return m_start; }
            set
            {
                m_start = value;
                m_isDirty = true;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public IPAddress End
        {
            get { return m_end; }
            set
            {
                m_end = value;
                m_isDirty = true;
            }
        }

        /// <summary>Whether an end changed since the range was last written.</summary>
        public virtual bool IsDirty
        {
            get { return m_isDirty; }
            set { m_isDirty = value; }
        }

        /// <summary>Whether the address lies between Start and End, both included.</summary>
        public bool Contains(IPAddress address)
        {
            if (address == null)
                throw new ArgumentNullException("address");

            return Compare(m_start, address) <= 0 && Compare(address, m_end) <= 0;
        }

        public override string ToString()
        {
            return m_start + " - " + m_end;
        }

        /// <summary>Orders addresses by their bytes, most significant first; a shorter address
        /// (IPv4) comes before a longer one (IPv6).</summary>
        private static int Compare(IPAddress left, IPAddress right)
        {
            byte[] l = left.GetAddressBytes();
            byte[] r = right.GetAddressBytes();
            if (l.Length != r.Length)
                return l.Length.CompareTo(r.Length);
            for (int i = 0; i < l.Length; i++)
            {
                if (l[i] != r[i])
                    return l[i].CompareTo(r[i]);
            }
            return 0;
        }
    }
}
