/*
 * Holds one shared type descriptor for zone objects, created in a static field on first use, which
 * ties the zone object class to its type name and adds the zone server-listing task.
 */
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.ServiceManager;


namespace Obrotro.CMI.PSE.Cmo.Zone
{
    // the CmoType for the Zone Cmo.
    public sealed class ZoneCmoType : CmoTypeBase
    {
        #region Singleton

        private ZoneCmoType() : base(typeof(ZoneCmo), CmoTypeName.ZONE, "$ZoneCmoType")
        {
            AddTask(ZoneServersViewTask.Instance);
        }

        public static ZoneCmoType Instance
        {
            get { return s_instance; }
        }


        private static ZoneCmoType s_instance = new ZoneCmoType();

        #endregion
    }
}
