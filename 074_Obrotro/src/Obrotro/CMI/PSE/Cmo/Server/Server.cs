/*
 * ServerPropertyModel exposes the settings of the first selected ServerCmo (ICA, shadow logging,
 * XML service, reboot and virtual IP) as pass-through properties that property pages bind to by
 * name. Rollback and commit go through the base class's memento: the Memento property snapshots
 * and restores the server with SaveState and RestoreState, and CommitMemento saves the server only
 * when it is not rolling back. TransientServerCmo is a lightweight CMO built around a
 * CpsSdk.Server, with TransientServerCmoType as its singleton type. It takes its UID and name from
 * the SDK server, includes no tasks, and answers edition checks through LicensableFeature.
 */
#region Using directives

using System;
using System.Collections.ObjectModel;
using Obrotro.CMI.CmiInterface;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Common;
using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties;
using Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.BaseClasses;

#endregion

namespace Obrotro.CMI.PSE.Cmo.Server
{
    #region ServerPropertyModel

    public sealed class ServerPropertyModel : UseFarmSettingsPropertyModelBase
    {
        #region Data

        #endregion

        #region Constructors, Initialisation and Factory Methods

        /// <summary>
        /// The constructor is private, so every instance comes through this factory and has
        /// Initialize called before the caller receives it.
        /// </summary>
        public static ServerPropertyModel CreateInstance( CollectionOfICmo cmos)
        {
            ServerPropertyModel props = new ServerPropertyModel(cmos);
            props.Initialize();
            return props;
        }

        private ServerPropertyModel(CollectionOfICmo cmos) :
            base(cmos)
        {
        }

        #endregion

        #region Public Accessors and Mutators

        public OsType OSType { get { return Server.OSType;} }
        /// <summary>
        /// Permission for other server settings is checked against the server itself.
        /// </summary>
        public bool CanEditOtherServerSettings { get { return Server.HasPermission(AdminTask.MgmtSRESettings); } }
        /// <summary>
        /// Permission for other printer settings is checked against the farm's policy permission,
        /// not the server's.
        /// </summary>
        public bool CanEditOtherPrinterSettings { get { return Farm.HasPermission(AdminTask.MgmtFarmPolicy); } }

        // ICA

        public bool UdpListenerEnabled
        {
            get { return Server.UdpListenerEnabled; }
            set { Server.UdpListenerEnabled = value; }
        }

        public bool RespondToClientBroadcastsEnabled
        {
            get { return Server.RespondToClientBroadcastsEnabled; }
            set { Server.RespondToClientBroadcastsEnabled = value; }
        }

        public int IcaPrinterBandwidth
        {
            get { return Server.IcaPrinterBandwidth; }
            set { Server.IcaPrinterBandwidth = value; }
        }

        public bool ShadowingLoggingEnabled
        {
            get
            {
                return Server.ShadowingLoggingEnabled;
            }
            set
            {
                Server.ShadowingLoggingEnabled = value;
            }
        }

        public bool ShadowingLoggingForced
        {
            get
            {
                return Server.ShadowingLoggingForced;
            }
        }

        /// <summary>
        /// Negation of ShadowingLoggingForced, for use where the inverse flag is needed.
        /// </summary>
        public bool ShadowLoggingNotForced
        {
            get
            {
                return !ShadowingLoggingForced;
            }
        }

        // XML Service

        public int PortNumber
        {
            // XMLServicePage treats a value of 0 as sharing the port with IIS.
            get { return Server.XmlServicePortNumber; }
            set { Server.XmlServicePortNumber = value; }
        }

        public bool TrustRequests
        {
            get { return Server.XmlServiceTrustRequests; }
            set { Server.XmlServiceTrustRequests = value; }
        }

        // Reboot

        public bool RebootsEnabled
        {
            get { return Server.RebootsEnabled; }
            set { Server.RebootsEnabled = value; }
        }

        public DateTime RebootTime
        {
            // ServerRebootPage binds this to its start-date picker, so it carries both the date
            // and the time of day.
            get { return Server.RebootTime; }
            set { Server.RebootTime = value; }
        }

        public int RebootFrequency
        {
            get { return Server.RebootFrequency; }
            set { Server.RebootFrequency = value; }
        }

        #region Virtual IP Addresses

        public bool EnableVIPForServer
        {
            get { return Server.EnableVIPForServer; }
            set { Server.EnableVIPForServer = value; }
        }
        
        public bool VirtualLoopbackEnabled
        {
            get { return Server.VirtualLoopbackEnabled; }
            set { Server.VirtualLoopbackEnabled = value; }
        }

