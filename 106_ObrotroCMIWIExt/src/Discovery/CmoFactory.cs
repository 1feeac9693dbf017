/*
 * Builds the console objects for sites, groups and PNA client configurations. Sites and groups are
 * mapped by their SiteType to the web, MCM or PN Agent kind. Each site and group object receives
 * the extension given to the factory's constructor.
 */
using System;

using Obrotro.WI.Configuration;
using Obrotro.WI.Management;

using Obrotro.CMI.WIExt;
using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.WIExt.Cmo;
using Obrotro.CMI.WIExt.Cmo.Group;
using Obrotro.CMI.WIExt.Cmo.Site;
using Obrotro.CMI.WIExt.Cmo.WISite;
using Obrotro.CMI.WIExt.Cmo.MCMSite;
using Obrotro.CMI.WIExt.Cmo.PNASite;

namespace Obrotro.CMI.WIExt.Discovery
{
    class CmoFactory
    {
        /// <summary>
        /// Extension handed to every site and group object this factory creates.
        /// </summary>
        private WIExtension m_Extension;

        internal CmoFactory(WIExtension extension)
        {
            m_Extension = extension;
        }

        public SiteCmo CreateSiteCmo(IConfigurableSite site)
        {
            // Stays null for any SiteType other than the three handled below, so callers get null
            // for an unknown type.
            SiteCmo siteCmo = null;
            switch (site.Type)
            {
                case SiteType.WEB_SITE:
                    siteCmo = new WISiteCmo(m_Extension, site);
                    break;
                case SiteType.MCM_SITE:
                    siteCmo = new MCMSiteCmo(m_Extension, site);
                    break;
                case SiteType.PN_AGENT_SITE:
                    siteCmo = new PNASiteCmo(m_Extension, site);
                    break;
            }

            return siteCmo;
        }

        public GroupCmo CreateGroupCmo(IConfigurableGroup group)
        {
            // Uses the same three SiteType values as CreateSiteCmo; any other type returns null.
            GroupCmo groupCmo = null;
            switch (group.Type)
            {
                case SiteType.WEB_SITE:
                    groupCmo = new WIGroupCmo(m_Extension, group);
                    break;
                case SiteType.MCM_SITE:
                    groupCmo = new MCMGroupCmo(m_Extension, group);
                    break;
                case SiteType.PN_AGENT_SITE:
                    groupCmo = new PNAGroupCmo(m_Extension, group);
                    break;
            }

            return groupCmo;
        }

        public PNAClientConfigCmo CreatePNAClientConfigCmo(IConfigurableCmo parentCmo, string clientConfigName)
        {
            // Unlike the other two methods, this one does not use the stored extension; it passes
            // the parent object instead.
            return new PNAClientConfigCmo(parentCmo, clientConfigName);
        }
    }
}
