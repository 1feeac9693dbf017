/*
 * Wraps a LocalSiteManagerError so callers can catch one exception type and read the category,
 * exit code and text from Error; no message is passed to the base exception.
 */
using System;

namespace Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager
{
    public class LocalSiteManagerException : ApplicationException
    {
        private LocalSiteManagerError m_Error;

        public LocalSiteManagerException(LocalSiteManagerError error)
        {
            m_Error = error;
        }

        public LocalSiteManagerError Error
        {
            get
            {
                return m_Error;
            }
        }
    }
}
