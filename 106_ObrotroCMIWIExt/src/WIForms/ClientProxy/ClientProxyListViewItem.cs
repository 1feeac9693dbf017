/*
 * Presents proxy settings as list view rows. ProxyMethod wraps a ProxyType with its localized
 * display name and says whether the type carries an address and port. ClientProxyListViewItem
 * stores a rule's fields and rebuilds all its columns through CreateSubItems whenever one of them
 * is set, so the row on screen matches the stored values.
 */
namespace Obrotro.CMI.WIExt.WIForms.ClientProxy
{
    using System.Net;
    using System.Windows.Forms;
    using Obrotro.CMI.WIExt.Resources;
    using Obrotro.WI.Configuration.Routing.Client;
    using Obrotro.WI.Configuration.Routing.Server;

    /// <summary>
    /// A proxy type as the mapping list and ProxySpecCtrl show it, as AccessMethod does for the
    /// client routes.
    /// </summary>
    public class ProxyMethod
    {
        private readonly ProxyType m_Type;

        public ProxyMethod(ProxyType type)
        {
            m_Type = type;
        }

        public ProxyType Type
        {
            get { return m_Type; }
        }

        /// <summary>Only HTTP and Secure proxies have an address and port.</summary>
        public bool HasAddress
        {
            get { return m_Type == ProxyType.HTTP || m_Type == ProxyType.Secure; }
        }

        public override string ToString()
        {
            // The display text is looked up under a key built from the enum name, for example
            // "$ProxyType_HTTP" for ProxyType.HTTP. ProxySpecCtrl compares these texts when it
            // fills its combo.
            return Localizer.Load(Localizer.CLIENTPROXY, "$ProxyType_" + m_Type);
        }
    }

    /// <summary>
    /// One row of the client proxy mapping list: a client subnet (address and mask) and the proxy
    /// its clients use, or the default row, which has no subnet and stays last. The columns are
    /// address, mask, proxy type, proxy address and proxy port.
    /// </summary>
    public class ClientProxyListViewItem : ListViewItem
    {
        private IPAddress m_Address;
        private IPAddress m_Mask;
        /// <summary>
        /// Starts as a None proxy, so a row built without a specification still has a type to show.
        /// </summary>
        private ProxyMethod m_Method = new ProxyMethod(ProxyType.None);
        private string m_ProxyAddress = "";
        private int m_ProxyPort;
        private readonly bool m_IsDefault;

        public ClientProxyListViewItem(bool isDefault)
        {
            m_IsDefault = isDefault;
            CreateSubItems();
        }

        public ClientProxyListViewItem(IProxySpecification spec, bool isDefault)
        {
            m_IsDefault = isDefault;
            SetSpecification(spec);
            CreateSubItems();
        }

        public ClientProxyListViewItem(IClientProxyRule rule, bool isDefault)
        {
            m_IsDefault = isDefault;
            IAddressMaskCondition condition = rule.Condition;
            // A rule without a condition leaves the address and mask null, and they show as empty
            // columns.
            if (condition != null)
            {
                m_Address = condition.Subnet;
                m_Mask = condition.Mask;
            }
            SetSpecification(rule.Result);
            CreateSubItems();
        }

        private void SetSpecification(IProxySpecification spec)
        {
            if (spec == null)
            {
                return;
            }
            m_Method = new ProxyMethod(spec.Type);
            // A specification without an address leaves the host empty and the port 0.
            if (spec.Address != null)
            {
                m_ProxyAddress = spec.Address.Host;
                m_ProxyPort = spec.Address.Port;
            }
        }

        public bool IsDefault
        {
            get { return m_IsDefault; }
        }

        public IPAddress Address
        {
            get { return m_Address; }
            set { m_Address = value; CreateSubItems(); }
        }

        public IPAddress Mask
        {
            get { return m_Mask; }
            set { m_Mask = value; CreateSubItems(); }
        }

        public ProxyMethod Method
        {
            get { return m_Method; }
            set { m_Method = value; CreateSubItems(); }
        }

        public string ProxyAddress
        {
            get { return m_ProxyAddress; }
            set { m_ProxyAddress = value; CreateSubItems(); }
        }

        public int ProxyPort
        {
            get { return m_ProxyPort; }
            set { m_ProxyPort = value; CreateSubItems(); }
        }

        private void CreateSubItems()
        {
            SubItems.Clear();
            // The first column comes from Text. The default row puts its localized label there and
            // adds an empty mask column, so its later columns line up with those of ordinary rows.
            if (m_IsDefault)
            {
                Text = Localizer.Load(Localizer.CLIENTPROXY, "$DefaultRule");
                SubItems.Add("");
            }
            else
            {
                Text = m_Address == null ? "" : m_Address.ToString();
                SubItems.Add(m_Mask == null ? "" : m_Mask.ToString());
            }
            SubItems.Add(m_Method.ToString());
            // Address and port are shown only for types that have them. Switching a row from HTTP
            // to None keeps its host and port in the fields but blanks those two columns.
            SubItems.Add(m_Method.HasAddress ? m_ProxyAddress : "");
            SubItems.Add(m_Method.HasAddress ? m_ProxyPort.ToString() : "");
        }
    }
}
