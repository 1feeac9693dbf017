/*
 * Builds the client connection property pages for an MCM configuration. A user customizations page
 * is always added under General. When remote deployment is enabled, a local resources page is
 * added under RemoteConnection, plus a client name page from version 4.5 on. Because pages are
 * keyed by PageKey in a SortedList, the result follows the enum's order, not the order in which
 * pages were added.
 */
using System.Collections.Generic;

using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.WI.Configuration;


namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    // Helper class to facilitate building the WI client connection property pages under MCM
    internal class MCMClientConnectionPageBuilder
    {
        private ITransaction<IMCMConfiguration> m_ConfigTransaction;

        /// <summary>
        /// The transaction is passed to every page built, so all pages edit the same configuration.
        /// </summary>
        public MCMClientConnectionPageBuilder(ITransaction<IMCMConfiguration> configTransaction)
        {
            m_ConfigTransaction = configTransaction;
        }

        public IList<BasicPropertyPage> BuildPages()
        {
            SortedList<PageBuilderHelper.PageKey, BasicPropertyPage> pages =
                new SortedList<PageBuilderHelper.PageKey, BasicPropertyPage>();

            // The two category pages are shared as parents by the pages placed under them.
            CategoryPage genPage = new CategoryPage(PageBuilderHelper.c_General);
            CategoryPage remoteConnPage = new CategoryPage(PageBuilderHelper.c_RemoteConnection);

            // User Customizations page
            BasicPropertyPage m_PrntPage = new UserCustomizations(genPage, m_ConfigTransaction);
            // SortedList.Add throws on a duplicate key, so each PageKey may be added only once.
            pages.Add(PageBuilderHelper.PageKey.UserCustomizations, m_PrntPage);

            if (m_ConfigTransaction.Configuration.ApplicationDeployment.RemoteEnabled)
            {
                // LocalResources(Obrotro Online Plugin Setting) page
                m_PrntPage = new LocalResourcesPage(remoteConnPage, m_ConfigTransaction);
                pages.Add(PageBuilderHelper.PageKey.LocalResourcesPage, m_PrntPage);

                // Client Name page
                if (Is45OrLater)
                {
                    m_PrntPage = new ClientName(remoteConnPage, m_ConfigTransaction);
                    pages.Add(PageBuilderHelper.PageKey.ClientName, m_PrntPage);
                }
            }

            // Values is returned in PageKey order, for example UserCustomizations, then
            // LocalResourcesPage, then ClientName.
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
