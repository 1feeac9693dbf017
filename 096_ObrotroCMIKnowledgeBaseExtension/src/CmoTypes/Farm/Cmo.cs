using System;
using System.ComponentModel;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.Types;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Server;
using Obrotro.CMI.KnowledgeBaseExtension.Tasks.DatabaseConfiguration;
using Obrotro.CMI.KnowledgeBaseExtension.Tasks.Alert;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.MonitoringConfiguration;
using Obrotro.CMI.InterExtensionCommunication.PSE;
using CmiLib = Obrotro.CMI.CmiLib;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.FarmWideMonitoring;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.ServerDefaultMonitoring;

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm
{
	#region Cmo

	/// <summary>
	/// This CMO represents the farm CMO type, the root if the tree if visible
	/// </summary>
	[Serializable()]
	public class Cmo : CmoBase, IAlertScope
	{
		#region Constant definition
		/// <summary>
		/// Not read anywhere in this class.
		/// </summary>
		private const string c_comServerNamePropertyName = "ComServerName";
		#endregion

		#region Members
		private string m_name;
        private string m_globalObjectIdentifier;
        private string m_localisedDescription;
        private string m_defaultConnectionServerName;
        private Server.Cmo m_currentConnectionServer;
        private MonConfigCmo m_MonitoringConfig;
        private DiscoveredObjectLookup m_lookup;
        /// <summary>
        /// False until set from outside this class.
        /// </summary>
        private bool m_monitoringConfigNodeDiscovered = false;

        public bool MonitoringConfigNodeDiscovered
        {
          get { return m_monitoringConfigNodeDiscovered; }
          set { m_monitoringConfigNodeDiscovered = value; }
        }

        /// <summary>
        /// Not serialized. Tasks rebuilds it on every read, so a deserialized farm loses nothing
        /// here.
        /// </summary>
        [NonSerialized()]
		private CollectionOfICmiTask m_tasks;
        #endregion
		
        #region IAlertScope Members
        /// <summary>
        /// Not serialized. After deserialization AlertScope is null until assigned again, and
        /// MonConfigCmo.Tasks then offers no tasks.
        /// </summary>
        [NonSerialized()]
		private Obrotro.CMI.KnowledgeBaseExtension.Types.AlertScope m_alertScope;
		/// <summary>
		/// Holds the license info; not available for farms.
		/// </summary>
		public ILicenseInfo LicenseInfo //IAlertScope documentation
		{
			// Always null for a farm.
			get
			{
				return null;
			}
		}
        #endregion

		#region CmoBase overrides
		
		/// <summary>
		/// Name of cmo as it appears in the tree
		/// </summary>
		/// <value></value>
		public override string Name
		{
			get
			{
				return m_name;
			}
		}
		/// <summary>
		/// Description of cmo as it appears in the tree
		/// </summary>
		/// <value></value>
		public override string LocalisedDescription
		{
			get
			{
				return m_localisedDescription;
			}
		}
		/// <summary>
		/// see CmoBase
		/// </summary>
		/// <value></value>
		public override string GlobalObjectIdentifier
		{
			get
			{
				return m_globalObjectIdentifier;
			}
		}
		/// <summary>
		/// see CmoBase
		/// </summary>
		/// <value></value>
		public override CollectionOfICmiTask Tasks
		{
			// Each read replaces m_tasks with a new empty collection, so callers never share or
			// fill an earlier list.
			get
			{
                // Farm CMO only has the tasks from the type 
                m_tasks = new CollectionOfICmiTask();
                return m_tasks;
			}
		}
		#endregion

		#region properties
        public string DefaultConnectionServerName 
        {
            get 
            {
                return m_defaultConnectionServerName;
            }
            set 
            {
                m_defaultConnectionServerName = value;
            }
        }

        public Server.Cmo CurrentConnectionServer
        {
            get { return m_currentConnectionServer; }
            set { m_currentConnectionServer = value; }
        }

        internal Obrotro.CMI.KnowledgeBaseExtension.Types.AlertScope AlertScope
        {
            get { return m_alertScope; }
            set { m_alertScope = value; }
        }

        internal MonConfigCmo MonitoringConfig
        {
            get { return m_MonitoringConfig; }
            set { m_MonitoringConfig = value; }
        }

        internal DiscoveredObjectLookup DiscoveredObjectLookup
        {
            get { return m_lookup; }
        }
		#endregion

		#region constructors

		/// <summary>
		/// Creates a farm CMO based upon existing information
		/// </summary>
		/// <param name="cmo">source CMO</param>
		/// <param name="framework">the current framework</param>
        public Cmo(ICmo cmo, ICmiFramework3 framework, IConnectionService connService, IBasicDataService basicDataService) : base(CmoType.Instance)
        {
            // The default connection server name is never null. It is "" when the farm is not
            // newly connected or when no server is returned for it.
            if (connService.IsNewFarmConnected(cmo.Name))
            {
                m_defaultConnectionServerName = connService.GetConnectionServerForNewFarm(cmo.Name);
                if (m_defaultConnectionServerName == null)
                {
                    m_defaultConnectionServerName = "";
                }
            }
            else
            {
                m_defaultConnectionServerName = "";
            }
            this.m_name = cmo.Name;
            this.m_globalObjectIdentifier = cmo.GlobalObjectIdentifier;
            this.m_localisedDescription = cmo.LocalisedDescription;
            ReadPseTasks(cmo);
            // Created last, so the lookup receives a farm whose name, identifier and description
            // are already set.
            m_lookup = new DiscoveredObjectLookup(this, basicDataService);
        }
		#endregion
            
		#region Methods

        // the only task available is provided by PSE
        public void ReadPseTasks(ICmo pseCmo)
        {
            // A null source leaves the stored PSE tasks unchanged. The tasks are stored on the CMO
            // type, not on this CMO. The base was built with the shared CmoType.Instance, so the
            // latest call sets the PSE tasks seen by every farm CMO.
            if (pseCmo != null)
            {
                (CboType as IKbCboType).PseTasks = ((ICbo)pseCmo).CboType.Tasks;
            }
        }
		#endregion
	}

	#endregion
}
