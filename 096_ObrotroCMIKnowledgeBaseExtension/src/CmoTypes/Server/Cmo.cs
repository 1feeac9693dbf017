using System;
using System.ComponentModel;
using System.Reflection;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.Types;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;
using CmiLib = Obrotro.CMI.CmiLib;
using Obrotro.CMI.KnowledgeBaseExtension.Tasks.Alert;

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Server
{
	#region Cmo

	/// <summary>
	/// Server CMO below a farm. It keeps its farm, plus the TCP address and version read from the
	/// source CMO.
	/// </summary>
	[Serializable()]
	public class Cmo : CmoBase
	{
		#region Constant definition
		private const string c_serverTCPAddressPropertyName = "TcpAddress";
        private const string c_serverVersionPropertyName = "FeatureRelease";
		#endregion

		#region Members
		private string m_name;
        private string m_TCPAddress;
        private string m_globalObjectIdentifier;
        private string m_localisedDescription;
		private string m_version;
        private Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm.Cmo m_farm;
        private bool m_SMAServer;
		#endregion

		#region constructors

		/// <summary>
		/// Creates a server CMO based upon existing information
		/// </summary>
		/// <param name="cmo">source CMO</param>
        /// <param name="farm">farm CMO</param>
        public Cmo(ICmo cmo, Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm.Cmo farm)
            : base(CmoType.Instance)
        {
            this.m_farm = farm;
			this.m_globalObjectIdentifier = cmo.GlobalObjectIdentifier;
			this.m_name = cmo.Name;
            try
            {
                // The properties are read by name through reflection because the source is only
                // known as ICmo. A missing property or a non-string value throws and is caught.
                // Both reads share one try, so a failure on the address also leaves the version
                // null.
                this.m_TCPAddress = (string)(cmo.GetType().InvokeMember(c_serverTCPAddressPropertyName, BindingFlags.GetProperty, null, cmo, new object[] { }));
				this.m_version = (string)(cmo.GetType().InvokeMember(c_serverVersionPropertyName, BindingFlags.GetProperty, null, cmo, new object[] { }));
            }
            catch (Exception)
            {
                // Extensions could be removed!
            }
            this.m_localisedDescription = cmo.LocalisedDescription;
            // Same rule as the farm: the tasks go to the CMO type, and a null source leaves them
            // unchanged.
            this.ReadPseTasks(cmo);
		}
		#endregion

        /// <summary>
        /// Set to true if this server is a SMA server
        /// </summary>
        public bool IsSMAServer
        {
          // Set from outside. It is not derived from MaySupportSMA.
          get
          {
            return m_SMAServer;
          }
          set
          {
            m_SMAServer = value;
          }
        }

		#region properties

        /// <summary>
        /// Holds the TCP address of the server
        /// </summary>
        public string TCPAddress
        {
            get
            {
                return m_TCPAddress;
            }
        }

		/// <summary>
		/// Holds the server version
		/// </summary>
		public string Version 
		{
			get
			{
				return m_version;
			}
		}

		/// <summary>
		/// Determines if the server is able to support SMA
		/// </summary>
		/// <returns>true if the server is able to support SMA, false otherwise</returns>
		public bool MaySupportSMA(bool ohioOrLater)
		{
			bool supportsSMA = false;
			// A null version gives false. A version string that Version cannot parse throws here
			// and is not caught.
			if (Version != null)
			{
				System.Version ver = new Version(Version);
        // The accepted range is [4.0, 5.0), or [4.5, 5.0) with ohioOrLater. Examples: "4.5" passes
        // either way, "4.0" passes only without ohioOrLater, "4.10" has minor 10 and passes both,
        // and "5.0" always fails.
        int minor = ohioOrLater ? 5 : 0;
				if ((ver >= new Version(4, minor)) && (ver < new Version(5, 0)))
				{
					supportsSMA = true;
				}
			}
			return supportsSMA;
		}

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
        /// The farm CMO associated with this server
        /// </summary>
        public Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm.Cmo Farm
        {
            get
            {
                return m_farm;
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
        #endregion
		#endregion

		#region Methods

        // the only task available is provided by PSE
        public void ReadPseTasks(ICmo pseCmo)
        {
            // A null source leaves the stored PSE tasks unchanged. The tasks are stored on the CMO
            // type, so every CMO sharing that type sees the latest call.
            if (pseCmo != null)
            {
                (CboType as IKbCboType).PseTasks = ((ICbo)pseCmo).CboType.Tasks;
            }
        }		
		#endregion
	}

	#endregion
}
