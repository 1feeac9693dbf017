using System;

using Obrotro.WI.Configuration;
using Obrotro.WI.Management;
using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.WIExt;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Cmo.Group;
using Obrotro.CMI.WIExt.Cmo.WITasks;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.WIForms;

namespace Obrotro.CMI.WIExt.Cmo.WISite
{
    /// <summary>
    /// WI Group CMO class representing WI group
    /// </summary>
    public class WIGroupCmo : GroupCmo
    {
        #region Constructors ...
        /// <summary>
        /// Ties a configurable group to WIGroupCmoType, so the tree shows it with the WI group task
        /// list, icons and description. All other behaviour comes from GroupCmo.
        /// </summary>
        public WIGroupCmo(WIExtension ext, IConfigurableGroup group) : base(ext, group)
        {
        }
        #endregion


        #region implementaion of overriden methods ...
        ///<summary>
        /// Returns the type of this CMO
        ///</summary>
        public override ICboType CboType
        {
            get
            {
                // Every WI group returns the same type instance, so all groups share one task
                // list.
                return WIGroupCmoType.Instance;
            }
        }
        /// <summary>
        /// Gets the localised description of this CMO, usually from resouce
        /// </summary>
        public override String LocalisedDescription
        {
            get
            {
                // The text comes from the "CMO_" resource group, the same group WISiteCmo uses for
                // its description.
                return Localizer.Load("CMO_", "$WIGroup_Desc");
            }
        }

    
        /// <summary>
        /// Gets the small icon of of this CMO
        /// </summary>
        public override System.Drawing.Image SmallIcon
        {
            // The second argument is false here for the full-colour image. The 16-colour variants
            // below pass true for the same image ID.
            get { return IconLibrary.GetSmallImage(IconLibrary.ImageID.WIGroup, false); }
        }
        /// <summary>
        /// Gets the large icon of this CMO
        /// </summary>
        public override System.Drawing.Image LargeIcon
        {
            get { return IconLibrary.GetLargeImage(IconLibrary.ImageID.WIGroup, false); }
        }

        /// <summary>
        /// Gets the 16-colored small icon of this CMO
        /// </summary>
        public override System.Drawing.Image SmallIcon16Colors
        {
            get { return IconLibrary.GetSmallImage(IconLibrary.ImageID.WIGroup, true); }
        }
        /// <summary>
        /// Gets the 16-colored large icon of this CMO
        /// </summary>
        public override System.Drawing.Image LargeIcon16Colors
        {
            get { return IconLibrary.GetLargeImage(IconLibrary.ImageID.WIGroup, true); }
        }
        #endregion
    }
}
