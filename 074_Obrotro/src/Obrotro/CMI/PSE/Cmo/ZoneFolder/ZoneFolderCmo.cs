/*
 * Represents the folder node under a farm that groups its zones. Discover reads the farm's zones
 * through the COM factory, creates a zone object for each, attaches its node under this folder's
 * node and adds it to the farm's zone set, then sorts the child nodes. Zones exposes that
 * farm-owned set directly, and Path extends the farm's path with this folder's identifier.
 */
using System;
using System.Collections.Specialized;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Zone;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Discovery;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.CmiInterface;
using MetaFrameCOM;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.ZoneFolder
{
    [Serializable]
    public class ZoneFolderCmo : CmoBase, IBackgroundLoader
    {
        public ZoneFolderCmo(FarmCmo farm)
            : base(farm, ZoneFolderCmoType.Instance, IsTransientObject.No, ServiceManager.Services.ResString.GetGlobal("$ZoneFolderCmoDesc"))
        {
        }

        public override CmoIdentifier CmoIdentifier
        {
            // The identifier depends on the farm name alone, so a farm's zone folder always gets
            // the same identity.
            get { return new ZoneFolderCmoIdentifier(this.Farm.Name); }
        }

        [CmiDetailColumn(0, 120, "$ZoneFolderName")]
        public override string Name
        {
            get { return ServiceManager.Services.ResString.GetGlobal("$ZoneFolderCmoName"); }
        }

        public ZoneSet Zones
        {
            get { return Farm.Zones; }
        }

        /// <summary>
        /// Creates the zone folder and then loads all the zone cmos.
        /// </summary>
        internal bool Discover(DiscoveryProgress progress)
        {
            using (ComMgr com = new ComMgr())
            {
                try
                {
                    ComZoneCollection zonesColl = Farm.ComFactory.GetZones(com);


                    ZoneCmo zoneCmo;
                    foreach (IMetaFrameZone3 zone in zonesColl)
                    {
                        zoneCmo = new ZoneCmo(Farm, zone);
                        Node.AddChild(zoneCmo.Node);
                        Zones.Add(zoneCmo);
                        // Cancellation is checked after each zone is added, so zones added so far
                        // stay attached and the children are left unsorted; false reports the
                        // cancel.
                        if (progress.UserCancelDiscovery) return false;
                    }
                    this.Node.SortChildren(new NodeComparer());
                }
                catch (Exception e)
                {
                    // COM failures are logged and swallowed, so Discover still returns true,
                    // possibly with only some of the zones added.
                    ServiceManager.Services.Exception.DumpException(e);
                }
            }
            return true;
        }
        public StringCollection Path
        {
            get
            {
                StringCollection path = Farm.Path;
                path.Add(this.GlobalObjectIdentifier);
                return path;
            }
        }
        /// <summary>
        /// Zones are loaded by Discover, so there is no background work here and success is
        /// reported at once.
        /// </summary>
        public bool LoadBackgroundData(bool recursively)
        {
            return true;
        }
    }
}
