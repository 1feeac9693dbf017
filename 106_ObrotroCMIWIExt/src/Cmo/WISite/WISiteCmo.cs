using System;
using System.Drawing;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management;

using Obrotro.CMI.WIExt.Cmo.Site;
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.CMI.WIExt.Cmo.WISite
{
    /// <summary>
    /// WI Site Cmo class representing WI site
    /// </summary>
    public class WISiteCmo : SiteCmo
    {
        #region Constructors ...
        /// <summary>
        /// SiteCmo keeps the site passed in here. Configurable can still be null, and
        /// AuthenticationPoint allows for that.
        /// </summary>
        public WISiteCmo(WIExtension extension, IConfigurable site)
            : base(extension, site)
        {
        }

        #endregion

        #region Site Cmo overrides...
        public override SiteType Type
        {
            get
            {
                return SiteType.WI;
            }
        }

        /// <summary>
        /// Site Authentication Point
        /// </summary>
        [CmiDetailColumn(5, 110, "$Column_SiteAuthenticationPoint", true)]
        public virtual string AuthenticationPoint
        {
            // Backs a detail column. With no configurable it returns an empty string, so the
            // column shows blank.
            get
            {
                if (this.Configurable != null)
                {
                    return GetAuthPointName(this.Configurable.AuthPoint);
                }

                return string.Empty;
            }
        }


        /// <summary>
        /// Maps the runtime type of the auth point to a localised label. The checks run in order
        /// and the first match wins, so an object that implements several of these interfaces gets
        /// the earliest label. Anything unmatched, including null, falls through to the web
        /// interface label.
        /// </summary>
        private string GetAuthPointName(IAuthPoint authPoint)
        {
            string resourceId = null;

            if (authPoint is IAuthPoint3rdParty) resourceId = "$ColumnValue_AuthLocation_3rdParty";
            else if (authPoint is IAuthPointADFS) resourceId = "$ColumnValue_AuthLocation_ADFS-AP";
            else if (authPoint is IAuthPointAG || authPoint is IAuthPointAG) resourceId = "$ColumnValue_AuthLocation_AccessGateWay";
            else if (authPoint is IAuthPointWebServer) resourceId = "$ColumnValue_AuthLocation_WebServer";
            else resourceId = "$ColumnValue_AuthLocation_WebInterface";

            // The labels come from the "SnapinGlobal_" resource group, not from "CMO_" as the
            // description does.
            return Localizer.Load("SnapinGlobal_", resourceId);
        }

        /// <summary>
        /// Returns the type of this CMO
        /// </summary>
        public override ICboType CboType
        {
            get
            {
                return WISiteCmoType.Instance;
            }
        }

        /// <summary>
        /// Gets the localised description of this CMO, usually from resouce
        /// </summary>
        public override String LocalisedDescription
        {
            get
            {
                return Localizer.Load("CMO_", "$WISite_Desc");
            }
        }

        /// <summary>
        /// Gets the small icon of of this CMO
        /// </summary>
        public override System.Drawing.Image SmallIcon
        {
            // The third argument is true only for a site that is not in a group, so grouped and
            // ungrouped sites get different images. The other icon getters follow the same rule.
            get { return IconLibrary.GetSmallImage(IconLibrary.ImageID.WISite, false, !this.IsInGroup); }
        }
        /// <summary>
        /// Gets the large icon of this CMO
        /// </summary>
        public override System.Drawing.Image LargeIcon
        {
            get { return IconLibrary.GetLargeImage(IconLibrary.ImageID.WISite, false, !this.IsInGroup); }
        }

        /// <summary>
        /// Gets the 16-colored small icon of this CMO
        /// </summary>
        public override System.Drawing.Image SmallIcon16Colors
        {
            get { return IconLibrary.GetSmallImage(IconLibrary.ImageID.WISite, true, !this.IsInGroup); }
        }
        /// <summary>
        /// Gets the 16-colored large icon of this CMO
        /// </summary>
        public override System.Drawing.Image LargeIcon16Colors
        {
            get { return IconLibrary.GetLargeImage(IconLibrary.ImageID.WISite, true, !this.IsInGroup); }
        }
        #endregion
    }
}
