/*
 * Immutable pairing of a web server site's numeric ID and its description, exposed through
 * IWebServerSite.
 */
using System;

using Obrotro.WI.Management;

namespace Obrotro.WI.ConfigLibraryImpl.Management.Local
{
    public class IISSite : IWebServerSite
    {
        private Int32 m_WebServerSiteId;
        private String m_Description;

        /// <summary>
        /// Both values are stored as given, with no check on the ID or on a null description.
        /// </summary>
        public IISSite(Int32 webServerSiteId, String description)
        {
            m_WebServerSiteId = webServerSiteId;
            m_Description = description;
        }

        public String Description
        {
            get
            {
                return m_Description;
            }
        }

        public Int32 ID
        {
            get
            {
                return m_WebServerSiteId;
            }
        }
    }
}
