/*
 * A list row that carries one address translation rule: internal and external host and port, plus
 * whether the rule applies to client routes, gateway routes or both. Every property setter stores
 * its value and then rebuilds the row's columns, so the displayed row follows the stored fields.
 * The forms edit these rows through the setters, and Matches compares a row against a
 * configuration rule.
 */
#region Using directives
using System;
using System.Windows.Forms;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.Wizard;

#endregion

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.Translations {
    public class TranslationRuleListViewItem : ListViewItem {
        private string m_InternalAddress;
        private string m_ExternalAddress;
        private int m_InternalPort;
        private int m_ExternalPort;
        private bool m_AppliesToSG;
        private bool m_AppliesToClient;

        /// <summary>
        /// A new row defaults to empty hosts, port 1494 on both sides and client routes only.
        /// </summary>
        public TranslationRuleListViewItem() {
            m_InternalAddress = "";
            m_ExternalAddress = "";
            m_InternalPort = 1494;
            m_ExternalPort = 1494;
            m_AppliesToClient = true;
            m_AppliesToSG = false;
        }

        /// <summary>
        /// Copies only hosts and ports from the rule. Both route flags keep their default of false,
        /// and the columns are not built until some setter runs.
        /// </summary>
        public TranslationRuleListViewItem(IAddressTranslationRule rule) {
            m_InternalAddress = rule.InternalAddress.Host;
            m_ExternalAddress = rule.ExternalAddress.Host;
            m_InternalPort = rule.InternalAddress.Port;
            m_ExternalPort = rule.ExternalAddress.Port;
        }

        public bool AppliesToClient {
            get {
                return m_AppliesToClient;
            }
            set {
                m_AppliesToClient = value;
                CreateSubItems();
            }
        }

        public bool AppliesToSG {
            get {
                return m_AppliesToSG;
            }
            set {
                m_AppliesToSG = value;
                CreateSubItems();
            }
        }
        public int ExternalPort {
            get {
                return m_ExternalPort;
            }
            set {
                m_ExternalPort = value;
                CreateSubItems();
            }
        }
        public int InternalPort {
            get {
                return m_InternalPort;
            }
            set {
                m_InternalPort = value;
                CreateSubItems();
            }
        }

        public string ExternalAddress {
            get {
                return m_ExternalAddress;
            }
            set {
                m_ExternalAddress = value;
                CreateSubItems();
            }
        }
        public string InternalAddress {
            get {
                return m_InternalAddress;
            }
            set {
                m_InternalAddress = value;
                CreateSubItems();
            }
        }

        public bool Matches(IAddressTranslationRule rule) {
            // Hosts are compared with string.Equals, which is ordinal and case-sensitive, and
            // ports are compared by value; the route flags are ignored.
            return (rule.InternalAddress.Host.Equals(m_InternalAddress) &&
                    rule.ExternalAddress.Host.Equals(m_ExternalAddress) &&
                    rule.InternalAddress.Port == m_InternalPort &&
                    rule.ExternalAddress.Port == m_ExternalPort);
        }

        private void CreateSubItems() {
            // The first column shows the route kind, and the case with neither flag set falls
            // through to the gateway label. The remaining columns are internal host, internal
            // port, external host and external port.
            SubItems.Clear();
            string app;
            if(AppliesToClient && AppliesToSG) {
                app = Localizer.Load("WIForms_", "$SecureAccess_BothRoutes");
            } else if(AppliesToClient) {
                app = Localizer.Load("WIForms_", "$SecureAccess_ClientRoute");
            } else {
                app = Localizer.Load("WIForms_", "$SecureAccess_SGRoute");
            }
            Text = app;
            SubItems.Add(InternalAddress);
            SubItems.Add(InternalPort.ToString());
            SubItems.Add(ExternalAddress);
            SubItems.Add(ExternalPort.ToString());
        }

        public override int GetHashCode() {
            // The hash uses only the internal host and port, e.g. "host:1494".
            string hstr = m_InternalAddress + ":" + m_InternalPort;
            return hstr.GetHashCode();
        }
    }
}
