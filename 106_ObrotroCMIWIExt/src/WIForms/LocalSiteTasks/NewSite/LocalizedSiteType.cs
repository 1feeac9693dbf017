using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Configuration;

namespace Obrotro.CMI.WIExt.WIForms.LocalSiteTasks.NewSite
{
    /// <summary>
    /// A site type as the user reads it: the same localised type names as the sites' Type column.
    /// </summary>
    internal class LocalizedSiteType
    {
        private SiteType m_Type;

        internal LocalizedSiteType(SiteType type)
        {
            m_Type = type;
        }

        public override string ToString()
        {
            string siteTypeKey = null;
            switch (m_Type)
            {
                case SiteType.WI:
                    siteTypeKey = "$ColumnValue_TypeWI";
                    break;
                case SiteType.PNA:
                    siteTypeKey = "$ColumnValue_TypePNA";
                    break;
                case SiteType.MCM:
                    siteTypeKey = "$ColumnValue_TypeMCM";
                    break;
            }
            return Localizer.Load("SnapinGlobal_", siteTypeKey);
        }
    }
}
