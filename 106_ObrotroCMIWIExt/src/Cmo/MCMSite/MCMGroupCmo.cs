/*
 * Adds a group CMO variant for MCM sites. It keeps all group behaviour from GroupCmo and only
 * swaps in its own CMO type, the MCM group icons and a different localized description.
 */
using System.Drawing;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.Group;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt.Cmo.MCMSite
{
    public class MCMGroupCmo : GroupCmo
    {
        public MCMGroupCmo(WIExtension ext, IConfigurableGroup group)
            : base(ext, group)
        {
        }

        public override ICboType CboType
        {
            get
            {
                // Every MCM group reports the shared MCMGroupCmoType instance as its type.
                return MCMGroupCmoType.Instance;
            }
        }

        public override Image SmallIcon
        {
            // The boolean selects the 16-colour variant: it is false in the plain icon overrides
            // and true in the 16Colors ones.
            get { return IconLibrary.GetSmallImage(IconLibrary.ImageID.MCMGroup, false); }
        }

        public override Image LargeIcon
        {
            get { return IconLibrary.GetLargeImage(IconLibrary.ImageID.MCMGroup, false); }
        }

        public override Image SmallIcon16Colors
        {
            get { return IconLibrary.GetSmallImage(IconLibrary.ImageID.MCMGroup, true); }
        }

        public override Image LargeIcon16Colors
        {
            get { return IconLibrary.GetLargeImage(IconLibrary.ImageID.MCMGroup, true); }
        }

        public override string LocalisedDescription
        {
            // Uses the MCM site description key instead of the "$Group_Desc" key that GroupCmo
            // loads.
            get { return Localizer.Load("CMO_", "$MCMSite_Desc"); }
        }
    }
}
