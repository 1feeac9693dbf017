/*
 * Holds one shared type descriptor for the zone folder object class, created in a static field on
 * first use; its constructor adds no tasks.
 */
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core;

namespace Obrotro.CMI.PSE.Cmo.ZoneFolder
{
    public sealed class ZoneFolderCmoType : CmoTypeBase
    {
        #region Singleton

        private ZoneFolderCmoType() : base(typeof(ZoneFolderCmo), CmoTypeName.ZONEFOLDER, "$ZoneFolderCmoType", true) { }

        public static ZoneFolderCmoType Instance
        {
            get { return s_instance; }
        }
        private static ZoneFolderCmoType s_instance = new ZoneFolderCmoType();

        #endregion
    }
}
