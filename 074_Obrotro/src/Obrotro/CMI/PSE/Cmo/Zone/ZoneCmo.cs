using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.MfcomClient;
using MetaFrameCOM;
using Obrotro.MfcomClient.WrapperTypes;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.Zone
{
    /// <summary>
    /// This is the CMO for zones returned by the FarmCMO
    /// </summary>
    [Serializable]
    public class ZoneCmo : CmoBase, IRefreshable
    {
        /// <summary>
        /// Only the zone name is kept; the COM object is not stored, so later values are fetched
        /// again.
        /// </summary>
        internal ZoneCmo(FarmCmo farm, IMetaFrameZone3 zoneCom)
            : base(farm, ZoneCmoType.Instance)
        {
            m_zoneName = zoneCom.ZoneName;
        }

        internal ZoneCmo(FarmCmo farm, string zoneName)
            : base(farm, ZoneCmoType.Instance)
        {
            m_zoneName = zoneName;
        }

        /// <summary>
        /// Unique ID is not applicable
        /// </summary>
        public override long UID
        {
            // Zones have no numeric id; they are identified by farm name plus zone name through
            // CmoIdentifier.
            get { throw new InvalidOperationException("UID is not a valid property for a ZoneCmo."); }
            protected set { throw new InvalidOperationException("UID is not a valid property for a ZoneCmo."); }
        }

        /// <summary>
        /// Gets The Cmo identifier for the Zone
        /// </summary>
        public override CmoIdentifier CmoIdentifier
        {
            // A new identifier on every read, built from the current farm and zone name.
            get { return new ZoneCmoIdentifier(this); }
        }

        /// <summary>
        /// Gets the name of the Zone
        /// </summary>
        [CmiDetailColumn(0, 120, "$ZoneName")]
        public override string Name
        {
            get { return m_zoneName; }
        }

        /// <summary>
        /// Gets the active number of servers in a zone
        /// </summary>
        [CmiDetailColumn(1, 120, "$ZoneNumServers", false, true)]
        public int NumberOfServers
        {
            // Every read queries the farm again; if that fails, the last cached count is returned
            // (0 before any success).
            get
            {
                UpdateServerCount();
                return m_numberOfServers;
            }
        }

        /// <summary>
        /// Gets the active master data collector for this Zone.
        /// </summary>
        [CmiDetailColumn(2, 120, "$ZoneDC", false, true)]
        public string DataCollector
        {
            // Every read queries the farm again; if that fails, the last cached name is returned
            // (null before any success).
            get
            {
                UpdateDataCollector();
                return m_dataCollector;
            }
        }

        /// <summary>
        /// Gets the active number of servers in a zone and then caches it.
        /// </summary>
        public bool UpdateServerCount()
        {
            // Returns false instead of throwing, so a detail column read never fails outright.
            using (ComMgr com = new ComMgr())
            {
                try
                {
                    ComServerCollection serversColl = Farm.ComFactory.GetServersForZone(com, Name);
                    m_numberOfServers = serversColl.Count;
                    return true;
                }
                catch (Exception e)
                {
                    ServiceManager.Services.Tracer.Main.Error("Could not initialize zone " + m_zoneName);
                    ServiceManager.Services.Exception.DumpException(e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets the active master data collector for this Zone and then caches it.
        /// </summary>
        public bool UpdateDataCollector()
        {
            using (ComMgr com = new ComMgr())
            {
                try
                {
                    IMetaFrameZone3 zoneCom = Farm.ComFactory.GetZone(com, Name);
                    m_dataCollector = zoneCom.DataCollector;
                    return true;
                }
                catch (Exception e)
                {
                    ServiceManager.Services.Tracer.Main.Error("Could not initialize zone " + m_zoneName);
                    ServiceManager.Services.Exception.DumpException(e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Handles whether a Zone CMO should display a specific task.
        /// </summary>
        /// <param name="task">The task that is being determined whether should be included.</param>
        protected override bool IncludeTask(TaskBase task)
        {
            // While the zone is busy, no task is offered at all.
            if (IsBusy) return false;
            // Listing servers also needs the farm-level permission to manage servers; other tasks
            // need only the busy check above.
            return !(task is ZoneServersViewTask) || this.Farm.HasPermission(Obrotro.CpsSdk.Common.AdminTask.FarmManageServers);
        }

        /// <summary>
        /// To implement IRefreshable
        /// </summary>
        public bool Refresh()
        {
            // Both results are ignored; Refresh always reports true even when a query failed.
            UpdateServerCount();
            UpdateDataCollector();
            return true;
        }

        private string m_zoneName;
        private int m_numberOfServers;
        private string m_dataCollector;
    }
}
