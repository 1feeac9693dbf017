/*
 * Builds the client connection property pages for a Web Interface configuration. A user
 * customizations page is always added, plus a web sessions page from version 4.5 on, both under
 * General. When remote deployment is enabled, local resources, connection performance and display
 * pages are added under RemoteConnection, plus client name from 4.5. Pages are keyed by PageKey in
 * a SortedList, so they come back in enum order, not in the order they were added.
 */
using System.Collections.Generic;

using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.WI.Configuration;


namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    internal class WIClientConnectionPageBuilder
    {
        private ITransaction<IWIConfiguration> m_ConfigTransaction;

        /// <summary>
        /// The transaction is shared by every page built, so all pages edit one configuration.
        /// </summary>
        public WIClientConnectionPageBuilder(ITransaction<IWIConfiguration> configTransaction)
        {
            m_ConfigTransaction = configTransaction;
        }

        public IList<BasicPropertyPage> BuildPages()
        {
            SortedList<PageBuilderHelper.PageKey, BasicPropertyPage> pages =
                new SortedList<PageBuilderHelper.PageKey, BasicPropertyPage>();

            // Parents for the pages; each category object is shared by all pages placed under it.
            CategoryPage genPage = new CategoryPage(PageBuilderHelper.c_General);
            CategoryPage remoteConnPage = new CategoryPage(PageBuilderHelper.c_RemoteConnection);

            // User Customizations page
            BasicPropertyPage m_PrntPage = new UserCustomizations(genPage, m_ConfigTransaction);
            pages.Add(PageBuilderHelper.PageKey.UserCustomizations, m_PrntPage);

            // WebSessions page
            if (Is45OrLater)
            {
                // WebSessions casts the configuration to IWIConfiguration45, so it is built only
                // behind this version check.
                m_PrntPage = new WebSessions(genPage, m_ConfigTransaction);
                pages.Add(PageBuilderHelper.PageKey.WebSessions, m_PrntPage);
            }

            // All four remote connection pages depend on this flag; without it, only the General
            // pages are returned.
            if (m_ConfigTransaction.Configuration.ApplicationDeployment.RemoteEnabled)
            {
                // LocalResources(Obrotro Online Plugin Setting) page
                m_PrntPage = new LocalResourcesPage(remoteConnPage, m_ConfigTransaction);
                // Added before ClientName and ConnectionPerformance, but it sorts after both of
                // them.
                pages.Add(PageBuilderHelper.PageKey.LocalResourcesPage, m_PrntPage);

                // Client Name page
                if (Is45OrLater)
                {
                    m_PrntPage = new ClientName(remoteConnPage, m_ConfigTransaction);
                    pages.Add(PageBuilderHelper.PageKey.ClientName, m_PrntPage);
                }

                // ConnectionPerformance page
                m_PrntPage = new ConnectionPerformance(remoteConnPage, m_ConfigTransaction);
                // Key 2 sorts ahead of LocalResourcesPage (4) and ClientName (5), even though it
                // is added after them.
                pages.Add(PageBuilderHelper.PageKey.ConnectionPerformance, m_PrntPage);

                // DisplayPage
                m_PrntPage = new DisplayPage(remoteConnPage, m_ConfigTransaction);
                pages.Add(PageBuilderHelper.PageKey.DisplayPage, m_PrntPage);
            }

            // For a 4.5-or-later remote site the order is UserCustomizations, WebSessions,
            // ConnectionPerformance, DisplayPage, LocalResourcesPage, ClientName.
            return pages.Values;
        }

        bool Is45OrLater
        {
            get
            {
                // True for 4.5 and any later major/minor version.
                return m_ConfigTransaction.Configuration.Version.MajorMinor
                    .GreaterThanOrEqual(Obrotro.WI.ConfigLibraryImpl.MajorMinorVersion.WI45);
            }
        }
    }
}
