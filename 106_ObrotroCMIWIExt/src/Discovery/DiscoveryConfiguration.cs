/*
 * Keeps the discovery settings in two copies: a current one that the wizard edits and a backup
 * used to undo those edits. Save copies current into the backup, and Cancel restores current from
 * the backup. Adding a server also refreshes the backup, so the addition survives a later Cancel.
 * The single wizard page is created lazily on the framework's UI thread and rebuilt whenever it
 * has been disposed.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Diagnostics.SymbolStore;
using System.Collections.Generic;

using Obrotro.CMI.CmiLib;
using Obrotro.WinFormsControls;

using Obrotro.CMI.WIExt;
using Obrotro.CMI.WIExt.ConsolePersistence;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.WIForms.Discovery;

using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.WIExt.Discovery
{
    /// <summary>
    /// This class is responsible for storing and retrieving the wizard page info needed for discovery.
    /// </summary>
    class DiscoveryConfiguration
    {
        #region Variable Declaration and Properties

        /// <summary>
        /// Null until the pages are first requested; after that it holds the single DiscoveryPage1
        /// page.
        /// </summary>
        private CollectionOfIWizardPage m_ConfigurationPages;

        private WIPersistInfoV1 m_currentPersistInfo = null;
        private WIPersistInfoV1 m_backupPersistInfo = null;

        private DiscoveryPage1 m_WizardPage;
        private ICmiFramework3 m_framework;
        private DiscoveryController m_discoveryController;

        #endregion

        #region Constructors

        internal DiscoveryConfiguration(DiscoveryController controller, ICmiFramework3 framework, WIPersistInfoV1 info)
        {
            m_discoveryController = controller;
            m_framework = framework;
            // A missing persisted object becomes empty settings: no servers, and contact turned
            // off.
            m_currentPersistInfo = (info == null) ? new WIPersistInfoV1() : info;
            // The backup starts equal to current, so a Cancel before any Save restores the
            // settings as they were passed in.
            m_backupPersistInfo = new WIPersistInfoV1(m_currentPersistInfo);
        }

        #endregion

        #region Wizard Creation and Retrieval

        internal CollectionOfIWizardPage ConfigurationPages
        {
            get
            {
                // The wizard disposes the page when it goes back past it and when it closes; it is made anew then.
                if (m_ConfigurationPages == null || m_WizardPage.IsDisposed)
                {
                    
                    // CreateWizard builds a Windows Forms page, so it is run through the
                    // framework's UI thread invoker instead of the calling thread.
                    m_framework.UIThreadInvoker.Invoke(new MethodInvoker(CreateWizard), null);
                }

                return m_ConfigurationPages;
            }
        }

        private void CreateWizard()
        {
            m_WizardPage = new DiscoveryPage1(m_discoveryController);
            m_ConfigurationPages = new CollectionOfIWizardPage();
            m_ConfigurationPages.Add(m_WizardPage);
        }

        #endregion

        #region Persist Retrieval and Storage

        internal void SaveDiscoveryConfiguration()
        {
            // Copies the whole object, including a new server list, so later edits to current do
            // not change the backup.
            m_backupPersistInfo = new WIPersistInfoV1(m_currentPersistInfo);
        }

        internal void CancelDiscoveryConfiguration()
        {
            // Replaces current with a copy, so the backup stays intact for another Cancel.
            m_currentPersistInfo = new WIPersistInfoV1(m_backupPersistInfo);
        }

        internal WIPersistInfoV1 PersistInfo
        {
            get { return m_currentPersistInfo; }
        }

        internal bool RequiresDiscoveryConfiguration
        {
            get
            {
                // True only when contacting servers is enabled but no server is stored, for
                // example contact on with an empty list. When contact is off, an empty list needs
                // nothing.
                if (m_currentPersistInfo.ContactConfigurationServers && (m_currentPersistInfo.ConfigurationServers.Count == 0))
                {
                    return true;
                }

                return false;
            }

        }

        internal IDictionary GetSummaryInfo()
        {
            IDictionary resultDictionary = new ListDictionary();
            string resultString = "";

            // When contact is turned off, stored servers are ignored and the summary is empty.
            if (PersistInfo.ContactConfigurationServers)
            {
                foreach (string server in PersistInfo.ConfigurationServers)
                {
                    // Each server is followed by a newline, so ["A","B"] gives "A", newline, "B",
                    // newline.
                    resultString += server + Environment.NewLine;
                }
            }
            if (resultString != "")
            {
                string progressLabel = Localizer.Load("Discovery_", "$SummaryPage_ConfigurationServers");
                // The dictionary holds a single entry whose key is the localized label and whose
                // value is the server list text.
                resultDictionary[progressLabel] = resultString;

                return resultDictionary;
            }
            else
            {
                // Null, not an empty dictionary, when there is nothing to show.
                return null;
            }
        }
        #endregion

        internal void AddConfigServer(string server)
        {
            // Names are stored in upper case, so "srv1" and "SRV1" count as the same server.
            server = server.ToUpper();

            IList<string> servers = m_currentPersistInfo.ConfigurationServers;

            // Turned on even when the server is already in the list.
            m_currentPersistInfo.ContactConfigurationServers = true;

            if (!servers.Contains(server))
            {
                servers.Add(server);
            }

            // Refreshes the backup so that a later CancelDiscoveryConfiguration keeps this server.
            m_backupPersistInfo = new WIPersistInfoV1(m_currentPersistInfo);
        }

        internal void AddConfigServer(List<string> servers)
        {
            // An empty list returns at once and leaves both the contact flag and the backup
            // unchanged.
            if (servers.Count == 0)
            {
                return;
            }

            IList<string> persistServers = m_currentPersistInfo.ConfigurationServers;

            m_currentPersistInfo.ContactConfigurationServers = true;

            bool found = false;

            // Looks for any given server already stored; the upper-cased forms are compared with
            // the stored ones.
            foreach (string server in servers)
            {
                string s = server.ToUpper();
                if (persistServers.Contains(s))
                {
                    found = true;
                    break;
                }
            }

            // Only the first given server is added, and only when none of them was found. With
            // stored ["A"], input ["b","a"] adds nothing, while ["b","c"] adds "B" alone.
            if (!found)
            {
                string s = servers[0].ToUpper();
                persistServers.Add(s);
            }

            m_backupPersistInfo = new WIPersistInfoV1(m_currentPersistInfo);
        }
    }
}