        public ReadOnlyCollection<VirtualIPRange> VipRanges
        {
            // A read-only view; this model has no setter for the ranges.
            get { return Server.VipRanges; }
        }

        #endregion

        public ServerCmo Server
        {
            get
            {
                // Always element 0 of Cmos cast to ServerCmo. When several servers are selected,
                // every property above reads and writes only the first. The selection must be
                // non-empty, and a non-ServerCmo item throws InvalidCastException.
                return (ServerCmo)Cmos[0];
            }
        }

        public override bool CanEditSettings
        {
            get
            {
                // Uses the server's own edit permission; XMLServicePage checks this to decide
                // whether to include itself.
                return Server.CanEditSettings;
            }
        }


        #endregion

        #region PropertyPageModelBase Overrides

        protected override IMemento Memento
        {
            get 
            {
                // Each read takes a new snapshot from the server, and assigning a snapshot back
                // restores it through RestoreState.
                return Server.SaveState();
            }
            set
            {
                Server.RestoreState(value);
            }
        }

        protected override void CommitMemento(bool rollingBack)
        {
            // When rolling back, the state has already been restored through Memento, so it is
            // deliberately not saved.
            if (!rollingBack)
            {
                Server.Save();
            }
        }

        /// <summary>
        /// Does nothing after a successful commit.
        /// </summary>
        protected override void CommitedSuccessfully()
        {
        }

        #endregion
    }
    
    #endregion

    #region TransientServerCmoType

    public sealed class TransientServerCmoType : CmoTypeBase
    {
        #region Static Exposure

        public static TransientServerCmoType Instance
        {
            get
            {
                return s_instance;
            }
        }

        /// <summary>
        /// Created during type initialisation, so Instance never returns null.
        /// </summary>
        private static TransientServerCmoType s_instance = new TransientServerCmoType();

        #endregion

        /// <summary>
        /// Binds the type to TransientServerCmo, passing ServerCmoType.Instance as the second
        /// argument.
        /// </summary>
        private TransientServerCmoType() :
            base(typeof(TransientServerCmo), ServerCmoType.Instance)
        {
        }
    }

    #endregion

    #region TransientServerCmo
    [Serializable]
    public class TransientServerCmo : CmoBase, ISupportEditionChecks
    {
        #region Data

        /// <summary>
        /// The SDK server object this CMO wraps; the name, UID and edition checks all come from it.
        /// </summary>
        private Obrotro.CpsSdk.Server m_cpsServer;

        #endregion

        #region Factory Methods

        /// <summary>
        /// The constructor is private, so this factory is the only way to get an instance, and it
        /// guarantees Initialize runs.
        /// </summary>
        public static TransientServerCmo Create(Cmo.Farm.FarmCmo farm, Obrotro.CpsSdk.Server server)
        {
            TransientServerCmo cmo = new TransientServerCmo(farm, server);
            cmo.Initialize();
            return cmo;
        }
        #endregion

        private TransientServerCmo(Cmo.Farm.FarmCmo farm, Obrotro.CpsSdk.Server server)
            : base( farm, TransientServerCmoType.Instance, IsTransientObject.Yes )
        {
            m_cpsServer = server;
        }

        #region Initialisation

        private void Initialize()
        {
            // The UID must be set from the SDK server before UpdateTasks runs; IncludeTask below
            // rejects every task.
            UID = CpsServer.Uid;
            UpdateTasks();
        }

        #endregion

        #region Cmo Overrides

        /// <summary>
        /// Shown as the first detail column, 120 units wide, under the localised "$ServerName"
        /// heading.
        /// </summary>
        [CmiDetailColumn(0, 120, "$ServerName")]
        public override string Name { get { return CpsServer.Name; } }

        public override CmoIdentifier CmoIdentifier
        {
            // A new identifier is built on each call from the farm name and UID, using the same
            // identifier type as ServerCmo.
            get { return (new ServerCmoIdentifier(Farm.Name, UID)); }
        }

        #endregion

        #region Private Accessors

        protected override bool IncludeTask(TaskBase task)
        {
            // Returns false for every task, so a transient server offers no tasks.
            return false;
        }

        private Obrotro.CpsSdk.Server CpsServer
        {
            get { return m_cpsServer; }
        }

        #endregion
       
        #region ISupportsEditionChecks
        public bool SupportsEdition(Utils.EditionVersion edition)
        {
            // Edition support depends on the farm type as well as the SDK server.
            return Utils.LicensableFeature.ServerSupports(this.Farm.FarmType, CpsServer, edition);
        }
        #endregion
    }
    #endregion
}
