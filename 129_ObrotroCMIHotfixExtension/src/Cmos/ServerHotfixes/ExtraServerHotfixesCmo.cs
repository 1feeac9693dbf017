/*
 * Transient node for one server and the hotfixes found there beyond the configuration. The
 * constructor keeps the server name and the hotfix collection, and builds a semicolon-joined
 * string that fills the second detail column. The server name serves as the node name and feeds
 * the identifier and the rollover title. Hovering produces a new ServerHotfixesRollover over the
 * same collection. Type name and tasks come from ExtraServerHotfixesCmoType.Instance, whose task
 * list is empty. Serialisation follows the same deferred helper pattern as the management node.
 */
namespace Obrotro.CMI.HotfixExtension.Cmos.ServerHotfixes
{
	using System;
	using System.Text;
	using System.Runtime.Serialization;
	using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.HotfixExtension.Localisation;
    using System.Collections.Specialized;
    using System.Drawing;
    using System.Windows.Forms;

	[ Serializable ]
    public class ExtraServerHotfixesCmo : ICmo2, ISerializable, IDeserializationCallback
	{
		private string m_server;
        /// <summary>
        /// Holds a reference to the caller's collection, not a copy; later changes show in the
        /// rollover but not in m_hotfixString.
        /// </summary>
        private StringCollection m_hotfixes;
		private string m_hotfixString;

        /// <summary>
        /// A null hotfixes argument makes the foreach throw a NullReferenceException.
        /// </summary>
        public ExtraServerHotfixesCmo(string server, StringCollection hotfixes)
		{
			m_server = server;
			m_hotfixes = hotfixes;

			StringBuilder hotfixString = new StringBuilder();
			// Each entry is followed by ';', and TrimEnd then strips every trailing ';'. For
			// example {"KB1","KB2"} becomes "KB1;KB2;" and then "KB1;KB2". An empty collection
			// gives "". A null entry adds nothing but its separator, so {"KB1",null,"KB3"} gives
			// "KB1;;KB3".
			foreach( object hotfix in hotfixes )
            {
                string hotfixStr = hotfix as string;
				hotfixString.Append(hotfixStr);
				hotfixString.Append(";");
			}

            m_hotfixString = hotfixString.ToString().TrimEnd(';');
		}


		#region ICmo Members

        /// <summary>
        /// Detail column 0, width 200, shows the server name.
        /// </summary>
        [CmiDetailColumn(0, 200, "$Column_Hotfix_ServerName", true)]
        public string ServerName
        {
            get
            {
                return m_server;
            }
        }

        /// <summary>
        /// Detail column 1, width 70, shows the joined string built in the constructor.
        /// </summary>
        [CmiDetailColumn(1, 70, "$Column_Hotfix_Hotfixes", false)]
        public string Hotfixes
        {
            get
            {
                return m_hotfixString;
            }
        }

        public bool CanBeRenamed
        {
            get
            {
                return false;
            }
        }

        public bool ShowLocalDiscoveryTask
        {
            get
            {
                return false;
            }
        }
        
        public bool OnRename(string newName)
        {
            return true;
        }

        public void OnRenameRollback()
        {
        }
        
        public CollectionOfIRollOverControl RollOverControls                
        {
            get                
            {
                return null;
            }
        }

        /// <summary>
        /// Each call creates a new control over the stored collection.
        /// </summary>
        public UserControl CreateRollOverControl(ICmiExtension extension)
        {
            return new ServerHotfixesRollover(m_hotfixes);
        }
        
        /// <summary>
        /// Loads the localised title format and passes the server name to String.Format as argument
        /// {0}; returning true tells the framework a rollover exists.
        /// </summary>
        public bool HasRollOverControl(out string LocalisedName)
        {
            LocalisedName = String.Format(LocalisedString.Load("Hotfix_Cmo_","$ExtraServerHotfixesRolloverCtrl_Name"), m_server);
            return true;
        }

        public bool HasActiveContentControl
        {
            get
            {
                return false;
            }
        }

        public IActiveContentControl CreateActiveContentControl(ICmiExtension iCmiExtension, object activeContentSettings, IActiveContentHost host)
        {
            return null;
        }
        
        public AlarmState AlarmState
		{
			get
			{
				return m_alarmState;
			}
			set
			{
				m_alarmState = value;
			}
		}

		/// <summary>
		/// Returns true, which marks these per-server result nodes as transient, unlike the
		/// management node.
		/// </summary>
		public bool IsTransient
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Uses the same "SERVERHOTFIXES:" prefix as MissingServerHotfixesCmo, so an extra node and
		/// a missing node for the same server have equal identifiers.
		/// </summary>
		public string GlobalObjectIdentifier
		{
			get
			{
				return "SERVERHOTFIXES:" + m_server;
			}
		}

		public string Name
		{
			get
			{
				return m_server;
			}
		}

		public string LocalisedDescription
		{
			get
			{
				return CboType.LocalisedName;
			}
		}

		public ICboType CboType
		{
			get
			{
				return ExtraServerHotfixesCmoType.Instance;
			}
		}

		/// <summary>
		/// The type's task collection has nothing added, so this is an empty list.
		/// </summary>
		public CollectionOfICmiTask Tasks
		{
			get
			{
				return this.CboType.Tasks;
			}
		}

		/// <summary>
		/// All four icon properties use the SERVER_EXTRA entry; the 16-colour ones pass true.
		/// </summary>
		public Image LargeIcon
		{
			get
			{
                return IconLibrary.GetLargeImage(IconLibrary.IconId.SERVER_EXTRA, false);
			}
		}	

		public Image SmallIcon
		{
            get
            {
                return IconLibrary.GetSmallImage(IconLibrary.IconId.SERVER_EXTRA, false);
            }
		}

		public Image LargeIcon16Colors
		{
            get
            {
                return IconLibrary.GetLargeImage(IconLibrary.IconId.SERVER_EXTRA, true);
            }
		}

		public Image SmallIcon16Colors
		{
            get
            {
                return IconLibrary.GetSmallImage(IconLibrary.IconId.SERVER_EXTRA, true);
            }
		}

		public object FrameworkObject
		{
			get
			{
				return m_FrameworkObject;
			}
			set
			{
				m_FrameworkObject = value;
			}
		}
		#endregion

		#region Serialisation Members
		/// <summary>
		/// Sets only the saved info and context; the server and hotfix fields stay unset until
		/// OnDeserialization runs the helper.
		/// </summary>
		protected ExtraServerHotfixesCmo(SerializationInfo info, StreamingContext context)
		{
			m_serializationInfo = info;
			m_streamingContext = context;
        }
        
		public void OnDeserialization(Object sender)
		{
			// Once the helper has been given the stored info, that reference is cleared.
			Ironring.Management.MMC.Serialisation.DeserialisationHelper.SetObjectData(this, m_serializationInfo, m_streamingContext);
			m_serializationInfo = null;
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
            Ironring.Management.MMC.Serialisation.SerialisationHelper.GetObjectData(this, info, context);
		}
		#endregion Serialisation Members

		#region Protected instance fields
		/// <summary>
		/// The framework object, info and context are never serialised; the server, hotfix and
		/// alarm fields are not marked this way.
		/// </summary>
		[NonSerialized]
        private Object m_FrameworkObject = null;
		[NonSerialized]
        private SerializationInfo m_serializationInfo = null;
		[NonSerialized]
		private StreamingContext m_streamingContext;
		private AlarmState m_alarmState;
		#endregion
	}
}
