/*
 * Shows a RADIUS server's host and port as a two-column ListView row. The constructors store the
 * host and port, and PopulateFromData then rebuilds the sub-items from them. After that, Host and
 * Port read and write the sub-items directly.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Properties;
using Obrotro.CMI.WIExt.Resources;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Routing;
using Obrotro.WI.Configuration.Routing.Server;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth
{
    public class RadiusServerListViewItem : System.Windows.Forms.ListViewItem
    {
        /// <summary>
        /// Null when the row is built from an address string and a port; setting Host or Port never
        /// updates this object.
        /// </summary>
        private IServiceAddress m_serviceAddress = null;
        private string m_host = null;
        private int m_port = 0;

        public RadiusServerListViewItem(IServiceAddress serviceAddress)
        {
            m_serviceAddress = serviceAddress;
            m_host = m_serviceAddress.Host;
            m_port = serviceAddress.Port;
            PopulateFromData();
        }

        public RadiusServerListViewItem(string address, int port)
        {
            m_host = address;
            m_port = port;
            PopulateFromData();
        }

        public IServiceAddress ServiceAddress
        {
            get { return m_serviceAddress; }
            set { m_serviceAddress = value; }
        }

        public string Host
        {
            get
            {
                return this.SubItems[0].Text;
            }
            set
            {
                this.SubItems[0].Text = value;
            }
        }

        /// <summary>
        /// Column 1 is parsed on every read, so text that is not an integer makes Convert.ToInt32
        /// throw.
        /// </summary>
        public int Port
        {
            get
            {
                return Convert.ToInt32(this.SubItems[1].Text);
            }
            set
            {
                this.SubItems[1].Text = Convert.ToString(value);
            }
        }

        /// <summary>
        /// Clearing first leaves exactly two sub-items on every call. The call restores the
        /// constructor's host and port, dropping any Host or Port set since.
        /// </summary>
        public void PopulateFromData()
        {
            this.SubItems.Clear();
            this.SubItems.Add("");
            this.SubItems.Add("");

            this.SubItems[0].Text = m_host;
            this.SubItems[1].Text = Convert.ToString(m_port);
        }

    }
}
