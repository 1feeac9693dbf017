/*
 * Describes one category node in a property dialog's page tree. The node has a page id, an
 * optional parent id, and a title and description. The title and description are looked up once,
 * at construction, in the given subsystem's string resources, and are kept as fixed text after
 * that.
 */
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Res=Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.BaseClasses
{
    public class CategoryPageBase
    {
        private string m_parentPageId;
        private string m_pageId;

        private string m_title;
        private string m_description;

        /// <summary>
        /// Top-level form: passes a null parent id and a null description id, so ParentPageId is
        /// null and Description is the empty string.
        /// </summary>
        public CategoryPageBase(string pageID, PSESubsystem subsystem, string localizedPageTitleID)
            : this (null, pageID, subsystem, localizedPageTitleID, null)
        {
        }

        public CategoryPageBase(string parentPageID, string pageID, PSESubsystem subsystem, string localizedPageTitleID, string localizedPageDescriptionID)
        {
            m_parentPageId = parentPageID;
            m_pageId = pageID;

            // A null or empty resource id skips the lookup and stores the empty string instead of
            // calling ResString.
            if (localizedPageTitleID != null && localizedPageTitleID.Length > 0)
            {
                m_title = Services.ResString.Get(subsystem, localizedPageTitleID);
            }
            else
            {
                m_title = string.Empty;
            }

            if (localizedPageDescriptionID != null && localizedPageDescriptionID.Length > 0)
            {
                m_description = Services.ResString.Get(subsystem, localizedPageDescriptionID);
            }
            else
            {
                m_description = string.Empty;
            }
        }

        /// <summary>
        /// The only settable member; PageId, Title and Description cannot change after
        /// construction.
        /// </summary>
        public string ParentPageId
        {
            get { return m_parentPageId; }
            set { m_parentPageId = value; }
        }

        public string PageId
        {
            get { return m_pageId; }
        }

        public string Title
        {
            get { return m_title; }
        }

        public string Description
        {
            get { return m_description; }
        }

    }
}
